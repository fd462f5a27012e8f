using System;
using System.IO;

namespace SecurePackCommon
{
    /// <summary>
    /// Cesty spolecne pro vsechny casti aplikace (log, licence)
    /// </summary>
    public static class Paths
    {
        private static string AppDataDir
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MeldeVik");
            }
        }

        /// <summary>
        /// Log file used until a user logs in and SetUserLogFilename is called.
        /// </summary>
        public static string DefaultErrorLogFilename
        {
            get { return Path.Combine(AppDataDir, "Error.log"); }
        }

        public static string LicenceDir
        {
            get { return Path.Combine(AppDataDir, "Licence"); }
        }

        public static string LicenceFilename
        {
            get { return Path.Combine(LicenceDir, "licence.lic"); }
        }

        public static string LicenceTrialFilename
        {
            get { return Path.Combine(LicenceDir, "trial.dat"); }
        }
    }
}
