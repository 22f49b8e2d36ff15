/*
 * Checks CAP_System's process lookup and killing, environment variables, random strings and text
 * encryption, each test undoing what it sets up.
 */
using System;
using System.Diagnostics;
using System.IO;
using Capful.Code;
using Xunit;

public class SystemTests
{
    [Fact]
    public void ProcessOfItsOwnNameIsFoundAndKilled()
    {
        // A copy of sleep under a unique name, so no other process is touched.
        string name = "cap" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The test relies on /bin/sleep and chmod, and the copy's file name is what the process
        // lookups search for.
        string path = Path.Combine(Path.GetTempPath(), name);
        File.Copy("/bin/sleep", path, true);
        Process.Start("chmod", "+x " + path).WaitForExit();
        // Sleeping 30 seconds keeps the process alive well past the checks.
        Process process = Process.Start(path, "30");
        try
        {
            Assert.Equal(process.Id, CAP_System.GetProcessPid(name));
            Assert.True(CAP_System.IsExeRun(name, path));
            // IsExeRun compares the path as well as the name, so the same name at another path
            // must give false.
            Assert.False(CAP_System.IsExeRun(name, path + ".other"));
            CAP_System.KillProcess(name);
            Assert.True(process.WaitForExit(5000));
            // After the kill and a wait of up to 5000 ms for exit, a lookup of the name is
            // expected to give 0.
            Assert.Equal(0, CAP_System.GetProcessPid(name));
        }
        finally
        {
            // Kills the process if an assertion failed before KillProcess, then removes the copy.
            if (!process.HasExited)
            {
                process.Kill();
            }

            File.Delete(path);
        }
    }

    [Fact]
    public void VariableIsSetReadAndDeleted()
    {
        string variable = "CAP_TOOLS_" + CAP_System.GetRandomString();
        Assert.True(CAP_System.SetVariable(variable, "value", EnvironmentVariableTarget.Process));
        Assert.Equal("value", CAP_System.GetVariable(variable, EnvironmentVariableTarget.Process));
        CAP_System.DelVariable(variable, EnvironmentVariableTarget.Process);
        // A deleted variable reads back as null.
        Assert.Null(CAP_System.GetVariable(variable, EnvironmentVariableTarget.Process));
    }

    [Fact]
    public void RandomStringsAreDistinctHex()
    {
        string first = CAP_System.GetRandomString();
        Assert.Matches("^[0-9a-f]{32}$", first);
        Assert.NotEqual(first, CAP_System.GetRandomString());
    }

    [Fact]
    public void EncryptedTextDecryptsBack()
    {
        string encrypted = CAP_System.Encrypt("机密 text");
        Assert.NotEqual("机密 text", encrypted);
        Assert.Equal("机密 text", CAP_System.Decrypt(encrypted));
        // Input that is not Base64 is expected back unchanged.
        Assert.Equal("not base64!", CAP_System.Decrypt("not base64!"));
    }
}
