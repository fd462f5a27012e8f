/*
 * Manages CA certificates in the shared running program (collection "Program", through
 * ProgramHarness) while VerifyServices answers the download of the qualified CA list. Each test
 * makes a ProgramRun for its files, command-line verification and reading of the shown grids, and
 * disposes it afterwards. The helpers drive the program on its UI thread: Filter sets the
 * territory filter of a navigator panel, SelectRow selects a grid row by its cell text, and Detail
 * opens and checks the certificate window. Every app.Answer is registered before the ClickTool
 * that opens the window it answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBLibrary;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SecurePackLibrary.Verification;
using Xunit;
using VerificationResult = SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum;

namespace Security.Tests
{
    /// <summary>Qualified CA list and custom CA certificates in the running program.</summary>
    [Collection("Program")]
    public class CertificateJobTests : IClassFixture<VerifyServices>, IDisposable
    {
        /// <summary>
        /// One program instance shared by the whole collection, so any filter a test sets must be
        /// cleared before it ends.
        /// </summary>
        private readonly ProgramHarness app;
        private readonly VerifyServices services;
        private readonly ProgramRun run;

        public CertificateJobTests(ProgramHarness app, VerifyServices services)
        {
            this.app = app;
            this.services = services;
            run = new ProgramRun(app, services);
        }

        public void Dispose()
        {
            run.Dispose();
        }

        private void Filter(string navigator, string country)
        {
            // Runs on the UI thread; a null country turns custom territory filtering off and
            // leaves the territory choice as it is.
            app.Invoke(() =>
            {
                Control panel = ProgramHarness.Find<Control>(app.Main, navigator);
                ProgramHarness.Check(panel, "chkUseCustomTerritoryFiltering", country != null);
                if (country != null) ProgramHarness.Pick(panel, "cboTerritoryCode", country);
            });
        }

        /// <summary>The signer's CA is in no list, so verifying downloads the country's qualified CAs
        /// (CertIQ, the stand-in's /qca/CZ); they are stored and listed under the QCA group, by country.</summary>
        [Fact]
        public void SignerCaMissing_QualifiedCasDownloadedAndListedByCountry()
        {
            // The text file is signed with signer.pfx into a detached zprava.txt_SIGNATURE.p7s
            // beside it.
            string data = run.Folder.Text("zprava.txt", "zpráva");
            services.Sign("signer.pfx", false, data);

            MultipleVerification result = run.VerifyFromCommandLine(run.Folder.Path("zprava.txt_SIGNATURE.p7s"));
            // Exactly one file with exactly one general verification, and that one Ok.
            Assert.Equal(VerificationResult.Ok, result.FilesVerifications.Single().GeneralVerifications.Single().VerificationResult);

            run.Group("groupCaManager");
            Filter("certManagementNavigatorPanel1", "CZ");
            // The update lists the stored qualified CAs under the CZ filter.
            app.ClickTool("toolCaManagerActionUpdate");
            Assert.Contains("Test CA", run.Shown("certManagementPanel1"));
            Detail("certManagementPanel1", "Test CA", "toolCertManagerActionOpenDetailQCA");
            Filter("certManagementNavigatorPanel1", "SK");
            Assert.DoesNotContain("Test CA", run.Shown("certManagementPanel1"));
            // Turned off again, since the next test sees this same program.
            Filter("certManagementNavigatorPanel1", null);
        }

        private static byte[] SlovakCa()
        {
            // A self-signed CA: subject and issuer are the same name with C=SK, the key is
            // 1024-bit RSA, and the critical basic constraints mark it as a CA. It is valid from a
            // day ago for a year and returned as DER bytes.
            var gen = new RsaKeyPairGenerator();
            gen.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 1024));
            var keys = gen.GenerateKeyPair();
            var cert = new X509V3CertificateGenerator();
            // The tick count gives each run a different serial number.
            cert.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            cert.SetSubjectDN(new X509Name("C=SK,O=Iná autorita,CN=Ina CA"));
            cert.SetIssuerDN(new X509Name("C=SK,O=Iná autorita,CN=Ina CA"));
            cert.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cert.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cert.SetPublicKey(keys.Public);
            cert.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            return cert.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private)).GetEncoded();
        }

        private void SelectRow(string panel, string text)
        {
            app.Invoke(() =>
            {
                // Searches every DataGridView under the panel and selects the first cell whose
                // formatted text equals text, setting it as the current cell so that tools act on
                // its row.
                foreach (DataGridView grid in ProgramHarness.All(ProgramHarness.Find<Control>(app.Main, panel)).OfType<DataGridView>())
                    foreach (DataGridViewRow row in grid.Rows)
                        foreach (DataGridViewCell cell in row.Cells)
                            if (Convert.ToString(cell.FormattedValue) == text) { grid.CurrentCell = cell; row.Selected = true; return; }
                // Thrown inside Invoke when no cell matched, so the test fails with that text.
                throw new InvalidOperationException(text + " not shown");
            });
        }

        /// <summary>The detail of the selected certificate opens in the certificate window.</summary>
        private void Detail(string panel, string row, string tool)
        {
            SelectRow(panel, row);
            string shown = null;
            // Answers the window titled "Certifikát" with OK after reading its single text box;
            // Done shows whether the window appeared at all.
            var asked = app.Answer("Certifikát", "OK", f => shown = ProgramHarness.All(f).OfType<TextBox>().Single().Text);
            app.ClickTool(tool);
            Assert.True(asked.Done);
            Assert.Contains("CN=" + row, shown);
        }

        /// <summary>Two CA certificates (DER and PEM) and a file that is no certificate are added
        /// through the file dialog; the certificates are listed, the other file is left out; the territory
        /// filter, the detail and removing one work.</summary>
        [Fact]
        public void CustomCas_AddedFromFiles_FilteredByTerritory_Removed()
        {
            // Three .cer files: a DER certificate, a PEM certificate, and a plain text file that
            // only carries the extension.
            string der = run.Folder.Path("ina_ca.cer"), pem = run.Folder.Path("test_ca.cer"), text = run.Folder.Text("poznamka.cer", "není certifikát");
            File.WriteAllBytes(der, SlovakCa());
            // PEM form of the test CA: its DER bytes in Base64, broken into lines, between the
            // BEGIN and END markers.
            File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(services.Ca().Bc().GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            run.Group("groupCustomCaManager");

            // Types all three quoted paths into the editable file-name box, so the open dialog
            // returns them as one multiple selection.
            app.Answer("DialogForm", "Open", f => ProgramHarness.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown)
                .Text = "\"" + der + "\" \"" + pem + "\" \"" + text + "\"");
            app.ClickTool("toolCertManagerActionAddCertCA");
            // Only the two certificates reached the database, sorted by common name; the text file
            // added nothing.
            Assert.Equal(new[] { "Ina CA", "Test CA" }, DBOperations.SelectCACerts(ProgramHarness.Login, false).Select(c => c.SubjectName.CommonName).OrderBy(n => n).ToArray());
            Assert.Contains("Ina CA", run.Shown("customCertManagementPanel1"));

            Filter("customCertManagementNavigatorPanel1", "SK");
            // The SK filter leaves Test CA out of the list.
            Assert.DoesNotContain("Test CA", run.Shown("customCertManagementPanel1"));
            Filter("customCertManagementNavigatorPanel1", null);

            Detail("customCertManagementPanel1", "Ina CA", "toolCertManagerActionOpenDetailCA");
            SelectRow("customCertManagementPanel1", "Ina CA");
            // Confirms the removal question with Yes.
            var asked = app.Answer("Opravdu chcete odebrat", "Yes");
            app.ClickTool("toolCertManagerActionRemoveCertCA");
            Assert.True(asked.Done);
            // Only Test CA is left, so the removal took out just the selected certificate.
            Assert.Equal("Test CA", DBOperations.SelectCACerts(ProgramHarness.Login, false).Single().SubjectName.CommonName);
            Assert.DoesNotContain("Ina CA", run.Shown("customCertManagementPanel1"));
        }
    }
}
