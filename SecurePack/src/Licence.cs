/*
 * Decides at start-up which licence the application runs under and keeps that choice in the global
 * configuration reached through SMainForm._Instance._ConfigGlobal. Load reads the stored licence
 * type and asks through LicenceDialog when none is stored. It then either decrypts and
 * deserializes a full licence file or builds a trial licence in memory. A full licence is rejected
 * when the application's link date is later than its expiration date. A trial is rejected when the
 * last recorded run date lies in the future or the trial period is over, and each rejection clears
 * the stored type, saves and calls Load again.
 */
namespace SecurePack
{
    using SecurePackCommon.Logging;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// Skupina licencí. Určuje, o jakou licenci se jedná.
    /// </summary>
    [XmlRoot(ElementName = "license")]
    public class Licence
    {
        /// <summary>
        /// XML-serialized licence fields; an element missing from the file leaves its field null.
        /// </summary>
        public string id;
        public DateTime? issueDate;
        public DateTime? expirationDate;
        public string owner;
        public string name;
        public string generator;
        public string issuer;
        static readonly string licenceDirectory = SecurePackCommon.Paths.LicenceDir;
        /// <summary>
        /// SaveFullLicence copies into this path and the parameterless LoadFullLicence reads from
        /// it.
        /// </summary>
        static readonly string licenceFilename = SecurePackCommon.Paths.LicenceFilename;

        static readonly string licenceTrialFilename = SecurePackCommon.Paths.LicenceTrialFilename;

        /// <summary>
        /// Licence chosen by the last Load call, null before that or when the stored type is
        /// neither Trial nor Profi or the full file cannot be read.
        /// </summary>
        [XmlIgnore]
        public static Licence loadedLicence = null;

        /// <summary>
        /// Passed to the LicenceDialog constructor when Load finds no stored licence type.
        /// </summary>
        [XmlIgnore]
        public static bool beforeLogin = true;

        /// <summary>
        /// Key and IV for the Rijndael decryptor in LoadFullLicence, 32 bytes each, matching a
        /// 256-bit key and the 256-bit block size that CBC needs for its IV.
        /// </summary>
        static byte[] initVectorBytes = new byte[32];
        static byte[] keyBytes = new byte[32];

        /// <summary>
        /// Nahraje licenci.
        /// Pokud je nastaven default licence na hodnotu null, ptá se uživatel jakou licenci bude používat.
        /// </summary>
        /// <param name="showOnStart">
        /// Pokud je příznak true, pak se při spuštění aplikace ptá uživatel, zda licenci chce postoupit. Pokud je false, pak licenci nepostupuje.
        /// </param>
        /// <returns>false pokud uživatel zruší výběr licence, jinak true</returns>
        public static bool Load(bool showOnStart)
        {
            // Set once the user has picked a type in this call, so the optional start-up dialog
            // below is not shown a second time.
            bool asked = false;
            if (SMainForm._Instance._ConfigGlobal.LicenceType == null)
            {
                using (Controls.LicenceDialog ld = new SecurePack.Controls.LicenceDialog(beforeLogin))
                {
                    if (ld.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        return false;

                    asked = true;
                }
            }

            // The type is read from the config again, so the dialog's choice has to end up there;
            // if it is still null, this cast of a null nullable enum throws
            // InvalidOperationException.
            LicenceType licenceType = (LicenceType)SMainForm._Instance._ConfigGlobal.LicenceType;

            loadedLicence = LoadLicenceByType(licenceType);

            if (licenceType == LicenceType.Profi)
            {
                CheckProfiLicence(loadedLicence);
            }
            else if (licenceType == LicenceType.Trial)
            {
                // A last-run date later than today means the system clock was set back, so the
                // trial is revoked and Load(false) asks again; execution then still continues to
                // the expiry check below.
                if (SMainForm._Instance._ConfigGlobal.LastRunLocalDate != null &&
                    ((DateTime)SMainForm._Instance._ConfigGlobal.LastRunLocalDate) > DateTime.Today)
                {
                    SMainForm._Instance._ConfigGlobal.LicenceType = null;
                    SMainForm._Instance._ConfigGlobal.Save();

                    MessageBox.Show("Se systémovým časem bylo manipulováno. Trial licenci nelze dále používat.", "Licence", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    Load(false);
                }

                // The trial ends on its expiration day itself: with the expiration equal to today,
                // the check is true and the type is reset.
                if (GetTrialExpirationDate() <= DateTime.Today)
                {
                    SMainForm._Instance._ConfigGlobal.LicenceType = null;
                    SMainForm._Instance._ConfigGlobal.Save();

                    Load(false);
                }
                else if (showOnStart && !asked)
                {
                    // Lets a trial user switch on a normal start when no choice was made in this
                    // call; picking Profi runs the full-licence check on the freshly loaded file.
                    using (Controls.LicenceDialog ld = new Controls.LicenceDialog(true))
                    {
                        ld.ShowDialog();

                        if (ld._SelectedLicenceType == LicenceType.Profi)
                        {
                            CheckProfiLicence(LoadLicenceByType(ld._SelectedLicenceType));
                        }
                    }
                }
            }


            // The last-run date only moves forward: a date two days ago becomes today, a future
            // date is left as it is, so the tamper check compares against the latest day seen.
            if (SMainForm._Instance._ConfigGlobal.LastRunLocalDate == null ||
                    ((DateTime)SMainForm._Instance._ConfigGlobal.LastRunLocalDate) < DateTime.Today)
            {
                SMainForm._Instance._ConfigGlobal.LastRunLocalDate = DateTime.Today;
                SMainForm._Instance._ConfigGlobal.Save();
            }

            return true;
        }

        /// <summary>
        /// Accepts a full licence without an expiration date, or one whose expiration is on or
        /// after the application's link date, so the licence limits which builds may run, not the
        /// current day. A null or too-old licence shows a message, clears the stored type, saves
        /// and re-enters Load(false).
        /// </summary>
        private static void CheckProfiLicence(Licence licence)
        {
            bool ok = false;
            if (licence == null)
            {
                MessageBox.Show("Licenční soubor není v pořádku.", "Licence", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (licence.expirationDate != null)
            {
                // Example: a build linked on day 5 with expiration day 5 passes, because the
                // comparison is strictly greater; linked on day 6, it is rejected.
                DateTime compilationDate = GetApplicationCompilationDate();
                DateTime expirationDate = (DateTime)licence.expirationDate;

                if (compilationDate > expirationDate)
                {
                    MessageBox.Show("Je nám líto, ale na tuto verzi aplikace se Vaše licence již nevztahuje." +
                        "\n\n" +
                        "Datum vypršení platnosti licence: " + expirationDate.ToShortDateString() + "." +
                        "\nDatum vydání této verze aplikace: " + compilationDate.ToShortDateString() + "." +
                        "\n\n" +
                        "Pokud máte zájem o novou licenci, kontaktujte nás!\n\n" +
                        "Vaši stávající licenci můžete využívat s verzemi aplikace, které byly vydány před datem vypršení platnosti této licence.", "Licence", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else
                    ok = true;
            }
            else
                ok = true;

            if (!ok)
            {
                SMainForm._Instance._ConfigGlobal.LicenceType = null;
                SMainForm._Instance._ConfigGlobal.Save();

                Load(false);
            }
        }
        /// <summary>
        /// Vytvoří Trial licenci
        /// </summary>
        /// <returns>Instance zkušební Trial licence</returns>
        private static Licence MakeTrialLicence()
        {
            // The trial licence has no id, owner or expiration; its end is tracked separately by
            // GetTrialExpirationDate.
            Licence trial = new Licence()
            {
                name = "Trial",
                issuer = "RENBERA, s.r.o.",
                issueDate = DateTime.Now
            };
            return trial;
        }

        /// <summary>
        /// Získá instanci licence podle parametru
        /// </summary>
        /// <param name="licenceType">Typ licence, kterou chceme načíst</param>
        /// <returns>Instance načtené licence nebo null</returns>
        private static Licence LoadLicenceByType(LicenceType licenceType)
        {
            // Any other type yields null, which Load stores as loadedLicence without further
            // checks.
            switch (licenceType)
            {
                case LicenceType.Trial:
                    return MakeTrialLicence();
                case LicenceType.Profi:
                    return LoadFullLicence();
                default: return null;
            }
        }

        /// <summary>
        /// Načte ostrou licenci.
        /// </summary>
        /// <returns>Instance ostré licence nebo null pokud nelze načíst</returns>
        public static Licence LoadFullLicence()
        {
            // Any exception from the path overload, already logged there, becomes null, which
            // CheckProfiLicence treats as a broken licence file.
            try
            {
                return LoadFullLicence(licenceFilename);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Načte ostrou licenci ze souboru.
        /// </summary>
        /// <param name="licenceFilename">Název souboru s licencí</param>
        /// <returns>Instance ostré licence nebo null pokud nelze načíst</returns>
        public static Licence LoadFullLicence(string licenceFilename)
        {
            try
            {
                // A missing file gives null instead of an exception.
                if (File.Exists(licenceFilename))
                {
                    // Rijndael with a 256-bit block size, CBC mode and zero padding; the file must
                    // hold the ciphertext as hexadecimal text, two digits per byte.
                    ICryptoTransform des = new RijndaelManaged
                    {
                        Mode = CipherMode.CBC,
                        BlockSize = 256,
                        Padding = PaddingMode.Zeros
                    }
                        .CreateDecryptor(keyBytes, initVectorBytes);
                    // Odd-length text makes HexString2Bytes return null, and the MemoryStream
                    // constructor then throws; this and any parse or decryption error is logged
                    // and rethrown below.
                    byte[] encrypted = HexString2Bytes(File.ReadAllText(licenceFilename));
                    using (MemoryStream ms = new MemoryStream(encrypted))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, des, CryptoStreamMode.Read))
                        {
                            // Deserializes straight from the decrypting stream; the root element
                            // must be named license, per the XmlRoot attribute.
                            XmlSerializer serializer = new XmlSerializer(typeof(Licence));
                            return (Licence)serializer.Deserialize(cs);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Error(ex, false);
                throw;
            }
        }

        public void Save()
        {

        }
        /// <summary>
        /// Získá datum vypršení platnosti zkušební doby
        /// </summary>
        /// <returns>DateTime reprezentace data vypršení platnosti zkušební doby</returns>
        public static DateTime GetTrialExpirationDate()
        {
            // Takes the earlier of the two stored end dates, from the global config and from the
            // LicenceTrial record, so either one alone still limits the trial; a missing one
            // counts as today plus 30 days. Example: config says day 20, no LicenceTrial record,
            // today is day 1, so day 20 is compared with day 31 and day 20 wins.
            LicenceTrial ltr = LicenceTrial.Load();

            DateTime expirationByGlobal = (SMainForm._Instance._ConfigGlobal.TrialExpirationDate == null ?
            DateTime.Today.AddDays(30) : (DateTime)SMainForm._Instance._ConfigGlobal.TrialExpirationDate);

            DateTime expirationByTrial = (ltr == null ? DateTime.Today.AddDays(30) : ltr.TrialExpirationDate);

            DateTime expiration = expirationByGlobal < expirationByTrial ? expirationByGlobal : expirationByTrial;

            return expiration;
        }

        /// <summary>
        /// Uloží datum vypršení platnosti trial licence.
        /// </summary>
        /// <param name="date">Datum vypršení platnosti</param>
        public static void SetTrialExpirationDate(DateTime date)
        {
            // Writes the date into both stores, saving each only when its stored value differs;
            // the LicenceTrial record is replaced by a new instance rather than edited.
            if ((SMainForm._Instance._ConfigGlobal.TrialExpirationDate == null || SMainForm._Instance._ConfigGlobal.TrialExpirationDate != date))
            {
                SMainForm._Instance._ConfigGlobal.TrialExpirationDate = date;
                SMainForm._Instance._ConfigGlobal.Save();
            }

            LicenceTrial ltr = LicenceTrial.Load();

            if (ltr == null || ltr.TrialExpirationDate != date)
            {
                ltr = new LicenceTrial();
                ltr.TrialExpirationDate = date;

                ltr.Save();
            }
        }

        /// <summary>
        /// Získá datum překladu aplikace
        /// </summary>
        private static DateTime GetApplicationCompilationDate()
        {
            // Cut to midnight so CheckProfiLicence compares whole days.
            DateTime compilationDate = SMainForm.GetLinkerTimestamp();
            return new DateTime(compilationDate.Year, compilationDate.Month, compilationDate.Day);
        }

        /// <summary>
        /// Reads two hex digits per byte, so "0aff" gives {0x0A, 0xFF}; null or odd-length input
        /// gives null, and a non-hex pair makes int.Parse throw FormatException.
        /// </summary>
        private static byte[] HexString2Bytes(string hexString)
        {
            if (hexString == null) return null;
            int len = hexString.Length;
            if (len % 2 == 1) return null;
            int len2 = len / 2;
            byte[] bytes = new byte[len2];
            for (int i = 0; i != len2; i++)
            {
                bytes[i] = (byte)int.Parse(hexString.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        /// <summary>
        /// Inverse of HexString2Bytes in lower case, with a single digit padded by a leading 0, so
        /// {0x0A, 0xFF} gives "0aff".
        /// </summary>
        private static string Bytes2HexString(byte[] b)
        {
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)
            {
                string hex = String.Format("{0:x}", b[i]);
                if (hex.Length == 1)
                    hex = "0" + hex;
                result += hex;
            }
            return result;
        }

        /// <summary>
        /// Copies the chosen file over the fixed licence path, overwriting any existing one; its
        /// content is not decrypted here, so a bad file only surfaces at the next LoadFullLicence.
        /// Copy errors are logged and reported as false.
        /// </summary>
        public static bool SaveFullLicence(string licenseFile)
        {
            try
            {
                File.Copy(licenseFile, licenceFilename, true);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Typ licence: Full. Nelze uložit licenční soubor!", ex, true);
                return false;
            }
        }
    }

}
