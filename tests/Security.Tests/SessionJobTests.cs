/*
 * Xunit tests that drive the running program through the shared ProgramHarness. Each test first
 * registers answers for the windows and message boxes it expects with app.Answer, then starts the
 * action with ClickTool, Invoke or a second process, and checks the replies' Done and Seen, the
 * saved configuration and the conversion database. The "Program" collection makes these tests run
 * one after another on the same program instance. Tests that change global settings, users or
 * licences put them back in finally blocks, so later tests see the program's normal state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SecurePack;
using SecurePack.Controls;
using Xunit;

namespace Security.Tests
{
    /// <summary>Start and session through the running program (ProgramHarness).</summary>
    [Collection("Program")]
    public class SessionJobTests
    {
        /// <summary>
        /// The harness is shared by every test of the "Program" collection, so its main form and
        /// configuration persist from one test to the next.
        /// </summary>
        private readonly ProgramHarness app;

        public SessionJobTests(ProgramHarness app) { this.app = app; }

        /// <summary>After licence and login the main window shows the user, explorer groups and ribbon.</summary>
        [Fact]
        public void Start_LogsInAndShowsMainWindow()
        {
            // The harness login appears in brackets in the main window title.
            Assert.Contains("[" + ProgramHarness.Login + "]", app.Invoke(() => app.Main.Text));
            Assert.Equal("Trial", Licence.loadedLicence.name);
            // The ribbon tab is looked up by item key among the ToolStrips of every control under
            // the main form.
            Assert.True(app.Invoke(() => ProgramHarness.All(app.Main).OfType<ToolStrip>().Any(t => t.Items.ContainsKey("RibbonTab_ribbonTabCommon"))));
        }

        /// <summary>A second SecurePack.exe started with "&lt;file&gt; V" hands the file over IPC to this
        /// instance, which opens the verification wizard with the file.</summary>
        [Fact]
        public void SecondInstance_FileOpensVerificationWizard()
        {
            // Ticks make the file name unique between runs, so no earlier file is already listed.
            string file = Path.Combine(app.UserDataDir, "doc" + DateTime.Now.Ticks + ".txt");
            File.WriteAllText(file, "text");
            bool listed = false;
            // The callback runs while the wizard is open and records whether its list shows the
            // file name before "Zrušit" is clicked.
            var reply = app.Answer("WizardNewVerificationForm", "Zrušit",
                f => listed = ProgramHarness.All(f).OfType<System.Windows.Forms.ListView>().Any(l => l.Items.Cast<ListViewItem>().Any(i => i.Text == Path.GetFileName(file))));
            // Cancelling asks for confirmation; this reply completes only after the wizard was
            // opened and cancelled.
            var closed = app.Answer("Přejete si zrušit operaci ověřování", "Yes");
            // same TMPDIR (IPC socket) and user data (instance lock) as this instance: inherited
            using (var second = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                "\"" + Path.Combine(app.ProgramDir, "SecurePack.exe") + "\" \"" + file + "\" V") { UseShellExecute = false }))
            {
                // Exit code 0 within 60 seconds means the second process handed the file over and
                // ended without opening its own window.
                Assert.True(second.WaitForExit(60000));
                Assert.Equal(0, second.ExitCode);
            }
            // Once the confirmation is answered, the wizard callback has already run, so listed
            // holds its final value.
            Assert.True(app.Wait(closed));
            Assert.True(listed);
        }

        /// <summary>A new account through NewUserForm is saved and synchronised into the conversion database.</summary>
        [Fact]
        public void AccountAdd_SavedAndSynchronised()
        {
            // Ticks modulo 1,000,000 keep the login short, for example ticks ending in 123456 give
            // "u123456".
            string login = "u" + DateTime.Now.Ticks % 1000000;
            app.Answer("NewUserForm", "Potvrdit", f =>
            {
                ProgramHarness.Type(f, "tbUserFullName", "Nový Uživatel");
                ProgramHarness.Type(f, "tbLogin", login);
                ProgramHarness.Type(f, "tbPassword", "tajne123");
                ProgramHarness.Type(f, "tbPasswordCheck", "tajne123");
            });
            var done = app.Answer("byl úspěšně založen", "OK");
            try
            {
                app.ClickTool("toolAccountActionAdd");
                Assert.True(done.Done);
                // ConfigGlobal.Load reads the saved configuration, so this proves the account was
                // written out, not only kept in memory.
                Assert.NotNull(ConfigGlobal.Load().Users.FindUserByLogin(login));
                Assert.Equal("Nový Uživatel", AutorizovanaKonverze.Database.DatabaseOperation.GetUser(login).Jmeno);
            }
            finally
            {
                // The cleanup runs even after a failed assertion; the user is removed from the
                // in-memory configuration, which is then saved.
                app.Invoke(() =>
                {
                    var users = SMainForm._Instance._ConfigGlobal.Users;
                    var u = users.FindUserByLogin(login);
                    if (u != null) { users.RemoveUser(u.UserGuid); SMainForm._Instance._ConfigGlobal.Save(); }
                });
                // The database row is deleted only if it exists, because the test may fail before
                // synchronisation.
                if (AutorizovanaKonverze.Database.DatabaseOperation.GetUser(login) != null)
                    AutorizovanaKonverze.Database.DatabaseOperation.DeleteUser(login);
            }
        }

        /// <summary>The login dialog refuses a wrong password.</summary>
        [Fact]
        public void Login_WrongPasswordRefused()
        {
            var refused = Login("spatne", false);
            // Seen carries the text of the refusal message box when it appeared.
            Assert.Contains("Heslo není správné", refused.Seen);
        }

        /// <summary>A right password with "přihlašovat automaticky" logs in and remembers the user for the next start,
        /// also after another Windows account's automatic login stored before it.</summary>
        [Fact]
        public void Login_AutoLoginRemembered()
        {
            // An account identifier in SID form stands for another Windows account whose automatic
            // login is stored first.
            const string otherWindowsUser = "S-1-5-21-1-2-3-1001";
            try
            {
                app.Invoke(() =>
                {
                    SMainForm._Instance._ConfigGlobal.Users.ClearUsersAutoLogging();
                    SMainForm._Instance._ConfigGlobal.Users.AutoLoggingUsers[otherWindowsUser] = Guid.NewGuid().ToString();
                });
                // Seen stays null when the wrong-password message never appeared.
                Assert.Null(Login(ProgramHarness.Password, true).Seen);
                var users = ConfigGlobal.Load().Users;
                // The reloaded configuration must pick the harness user for automatic login even
                // with the other account's entry present.
                Assert.Equal(users.FindUserByLogin(ProgramHarness.Login).UserGuid, users.GetAutoLoggingUser());
            }
            finally
            {
                // Both automatic-login entries are removed and saved, so the next start does not
                // log in by itself.
                app.Invoke(() =>
                {
                    SMainForm._Instance._ConfigGlobal.Users.AutoLoggingUsers.Remove(otherWindowsUser);
                    SMainForm._Instance._ConfigGlobal.Users.ClearUsersAutoLogging();
                    SMainForm._Instance._ConfigGlobal.Save();
                });
            }
        }

        /// <summary>Opens the login dialog, logs in as the harness user; returns the reply to a refusal.</summary>
        private ProgramHarness.Reply Login(string password, bool auto)
        {
            // Every answer is registered before ShowDialog, which blocks the UI thread until the
            // dialog closes.
            app.Answer("LoginDialog", "Přihlásit", f =>
            {
                ProgramHarness.Pick(f, "cboLogin", ProgramHarness.Login);
                ProgramHarness.Type(f, "tbPassword", password);
                ProgramHarness.Check(f, "chkAutoLogging", auto);
            });
            var refused = app.Answer("Heslo není správné", "OK");
            // If the dialog stays open after a refusal, it is closed, and the question that
            // follows about the missing login is confirmed with Yes.
            app.Answer("LoginDialog", null, f => f.Close());
            app.Answer("Nebylo provedeno přihlášení", "Yes");
            // A new LoginDialog is created and shown modally on the UI thread; its result comes
            // back through Invoke.
            DialogResult result = app.Invoke(() => { using (var d = new LoginDialog()) return d.ShowDialog(); });
            // A refusal ends in Cancel because the dialog was closed; a good password ends in OK.
            Assert.Equal(refused.Done ? DialogResult.Cancel : DialogResult.OK, result);
            return refused;
        }

        /// <summary>ToolLicence offers the trial with its days left; OK keeps the trial.</summary>
        [Fact]
        public void Licence_TrialChosen()
        {
            string offered = null;
            app.Answer("LicenceDialog", "OK", f => offered = ProgramHarness.All(f).OfType<ComboBox>().First().Text);
            app.ClickTool("toolLicence");
            // The Czech day word changes with the number, so dní, dny and den are all accepted.
            Assert.Matches(@"^Trial \(zbývá: \d+ (dní|dny|den)\)$", offered);
            Assert.Equal(LicenceType.Trial, SMainForm._Instance._ConfigGlobal.LicenceType);
            Assert.Equal("Trial", Licence.loadedLicence.name);
        }

        /// <summary>An expired trial (the earlier of the global and the user's expiry date) is refused.</summary>
        [Fact]
        public void Licence_ExpiredTrialRefused()
        {
            // Both expiry dates are kept so the finally block can put back the global and the user
            // trial.
            DateTime? globalExpiry = SMainForm._Instance._ConfigGlobal.TrialExpirationDate;
            DateTime userExpiry = Licence.GetTrialExpirationDate();
            // With the user's expiry set to today, the earlier date leaves 0 days.
            new LicenceTrial { TrialExpirationDate = DateTime.Today }.Save();
            try
            {
                string offered = null;
                app.Answer("LicenceDialog", "OK", f => offered = ProgramHarness.All(f).OfType<ComboBox>().First().Text);
                var refused = app.Answer("Platnost zkušební licence vypršela", "OK");
                app.Answer("LicenceDialog", null, f => f.Close());
                app.ClickTool("toolLicence");
                // Zero days left is still offered in the combo box, but confirming it is refused.
                Assert.Equal("Trial (zbývá: 0 dní)", offered);
                Assert.True(refused.Done);
            }
            finally
            {
                new LicenceTrial { TrialExpirationDate = userExpiry }.Save();
                // The global date is put back through the main form's configuration and saved on
                // the UI thread.
                app.Invoke(() => { SMainForm._Instance._ConfigGlobal.TrialExpirationDate = globalExpiry; SMainForm._Instance._ConfigGlobal.Save(); });
            }
        }

        /// <summary>About shows the version; the tray menu restores the window to the kept size.</summary>
        [Fact]
        public void AboutAndTrayRestore()
        {
            string version = null;
            app.Answer("AboutDialogForm", "OK", f => version = ProgramHarness.Find<Control>(f, "lblVersion").Text);
            app.ClickTool("toolAbout");
            // Version.ToString(2) keeps major and minor only, for example 3.1 from 3.1.0.0.
            Assert.StartsWith("VerisignIT - verze " + typeof(Licence).Assembly.GetName().Version.ToString(2) + " (", version);

            app.Invoke(() =>
            {
                // The restore item sizes the window from these user settings, so they are set
                // before it is clicked.
                app.Main._ConfigUser.MainFormWindowWidth = 900;
                app.Main._ConfigUser.MainFormWindowHeight = 640;
                app.Main.WindowState = FormWindowState.Minimized;
                // The tray item is a private field of the main form and is reached through
                // reflection.
                var restore = (ToolStripMenuItem)app.Main.GetType().GetField("itemRestore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(app.Main);
                restore.PerformClick();
            });
            Assert.Equal(FormWindowState.Normal, app.Invoke(() => app.Main.WindowState));
            Assert.Equal(new System.Drawing.Size(900, 640), app.Invoke(() => app.Main.Size));
        }

        /// <summary>Exit asks first; "No" keeps the program running.</summary>
        [Fact]
        public void Exit_NoKeepsRunning()
        {
            var asked = app.Answer("Přejete si ukončit aplikaci?", "No");
            app.ClickTool("toolExit");
            Assert.True(asked.Done);
            // Answering "No" must leave the main form visible.
            Assert.True(app.Invoke(() => app.Main.Visible));
        }
    }
}
