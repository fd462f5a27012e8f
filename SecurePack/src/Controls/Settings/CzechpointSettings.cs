/*
 * A settings tab for the logged-in user's Czech POINT login, password and certificates, backed by
 * the conversion database. LoadSettings looks the user up and remembers the database login in
 * m_Login. SaveSettings and the commercial-certificate button act only when m_Login is set, so a
 * successful load must come first. If there is no logged user, nothing else changes; if the user
 * has no database record, the content panel is hidden. In both cases the later actions do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.GUI;
using AutorizovanaKonverze.GUI.Controls;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Karta nastavení Czech POINT přihlášeného uživatele: přihlašovací jméno a heslo ke službě,
    /// komerční certifikát a kvalifikovaný certifikát (CzechpointQualifiedCertSettings).
    /// </summary>
    public class CzechpointSettings : UserControl
    {
        private TextEditor tbCzechpointLogin;
        private TextEditor tbCzechpointPassword;
        private UltraButton2 btnCommercialCert;
        private CzechpointQualifiedCertSettings czechpointQualifiedCertSettings1;
        private Panel pnlContentPanel;

        /// <summary>
        /// Přihlášený uživatel aplikace, jehož záznam v databázi konverzí se upravuje.
        /// </summary>
        private string m_Login;

        public CzechpointSettings()
        {
            InitializeComponent();
        }

        [Browsable(true), DefaultValue(false), Category("_SettingsPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            set { pnlContentPanel.Enabled = !value; }
        }

        /// <summary>
        /// Načte údaje přihlášeného uživatele z databáze konverzí.
        /// </summary>
        public void LoadSettings()
        {
            // Cleared first so that a login from an earlier load does not survive when this load
            // finds no user.
            m_Login = null;
            if (SMainForm._Instance == null || SMainForm._Instance._LoggedUser == null)
                return;

            Uzivatel user = DatabaseOperation.GetUser(SMainForm._Instance._LoggedUser.Login);
            // Uživatel, který ještě nebyl synchronizován do databáze konverzí, nemá co nastavit.
            pnlContentPanel.Visible = user != null;
            if (user == null)
                return;

            m_Login = user.Login;
            tbCzechpointLogin.Value = user.CzechpointLogin;
            tbCzechpointPassword.Value = user.CzechpointHeslo;
            // The qualified-certificate control is given the login taken from the database record.
            czechpointQualifiedCertSettings1.SetUser(m_Login);
        }

        /// <summary>
        /// Uloží přihlašovací údaje ke službě Czech POINT.
        /// </summary>
        public void SaveSettings()
        {
            if (m_Login == null)
                return;
            // Only the two text fields are written here; certificate settings are not part of this
            // call.
            DatabaseOperation.SaveCzechpointSettings(m_Login, tbCzechpointLogin.Value, tbCzechpointPassword.Value);
        }

        private void btnCommercialCert_Click(object sender, EventArgs e)
        {
            if (m_Login == null)
                return;
            // The dialog is disposed when the using block ends, after the modal ShowDialog
            // returns.
            using (var dialog = new CertificateAdd(m_Login, false))
            {
                dialog.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            this.tbCzechpointLogin = new TextEditor();
            this.tbCzechpointPassword = new TextEditor();
            this.btnCommercialCert = new UltraButton2();
            this.czechpointQualifiedCertSettings1 = new CzechpointQualifiedCertSettings();
            this.pnlContentPanel = new Panel();
            this.SuspendLayout();
            this.tbCzechpointLogin.BackColor = Color.Transparent;
            this.tbCzechpointLogin.LabelText = "Login Czech POINT:";
            this.tbCzechpointLogin.LabelWidth = 130;
            this.tbCzechpointLogin.ControlWidth = 420;
            this.tbCzechpointLogin.ControlHeight = 21;
            this.tbCzechpointLogin.Location = new Point(13, 13);
            this.tbCzechpointPassword.BackColor = Color.Transparent;
            this.tbCzechpointPassword.LabelText = "Heslo Czech POINT:";
            this.tbCzechpointPassword.LabelWidth = 130;
            this.tbCzechpointPassword.ControlWidth = 420;
            this.tbCzechpointPassword.ControlHeight = 21;
            this.tbCzechpointPassword.Location = new Point(13, 40);
            this.tbCzechpointPassword.PasswordChar = '*';
            this.btnCommercialCert.Location = new Point(13, 70);
            this.btnCommercialCert.Size = new Size(200, 28);
            this.btnCommercialCert.Text = "Komerční certifikát...";
            this.btnCommercialCert.Click += new EventHandler(this.btnCommercialCert_Click);
            this.czechpointQualifiedCertSettings1.Location = new Point(13, 108);
            this.pnlContentPanel.Dock = DockStyle.Fill;
            this.pnlContentPanel.AutoScroll = true;
            this.pnlContentPanel.Controls.Add(this.tbCzechpointLogin);
            this.pnlContentPanel.Controls.Add(this.tbCzechpointPassword);
            this.pnlContentPanel.Controls.Add(this.btnCommercialCert);
            this.pnlContentPanel.Controls.Add(this.czechpointQualifiedCertSettings1);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlContentPanel);
            this.Name = "CzechpointSettings";
            this.Size = new Size(758, 476);
            this.ResumeLayout(false);
        }
    }
}
