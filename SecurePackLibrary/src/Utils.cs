/*
 * Shared static helpers for the library. They register licence keys and initialize the
 * SecureBlackbox PDF modules, map HashAlgorithm values to SecureBlackbox digest constants, and
 * build file paths that do not collide with existing files. They also copy data between streams
 * and byte arrays and decide whether the running Windows version is supported. The methods share
 * no state; the only shared members are the digest constants and the native GetVersionEx import,
 * which GetOSType uses.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using SBPDF;
using SBPDFSecurity;
using SBUtils;
using SecurePack;

namespace SecurePackLibrary
{
    public static class Utils
    {
        /// <summary>
        /// Digest identifiers handed to SecureBlackbox in place of the library's own HashAlgorithm
        /// values; GetTElHashAlgorithm is the only method that chooses among them.
        /// </summary>
        private const int SB_ALGORITHM_DGST_SHA1 = 28929;
        private const int SB_ALGORITHM_DGST_SHA256 = 28932;
        private const int SB_ALGORITHM_DGST_SHA384 = 28933;
        private const int SB_ALGORITHM_DGST_SHA512 = 28934;

        /// <summary>
        /// Registers both licence keys before initializing the PDF and PDF security modules;
        /// nothing is remembered between calls, so each call repeats all four steps.
        /// </summary>
        public static void InitializeSB()
        {
            string LicenseKey;

            LicenseKey = "<SECUREBLACKBOX_LICENSE_KEY_1>";
            SBUtils.__Global.SetLicenseKey(LicenseKey);

            LicenseKey = "<SECUREBLACKBOX_LICENSE_KEY_2>";
            SBUtils.__Global.SetLicenseKey(LicenseKey);

            SBPDF.__Global.Initialize();
            SBPDFSecurity.__Global.Initialize();
        }

        /// <summary>
        /// Metoda pro prevod pouzitych hashovacich algoritmu SecurePack na konstanty SecureBlackbox
        /// </summary>
        /// <param name="hashAlgorithm">SecurePack hash algorithm</param>
        /// <returns>Hodnota hashovaciho algoritmu, reprezentovana konstantou v knihovne SecureBlackbox</returns>
        public static int GetTElHashAlgorithm(HashAlgorithm hashAlgorithm)
        {
            // Any value other than the four listed, including an integer cast from outside the
            // enum's range, reaches the generic exception below.
            switch (hashAlgorithm)
            {
                case HashAlgorithm.SHA1:    return SB_ALGORITHM_DGST_SHA1;
                case HashAlgorithm.SHA256:  return SB_ALGORITHM_DGST_SHA256;
                case HashAlgorithm.SHA384:  return SB_ALGORITHM_DGST_SHA384;
                case HashAlgorithm.SHA512:  return SB_ALGORITHM_DGST_SHA512;

                default: throw new Exception("Unsupported hash algorithm used.");
            }
        }

        /// <summary>
        /// Funkce pro ziskani lehce obmeneneho jmena pokud dany
        /// soubor v dane adresari existuje pro zabraneni stejnych
        /// jmen v adresari.
        /// </summary>
        /// <param name="fileName">Nazev souboru</param>
        /// <param name="directoryName">Cilovy adresar</param>
        /// <returns>Validni jmeno pro ulozeni v danem adresari</returns>
        #region GetNotExistedFilePath

        public static string GetNotExistedFilePath(string fileName, string directoryName)
        {
            // Tries names until one is free. If "report.pdf" exists it tries "report(1).pdf", then
            // "report(2).pdf", and so on, and the counter restarts on every call. Only File.Exists
            // is checked, so a directory with the candidate name does not count as taken.
            string name = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);

            string retPath = Path.Combine(directoryName, fileName);

            int nr = 0;
            while (File.Exists(retPath))
            {
                nr++;
                retPath = Path.Combine(directoryName, name + "(" + nr + ")" + extension);
            }

            return retPath;
        }
        
        #endregion

        /// <summary>
        /// Metoda pro ziskani cesty pro doÄasnĂ˝ soubor, ktera je
        /// v systemovem adresari pro doÄasnĂ© ĂşloĹľiĹˇtÄ›.
        /// </summary>
        /// <param name="fileName">Nazev souboru</param>
        /// <returns>Kompletni cesta pro tvorbu doÄasnĂ©ho souboru</returns>
        #region GetTempFilePath

        public static string GetTempFilePath(string fileName)
        {
            // Only joins the system temp directory with the given name; it neither creates the
            // file nor checks whether one already exists there.
            return Path.Combine(Path.GetTempPath(), fileName);
        }

        #endregion

        /// <summary>
        /// Metoda pro kopirovani obsahu streamu do dalsich streamu.
        /// </summary>
        /// <param name="source">Stream se zdrojovymi daty</param>
        /// <param name="destiny">Stream do nehoz se nakopiruje obsah streamu source</param>
        #region CopyStream

        public static void CopyStream(Stream source, Stream destiny)
        {
            // Copies from the source's current position and loops until Read returns 0, so the
            // last pass writes zero bytes. Both streams are left open.
            byte[] buf = new byte[4096];
            int readNum;
            long sumNum = 0;

            do
            {
                readNum = source.Read(buf, 0, 4096);
                destiny.Write(buf, 0, readNum);

                sumNum += readNum;
            } while (readNum > 0);
        }

        /// <summary>
        /// Writes in chunks of at most 4096 bytes and stops after the first shorter chunk, so 10000
        /// bytes go out as 4096, 4096 and 1808. For an exact multiple such as 8192, a final
        /// zero-byte write ends the loop, and an empty array gives a single zero-byte write.
        /// </summary>
        public static void CopyBufferToStream(byte[] source, Stream destiny)
        {
            const int BUFF_SIZE = 4096;

            int toWrite;
            int written = 0;
            do
            {
                toWrite = source.Length - written;
                if (toWrite > BUFF_SIZE)
                {
                    toWrite = BUFF_SIZE;
                }

                destiny.Write(source, written, toWrite);

                written += toWrite;
            } while (toWrite == BUFF_SIZE);
        }

        /// <summary>
        /// Returns false if either array is null, even when both are, or if the lengths differ.
        /// Otherwise it compares byte by byte and stops at the first mismatch.
        /// </summary>
        public static bool CompareByteArrays(byte[] ba1, byte[] ba2)
        {
            if ((ba1 == null) || (ba2 == null) || (ba1.Length != ba2.Length))
            {
                return false;
            }

            for (int i = 0; i < ba1.Length; i++)
            {
                if (ba1[i] != ba2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Needs a stream that supports Length and Position, since the buffer is sized to the bytes
        /// left from the current position. It asks for up to 4096 bytes per read and stops once a
        /// read returns fewer; with 10000 bytes left it asks for 4096, 4096 and 1808. The stream is
        /// neither rewound nor closed.
        /// </summary>
        public static byte[] CopyStreamToBuffer(Stream source)
        {
            const int BUFF_SIZE = 4096;
            int readNum;
            int sumNum = 0;

            byte[] buff = new byte[source.Length - source.Position];
            
            do
            {
                long remainLength = buff.Length - sumNum;
                readNum = source.Read(buff, sumNum, (remainLength < BUFF_SIZE) ? (int)remainLength : BUFF_SIZE);
                sumNum += readNum;
            } while (readNum == BUFF_SIZE);

            return buff;
        }

        #endregion

        #region Check the OS

        #region dllImports

        /// <summary>
        /// Native call that fills the struct below. GetOSType uses it only for the service-pack
        /// string and the product type, and takes version numbers from Environment.OSVersion.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        #endregion

        [StructLayout(LayoutKind.Sequential)]
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;

            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;

            public int dwPlatformId;

            /// <summary>
            /// A fixed 128-character buffer, because the native struct stores the service-pack name
            /// inline rather than as a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;

            public Int16 wServicePackMajor;
            public Int16 wServicePackMinor;
            public Int16 wSuiteMask;

            /// <summary>
            /// GetOSType compares this with VER_NT_SERVER to reject server editions of version 6.
            /// </summary>
            public byte wProductType;
            public byte wReserved;
        }

        public enum OSType
        {
            Supported = 0,
            Unsupported = 1,
            UnsupportedXPServicePack = 2    // XP w/o service pack 3
        }

        /// <summary>
        /// Metoda na zjisteni podporovanosti systemu.
        /// </summary>
        public static OSType GetOSType()
        {
            // Returns Supported only for version 5.1 whose service-pack string is exactly "Service
            // Pack 3", and for non-server 6.x. Version 5.1 with any other string gives
            // UnsupportedXPServicePack. Everything else gives Unsupported, including a failed
            // GetVersionEx call, other major versions and non-NT platforms.
            const byte VER_NT_SERVER = 3;
            OperatingSystem os = Environment.OSVersion;
            OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();

            // GetVersionEx reads this size field to know which struct layout it has been given, so
            // it must be set before the call.
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            if (GetVersionEx(ref osVersionInfo))
            {
                int majorVersion = os.Version.Major;
                int minorVersion = os.Version.Minor;
                byte productType;

                switch (os.Platform)
                {
                    // Od Win95 dale: Major.Minor => 4.0, 4.1, 4.9
                    // Od WinNT 3.51: Major.Minor => 3.51, 4.0, 5.0, 5.1, 5.2, 6.0
                    case PlatformID.Win32NT:
                        productType = osVersionInfo.wProductType;

                        switch (majorVersion)
                        {
                            case 5:
                                switch (minorVersion)
                                {
                                    case 1:     // Windows XP

                                        // With or without Service Pack 3
                                        if (osVersionInfo.szCSDVersion == "Service Pack 3")
                                        {
                                            return OSType.Supported;
                                        }
                                        else
                                        {
                                            return OSType.UnsupportedXPServicePack;
                                        }
                                    default:    // Windows 2000, Win9x, WinME ...
                                        break;
                                }

                                break;

                            case 6:
                                // Any 6.x minor version passes as long as the product type is not
                                // server; a server edition falls through to Unsupported.
                                if (productType != VER_NT_SERVER)
                                {
                                    return OSType.Supported;
                                }
                                break;
                        }
                        break;

                    case PlatformID.Win32S:
                        break;
                    case PlatformID.Win32Windows:
                        break;
                    case PlatformID.WinCE:
                        break;
                    default:
                        break;
                }
            }

            return OSType.Unsupported;
        }

        #endregion
    }
}
