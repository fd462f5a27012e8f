/*
 * Detects installed conversion software by reading the Windows registry. Word and Excel are
 * checked through their CurVer ProgIDs, and OpenOffice and PDFCreator through whether their HKLM
 * keys exist, using the Wow6432Node branch on 64-bit Windows. All checks are static and share one
 * optional logger set by Init. Until Init receives a non-null logger, the checks run without
 * logging. Each check opens the registry again on every call, so the result reflects the machine
 * at call time.
 */
using System;
using Microsoft.Win32;

using Syneza.Debug;

namespace Syneza.SecurePack.PDFCreator
{
    internal sealed class WObecne
    {
        #region logování

        /// <summary>
        /// Shared by every check. Null means no log output, which is why each write is guarded.
        /// </summary>
        private static WDebugSupp log;

        static public void Init(WDebugSupp dbg)
        {
            log = dbg;
        }

        #endregion

        /// <summary>
        /// The ProgramFiles(x86) environment variable exists only on 64-bit Windows, so its
        /// presence selects the Wow6432Node registry branch used by the checks below.
        /// </summary>
        public static bool Is64bitOS
        {
            get
            {
                return !(Environment.GetEnvironmentVariable("ProgramFiles(x86)") == null);
            }
        }

        public static bool IsInstalledWordAndExcel()
        {
            bool isWordsetup = false;
            bool isExcelsetup = false;
            RegistryKey reg = null;

            // The default value of CurVer names the registered version ProgID. When the key is
            // missing, isWordsetup stays false.
            reg = Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer");
            if (reg != null)
            {
                // A null value name reads the key's default value. When it is absent, "" is
                // returned, which matches none of the accepted ProgIDs.
                string ver = (string)reg.GetValue(null, "");

                // This is an exact, case-sensitive match against five accepted ProgIDs. Any other
                // value, such as one with a different numeric suffix, counts as not installed.
                isWordsetup = string.Compare(ver, "Word.Application.11") == 0
                    || string.Compare(ver, "Word.Application.12") == 0
                    || string.Compare(ver, "Word.Application.14") == 0
                    || string.Compare(ver, "Word.Application.10") == 0
                    || string.Compare(ver, "Word.Application.9") == 0;

                if (log != null)
                {
                    log.WriteLn("- MS Office Word verze: " + ver);
                }
            }

            reg = Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer");
            if (reg != null)
            {
                string ver = (string)reg.GetValue(null, "");
                isExcelsetup = string.Compare(ver, "Excel.Application.11") == 0
                    || string.Compare(ver, "Excel.Application.12") == 0
                    || string.Compare(ver, "Excel.Application.14") == 0
                    || string.Compare(ver, "Excel.Application.10") == 0
                    || string.Compare(ver, "Excel.Application.9") == 0;

                if (log != null)
                {
                    log.WriteLn("- MS Office Excel verze: " + ver);
                }
            }

            // Only the first missing product is logged. When Word fails, nothing is reported about
            // Excel even if Excel also failed.
            if (!isWordsetup)
            {
                if (log != null)
                {
                    log.WriteLn(" MS Word není nainstalován v žádné podporované verzi");
                }
            }
            else
                if (!isExcelsetup)
                {
                    if (log != null)
                    {
                        log.WriteLn(" MS Excel není nainstalován v žádné podporované verzi");
                    }
                }
                else
                {
                    if (log != null)
                    {
                        log.WriteLn(" OK");
                    }
                }

            // The result is true only when both Word and Excel matched.
            if (isWordsetup)
            {
                return isExcelsetup;
            }

            return false;
        }

        public static bool IsInstalledOpenOffice()
        {
            RegistryKey key = null;

            // testujeme pouze existence cesty v registru
            key = Registry.LocalMachine.OpenSubKey(Is64bitOS ? "SOFTWARE\\Wow6432Node\\OpenOffice.org\\" : @"SOFTWARE\OpenOffice.org\");


            // The log line and the result depend only on whether the key could be opened.
            if (log != null)
            {
                log.WriteLn(" Open Office:" + (key == null ? " není nainstalován" : " nainstalován OK"));
            }

            if (key == null)
            {
                return false;
            }

            return true;
        }

        public static bool IsPDFCreatorInstalled()
        {
            RegistryKey key = null;

            // vyhledavame adresar na instalaci PDFCreatoru
            key = Registry.LocalMachine.OpenSubKey(Is64bitOS ? "SOFTWARE\\Wow6432Node\\PDFCreator\\" : @"SOFTWARE\PDFCreator\");

            if (log != null)
            {
                log.WriteLn(" PDFCreator: " + (key == null ? " není nainstalován" : " nainstalován OK"));
            }

            if (key == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always reports the add-in as present, so IsInstalledOfficeAddin depends only on the Word
        /// and Excel check.
        /// </summary>
        public static bool IsAddinInstalled()
        {
            return true;
        }

    }

}
