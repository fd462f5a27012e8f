using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SecurePack
{
    /// <summary>
    /// Vstupní bod aplikace.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Jméno semaforu, kterým si instance předávají řízení (SingleApplication a MainForm ho otevírají).
        /// </summary>
        private const string SemaphoreName = "sem1_47B6495A-74E7-4589-8FD6-4AD02CE23F14";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Šablona databáze se kopíruje relativním jménem (SMainForm.CheckDatabaseFile).
            Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);

            // Počáteční stav 0: druhá instance čeká, dokud první v MainForm_Load nezaregistruje IPC
            // kanál a semafor neuvolní.
            bool createdNew;
            using (var sem = new Semaphore(0, 1, SemaphoreName, out createdNew))
            using (FileStream instanceLock = LockInstanceFile())
            {
                // Pod Mono platí pojmenovaný semafor jen uvnitř procesu; první instanci proto
                // pozná i zámek souboru, který drží po celý běh. Semafor, který druhá instance sama
                // založila, žádná první instance neuvolní: uvolní ho tedy sama (na první instanci pak
                // čeká opakované připojení v SingleApplication).
                if (createdNew && instanceLock == null)
                    sem.Release();
                SingleApplication.Run(createdNew && instanceLock != null);
            }
        }

        private static FileStream LockInstanceFile()
        {
            FileStream fs = null;
            try
            {
                // Jako semafor ve Windows platí zámek pro jednoho uživatele (jeho složka dat).
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                Directory.CreateDirectory(dir);
                fs = new FileStream(Path.Combine(dir, SemaphoreName + ".lock"),
                    FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                fs.Lock(0, 1);
                return fs;
            }
            catch (IOException)
            {
                if (fs != null)
                    fs.Dispose();
                return null;
            }
        }
    }
}
