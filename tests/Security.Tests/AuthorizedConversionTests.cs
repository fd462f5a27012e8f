/*
 * Runs the authorized-conversion dialogs in-process against a separately started Services
 * executable and checks that refused or failed conversions leave nothing behind.
 * ConversionServiceFixture picks a free loopback port and runs Services.exe under mono twice: once
 * with --issue to write the test certificates into its folder, then as a server with one random
 * account whose password is "heslo". It then points the saved service URL at that server, and
 * Dispose writes back the settings it loaded first. Each test registers a user, installs a
 * TestAnswer hook that records every message-box text and answers OK, and opens a dialog modally.
 * WhenShown queues the clicks so they run once that modal loop is pumping, and the asserts then
 * read the recorded messages, the conversion book and the document store.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;
using AutorizovanaKonverze.Global.Utils;
using AutorizovanaKonverze.GUI;
using AutorizovanaKonverze.GUI.Controls;
using Infragistics.Win.UltraMessageBox;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Starts the services stand-in (stubs/Services) on a free port with one Czech POINT account, issues its
    /// test certificates, points the conversion settings at it and restores them afterwards.
    /// </summary>
    public sealed class ConversionServiceFixture : IDisposable
    {
        /// <summary>
        /// A fresh temporary folder per fixture, holding the issued certificates and the server's
        /// data; Dispose deletes it recursively.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ak-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Random suffix, so the account never matches one left by an earlier run; the server knows
        /// it only with the password "heslo", and a test passes any other password to get the
        /// service's password error.
        /// </summary>
        public readonly string Account = "referent" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Written by the --issue run; User opens it with the password "test".
        /// </summary>
        public string Pfx { get { return Path.Combine(Folder, "signer.pfx"); } }
        private readonly Process services;
        /// <summary>
        /// Loaded before the URL is changed and written back in Dispose.
        /// </summary>
        private readonly ConversionGlobalSettingsXml globalSettings;
        /// <summary>
        /// Also restored in Dispose, which undoes the input designation each test constructor
        /// saves.
        /// </summary>
        private readonly ConversionInfo conversionSettings;

        public ConversionServiceFixture()
        {
            Directory.CreateDirectory(Folder);
            // Binding to port 0 makes the OS choose a free port; the listener is stopped straight
            // away so the server can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Resolved five levels up from the test output folder, so the Services project must
            // already be built to bin/Debug/net48.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Services/bin/Debug/net48/Services.exe"));
            string data = Path.Combine(Folder, "data");
            // WaitForExit makes the issued files exist before the server starts and before User
            // reads signer.pfx.
            Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --issue \"" + Folder + "\" " + port + " \"" + data + "\"") { UseShellExecute = false }).WaitForExit();
            services = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + data + "\" --account " + Account + ":heslo")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, so no request is sent before it
            // listens.
            services.StandardOutput.ReadLine(); // "listening on ..."

            // Must run before the DatabaseOperation calls that follow.
            Init.InitApplication();
            globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
            conversionSettings = DatabaseOperation.LoadConversionSettings();
            // A separate load is edited, leaving globalSettings as loaded for the restore.
            var settings = DatabaseOperation.LoadConversionGlobalSettings();
            settings.serviceUrl = "http://127.0.0.1:" + port + "/czechpoint/downloadTemplate.do";
            DatabaseOperation.SaveConversionGlobalSettings(settings);
            // Called after each save here and in Dispose, so later reads see the saved values.
            DatabaseOperation.ResetCachedSettings();
        }

        public void Dispose()
        {
            DatabaseOperation.SaveConversionGlobalSettings(globalSettings);
            DatabaseOperation.SaveConversionSettings(conversionSettings);
            DatabaseOperation.ResetCachedSettings();
            // WaitForExit after Kill makes sure the process has ended before its data folder is
            // deleted.
            services.Kill();
            services.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Refusals of the authorized conversion (the jobs themselves: ConversionJobTests) through part 003's dialogs
    /// against the services stand-in. Message boxes are answered through UltraMessageBoxManager.TestAnswer.
    /// </summary>
    public class AuthorizedConversionTests : IClassFixture<ConversionServiceFixture>, IDisposable
    {
        private readonly ConversionServiceFixture services;
        /// <summary>
        /// Unique per test instance, so each test gets its own user.
        /// </summary>
        private readonly string login = "ak-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Book filters by this name, so only rows made by this test instance are counted.
        /// </summary>
        private readonly string fullName = "Referent " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly List<string> messages = new List<string>();

        public AuthorizedConversionTests(ConversionServiceFixture services)
        {
            this.services = services;
            // Replaces every message box: its text is recorded and OK returned. A text starting
            // with "Konverze" also closes any open ConversionDialog through BeginInvoke, which
            // ends the modal ShowConversionDialog call.
            UltraMessageBoxManager.TestAnswer = (text, caption, buttons, icon) =>
            {
                messages.Add(text);
                ConversionDialog open = Application.OpenForms.OfType<ConversionDialog>().FirstOrDefault();
                if (open != null && text.StartsWith("Konverze"))
                    open.BeginInvoke(new Action(open.Close));
                return DialogResult.OK;
            };
            // Gives the conversion a non-empty input designation; the fixture's Dispose writes the
            // earlier settings back.
            var defaults = DatabaseOperation.LoadConversionSettings();
            defaults.Evidence.Oznaceni_vstupu = "Spis 1";
            DatabaseOperation.SaveConversionSettings(defaults);
        }

        public void Dispose()
        {
            // Drops the hook, whose closure refers to this instance's message list.
            UltraMessageBoxManager.TestAnswer = null;
        }

        /// <summary>
        /// Registers the test user with the given Czech POINT password and signer.pfx as its
        /// commercial certificate, plus as its qualified certificate when asked; the user is logged
        /// in last, after all the records exist.
        /// </summary>
        private void User(string password, bool qualified)
        {
            DatabaseOperation.SynchroniseUser(login, fullName);
            DatabaseOperation.SaveCzechpointSettings(login, services.Account, password);
            string thumbprint = new X509Certificate2(services.Pfx, "test").Thumbprint;
            DatabaseOperation.AddCommercialCertificate(login, thumbprint, services.Pfx, "test");
            if (qualified)
                DatabaseOperation.AddQualifiedCertificate(login, thumbprint, services.Pfx, "test");
            LoggedUser.SetLoggedUser(login);
        }

        private static object Field(object owner, string name)
        {
            // GetField returns null for an unknown name, so a misspelt field fails here with a
            // NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs action on the first open form of type T (for which ready holds) once the modal loop runs.</summary>
        private static void WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            // A WinForms timer ticks through the UI thread's message loop, so it polls every 100
            // ms only while the modal ShowDialog that follows is running.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => ready == null || ready(f));
                if (form == null)
                    return;
                // Disposed before the action runs, so the action fires only once.
                timer.Dispose();
                // Posted rather than run inside Tick, so the form handles it as an ordinary
                // message.
                form.BeginInvoke(action, form);
            };
            timer.Start();
        }

        private string Pdf(string name, string text)
        {
            // A white 210×297 bitmap with the text drawn on it, turned into a PDF page; the assert
            // fails the test if the PDF cannot be written.
            string image = Path.Combine(services.Folder, name + ".bmp");
            using (var bmp = new Bitmap(210, 297))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, 10, 10);
                }
                bmp.Save(image, ImageFormat.Bmp);
            }
            string pdf = Path.Combine(services.Folder, name + ".pdf");
            Assert.True(PdfOperations.AppendImageToPdfFile(image, pdf));
            return pdf;
        }

        private List<GridViewConversionInformations> Book(eConversionType type)
        {
            return DatabaseOperation.GetConversions(type).Where(c => c.uzivatel == fullName).ToList();
        }

        [Fact]
        public void WrongCzechPointPassword_ShowsServiceErrorAndStoresNothing()
        {
            User("spatne", false);
            // The file count before the run; it must be unchanged afterwards.
            int stored = Directory.GetFiles(Paths.GetDocumentStorePath()).Length;
            string error = null;
            WhenShown<ConversionDialog>(dialog =>
            {
                // lbError sits inside the private fileDetail control; it is read while the dialog
                // closes, before its controls are disposed.
                dialog.FormClosing += (s, e) => error = ((Control)Field(Field(dialog, "fileDetail"), "lbError")).Text;
                ((Infragistics.Win.UltraWinGrid.UltraGrid)Field(dialog, "gridFiles")).Rows[0].Selected = true;
                ((Button)Field(dialog, "btnStartConversionAll")).PerformClick();
            });
            // Returns after the "Konverze..." result message, whose hook answer closes the dialog.
            DialogManager.ShowConversionDialog(eConversionType.EL, Pdf("wrong", "Heslo"));

            Assert.Contains("Konverze některých souborů se nezdařila", messages);
            Assert.Equal("czechpoint API - Chybné heslo uživatele " + services.Account, error);
            Assert.Empty(Book(eConversionType.EL));
            Assert.Equal(stored, Directory.GetFiles(Paths.GetDocumentStorePath()).Length);
        }

        [Fact]
        public void LeConversion_WithoutQualifiedCertificate_IsRefused()
        {
            User("heslo", false);
            // Without a qualified certificate the LE dialog is never opened, so no WhenShown is
            // needed and the only message is the refusal.
            DialogManager.ShowConversionDialog(eConversionType.LE);

            Assert.Equal(new[] { "Přihlášený uživatel musí mít přiřazený kvalifikovaný certifikát pro provádění konverzí" }, messages);
            Assert.Empty(Application.OpenForms.OfType<ConversionDialog>());
        }

        [Fact]
        public void Scan_WithoutScanner_ReportsNoScanner()
        {
            // WIA_SCAN_IMAGE is not set here, so WIA's ShowAcquireImage throws a COMException with
            // WIA_S_NO_DEVICE_AVAILABLE when Add page is clicked.
            using (var scan = new ScanningDialog())
            {
                WhenShown<ScanningDialog>(dialog =>
                {
                    ((Button)Field(dialog, "btnAddPage")).PerformClick();
                    ((Button)Field(dialog, "btnFinish")).PerformClick();
                });
                // With no page added, Finish ends the dialog with Cancel and leaves no file path.
                Assert.Equal(DialogResult.Cancel, scan.ShowDialog());
                Assert.Null(scan.FullFilePath);
            }
            Assert.Equal(new[] { "Nenalezen scanner" }, messages);
        }
    }
}
