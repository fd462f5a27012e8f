/*
 * Detects 64-bit Windows by whether the ProgramFiles(x86) environment variable is defined, which
 * 64-bit Windows sets.
 */
using System;

namespace SecurePack
{
    public class OSVersionCheck
    {
        public static bool Is64bitOS
        {
            get
            {
                return !(Environment.GetEnvironmentVariable("ProgramFiles(x86)") == null);
            }
        }

        public OSVersionCheck()
        {
        }
    }
}
