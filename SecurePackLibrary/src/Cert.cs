using System;
using System.Text;

using System.Security.Cryptography.X509Certificates;

namespace SecurePackLibrary
{
    /// <summary>
    /// Helpers that link SecureBlackbox certificates to the Windows certificate store and format
    /// certificate data for display.
    /// </summary>
    public static class Cert
    {
       
       /// <summary>
       /// Show certificate detail in system dialog        
       /// If certificate is not in CurrentUser/My certificate store then nothing happened
       /// </summary>
       /// <param name="certificate">Certificate</param>
       /// <param name="hwndParent">Handle to the parent window. This parameter can be zero if you do not for the dialog box to have a parent</param>       
        static public void ShowCertDetailSystemDialog(SBX509.TElX509Certificate certificate, IntPtr hwndParent)
        {
            if (certificate == null)
            {
                return;
            }            

            // The thumbprint is requested in lower case so it compares with the lowered store
            // thumbprints below; the two must stay in the same case.
            string thumbprint = SBUtils.__Global.DigestToStr160(certificate.GetHashSHA1(), true);

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);


            X509Certificate2Enumerator myEnumerator = store.Certificates.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                X509Certificate2 cert = myEnumerator.Current;
                // Every matching certificate opens its own dialog, so a duplicate thumbprint in
                // the store shows the dialog more than once.
                if (cert.Thumbprint.ToLower() == thumbprint)
                {
                    X509Certificate2UI.DisplayCertificate(cert, hwndParent);
                }                        
            }
            // Close is skipped if the dialog or the enumeration throws.
            store.Close();

        }

        /// <summary>
        /// Returns the SHA-1 thumbprint as hex text, or null for a null certificate.
        /// </summary>
        static public string GetCertThumbprint(SBX509.TElX509Certificate certificate, bool lowerCase)
        {
            if (certificate == null)
            {
                return null;
            }

            string thumbprint = SBUtils.__Global.DigestToStr160(certificate.GetHashSHA1(), lowerCase);

            return thumbprint;
        }


        /// <summary>
        /// Lower case is the default because SetUpSigningCerts keys its lookup on this form and
        /// CertValidation.CertThumbprint has to match it.
        /// </summary>
        static public string GetCertThumbprint(SBX509.TElX509Certificate certificate)
        {
            return GetCertThumbprint(certificate, true);
        }


        /// <summary>
        /// Formats bytes as space-separated lower-case hex pairs, so { 0x0A, 0xFF } becomes "0a
        /// ff". An empty array gives an empty string, and a null array throws.
        /// </summary>
        static public string SerialNumToHexadecimalString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte oneByte in data)
            {
                sb.Append(oneByte.ToString("x2").ToLower());
                sb.Append(" ");
            }


            // Trim removes only the trailing space left after the last pair.
            return sb.ToString().Trim();

        }


    }

}
