/*
 * Static helpers for processes, environment variables, random tokens and reversible string
 * encryption. Process lookups use the process name, which carries no .exe extension. The
 * environment helpers default to machine scope and let exceptions reach the caller. Encrypt turns
 * text into UTF-16 bytes, DES-encrypts them with encrypt_key and returns Base64, and Decrypt
 * undoes those steps in reverse order with the same key. Neither cipher method throws; on any
 * failure each returns its input unchanged.
 */
using System;
using System.Linq;
using System.Text;

namespace Capful.Code
{
    public static class CAP_System
    {
        /// <summary>
        /// Shared by Encrypt and Decrypt, and its UTF-16 bytes serve as both the DES key and the
        /// IV. If it changes, Decrypt can no longer recover older strings and returns their Base64
        /// text as is. DES needs an 8-byte key, so bytes of another length make Encrypt return the
        /// plaintext.
        /// </summary>
        static string encrypt_key = "XXXX";
        /// <summary>
        /// 对指定进程进行强制关闭
        /// </summary>
        /// <param name="name">进程名字 不带后面的.exe后缀再这个操作中无效！</param>
        public static void KillProcess(string name)
        {
            try
            {
                // The name comparison is exact and case-sensitive, and every process with that
                // name is killed. If one Kill throws, for example on access denied, the loop stops
                // and the error is rethrown, so later matches keep running.
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();  //定义进程数组，并且填充应用程序的所有进程
                foreach (System.Diagnostics.Process thisproc in processes)  //使用foreach循环遍历应用程序的进程
                {
                    if (name == thisproc.ProcessName)  //判断当前的进程名都是为指定进程的进程名
                    {
                        thisproc.Kill();  //结束进程
                    }
                }

            }
            catch(Exception ex)    //捕获异常
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取指定名称的进程pid
        /// </summary>
        /// <param name="processName">进程名（进程名，非路径）</param>
        /// <returns></returns>
        public static int GetProcessPid(string processName)
        {
            System.Diagnostics.Process[] processes;   //进程数组
            processes = System.Diagnostics.Process.GetProcessesByName(processName);
            // The loop body returns on its first pass, so the result is the Id of the first
            // process in the array, or 0 when no process has that name.
            for (int i = 0; i < processes.Length; i++)
            {
                return processes[i].Id;

            }
            return 0;

        }
        /// <summary>
        /// 检查指定名称的程序是否在运行
        /// </summary>
        /// <param name="processName">进程名（进程名，非路径）</param>
        /// <returns></returns>
        public static bool IsExeRun(string processName,string Path)
        {
            try
            {
                // A process counts only when both its name and the full path of its main module
                // match, with the path compared case-insensitively. Copies of the same exe run
                // from other folders are therefore not counted.
                var AllProcesses = System.Diagnostics.Process.GetProcessesByName(processName);
                foreach (var p in AllProcesses)
                {
                    // Reading MainModule can throw for processes of another bitness or with higher
                    // rights. Such processes are skipped instead of ending the search.
                    try
                    {
                        if (p.MainModule.FileName.ToLower() == Path.ToLower())
                            return true;
                    }
                    catch { }
                }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// 设置系统变量（注意最后用单斜杠“\”）
        /// </summary>
        /// <param name="variable">变量名称</param>
        /// <param name="value">变量数值（变量名需要作为值写在指定位置：例如说变量的名字：abc 写法：abc=“%abc%”）</param>
        /// <param name="target">变量的作用域 分为：Process-当前进程 | User-当前用户  | Machine-本地机 （一般默认本地机）</param>
        public static bool SetVariable(string variable, string value, EnvironmentVariableTarget target = EnvironmentVariableTarget.Machine)
        {
            try
            {
                // Machine scope writes the system environment and needs administrative rights. The
                // method either returns true or throws; it never returns false.
                Environment.SetEnvironmentVariable(variable, value, target);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取系统变量（注意最后用单斜杠“\”）
        /// </summary>
        /// <param name="variable">变量名称</param>
        /// <param name="target">变量的作用域 分为：Process-当前进程 | User-当前用户  | Machine-本地机 （一般默认本地机）</param>
        public static string GetVariable(string variable, EnvironmentVariableTarget target = EnvironmentVariableTarget.Machine)
        {
            try
            {
                // Returns null when the variable is not defined in the chosen scope.
                return Environment.GetEnvironmentVariable(variable, target);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 删除系统变量（注意最后用单斜杠“\”）
        /// </summary>
        /// <param name="variable">变量名称</param>
        /// <param name="target">变量的作用域 分为：Process-当前进程 | User-当前用户  | Machine-本地机 （一般默认本地机）</param>
        /// <returns></returns>
        public static void DelVariable(string variable, EnvironmentVariableTarget target = EnvironmentVariableTarget.Machine)
        {
            try
            {
                // Passing null as the value deletes the variable from that scope.
                Environment.SetEnvironmentVariable(variable, null, target);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 获取一个随机的字符串
        /// </summary>
        /// <returns>返回一个随机的字符串</returns>
        public static string GetRandomString()
        {
            // A GUID in its default form has 36 characters including four hyphens. Removing the
            // hyphens leaves 32 lowercase hex digits.
            return Guid.NewGuid().ToString().Replace("-",string.Empty);
        }
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str">需要加密的字符串</param>
        /// <returns>返回加密后结果</returns>
        public static string Encrypt(string str)
        {
            System.Security.Cryptography.CryptoStream cStream = default(System.Security.Cryptography.CryptoStream);
            try
            {
                // Unicode here means UTF-16 little-endian, two bytes per character. DES defaults
                // to CBC with PKCS7 padding, so the output grows to the next 8-byte block.
                // Example: "ab" is 4 bytes, padded to 8, giving 12 Base64 characters.
                byte[] key = Encoding.Unicode.GetBytes(encrypt_key);
                byte[] data = Encoding.Unicode.GetBytes(str);
                System.Security.Cryptography.DESCryptoServiceProvider desCryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.IO.MemoryStream stmIn = new System.IO.MemoryStream();
                cStream = new System.Security.Cryptography.CryptoStream(stmIn, desCryptoProvider.CreateEncryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Write);
                cStream.Write(data, 0, data.Length);
                // FlushFinalBlock writes the last padded block; reading stmIn before this call
                // would miss it.
                cStream.FlushFinalBlock();
                byte[] bytes = stmIn.ToArray();
                cStream.Close();
                stmIn.Close();
                return Convert.ToBase64String(bytes);
            }
            catch
            {
                // Because the plaintext is returned on failure, the result alone does not show
                // whether encryption happened.
                return str;
            }
        }


        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str">需要解密的字符串</param>
        /// <returns>返回解密后结果</returns>
        public static string Decrypt(string str)
        {

            System.Security.Cryptography.CryptoStream cStream = default(System.Security.Cryptography.CryptoStream);
            try
            {
                byte[] key = Encoding.Unicode.GetBytes(encrypt_key);
                // Text that is not valid Base64, or whose decrypted padding fails to check out,
                // throws here or at FlushFinalBlock, and the input comes back as is.
                byte[] data = Convert.FromBase64String(str);
                System.Security.Cryptography.DESCryptoServiceProvider desCryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.IO.MemoryStream stmIn = new System.IO.MemoryStream();
                cStream = new System.Security.Cryptography.CryptoStream(stmIn, desCryptoProvider.CreateDecryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Write);
                cStream.Write(data, 0, data.Length);
                cStream.FlushFinalBlock();
                byte[] bytes = stmIn.ToArray();
                cStream.Close();
                stmIn.Close();
                // Decoding must use UTF-16 to match the encoding Encrypt used.
                return Encoding.Unicode.GetString(bytes);
            }
            catch
            {
                return str;
            }
        }
    }
}
