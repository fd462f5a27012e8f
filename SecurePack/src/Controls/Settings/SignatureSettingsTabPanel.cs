/*
 * Edits a SignatureConfig through five tabs: signer certificate, common and file options, PDF, XML
 * with ZFO, and timestamp. The _SignConfig setter spreads a config over the sub-controls and the
 * certificate grid. The getter builds a fresh config from their current values on every read.
 * Previously used thumbprints are kept in m_UsedCertThumbprints between set and get, so entries
 * for certificates missing from the store survive a round trip. HandleTimestampControls keeps the
 * timestamp fields' enabled state in line with the checkbox and the authentication choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SBX509;
using SecurePack.Controls.Sign;
using SecurePackLibrary;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Nastavení podpisu (SignatureConfig): podpisový certifikát, společné vlastnosti, PDF, XML/ZFO,
    /// soubor podpisu a časové razítko. Používá ho karta Nastavení i průvodce podepisováním.
    /// </summary>
    public class SignatureSettingsTabPanel : UserControl
    {
        private TabControl tabControl1;
        private CertSelectionGrid certSelectionGrid1;
        private CommonSignConfig commonSignConfig1;
        private CheckEditor chkDetached;
        private CheckEditor chkIncludeCertificates;
        private PdfSignConfig pdfSignConfig1;
        private XmlSignConfig xmlSignConfig1;
        private ZfoSignConfig zfoSignConfig1;
        private CheckEditor chkUseTimestamp;
        private CheckEditor chkExternalTimestamp;
        private TextEditor tbTsaUrl;
        private ComboEditor cboTsaAuth;
        private TextEditor tbTsaName;
        private TextEditor tbTsaPassword;
        private ComboEditor cboTsaHash;
        private CertSelection certSelectionTsa;
        private Panel pnlTimestamp;

        /// <summary>
        /// Dříve použité podpisové certifikáty (zachovají se při uložení).
        /// </summary>
        private List<string> m_UsedCertThumbprints = new List<string>();

        /// <summary>
        /// The combos are filled before HandleTimestampControls runs, because that method reads the
        /// authentication combo's value to decide which fields to enable.
        /// </summary>
        public SignatureSettingsTabPanel()
        {
            InitializeComponent();
            FillCombos();
            HandleTimestampControls();
        }

        /// <summary>
        /// Nastavení podpisu složené z jednotlivých záložek.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SignatureConfig _SignConfig
        {
            get
            {
                var config = new SignatureConfig(true);
                config.CommonSignatureConfig = commonSignConfig1._CommonSignatureConfig;
                config.PDFSignature = pdfSignConfig1._PDFSignConfiguration;
                config.XmlSignatureConfig = xmlSignConfig1._XmlSignatureConfig;
                config.ZfoSignature = zfoSignConfig1._ZfoSignatureConfig;
                config.FileSignature = new FileSignatureConfig
                {
                    IsDetached = chkDetached.Value,
                    IncludeCertificates = chkIncludeCertificates.Value
                };

                // The list is copied, so adding the current thumbprint below changes neither
                // m_UsedCertThumbprints nor a list held by an earlier config.
                var signer = new SignerCertConfig { UsedCertThumbprints = new List<string>(m_UsedCertThumbprints) };
                CertInStore selected = certSelectionGrid1._SelectionSingle;
                // With no row selected, CurrentCertThumbprint stays unset and the used list is
                // returned unchanged.
                if (selected != null && selected.Certificate != null)
                {
                    signer.CurrentCertThumbprint = Cert.GetCertThumbprint(selected.Certificate);
                    // A certificate selected for the first time grows the list by one; a repeated
                    // selection leaves the list as it is.
                    if (!signer.UsedCertThumbprints.Contains(signer.CurrentCertThumbprint))
                        signer.UsedCertThumbprints.Add(signer.CurrentCertThumbprint);
                }
                config.SignerCertificate = signer;

                // With the checkbox off, the config carries no timestamp at all, so the URL,
                // credentials and hash shown on the tab are not returned.
                if (chkUseTimestamp.Value)
                {
                    var tms = new TimestampConfig
                    {
                        TimestampAuthorityServerURL = tbTsaUrl.Value,
                        AuthType = (AuthentificationMode)Math.Max(0, cboTsaAuth.Value),
                        Name = tbTsaName.Value,
                        Password = tbTsaPassword.Value,
                        External = chkExternalTimestamp.Value,
                        HashAlgorithm = cboTsaHash.Value < 0 ? HashAlgorithm.SHA256 : (HashAlgorithm)cboTsaHash.Value
                    };
                    // The TSA certificate and its configuration are filled only for certificate
                    // authentication; other modes leave them at their defaults.
                    if (tms.AuthType == AuthentificationMode.certificate)
                    {
                        tms.CertificateConfig = certSelectionTsa.CertConfiguration;
                        tms.Cert = certSelectionTsa.SelectedCertificate;
                    }
                    config.Timestamp = tms;
                }
                else
                {
                    config.Timestamp = null;
                }
                return config;
            }
            set
            {
                // FileSignature and SignerCertificate are dereferenced below, so value must carry
                // both.
                commonSignConfig1._CommonSignatureConfig = value.CommonSignatureConfig;
                pdfSignConfig1._PDFSignConfiguration = value.PDFSignature;
                xmlSignConfig1._XmlSignatureConfig = value.XmlSignatureConfig;
                zfoSignConfig1._ZfoSignatureConfig = value.ZfoSignature;
                chkDetached.Value = value.FileSignature.IsDetached;
                chkIncludeCertificates.Value = value.FileSignature.IncludeCertificates;

                // The used list is stored before BindSignerCertificates runs, because that method
                // reads it to mark rows as Used; a null list becomes an empty one.
                m_UsedCertThumbprints = value.SignerCertificate.UsedCertThumbprints != null
                    ? new List<string>(value.SignerCertificate.UsedCertThumbprints)
                    : new List<string>();
                BindSignerCertificates(value.SignerCertificate.CurrentCertThumbprint);

                // When the config has no timestamp, only the checkbox is cleared; the TSA fields
                // keep whatever they showed before.
                chkUseTimestamp.Value = value.Timestamp.HasValue;
                if (value.Timestamp.HasValue)
                {
                    TimestampConfig tms = value.Timestamp.Value;
                    tbTsaUrl.Value = tms.TimestampAuthorityServerURL;
                    cboTsaAuth.Value = (int)tms.AuthType;
                    tbTsaName.Value = tms.Name;
                    tbTsaPassword.Value = tms.Password;
                    chkExternalTimestamp.Value = tms.External;
                    cboTsaHash.Value = (int)tms.HashAlgorithm;
                    // Only the stored certificate configuration is pushed back here; the getter
                    // reads the certificate itself from certSelectionTsa.
                    if (tms.AuthType == AuthentificationMode.certificate)
                        certSelectionTsa.CertConfiguration = tms.CertificateConfig;
                }
                // Called directly so that the enabled state follows the newly set checkbox and
                // authentication values.
                HandleTimestampControls();
            }
        }

        /// <summary>
        /// Položky jen pro čtení.
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("_SettingsPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            // Read-only mode goes to the four sub-configs and disables the certificate grid, both
            // file checkboxes and the whole timestamp panel; the property is write-only.
            set
            {
                commonSignConfig1._ReadOnlyMode = value;
                pdfSignConfig1._ReadOnlyMode = value;
                xmlSignConfig1._ReadOnlyMode = value;
                zfoSignConfig1._ReadOnlyMode = value;
                certSelectionGrid1.Enabled = !value;
                chkDetached.Enabled = chkIncludeCertificates.Enabled = !value;
                pnlTimestamp.Enabled = !value;
            }
        }

        /// <summary>
        /// Naplní seznam certifikátů s privátním klíčem z osobního úložiště a vyznačí aktuální
        /// a dříve použité.
        /// </summary>
        private void BindSignerCertificates(string currentThumbprint)
        {
            var list = new List<CertInStore>();
            TElX509Certificate[] certificates;
            try
            {
                certificates = CertUtils.GetTElX509StoreCertificates("MY", true);
            }
            catch (Exception ex)
            {
                // A failed store read is logged and gives an empty array, so the grid is emptied
                // instead of the exception reaching the setter.
                SecurePackCommon.Logging.Log.Error(ex);
                certificates = new TElX509Certificate[0];
            }

            foreach (TElX509Certificate cert in certificates)
            {
                string thumbprint = Cert.GetCertThumbprint(cert);
                CertSelectionType type = CertSelectionType.None;
                // Current takes precedence over Used: a thumbprint that is both current and in the
                // used list is shown only as Current.
                if (string.Equals(thumbprint, currentThumbprint, StringComparison.OrdinalIgnoreCase))
                    type = CertSelectionType.Current;
                else if (m_UsedCertThumbprints.Exists(x => string.Equals(x, thumbprint, StringComparison.OrdinalIgnoreCase)))
                    type = CertSelectionType.Used;

                var item = new CertInStore(cert.SubjectName.CommonName, cert.IssuerName.CommonName,
                                           cert.ValidFrom, cert.ValidTo, type, cert);
                // An issuer without a common name is shown by its organization instead.
                if (String.IsNullOrEmpty(item.IssuerName))
                    item.IssuerName = cert.IssuerName.Organization;
                list.Add(item);
            }
            certSelectionGrid1._DataSource = list;
            certSelectionGrid1._PreSelectCertificate(currentThumbprint);
        }

        /// <summary>
        /// Authentication options are given as parallel lists of enum values and labels, so the
        /// combo's Value is the enum as an int. The defaults set here are none for authentication
        /// and SHA256 for the hash.
        /// </summary>
        private void FillCombos()
        {
            cboTsaAuth._SetCustomDataSource(new List<int>
                {
                    (int)AuthentificationMode.none, (int)AuthentificationMode.nameAndPassword, (int)AuthentificationMode.certificate
                },
                new List<string> { "Bez autentizace", "Jméno a heslo", "Certifikát" }, false);
            cboTsaAuth.Value = (int)AuthentificationMode.none;

            var algs = new Dictionary<int, string>();
            foreach (HashAlgorithm alg in new[] { HashAlgorithm.SHA1, HashAlgorithm.SHA256, HashAlgorithm.SHA384, HashAlgorithm.SHA512 })
                algs.Add((int)alg, alg.ToStringDescription());
            cboTsaHash._SetCustomDataSource(algs, false);
            cboTsaHash.Value = (int)HashAlgorithm.SHA256;
        }

        /// <summary>
        /// With timestamps off, every TSA field is disabled. With them on, the URL, hash,
        /// authentication and external option are enabled; name and password are enabled only for
        /// nameAndPassword, and the certificate selector only for certificate. For example,
        /// timestamps on with certificate authentication enables certSelectionTsa but not
        /// tbTsaName.
        /// </summary>
        private void HandleTimestampControls()
        {
            bool use = chkUseTimestamp.Value;
            AuthentificationMode auth = (AuthentificationMode)Math.Max(0, cboTsaAuth.Value);
            chkExternalTimestamp.Enabled = tbTsaUrl.Enabled = cboTsaAuth.Enabled = cboTsaHash.Enabled = use;
            tbTsaName.Enabled = tbTsaPassword.Enabled = use && auth == AuthentificationMode.nameAndPassword;
            certSelectionTsa.Enabled = use && auth == AuthentificationMode.certificate;
        }

        /// <summary>
        /// Shared handler for the timestamp checkbox's CheckStateChanged and the authentication
        /// combo's SelectionChanged events.
        /// </summary>
        private void TimestampControls_Changed(object sender, EventArgs e)
        {
            HandleTimestampControls();
        }

        /// <summary>
        /// Builds a checkbox row at the common left margin; callers place rows 27 pixels apart.
        /// </summary>
        private static CheckEditor NewCheck(string text, int top)
        {
            return new CheckEditor
            {
                BackColor = Color.Transparent,
                ControlHeight = 21,
                ControlWidth = 400,
                LabelText = text,
                LabelWidth = 380,
                Location = new Point(12, top)
            };
        }

        private static TextEditor NewText(string text, int top, char passwordChar)
        {
            return new TextEditor
            {
                BackColor = Color.Transparent,
                LabelText = text,
                LabelWidth = 140,
                ControlWidth = 500,
                ControlHeight = 21,
                Location = new Point(12, top),
                PasswordChar = passwordChar
            };
        }

        private static ComboEditor NewCombo(string text, int top)
        {
            return new ComboEditor
            {
                BackColor = Color.Transparent,
                LabelText = text,
                LabelWidth = 140,
                ControlWidth = 400,
                ControlHeight = 21,
                Location = new Point(12, top)
            };
        }

        /// <summary>
        /// Creates a white, scrolling tab page that holds the given controls in the given order.
        /// </summary>
        private static TabPage NewPage(string text, params Control[] controls)
        {
            var page = new TabPage(text) { BackColor = Color.White, AutoScroll = true };
            page.Controls.AddRange(controls);
            return page;
        }

        /// <summary>
        /// The timestamp controls are grouped in pnlTimestamp, which _ReadOnlyMode disables as a
        /// whole, and the tab pages are added in display order.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.certSelectionGrid1 = new CertSelectionGrid { Dock = DockStyle.Fill };
            this.commonSignConfig1 = new CommonSignConfig { Location = new Point(12, 12) };
            this.chkDetached = NewCheck("Podpis souborů do samostatného souboru (.p7s)", 146);
            this.chkIncludeCertificates = NewCheck("Vložit do podpisu souboru certifikáty", 173);
            this.pdfSignConfig1 = new PdfSignConfig { Location = new Point(12, 12) };
            this.xmlSignConfig1 = new XmlSignConfig { Location = new Point(12, 12) };
            this.zfoSignConfig1 = new ZfoSignConfig { Location = new Point(12, 150) };

            this.chkUseTimestamp = NewCheck("Opatřit podpis časovým razítkem", 12);
            this.chkUseTimestamp.CheckStateChanged += new EventHandler<EventArgs>(this.TimestampControls_Changed);
            this.chkExternalTimestamp = NewCheck("Časové razítko do samostatného souboru", 39);
            this.tbTsaUrl = NewText("Adresa služby (URL):", 66, '\0');
            this.cboTsaHash = NewCombo("Hash algoritmus:", 93);
            this.cboTsaAuth = NewCombo("Autentizace:", 120);
            this.cboTsaAuth.SelectionChanged += new EventHandler<EventArgs>(this.TimestampControls_Changed);
            this.tbTsaName = NewText("Jméno:", 147, '\0');
            this.tbTsaPassword = NewText("Heslo:", 174, '*');
            this.certSelectionTsa = new CertSelection { Location = new Point(12, 201) };
            this.pnlTimestamp = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            this.pnlTimestamp.Controls.AddRange(new Control[]
            {
                chkUseTimestamp, chkExternalTimestamp, tbTsaUrl, cboTsaHash, cboTsaAuth, tbTsaName, tbTsaPassword, certSelectionTsa
            });

            this.tabControl1 = new TabControl { Dock = DockStyle.Fill };
            this.tabControl1.TabPages.Add(NewPage("Podpisový certifikát", certSelectionGrid1));
            this.tabControl1.TabPages.Add(NewPage("Obecné", commonSignConfig1, chkDetached, chkIncludeCertificates));
            this.tabControl1.TabPages.Add(NewPage("PDF", pdfSignConfig1));
            this.tabControl1.TabPages.Add(NewPage("XML a ZFO", xmlSignConfig1, zfoSignConfig1));
            this.tabControl1.TabPages.Add(NewPage("Časové razítko", pnlTimestamp));

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "SignatureSettingsTabPanel";
            this.Size = new Size(758, 476);
            this.ResumeLayout(false);
        }
    }
}
