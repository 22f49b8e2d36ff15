/*
 * Checks CAP_Service against a service name nothing registers and against a bare key it creates
 * under the services registry key, whose Start value holds the start type.
 */
using System;
using Capful.Code;
using Microsoft.Win32;
using Xunit;

public class ServiceTests
{
    private const string Services = @"SYSTEM\CurrentControlSet\Services\";

    [Fact]
    public void ControlCallsAnswerForAnAbsentServiceManager()
    {
        // With no such service, stop and start are expected to return false and the status to be
        // "未运行" rather than throwing; only IsServiceIsExisted throws.
        Assert.False(CAP_Service.StopService("cap_tools_absent"));
        Assert.False(CAP_Service.StartService("cap_tools_absent"));
        Assert.Equal("未运行", CAP_Service.GetServiceStatus("cap_tools_absent"));
        Assert.Throws<NotImplementedException>(() => CAP_Service.IsServiceIsExisted("cap_tools_absent"));
    }

    [Fact]
    public void StartTypeIsReadAsItWasSet()
    {
        string name = "cap_tools_" + Guid.NewGuid().ToString("N");
        Registry.LocalMachine.CreateSubKey(Services + name).Close();
        try
        {
            Assert.True(CAP_Service.SetServiceStartType(3, name));
            Assert.Equal(3, CAP_Service.GetServiceStartType(name));
            Assert.True(CAP_Service.SetServiceStartType(1, name));
            Assert.Equal(1, CAP_Service.GetServiceStartType(name));
            // Type 1 is stored as Start 2 yet read back as 1, so the two calls map between their
            // own numbers and the registry's.
            Assert.Equal(2, Registry.LocalMachine.OpenSubKey(Services + name).GetValue("Start"));
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree(Services + name);
        }

        // With the key deleted, reading gives 5 and setting fails.
        Assert.Equal(5, CAP_Service.GetServiceStartType(name));
        Assert.False(CAP_Service.SetServiceStartType(3, name));
    }
}
