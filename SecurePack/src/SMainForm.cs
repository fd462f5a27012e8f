using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SecurePack.Controls;
using System.IO;
using System.ComponentModel;
using System.Reflection;

namespace SecurePack
{
    /// <summary>
    /// Hlavní a zároveň bázové okno pro všechna okna hlavní aplikace.
    /// </summary>
    public partial class SMainForm : SForm
    {
        /// <summary>
        /// Hlavní okno aplikace. Je potřeba mít jen jednu!
        /// </summary>
        static SMainForm m_Instance = null;
        /// <summary>
        /// Je nutné mít základ pro globální nastavení
        /// </summary>
        ConfigGlobal m_ConfigGlobal = null;
        /// <summary>
        /// Je nutné mít základ pro uživatelská nastavení
        /// </summary>
        ConfigUser m_ConfigUser = null;

        User m_LoggedUser = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SMainForm()
        {
            InitializeComponent();
            // Replaces the title set in the designer.
            Text = "MeldeVik";
            // Must run before any connection string using |DataDirectory| is opened.
            SetDatabaseConnectionString();
        }

        /// <summary>
        /// Seznam souborů pro archivaci
        /// </summary>
        public List<String> ShellFilesList = new List<string>();

        /// <summary>
        /// Hlavní okno aplikace. Je potřeba mít jen jednu!
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static SMainForm _Instance
        {
            get
            {
                return m_Instance;
            }

            set
            {
                // The constructor does not register itself; the caller must assign this, and
                // panels skip reading configuration while it is null.
                m_Instance = value;
            }
        }

        /// <summary>
        /// Přihlášený uživatel
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public User _LoggedUser
        {
            get
            {
                return m_LoggedUser;
            }

            set
            {
                m_LoggedUser = value;
            }
        }

        /// <summary>
        /// Je nutné mít základ pro globální nastavení
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConfigGlobal _ConfigGlobal
        {
            get
            {
                // Assigning null is allowed; the next read creates a fresh default instead of
                // returning null.
                if (m_ConfigGlobal == null)
                    m_ConfigGlobal = new ConfigGlobal();
                return m_ConfigGlobal;
            }

            set
            {
                m_ConfigGlobal = value;
            }
        }

        /// <summary>
        /// Je nutné mít základ pro uživatelská nastavení
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConfigUser _ConfigUser
        {
            get
            {
                if (m_ConfigUser == null)
                    m_ConfigUser = new ConfigUser();
                return m_ConfigUser;
            }

            set
            {
                m_ConfigUser = value;
            }
        }

        /// <summary>
        /// Seznam souborů pro archivaci
        /// </summary>
        /// <param name="ls">Seznam souborů pro archivaci</param>
        public void AddShellFiles(List<String> ls)
        {
            // A null list throws; duplicates inside the list are dropped just as for single files.
            foreach (String s in ls)
            {
                AddShellFile(s);
            }
        }

        /// <summary>
        /// Přidá soubor do seznamu pro archivaci, pokud v něm ještě není
        /// </summary>
        /// <param name="l">Soubor</param>
        public void AddShellFile(String l)
        {
            // Case-insensitive comparison of the path strings; the first spelling is kept. The
            // same file written differently (relative versus full path) is not detected. A null
            // argument throws.
            if (ShellFilesList.Find(s => s.ToUpper() == l.ToUpper()) == null)
            {
                ShellFilesList.Add(l);
            }
        }

        /// <summary>
        /// Načte časovou značku z exe souboru, zde neslouží pro designovou rovinu aplikace ale k zjištění kdy bylo ve výsledku vytvořeno
        /// </summary>
        /// <returns></returns>
        public static DateTime GetLinkerTimestamp()
        {
            // GetCallingAssembly is the assembly of the method calling this one, so the timestamp
            // belongs to that file.
            string filePath = System.Reflection.Assembly.GetCallingAssembly().Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Only the first 2048 bytes are read; a PE header starting past byte 2040 makes
                // the reads below throw.
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // Offset 60 of the DOS header holds the PE header offset; the timestamp is 8 bytes
            // into it. Example: a value of 128 reads the timestamp from bytes 136 to 139.
            int i = System.BitConverter.ToInt32(b, c_PeHeaderOffset);
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + c_LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // Only the whole-hour part of the local offset is added; with +05:30 the result moves
            // by 5 hours.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }

        /// <summary>
        /// Nahraj globální konfiguraci
        /// </summary>
        public void LoadGlobalConfig()
        {
            // Assigns through the static instance, not this object; with no registered instance
            // this throws.
            _Instance._ConfigGlobal = ConfigGlobal.Load();
        }

        /// <summary>
        /// Nahraj konfiguraci uživatele
        /// </summary>
        public void LoadUserConfig()
        {
            _Instance._ConfigUser = ConfigUser.Load();
        }

        /// <summary>
        /// Ulož globální konfiguraci aplikace
        /// </summary>
        /// <returns></returns>
        public static bool SaveConfig()
        {
            // Saves only the global configuration; the user configuration is not written here.
            return _Instance._ConfigGlobal.Save();
        }

        /// <summary>
        /// Zkontroluj zda existuje globální databázový soubor, pokud ne, zkopíruje se databáze z instalačního adresáře do globální složky
        /// </summary>
        public void CheckDatabaseFile()
        {
            // Returns silently while no main form is registered.
            if (_Instance == null)
                return;

            if (!File.Exists(Paths.GlobalDatabaseDirAndFileName))
            {
                // The source name resolves against the executable folder, not the current working
                // directory. Copy is only attempted when the target is missing, since
                // File.Copy without overwrite throws on an existing file.
                File.Copy(Path.Combine(Application.StartupPath, "SecurePackDB.mdb"), Paths.GlobalDatabaseDirAndFileName);
            }
        }

        /// <summary>
        /// Nastaví databázovou složku pro připojení
        /// </summary>
        void SetDatabaseConnectionString()
        {
            // Applies to the whole AppDomain: every connection string using |DataDirectory|
            // resolves to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", Paths.GlobalDatabaseDir);
        }
    }
}
