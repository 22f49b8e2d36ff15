/*
 * Provides file-system and registry helpers. CAP_File copies and deletes folder trees recursively,
 * sums file sizes and formats byte counts with the units table, cuts substrings between markers,
 * applies dictionary replacements, checks paths against a regular expression and writes embedded
 * resources to disk. CAP_REG reads, writes and deletes keys and values under HKEY_LOCAL_MACHINE,
 * opening subkeys writable. The size helpers and both ConvertBytes overloads share units, which is
 * filled from the string table when the class is first used. Most writers rethrow failures, while
 * the readers return 0, an empty string, false or null instead.
 */
namespace Capful.Code
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Text.RegularExpressions;
    using global::System.Threading;
    using Microsoft.Win32;

    public static partial class CAP_File
    {
        /// <summary>
        /// Six unit suffixes. ConvertBytes labels a value in the range from 1024 to the power i up
        /// to, but not including, 1024 to the power i+1 with entry i, so the order must run from
        /// smallest to largest.
        /// </summary>
        private static readonly string[] units = new string[]
        {
            TextTable.DecodeString(1095352552),
            TextTable.DecodeString(1095352560),
            TextTable.DecodeString(1095352569),
            TextTable.DecodeString(1095352322),
            TextTable.DecodeString(1095352331),
            TextTable.DecodeString(1095352340)
        };

        /// <summary>
        /// Copies the tree depth first, joining each child name to destPath with a separator from
        /// the string table. It returns true on success; any failure is rethrown, so the method
        /// never returns false.
        /// </summary>
        public static bool CopyDirectory(string srcPath, string destPath)
        {
            try
            {
                Directory.CreateDirectory(destPath);
                DirectoryInfo source = new DirectoryInfo(srcPath);
                foreach (FileSystemInfo entry in source.GetFileSystemInfos())
                {
                    if (entry is DirectoryInfo)
                    {
                        if (!Directory.Exists(destPath + TextTable.DecodeString(1095352349) + entry.Name))
                        {
                            Directory.CreateDirectory(destPath + TextTable.DecodeString(1095352349) + entry.Name);
                        }

                        CopyDirectory(entry.FullName, destPath + TextTable.DecodeString(1095352349) + entry.Name);
                    }
                    else
                    {
                        string target = destPath + TextTable.DecodeString(1095352349) + entry.Name;
                        // An existing target may be read-only, so its attributes are reset and the
                        // file is deleted before the copy. Without this, the overwrite could fail
                        // on such a file.
                        if (File.Exists(target))
                        {
                            File.SetAttributes(target, FileAttributes.Normal);
                            File.Delete(target);
                        }

                        File.Copy(entry.FullName, target, true);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Works bottom up. Attributes are cleared on the folder and on each file before removal,
        /// subfolders recurse through this method, and the folder is deleted only once it is empty.
        /// </summary>
        public static void DeleteAll(string file_path)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(file_path);
                directory.Attributes = 0;
                File.SetAttributes(file_path, FileAttributes.Normal);
                if (Directory.Exists(file_path))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(file_path))
                    {
                        if (File.Exists(entry))
                        {
                            new FileInfo(entry).Attributes = FileAttributes.Normal;
                            File.Delete(entry);
                        }
                        else
                        {
                            DeleteAll(entry);
                        }
                    }

                    Directory.Delete(file_path);
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Sums Length over every file in all subfolders that matches the search pattern from the
        /// string table. On any failure it waits 100 ms and returns 0, so 0 means either an empty
        /// tree or an error.
        /// </summary>
        public static long GetDirectorySize(string dirInfo)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(dirInfo);
                return directory.EnumerateFiles(TextTable.DecodeString(1095352357), SearchOption.AllDirectories).Sum(file => file.Length);
            }
            catch
            {
                Thread.Sleep(100);
                return 0L;
            }
        }

        public static string GetDirectorySize(string dirInfo, int precision)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(dirInfo);
                // The formatted form goes through ConvertBytes; a failure gives an empty string
                // instead of 0.
                return ConvertBytes(directory.EnumerateFiles(TextTable.DecodeString(1095352357), SearchOption.AllDirectories).Sum(file => file.Length), precision);
            }
            catch
            {
                Thread.Sleep(100);
                return string.Empty;
            }
        }

        public static long GetFileSize(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                // A missing file and an error both give 0, the same as an empty file.
                if (file != null && file.Exists)
                {
                    return file.Length;
                }

                return 0L;
            }
            catch
            {
                return 0L;
            }
        }

        public static string GetFileSize(string path, int precision)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                if (file != null && file.Exists)
                {
                    return ConvertBytes(file.Length, precision);
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares the byte count with each higher power of 1024 and divides by the power below
        /// it. For example, 1536 bytes with precision 1 passes index 0, because 1536 / 1024 = 1.5.
        /// At index 1, 1536 / 1048576 is less than 1, so it returns 1.5 with units[1]. Rounding
        /// goes away from zero, so 2.5 becomes 3. A negative count stops at index 0 unchanged.
        /// </summary>
        public static string ConvertBytes(long bytes, int precision)
        {
            try
            {
                double divisor = 1d;
                for (int index = 0; index < units.Length; index++)
                {
                    double next = Math.Pow(1024d, index + 1);
                    if (bytes / next < 1d)
                    {
                        return Math.Round(Convert.ToDecimal(bytes / divisor), precision, MidpointRounding.AwayFromZero).ToString() + TextTable.DecodeString(1095352365) + units[index];
                    }

                    divisor = next;
                }

                // Counts of 1024 to the power 6 or more fall through and return the raw byte count
                // with a fixed suffix.
                return bytes.ToString() + TextTable.DecodeString(1095352373);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Divides by 1024 once per step until unit matches an entry, ignoring case. For example,
        /// 3145728 bytes with a unit equal to units[2] is divided twice and gives 3. An unknown
        /// unit returns the raw byte count. A null unit throws in ToUpper, and the exception is
        /// rethrown.
        /// </summary>
        public static double ConvertBytes(long bytes, int precision, string unit)
        {
            try
            {
                double value = bytes;
                for (int index = 0; index < units.Length; index++)
                {
                    if (unit.ToUpper() == units[index].ToUpper())
                    {
                        return (double)Math.Round(Convert.ToDecimal(value), precision, MidpointRounding.AwayFromZero);
                    }

                    value /= 1024d;
                }

                return bytes;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// The end marker is searched from the start of s, not after the start marker. For example,
        /// "a[b]c" with "[" and "]" gives start 2 and end 3, which returns "b". If the end marker
        /// comes first or is missing, the length passed to Substring is negative, and the method
        /// returns an empty string.
        /// </summary>
        public static string InterceptStr(string s, string str_start, string str_end)
        {
            try
            {
                int start = s.IndexOf(str_start) + str_start.Length;
                int end = s.IndexOf(str_end);
                return s.Substring(start, end - start);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The end marker is searched only after the start marker. For example, "x=&lt;v&gt;;" with
        /// "&lt;" and "&gt;" gives "v". A missing marker, or any exception such as a null source,
        /// gives an empty string.
        /// </summary>
        public static string MidStrEx(string sourse, string startstr, string endstr)
        {
            string result = string.Empty;
            try
            {
                int start = sourse.IndexOf(startstr);
                if (start == -1)
                {
                    return result;
                }

                string rest = sourse.Substring(start + startstr.Length);
                int end = rest.IndexOf(endstr);
                if (end == -1)
                {
                    return result;
                }

                result = rest.Remove(end);
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Null or empty text is false. Otherwise Convert.ToBoolean accepts "True" or "False" in
        /// any case and throws on any other text.
        /// </summary>
        public static bool ToBoolean(string value)
        {
            return !string.IsNullOrEmpty(value) && Convert.ToBoolean(value);
        }

        /// <summary>
        /// Replaces each key in the text with its value, in dictionary order. Any exception returns
        /// the input unchanged.
        /// </summary>
        public static string Query_Dictionary(string text, Dictionary<string, string> dictionary)
        {
            try
            {
                // Null or empty text gives an empty string. The replacements chain, so a later key
                // can match text that an earlier value inserted; for example, a→b then b→c turns
                // "a" into "c".
                if (string.IsNullOrEmpty(text))
                {
                    return string.Empty;
                }

                return dictionary.Aggregate(text, (current, pair) => current.Replace(pair.Key, pair.Value));
            }
            catch
            {
                return text;
            }
        }

        public static bool IsValidFolderPath(string path)
        {
            try
            {
                // The pattern comes from the string table. A null path makes Match throw, and the
                // method returns false.
                Regex regex = new Regex(TextTable.DecodeString(1095352382));
                return regex.Match(path).Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The resource name is the prefix plus resFileName. The input is opened first, so a
        /// missing resource throws before outputFile is created or truncated, and the method
        /// returns false. Data is copied in 1024-byte chunks, and finally closes whichever streams
        /// were opened.
        /// </summary>
        public static bool ExtractResFile(string resFileName, string outputFile, string Resources = "CAP_Tools.Resources.")
        {
            FileStream output = null;
            BufferedStream input = null;
            bool result;
            try
            {
                input = new BufferedStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(Resources + resFileName));
                output = new FileStream(outputFile, FileMode.Create, FileAccess.Write);
                byte[] buffer = new byte[1024];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }

                output.Flush();
                result = true;
            }
            catch
            {
                result = false;
            }
            finally
            {
                if (output != null)
                {
                    output.Close();
                }

                if (input != null)
                {
                    input.Close();
                }
            }

            return result;
        }
    }

    public static class CAP_REG
    {
        /// <summary>
        /// 查詢登錄檔
        /// </summary>
        /// <param name="subkey">子項目</param>
        /// <param name="name">名稱</param>
        /// <returns>結果</returns>
        public static string Read(string subkey, string name)
        {
            try
            {
                // A missing subkey makes OpenSubKey return null, so GetValue throws and an empty
                // string is returned. Opening writable also needs write access. A missing value
                // falls back to an empty string.
                RegistryKey registrys = Registry.LocalMachine.OpenSubKey(subkey, true);
                string value = registrys.GetValue(name, String.Empty).ToString();
                registrys.Close();
                return value;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// 查詢登錄檔
        /// </summary>
        /// <param name="subkey">子項目</param>
        /// <returns>RegistryKey</returns>
        public static RegistryKey GetSubkey(string subkey)
        {
            try
            {
                // Returns null for a missing key or a failed open. The caller owns the returned
                // key and must close it.
                return Registry.LocalMachine.OpenSubKey(subkey, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 設定登錄檔
        /// </summary>
        /// <param name="subkey">子項目</param>
        /// <param name="createsubkey">創建子項目</param>
        /// <param name="name">名稱</param>
        /// <param name="value">指定要寫入值</param>
        public static void Set(string subkey, string createsubkey, string name, string value)
        {
            try
            {
                RegistryKey registrys = Registry.LocalMachine.OpenSubKey(subkey, true);
                // CreateSubKey opens the child if it exists and creates it otherwise; the value is
                // then written as a string.
                RegistryKey child = registrys.CreateSubKey(createsubkey);
                child.SetValue(name, value);
                child.Close();
                registrys.Close();
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 刪除登錄檔
        /// </summary>
        /// <param name="subkey">子項目</param>
        public static void Del(string subkey)
        {
            try
            {
                RegistryKey registrys = Registry.LocalMachine;
                // Passing true makes a missing subkey throw. DeleteSubKey also throws when the key
                // still has subkeys, and the error is rethrown.
                registrys.DeleteSubKey(subkey, true);
                registrys.Close();
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 刪除登錄檔
        /// </summary>
        /// <param name="subkey">子項目</param>
        /// <param name="name">名稱</param>
        public static void Del(string subkey, string name)
        {
            try
            {
                RegistryKey registrys = Registry.LocalMachine.OpenSubKey(subkey, true);
                // DeleteValue throws when the value does not exist, and a missing subkey gives a
                // null key; both failures are rethrown.
                registrys.DeleteValue(name);
                registrys.Close();
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 刪除自己創建登錄檔
        /// </summary>
        /// <param name="Registry">登錄檔</param>
        /// <param name="RegistrySubKey">登錄檔子項目</param>
        public static void DeleteRegistry(string Registry, string RegistrySubKey)
        {
            // Unlike the other methods, this one uses the 64-bit registry view explicitly. The
            // child path is Registry and RegistrySubKey joined with no separator, so the caller
            // must supply it. The child is deleted only when it exists. A missing parent leaves
            // both keys null, so nothing happens. Exceptions are not caught.
            var reg = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64)
            .OpenSubKey(Registry, true);
            var key = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(Registry + RegistrySubKey, true);
            if (key != null)
            {
                key.Close();
                reg.DeleteSubKey(RegistrySubKey, true);
            }
            reg?.Close();
        }
    }
}
