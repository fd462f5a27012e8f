/*
 * Groups fixed string and integer values into nested static classes so that other code compares
 * against one spelling. CertUtils.CheckCertificatePath returns CertStates values, and its callers
 * test the result against OK. CertErrors holds Czech messages for four of those states.
 * CertInfoLabels and UserInfoLabels hold key names. Each value is a get-only static property that
 * returns a literal, so repeated reads give equal strings and no instance of Constants is needed.
 */
namespace AutorizovanaKonverze.Global
{
    public class Constants
    {

        public Constants() { }

        public static class UserInfoLabels
        {
            public static string login
            {
                get { return "login"; }
            }
        }

        /// <summary>
        /// Key names for the four certificate settings: its location, thumbprint, state and
        /// password.
        /// </summary>
        public static class CertInfoLabels
        {
            public static string path
            {
                get { return "path"; }
            }

            public static string thumbprint
            {
                get { return "thumbprint"; }
            }

            public static string state
            {
                get { return "state"; }
            }

            public static string password
            {
                get { return "password"; }
            }
        }

        /// <summary>
        /// Only OK means the certificate is usable, and every other value names one failure.
        /// CheckCertificatePath can return OK, doesntExistInFile, fileCorrupted,
        /// passwordDoesntMatch, thumbprintDoesntMatch or unknownError. It does not return
        /// doesntExistInStore or timeInvalid.
        /// </summary>
        public static class CertStates
        {
            public static string OK
            {
                get { return "OK"; }
            }

            public static string doesntExistInStore
            {
                get { return "doesntExistInStore"; }
            }

            public static string doesntExistInFile
            {
                get { return "doesntExistInFile"; }
            }

            public static string passwordDoesntMatch
            {
                get { return "passwordDoesntMatch"; }
            }

            public static string thumbprintDoesntMatch
            {
                get { return "thumbprintDoesntMatch"; }
            }

            public static string fileCorrupted
            {
                get { return "fileCorrupted"; }
            }

            public static string timeInvalid
            {
                get { return "timeInvalid"; }
            }

            public static string unknownError
            {
                get { return "unknownError"; }
            }
        }

        /// <summary>
        /// Czech display words telling whether a user has a certificate assigned.
        /// </summary>
        public static class UserHasCertificate
        {
            public static string Has
            {
                get { return "přiřazen"; }
            }

            public static string Hasnt
            {
                get { return "nepřiřazen"; }
            }

        }

        /// <summary>
        /// The property names repeat four of the CertStates names. There is no message here for OK,
        /// passwordDoesntMatch, thumbprintDoesntMatch or unknownError.
        /// </summary>
        public static class CertErrors
        {
            public static string doesntExistInStore
            {
                get { return "Certifikát v úložišti certifikátů neexistuje"; }
            }

            public static string doesntExistInFile
            {
                get { return "Certifikát v daném umístění neexistuje"; }
            }

            public static string fileCorrupted
            {
                get { return "Soubor certifikátu je poškozen"; }
            }

            public static string timeInvalid
            {
                get { return "Platnost certifikátu vypršela"; }
            }
        }

        /// <summary>
        /// Distinct integer ids 1, 2 and 3 for the three named entries. Changing one changes the id
        /// that every caller uses.
        /// </summary>
        public static class SettingsDbId
        {
            public static int globalSettings
            {
                get { return 1; }
            }

            public static int conversionInfo
            {
                get { return 2; }
            }

            public static int globalConversionInfo
            {
                get { return 3; }
            }
        }

    }
}
