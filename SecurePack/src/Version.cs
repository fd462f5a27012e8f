/*
 * Checks a remote XML feed for a newer release. Load downloads and deserializes a Version record
 * from a URL. CheckForUpdates tries the configured address and, if that yields nothing, the second
 * address, turning network and parse failures into an exception returned through the out
 * parameter. IsThereNewVersion parses the record's CurrentVersion into a Ver and compares it with
 * the compiled-in thisVersionString, ordering by major, then minor, then build.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace SecurePack
{
    public class Version
    {
        public class Ver : IComparable
        {
            public int Major, Minor, Build;

            public Ver()
            {
            }

            /// <summary>
            /// An unparseable string leaves all three parts at 0, so such a feed value compares
            /// lower than any real version and reports no update.
            /// </summary>
            public Ver(string version)
            {
                Ver ver;
                if (TryParse(version, out ver))
                {
                    this.Major = ver.Major; this.Minor = ver.Minor; this.Build = ver.Build;
                }
            }

            public static bool TryParse(string version, out Ver ver)
            {
                ver = null;
                string[] parts = version.Split('.');
                if (parts.Length == 3)
                {
                    ver = new Ver();
                    if (Int32.TryParse(parts[0], out ver.Major) &&
                        Int32.TryParse(parts[1], out ver.Minor) &&
                        Int32.TryParse(parts[2], out ver.Build))
                    {
                        return true;
                    }
                }
                return false;
            }


            public int CompareTo(object obj)
            {
                if (obj is Ver)
                {
                    Ver v = (Ver)obj;
                    if ((this.Major == v.Major) && (this.Minor == v.Minor) && (this.Build == v.Build))
                        return 0;

                    // Fields are compared in order and the first difference decides: 1.12.0
                    // against 1.11.9 returns 1 because Minor 12 beats 11, even though Build 0 is
                    // lower.
                    if ((this.Major > v.Major) ||
                        ((this.Major == v.Major) && (this.Minor > v.Minor)) ||
                        ((this.Major == v.Major) && (this.Minor == v.Minor) && (this.Build > v.Build)))
                        return 1;

                    return -1;
                }
                else
                    throw new ArgumentException("Object is not a Ver");
            }

            public override string ToString()
            {
                return Major + "." + Minor + "." + Build;
            }
        }

        public const string thisVersionString = "1.12.0";
        public static Ver thisVersion = new Ver(thisVersionString);

        public string CurrentVersion;
        public string Date;
        public string Link;
        public string Note;

        // appSettings "UpdateVersionUrl" (SecurePack.exe.config) nahradí výchozí adresu.
        private static string address1 = System.Configuration.ConfigurationSettings.AppSettings["UpdateVersionUrl"] ?? "http://updates.example/version.xml";
        /// <summary>
        /// The second address is tried only when the first produced no record, and it is skipped
        /// while empty.
        /// </summary>
        private static string address2 = "";


        public Version()
        {
        }


        public static Version Load(string httpAddress)
        {
            Version x = null;

            System.Net.WebRequest myRequest = System.Net.WebRequest.Create(httpAddress);
            using (System.Net.WebResponse myResponse = myRequest.GetResponse())
            {
                XmlSerializer reader = new XmlSerializer(typeof(Version));
                
                using (StreamReader sr = new StreamReader(myResponse.GetResponseStream()))
                {
                    // A body that does not match the Version XML makes XmlSerializer throw
                    // InvalidOperationException, which CheckForUpdates catches.
                    x = (Version)reader.Deserialize(sr);
                }
            }
           
            return x;
        }

        private static Version CheckForUpdates(string address, out Exception ex)
        {
            Version version = null;
            ex = null;
            // Other exception types, such as a malformed URL rejected by WebRequest.Create, are
            // not caught and propagate to the caller.
            try
            {
                version = Load(address);
            }
            catch (System.Net.WebException wex)
            {
                ex = new Exception("Nepodařilo se spojit s aktualizačním serverem. " + wex.Message);
            }
            catch (InvalidOperationException)
            {
                ex = new Exception("Došlo k problému při zjišťování aktuální verze aplikace, kontaktujte prosím dodavatele.");
            }
            return version;
        }

        private static Version CheckForUpdates(out Exception ex)
        {
            Version version = null;
            ex = null;
            
            if (!string.IsNullOrEmpty(address1))
            {
                version = CheckForUpdates(address1, out ex);
            }

            // ex keeps the last attempt's error; if the fallback runs, the first attempt's error
            // is replaced.
            if ((version == null) && (!string.IsNullOrEmpty(address2)))
            {
                version = CheckForUpdates(address2, out ex);
            }

            return version;
        }

        public static bool IsThereNewVersion(out Version version, out Exception ex)
        {
            version = CheckForUpdates(out ex);
            if (version != null)
            {
                Ver current = new Ver(version.CurrentVersion);
                // Only a strictly greater feed version counts: with thisVersion at 1.12.0, a feed
                // of 1.12.0 returns false and 1.12.1 returns true.
                return (current.CompareTo(thisVersion) > 0);
            }
            return false;
        }
    }
}
