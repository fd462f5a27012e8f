/*
 * Persists the trial expiry date as an encrypted file. Save serializes the object to XML in
 * memory, encrypts the bytes with Crypto.EncryptOneOff and writes them to the licence path. Load
 * reverses this: it reads the whole file, decrypts it to a reader and deserializes it. Both sides
 * must use the same XmlSerializer type and the matching one-off crypto pair.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Security.Principal;
using System.Security.Cryptography;
using SecurePackCommon;


namespace SecurePack
{
    public class LicenceTrial
    {
        /// <summary>
        /// This is the only instance data XmlSerializer writes; the static path fields below are
        /// not serialized.
        /// </summary>
        public DateTime TrialExpirationDate;

        public LicenceTrial()
        {

        }

        static readonly string trialLicenseDirectory = SecurePackCommon.Paths.LicenceDir;
        static readonly string trialLicenseFile = SecurePackCommon.Paths.LicenceTrialFilename;

        public void Save()
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(LicenceTrial));
            using (MemoryStream msString = new MemoryStream())
            {
                // Serialization sits outside the try, so its errors reach the caller, while file
                // errors below are swallowed.
                xmlSer.Serialize(msString, this);

                try
                {
                    if (!Directory.Exists(trialLicenseDirectory))
                        Directory.CreateDirectory(trialLicenseDirectory);

                    using (FileStream fsSave = new FileStream(trialLicenseFile, FileMode.Create))
                    {
                        using (BinaryWriter bw = new BinaryWriter(fsSave))
                        {
                            // BinaryWriter writes a byte array raw, with no length prefix, so Load
                            // can treat the whole file as ciphertext.
                            bw.Write(SecurePackLibrary.Crypto.EncryptOneOff(msString.ToArray()));
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore exceptions
                }
            }
        }

        public static LicenceTrial Load()
        {
            LicenceTrial lic = null;

            try
            {
                if (File.Exists(trialLicenseFile))
                {
                    byte[] licenceFileContent;

                    using (FileStream fsLicence = new FileStream(trialLicenseFile, FileMode.Open))
                    {
                        licenceFileContent = new byte[fsLicence.Length];
                        fsLicence.Read(licenceFileContent, 0, licenceFileContent.Length);
                    }

                    XmlSerializer xmlDes = new XmlSerializer(typeof(LicenceTrial));

                    using (StreamReader sr = SecurePackLibrary.Crypto.DecryptToSreamReaderOneOff(licenceFileContent))
                    {
                        lic = (LicenceTrial)xmlDes.Deserialize(sr);
                    }
                }
            }
            catch (Exception)
            {
                // Ignore exception
            }

            // A null result means either that no file exists or that reading, decrypting or
            // parsing failed.
            return lic;
        }
    }
}
