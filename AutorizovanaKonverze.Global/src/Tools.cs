/*
 * Reads the common name from a certificate's subject or issuer name, and adds or removes the "EL
 * konverze" and "LE konverze" Explorer context-menu entries under HKEY_CLASSES_ROOT.
 * IntegrateToSystem delegates to SetOrRemoveContextMenuToRegistry. That method handles the ".pdf"
 * key first, then every key whose name starts with the default value of ".pdf". Each entry's
 * command starts this executable with the clicked file and the conversion direction as arguments.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.Windows.Forms;

namespace AutorizovanaKonverze.Global
{
    public static class Tools
    {
        /// <summary>
        /// Takes the text after the first "CN=" up to the next line break or the end. For a decoded
        /// name "CN=Test\r\nO=Org", CNindex is 0, ToIndex is 7 and Substring(3, 4) returns "Test".
        /// A name without "CN=" gives CNindex -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetIssuedFor(X500DistinguishedName subject)
        {
            string name = subject.Decode(X500DistinguishedNameFlags.UseNewLines);
            int CNindex = name.IndexOf("CN=");
            int ToIndex = name.Substring(CNindex).IndexOf("\r\n");
            if (ToIndex < 0)
                ToIndex = name.Substring(CNindex).Count();
            return name.Substring(CNindex + 3, ToIndex - 3);
        }

        public static string GetIssuerName(X500DistinguishedName issuer)
        {
            string name = issuer.Decode(X500DistinguishedNameFlags.UseNewLines);
            int CNindex = name.IndexOf("CN=");
            int ToIndex = name.Substring(CNindex).IndexOf("\r\n");
            if(ToIndex < 0)
                ToIndex = name.Substring(CNindex).Count();
            return name.Substring(CNindex + 3, ToIndex - 3);
        }

        /// <summary>
        /// Returns true when the ".pdf" key was updated; failures on the further type keys do not
        /// change the result.
        /// </summary>
        public static bool IntegrateToSystem(bool set)
        {
            return Tools.SetOrRemoveContextMenuToRegistry(set);
        }

        private static bool SetOrRemoveContextMenuToRegistry(bool setOrRemove)
        {
            //k těmto příponám registrujeme položku do kontextové nabídky
            bool successFlag = false;
            // The ".pdf" key is handled first, and if it fails the whole operation stops before
            // any other type key is touched.
            if (setOrRemove)
                successFlag = SetShellKeyToRegistry(".pdf");
            else
                successFlag = RemoveShellKeyFromRegistry(".pdf");
            if (!successFlag)
                return false;

            // The default value of ".pdf" names its file type. If the key cannot be opened at this
            // point, the result still counts as success.
            RegistryKey keyPDF = Registry.ClassesRoot.OpenSubKey(".pdf");
            if (keyPDF == null)
                return true;
            Object baseTypeObj = keyPDF.GetValue(null);
            if (baseTypeObj != null)
            {
                string baseType = baseTypeObj.ToString();
                //přidáme do kontextové nabídky libovolného souboru u kterého je základní typ stejný jako u formátu PDF
                var allLinks = Registry.ClassesRoot.GetSubKeyNames();

                // Example: with a default value "Type.Doc", both "Type.Doc" and "Type.Doc.2" match
                // and receive the same entries. The return values of these calls are ignored.
                var uniqueTypes = allLinks.Where(k => k.StartsWith(baseType)).ToList(); //všechny unikátní podtypy, jako baseType je typicky acroexch.document
                //"budeme přidávat kontextovou položku do všech podtypů, které mají baseType (en.wikipedia.org/wiki/Windows_Registry)
                //například pro {name=".qdf"; value="acroexch.document.8"}
                foreach (var fileTypeKey in uniqueTypes)
                {
                    if (setOrRemove)
                        SetShellKeyToRegistry(fileTypeKey);
                    else
                        RemoveShellKeyFromRegistry(fileTypeKey);
                }
            }
            return true;
        }

        /// <summary>
        /// Creates fileTypeKey\shell\&lt;verb&gt;\command for both verbs. The command line goes
        /// into the command key's default value, and the verb name into the verb key's default
        /// value, which Explorer shows as the menu text. Any exception, such as missing write
        /// access to HKEY_CLASSES_ROOT, returns false.
        /// </summary>
        private static bool SetShellKeyToRegistry(string fileTypeKey)
        {
            string eLkeyName = "EL konverze";
            string eLkeyNameCZ = "EL konverze";
            string lEkeyName = "LE konverze";
            string lEkeyNameCZ = "LE konverze";
            // Explorer replaces %1 with the clicked file's path, so the program receives the path
            // followed by "EL" or "LE". The quotes keep paths that contain spaces as a single
            // argument.
            string eLcommand = string.Format("\"{0}\" \"%1\" \"EL\"", Application.ExecutablePath);
            string lEcommand = string.Format("\"{0}\" \"%1\" \"LE\"", Application.ExecutablePath);

            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(fileTypeKey, true);
                if (key == null)
                {
                    key = Registry.ClassesRoot.CreateSubKey(fileTypeKey);
                    if (key == null)
                        return false;
                }
                key = Registry.ClassesRoot.OpenSubKey(fileTypeKey + "\\shell", true);
                if (key == null)
                {
                    key = Registry.ClassesRoot.CreateSubKey(fileTypeKey + "\\shell");
                    if (key == null)
                        return false;
                }
                string elPath = eLkeyName + "\\command";
                string lePath = lEkeyName + "\\command";
                RegistryKey elConvert = key.CreateSubKey(elPath);
                RegistryKey leConvert = key.CreateSubKey(lePath);
                // Returns false when the EL command key could not be created, and the LE entry is
                // then not filled in.
                if (elConvert != null)
                {
                    elConvert.SetValue("", eLcommand);
                    elConvert.Close();
                    RegistryKey convSubkeyEL = key.OpenSubKey(eLkeyName, true);
                    if (convSubkeyEL != null)
                    {
                        convSubkeyEL.SetValue("", eLkeyNameCZ);
                        convSubkeyEL.Close();
                    }
                }
                else
                    return false;

                if (leConvert != null)
                {
                    leConvert.SetValue("", lEcommand);
                    leConvert.Close();
                    RegistryKey convSubkeyLE = key.OpenSubKey(lEkeyName, true);
                    if (convSubkeyLE != null)
                    {
                        convSubkeyLE.SetValue("", lEkeyNameCZ);
                        convSubkeyLE.Close();
                    }
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
            return true;
        }
        /// <summary>
        /// Missing type or shell keys count as success because there is nothing to remove. Existing
        /// verb subtrees are deleted together with their command keys, and any exception returns
        /// false.
        /// </summary>
        private static bool RemoveShellKeyFromRegistry(string fileTypeKey)
        {
            string eLkeyName = "EL konverze";
            string lEkeyName = "LE konverze";
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(fileTypeKey, true);
                if (key == null)
                    return true;
                key = Registry.ClassesRoot.OpenSubKey(fileTypeKey + "\\shell", true);
                if (key == null)
                    return true;
                if (key.OpenSubKey(eLkeyName, true) != null)
                    key.DeleteSubKeyTree(eLkeyName);
                if (key.OpenSubKey(lEkeyName, true) != null)
                    key.DeleteSubKeyTree(lEkeyName);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
            return true;
        }
    }
}
