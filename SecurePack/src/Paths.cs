/*
 * Builds the folder and file paths the application uses, all under a MeldeVik folder in
 * application data. Each directory is created when its property is read. Per-user paths sit in
 * LocalApplicationData and depend on the login of the user logged into the main form. Global
 * config, database and storage paths sit in CommonApplicationData, shared by all users of the
 * machine. The ...DirAndFileName properties join a directory property with a fixed file name, so
 * reading them also creates that directory.
 */
using System;
using System.IO;

namespace SecurePack
{
    public static class Paths
    {
        #region User config file

        public static string UserConfigFileName
        {
            get
            {
                // Only the file name. The full path comes from UserConfigDirAndFileName.
                return "config_user.dat";
            }
        }

        /// <summary>
        /// Per-user config folder: LocalApplicationData\MeldeVik\Users\&lt;login&gt;\Config for the
        /// logged user, or Users\Default\Config before the main form exists or while nobody is
        /// logged in. Every read creates the folder if it is missing.
        /// </summary>
        public static string UserConfigDir
        {
            get {
                string dir = String.Empty;
                
                // The || short-circuits, so _LoggedUser is read only once _Instance is known to be
                // non-null.
                if ((SMainForm._Instance == null) || (SMainForm._Instance._LoggedUser == null))
                {
                    dir = Path.Combine(
                        Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "MeldeVik"), "Users"), "Default"), "Config");
                }
                else
                {
                    string LoggedUserLogin = SMainForm._Instance._LoggedUser.Login;
                    dir = Path.Combine(
                        Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "MeldeVik"), "Users"), LoggedUserLogin), "Config");
                }

                // CreateDirectory also creates any missing parent folders, so the MeldeVik and
                // Users levels appear on first use.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        public static string UserConfigDirAndFileName
        {
            get
            {
                // Reading UserConfigDir creates the folder first, so the returned path points into
                // a folder that exists at that moment. The file itself is not created.
                string filePath = Path.Combine(UserConfigDir, UserConfigFileName);

                return filePath;
            }
        }

        public static string UserConfigErrorLogFileName
        {
            get
            {
                // The error log sits in the same per-user Config folder as the user config file.
                string filePath = Path.Combine(UserConfigDir, "Error.log");

                return filePath;
            }
        }

        public static void CreateUserConfigErrorLogFile()
        {
            string filePath = UserConfigErrorLogFileName;
        }
        #endregion User config file

        #region Global config file

        public static string GlobalConfigFileName
        {
            get
            {
                return "config_global.dat";
            }
        }

        public static string GlobalConfigDir
        {
            get
            {
                // This path does not depend on the logged user, so every user of the machine
                // shares the same global config.
                string dir = System.IO.Path.Combine(System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                    , "MeldeVik"), "Config");

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        public static string GlobalConfigDirAndFileName
        {
            get
            {
                string filePath = Path.Combine(GlobalConfigDir, GlobalConfigFileName);

                return filePath;
            }
        }

        public static string GlobalDatabaseDir
        {
            get
            {
                string dir = System.IO.Path.Combine(System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                    , "MeldeVik"), "Database");

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        public static string GlobalDatabaseDirAndFileName
        {
            get
            {
                string dir = GlobalDatabaseDir;
                // The database file name is fixed. Only its folder comes from GlobalDatabaseDir,
                // which creates the folder when read.
                string filePath = System.IO.Path.Combine(dir, "SecurePackDB.mdb");

                return filePath;
            }
        }

        public static string GlobalStorageDir
        {
            get
            {
                string dir = string.Empty;

                // Shared Storage folder beside Config and Database under the same MeldeVik folder.
                dir = System.IO.Path.Combine(System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                    , "MeldeVik"), "Storage");

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        #endregion Global config file

        #region Logged User storage

        public static string CRLStorageDir
        {
            get
            {
                string dir = string.Empty;
                
                // Uses the same per-user layout as UserConfigDir but ends in a CRL folder. The
                // Default folder is used while nobody is logged in.
                if (SMainForm._Instance._LoggedUser == null)
                {
                    dir = Path.Combine(
                        Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "MeldeVik"), "Users"), "Default"), "CRL");
                }
                else
                {
                    string LoggedUserLogin = SMainForm._Instance._LoggedUser.Login;
                    dir = Path.Combine(
                        Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "MeldeVik"), "Users"), LoggedUserLogin), "CRL");
                }

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        #endregion Logged User storage
    }
}
