/*
 * Reads PDFCreator's ApplicationVersion from HKLM, using Wow6432Node on 64-bit Windows. The
 * version is accepted only when it equals one of the two listed versions, compared
 * case-insensitively.
 */
using System;
using Microsoft.Win32;

namespace Syneza.SecurePack.PdfConversion
{
    class WPDFCreatorVerze
    {
        // 0.9.8 a 0.9.9
        private const string ver098 = "0.9.8";
        private const string ver099 = "0.9.9";

        private readonly string[] SupportVersions = { ver098, ver099 };

        private bool Is64bitOS
        {
            get
            {
                return !(Environment.GetEnvironmentVariable("ProgramFiles(x86)") == null);
            }
        }

        private string GetVersionPDFCreator(out string ErrText)
        {           
            ErrText = String.Empty;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(Is64bitOS ? "SOFTWARE\\Wow6432Node\\PDFCreator\\Program" : @"SOFTWARE\PDFCreator\Program");
            if (key != null)
            {
                 // The value is trimmed before comparison. A missing value defaults to "" and so
                 // matches no supported version.
                 return (key.GetValue("ApplicationVersion", "") as string).Trim();
            }

            ErrText = ErrText + "- Nenalezena informace o verzi PDFcreator!";
            return String.Empty;

        }

       
        /// <summary>
        /// When the Program key is missing, the version is empty and an error text is set, so no
        /// entry matches and the result is false. The version that was read is returned in either
        /// case.
        /// </summary>
        private bool CheckVersionPDFCreator(out string version, out string ErrText )
        {
            // setreni verze
            version = GetVersionPDFCreator(out ErrText);

            foreach (string v in SupportVersions)
            {
                if (String.Compare(version, v, true) == 0)
                {
                    return true;
                }
            }
	        
            return false;
        }
    }
}
