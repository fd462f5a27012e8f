/*
 * Keeps application-wide settings (licence type, dates and users) and stores them as an XML
 * document that is encrypted before it is written to one file. Save serializes the whole object
 * into memory, encrypts the bytes and overwrites the file. Load reverses this, or creates and
 * saves a default instance when no file exists. When reading fails, Load moves the file aside with
 * an .error suffix, asks the application to exit and returns null, so a later Load finds no file
 * and starts from defaults.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SecurePackCommon.Logging;
using SecurePackLibrary;

namespace SecurePack
{
    /// <summary>
    /// GlobalConfig.
    /// </summary>
    public class ConfigGlobal
    {
        /// <summary>
        /// XmlSerializer reads and writes these public fields; the nullable types let a fresh
        /// config hold no value for them.
        /// </summary>
        public LicenceType? LicenceType;
        public DateTime? LastRunLocalDate;
        public DateTime? TrialExpirationDate;
        /// <summary>
        /// Created up front, so a new instance, or a deserialized one whose file has no users,
        /// holds an empty collection rather than null.
        /// </summary>
        public Users Users = new Users();

        public bool Save()
        {
            // Serialization runs before the try block, so its exceptions are not caught here and
            // reach the caller.
            var sz = new XmlSerializer(typeof (ConfigGlobal));
            var msInput = new MemoryStream();
            sz.Serialize(msInput, this);
            try
            {
                // FileMode.Create replaces any existing file, and FileShare.None keeps others from
                // opening it while it is written.
                using (var fs = new FileStream(Paths.GlobalConfigDirAndFileName, FileMode.Create, FileAccess.Write,
                                               FileShare.None))
                {
                    using (var bw = new BinaryWriter(fs))
                    {
                        // BinaryWriter.Write(byte[]) writes only the encrypted bytes, with no
                        // length prefix, so Load can treat the whole file as the ciphertext.
                        bw.Write(Crypto.EncryptOneOff(msInput.ToArray()));
                    }
                }
            }
            catch (FormatException fe)
            {
                Log.Error(fe);
                MessageBox.Show(
                    "Chyba při ukládání do souboru " + Paths.GlobalConfigDirAndFileName + ".",
                    "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (IOException ioe)
            {
                Log.Error(ioe);
                MessageBox.Show(
                    "Nelze vytvořit soubor " + Paths.GlobalConfigDirAndFileName + ".",
                    "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                msInput.Close();
            }
            return true;
        }

        public static ConfigGlobal Load()
        {
            if (File.Exists(Paths.GlobalConfigDirAndFileName) == false)
            {
                var ccs = new ConfigGlobal();
                // Writing the defaults now means the next Load reads this file instead of creating
                // another.
                ccs.Save();
                return ccs;
            }


            try
            {
                byte[] bytes;
                ConfigGlobal ccs = null;
                using (var fs = new FileStream(Paths.GlobalConfigDirAndFileName, FileMode.Open))
                {
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                }

                {
                    var sz = new XmlSerializer(typeof (ConfigGlobal));
                    using (var srCentral = Crypto.DecryptToSreamReaderOneOff(bytes))
                    {
                        ccs = (ConfigGlobal) sz.Deserialize(srCentral);
                    }
                    return ccs;
                }
            }
            catch (FormatException fe)
            {
                Log.Error(fe);
                MessageBox.Show(
                    "Chyba při čtení obsahu konfiguračního souboru " + Paths.GlobalConfigDirAndFileName + ".",
                    "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BackUpAndDeleteFile(Paths.GlobalConfigDirAndFileName, ".error", true);
                Application.Exit();
                // Application.Exit only asks the message loops to close, so execution continues
                // and callers receive null.
                return null;
            }
            catch (IOException ioe)
            {
                Log.Error(ioe);
                MessageBox.Show(
                    "Nelze přečíst konfigurační soubor " + Paths.GlobalConfigDirAndFileName + ".",
                    "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BackUpAndDeleteFile(Paths.GlobalConfigDirAndFileName, ".error", true);
                Application.Exit();
                return null;
            }
            catch (Exception e)
            {
                Log.Error(e);
                MessageBox.Show(
                    "Chyba při čtení konfiguračního souboru " + Paths.GlobalConfigDirAndFileName + ".",
                    "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BackUpAndDeleteFile(Paths.GlobalConfigDirAndFileName, ".error", true);
                Application.Exit();
                return null;
            }
        }

        /// <summary>
        /// Copies the file to its name plus the suffix, overwriting an earlier backup, then deletes
        /// the original; both calls share one try block, so a failed copy skips the delete, and
        /// errors are only logged.
        /// </summary>
        private static void BackUpAndDeleteFile(string filename, string addSuffix, bool replaceExisting)
        {
            try
            {
                File.Copy(filename, filename + addSuffix, true);
                File.Delete(filename);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
