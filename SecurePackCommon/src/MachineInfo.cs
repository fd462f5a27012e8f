/*
 * Returns one log line with the machine name, OS, CLR version and process bitness, where an 8-byte
 * pointer gives 64.
 */
using System;

namespace SecurePackCommon
{
    /// <summary>
    /// Popis pocitace pro log
    /// </summary>
    public static class MachineInfo
    {
        public static string GetMachineInfo()
        {
            return String.Format("{0}; {1}; .NET {2}; {3}-bit",
                Environment.MachineName, Environment.OSVersion, Environment.Version, IntPtr.Size * 8);
        }
    }
}
