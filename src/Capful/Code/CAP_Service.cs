/*
 * Wraps Windows service control: it starts and stops a service through ServiceController, tests
 * whether a service name is installed, turns the live status into a Chinese label, and reads or
 * writes the start type directly in the registry under HKLM\SYSTEM\CurrentControlSet\Services.
 * Every method is static and opens and releases its own controller or registry key on each call.
 * The start-type pair shares one integer code scheme in which 1 means delayed automatic start. A
 * code of 1 to 4 read by GetServiceStartType can therefore be passed back to SetServiceStartType
 * unchanged.
 */
using Microsoft.Win32;
using System;
using System.ServiceProcess;
using Capful.Code;

namespace Capful.Code
{
    /// <summary>
    /// Windows服务操作有关的类
    /// </summary>
    public static class CAP_Service
    {
        /// <summary>
        /// 停用服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns>返回停用结果</returns>
        public static bool StopService(string serviceName)
        {
            // Any exception, such as an unknown service name or missing rights, turns into false.
            // A service that is already stopped or paused also gives true, because only the
            // Running state triggers Stop.
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {
                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        // Stop only sends the request and returns, so the service may still be
                        // StopPending when true comes back.
                        controller.Stop();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns>返回启动结果</returns>
        public static bool StartService(string serviceName)
        {
            // Every state other than Running leads to a Start call, including StopPending and
            // Paused. Any exception the controller throws lands in the catch and gives false.
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        controller.Start();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取指定服务是否已安装
        /// </summary>
        /// <param name="NameService">服务名称</param>
        /// <returns>返回是否已安装</returns>
        public static bool IsServiceIsExisted(string NameService)
        {
            // Only ServiceName is compared, not the display name, and both sides are lowercased so
            // case does not matter. There is no try block, so a null name or a failed enumeration
            // throws to the caller.
            foreach (ServiceController s in ServiceController.GetServices())
                if (s.ServiceName.ToLower() == NameService.ToLower())
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// 获取指定服务状态
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns>返回服务状态中文解释</returns>
        public static string GetServiceStatus(string serviceName)
        {
            try
            {
                using (ServiceController svc = new ServiceController(serviceName))
                {
                    string ret = string.Empty;
                    // A status that matches none of the cases leaves ret empty, so the method
                    // returns an empty string.
                    switch (svc.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            ret = "已停止";
                            break;
                        case ServiceControllerStatus.StartPending:
                            ret = "正在启动";
                            break;
                        case ServiceControllerStatus.StopPending:
                            ret = "正在停止";
                            break;
                        case ServiceControllerStatus.Running:
                            ret = "运行中";
                            break;
                        case ServiceControllerStatus.ContinuePending:
                            ret = "即将继续";
                            break;
                        case ServiceControllerStatus.PausePending:
                            ret = "准备暂停";
                            break;
                        case ServiceControllerStatus.Paused:
                            ret = "已暂停";
                            break;
                        case 0:
                            ret = "未运行";
                            break;
                    }
                    return ret;
                }
            }
            catch
            {
                // A service that cannot be opened, such as a name that is not installed, gets the
                // same text as status zero rather than an error.
                return "未运行";
            }
        }

        /// <summary>
        /// 获取指定服务启动类型
        /// </summary>
        /// <param name="serviceName">服务类</param>
        /// <returns>返回值 = 2 (自动启用)，= 3 (手动启用)，= 4 (禁用)，= 1 (自动延迟启用)，= 5 (未知)</returns>
        public static int GetServiceStartType(string serviceName)
        {
            // Example: Start=2 with DelayedAutoStart=1 gives 1, and Start=2 with
            // DelayedAutoStart=0 or absent gives 2. A missing key makes OpenSubKey return null, so
            // the next line throws and the catch returns 5; the same happens for a Start value
            // that is not a DWORD.
            try
            {
                using RegistryKey ServiceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName);
                int startType = (int)ServiceKey.GetValue(@"Start");
                //如果存在 DelayedAutoStart 这个值，并且 startType == 2 (自动启动) 则为延迟启动
                if (startType == 2)
                {
                    if (ServiceKey.GetValue("DelayedAutoStart") != null)
                    {
                        int DelayedAutoStart = (int)ServiceKey.GetValue("DelayedAutoStart");

                        if (DelayedAutoStart == 0)
                        {
                            return 2; //自动启用
                        }
                        else if (DelayedAutoStart == 1)
                        {
                            return 1; //自动延迟启用
                        }
                        else
                        {
                            // A DelayedAutoStart value other than 0 or 1 is ignored, and the plain
                            // code 2 comes back.
                            return startType;
                        }
                    }
                    else
                    {
                        return startType;
                    }
                }

                return startType; //2 (自动启用)，3 (手动启用)，4 (禁用)
            }
            catch
            {
                return 5; //未知
            }
        }

        /// <summary>
        /// 设置服务启动类型
        /// </summary>
        /// <param name="startType">要设置的 服务启动类型：2 (自动启用)，3 (手动启用)，4 (禁用)，1 (自动延迟启用) 在win7-win10使用注册表 更改 («HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\...» 中的位于«Start»项）</param>
        /// <param name="serviceName">服务名称</param>
        /// <returns>返回设置结果</returns>
        public static bool SetServiceStartType(int startType, string serviceName)
        {
            // Writing under HKLM needs administrative rights. Without them, or when the key is
            // missing and OpenSubKey returns null, an exception occurs and the catch returns
            // false.
            try
            {
                using RegistryKey ServiceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName, writable: true);

                if (ServiceKey.ToString() != string.Empty)
                {
                    // There is no range check: every code except 1 goes into Start as given.
                    // SetValue with an int stores a DWORD, which is the type GetServiceStartType
                    // casts back to int.
                    if (startType != 1)
                    {
                        ServiceKey.SetValue("Start", startType);
                        ServiceKey.SetValue("DelayedAutoStart", 0); //如果启动类型不是 自动延迟启动 则把 DelayedAutoStart 设为0
                    }
                    else
                    { //如果是自动延迟启动，则把启动类型先设为 自动启动，然后把 DelayedAutoStart 设为1
                        // GetServiceStartType reads this pair back as code 1.
                        ServiceKey.SetValue("Start", 2);
                        ServiceKey.SetValue("DelayedAutoStart", 1);
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
