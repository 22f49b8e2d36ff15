/*
 * Exercises CAP_REG's writing, reading and deleting of registry values and keys against a key
 * under HKEY_LOCAL_MACHINE\SOFTWARE that the constructor creates and Dispose removes with
 * everything beneath it.
 */
using System;
using Capful.Code;
using Microsoft.Win32;
using Xunit;

public class RegistryTests : IDisposable
{
    /// <summary>
    /// The 32-digit GUID suffix gives each test its own parent key, since xUnit builds a new
    /// instance for every test.
    /// </summary>
    private readonly string parent = @"SOFTWARE\cap_tools_" + Guid.NewGuid().ToString("N");

    public RegistryTests()
    {
        Registry.LocalMachine.CreateSubKey(parent).Close();
    }

    public void Dispose()
    {
        Registry.LocalMachine.DeleteSubKeyTree(parent, false);
    }

    [Fact]
    public void ValueIsSetReadAndDeleted()
    {
        CAP_REG.Set(parent, "child", "name", "value");
        Assert.Equal("value", CAP_REG.Read(parent + @"\child", "name"));
        using (RegistryKey key = CAP_REG.GetSubkey(parent + @"\child"))
        {
            Assert.Equal("value", key.GetValue("name"));
        }

        CAP_REG.Del(parent + @"\child", "name");
        // Once the value is gone, Read is expected to give an empty string, and deleting that
        // value again, or the key after it is gone, to throw.
        Assert.Equal(string.Empty, CAP_REG.Read(parent + @"\child", "name"));
        Assert.ThrowsAny<Exception>(() => CAP_REG.Del(parent + @"\child", "name"));
        CAP_REG.Del(parent + @"\child");
        Assert.Null(CAP_REG.GetSubkey(parent + @"\child"));
        Assert.ThrowsAny<Exception>(() => CAP_REG.Del(parent + @"\child"));
    }

    [Fact]
    public void KeyIsDeletedInThe64BitView()
    {
        CAP_REG.Set(parent, "child", "name", "value");
        // DeleteRegistry takes the parent path with a trailing backslash plus the child name, and
        // must remove only the child.
        CAP_REG.DeleteRegistry(parent + @"\", "child");
        Assert.Null(CAP_REG.GetSubkey(parent + @"\child"));
        Assert.NotNull(CAP_REG.GetSubkey(parent));
    }
}
