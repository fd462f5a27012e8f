/*
 * Tests drive the running program through the shared ProgramHarness: each registers its expected
 * dialog replies with Answer before clicking a ribbon tool, and ClickTool blocks until the action
 * and its modal dialogs end, then drops unused replies. Settings tests load the user config first
 * and in finally save it back and hand it to the main window, so later tests in the "Program"
 * collection start from the same config. Update checks point the program's version address at a
 * loopback port, served by a services process run under mono or left with no listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using SecurePack;
using SecurePackCommon.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>Settings, error log and the update check through the running program.</summary>
    [Collection("Program")]
    public class SettingsJobTests
    {
        /// <summary>
        /// One harness instance, from the collection fixture, serves every test class in the
        /// "Program" collection.
        /// </summary>
        private readonly ProgramHarness app;

        public SettingsJobTests(ProgramHarness app) { this.app = app; }

        /// <summary>
        /// All yields only descendants, so name must be a container holding a CheckBox, not the
        /// check box itself; First throws if it holds none.
        /// </summary>
        private static bool ShownChecked(Control root, string name)
        {
            return ProgramHarness.All(ProgramHarness.Find<Control>(root, name)).OfType<CheckBox>().First().Checked;
        }

        /// <summary>A setting saved in SettingsEditForm is in the user's config when reloaded and in the
        /// read-only view of groupSettings.</summary>
        [Fact]
        public void Settings_SavedReloadedAndShown()
        {
            var before = ConfigUser.Load();
            // A reply matches the first open modal dialog whose type name or text fits; the fill
            // ticks the box, then the save button is clicked.
            app.Answer("SettingsEditForm", "Uložit nastavení", f => ProgramHarness.Check(f, "chkMaximizeAfterStartUp", true));
            // Answers only if the config lacks a signing certificate; otherwise the reply goes
            // unused and Invoke clears it.
            app.Answer("Není vybrán certifikát pro podpis", "Yes");
            try
            {
                app.ClickTool("toolSettingsActionEditSettings");
                var saved = ConfigUser.Load();
                Assert.True(saved.Config.Misc.StartMaximized);
                Assert.True(saved.InitialConfigSavedByUser);
                // The panel's controls belong to the UI thread, so they are read through Invoke.
                Assert.True(app.Invoke(() => ShownChecked(ProgramHarness.Find<Control>(app.Main, "settingsPanel1"), "chkMaximizeAfterStartUp")));
            }
            finally
            {
                // Both the file and the in-memory config of the main window go back, or later
                // tests would see the ticked box.
                app.Invoke(() => { before.Save(); app.Main._ConfigUser = before; });
            }
        }

        /// <summary>Declining to save without a signing certificate leaves the saved config as it was.</summary>
        [Fact]
        public void Settings_NoCertificateDeclined_NotSaved()
        {
            var before = ConfigUser.Load();
            // A second copy, saved without a thumbprint, makes the save ask about the certificate,
            // while before keeps the values to restore.
            var noCertificate = ConfigUser.Load();
            noCertificate.Config.Signature.SignerCertificate.CurrentCertThumbprint = null;
            noCertificate.Save();
            // Sets the box opposite to the saved value, so a save would show as a change in the
            // assert below.
            app.Answer("SettingsEditForm", "Uložit nastavení", f => ProgramHarness.Check(f, "chkMaximizeAfterStartUp", !before.Config.Misc.StartMaximized));
            var declined = app.Answer("Není vybrán certifikát pro podpis", "No");
            // The first SettingsEditForm reply is done by then, so a form still open after
            // declining matches this one and closes without saving.
            app.Answer("SettingsEditForm", "Zavřít");
            try
            {
                app.ClickTool("toolSettingsActionEditSettings");
                Assert.True(declined.Done);
                Assert.Equal(before.Config.Misc.StartMaximized, ConfigUser.Load().Config.Misc.StartMaximized);
            }
            finally
            {
                app.Invoke(() => { before.Save(); app.Main._ConfigUser = before; });
            }
        }

        /// <summary>An existing autostart entry (the Run key) shows as on in a newly made settings panel.</summary>
        [Fact]
        public void Settings_AutostartEntryShown()
        {
            var before = ConfigUser.Load();
            RegistryKey run = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            // A fresh panel should read this entry and show autostart as on.
            run.SetValue("VerisignIT", "SecurePack.exe");
            try
            {
                Assert.True(app.Invoke(() =>
                {
                    using (var panel = new SecurePack.Controls.Settings.SettingsPanel())
                        return ShownChecked(panel, "chkStartWithWindows");
                }));
            }
            finally
            {
                // false: no exception if the value is already gone.
                run.DeleteValue("VerisignIT", false);
                app.Invoke(() => { before.Save(); app.Main._ConfigUser = before; });
            }
        }

        /// <summary>Time from NTP without a server address is refused and the form stays open.</summary>
        [Fact]
        public void Settings_NtpWithoutServerRefused()
        {
            var before = ConfigUser.Load();
            app.Answer("SettingsEditForm", "Uložit nastavení", f =>
            {
                ProgramHarness.Check(f, "chkUseNTPTime", true);
                // An empty host text leaves NTP on with no server address.
                ProgramHarness.All(ProgramHarness.Find<Control>(f, "cboHostList")).OfType<ComboBox>().First().Text = "";
            });
            app.Answer("Není vybrán certifikát pro podpis", "Yes");
            var refused = app.Answer("Není zadána validní adresa serveru", "OK");
            app.Answer("SettingsEditForm", "Zavřít");
            try
            {
                app.ClickTool("toolSettingsActionEditSettings");
                Assert.True(refused.Done);
            }
            finally
            {
                app.Invoke(() => { before.Save(); app.Main._ConfigUser = before; });
            }
        }

        /// <summary>The error log shows the user's log; send by mail writes an .eml with the log attached;
        /// delete empties it.</summary>
        [Fact]
        public void ErrorLog_ViewMailAndDelete()
        {
            // The message serves as a marker to find in the shown log and to miss after deletion.
            Log.Error(new Exception("chyba pro protokol"));
            string shown = null;
            // Each button opens message boxes; the harness answers the dialog opened last, so the
            // replies below run before the fill goes on.
            app.Answer("ErrorLogOverviewForm", "Zavřít", f =>
            {
                shown = ProgramHarness.Find<Control>(f, "ultraTextEditor1").Text;
                ProgramHarness.Check(f, "chkSwitch", true);
                ProgramHarness.Click(f, "Odeslat jako E-mail");
                ProgramHarness.Click(f, "Smazat záznamy");
            });
            var mail = app.Answer("Zpráva s přílohou byla uložena", "OK");
            app.Answer("Opravdu chcete protokol chyb smazat?", "Yes");
            var deleted = app.Answer("Protokol chyb byl úspěšně smazán", "OK");
            app.ClickTool("toolErrorActionShowLog");

            Assert.Contains("chyba pro protokol", shown);
            // Seen holds caption and message; the line ending in .eml is the path of the saved
            // mail.
            string eml = mail.Seen.Split('\n').First(l => l.EndsWith(".eml"));
            string text = File.ReadAllText(eml);
            Assert.Contains("To: " + AppInfo.Email, text);
            Assert.Contains("filename=\"Error.log\"", text);
            Assert.True(deleted.Done);
            // Passes if the log file is gone or no longer holds the marker.
            Assert.False(File.Exists(Paths.UserConfigErrorLogFileName) && File.ReadAllText(Paths.UserConfigErrorLogFileName).Contains("chyba pro protokol"));
        }

        private static void SetVersionUrl(string url)
        {
            // The appSetting UpdateVersionUrl as read at the start, pointed at this run's services stand-in.
            typeof(SecurePack.Version).GetField("address1", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, url);
        }

        private string CheckForNewVersion()
        {
            string text = null;
            // when holds off the answer until btClose shows, so the text is read after the check;
            // the result is the action text and the version joined by "|".
            app.Answer("CheckForNewVersionDialog", "Zavřít", f => text = ProgramHarness.Find<Control>(f, "lbAction").Text
                    + "|" + ProgramHarness.Find<SecurePack.Controls.Label>(f, "lbAvailableVersion").Value,
                when: f => ProgramHarness.Find<Control>(f, "btClose").Visible);
            app.ClickTool("toolActualize");
            return text;
        }

        /// <summary>The version file of the services stand-in names a newer version.</summary>
        [Fact]
        public void CheckForNewVersion_NewerFound()
        {
            // Port 0 lets the system pick a free port; the listener stops at once so the services
            // process can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Resolved from the test output folder up to the services build output.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Services/bin/Debug/net48/Services.exe"));
            string data = Path.Combine(app.UserDataDir, "services");
            // Arguments: port, data folder, and the version that its version.xml names.
            using (var services = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + data + "\" --version 9.9.9")
                { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // Blocks until the first output line, so the server listens before the check
                    // connects.
                    services.StandardOutput.ReadLine(); // "listening on ..."
                    SetVersionUrl("http://127.0.0.1:" + port + "/version.xml");
                    string text = CheckForNewVersion();
                    Assert.StartsWith("Byla nalezena novější verze aplikace:", text);
                    Assert.EndsWith("|9.9.9", text);
                }
                finally
                {
                    // Kill in finally, so the process never outlives the test.
                    services.Kill();
                }
            }
        }

        /// <summary>An unreachable update server is reported in the dialog.</summary>
        [Fact]
        public void CheckForNewVersion_ServerUnreachableReported()
        {
            // A free port with no listener, so the connection is refused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SetVersionUrl("http://127.0.0.1:" + port + "/version.xml");
            Assert.StartsWith("Nastal problém při spojení se serverem. Nepodařilo se spojit s aktualizačním serverem.", CheckForNewVersion());
        }
    }
}
