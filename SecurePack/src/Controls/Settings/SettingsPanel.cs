/*
 * Loads the user configuration into eight settings sub-panels and gathers it back on save, keeping
 * the StartWithWindows option in step with a value under the current user's Run registry key. The
 * constructor opens that key before loading, so rkApp is already set when _LoadSettings reads it.
 * _LoadSettings replaces the main form's shared config and hands each section to its panel.
 * _SaveSettings builds a fresh Config from the panels, checks the signing certificate, writes the
 * file, then tests the NTP server before the Authorized Gate and Czechpoint panels save
 * themselves. Both methods do nothing when SMainForm._Instance is null.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using SecurePackCommon.Logging;
using SecurePackLibrary;

namespace SecurePack.Controls.Settings
{
    ///////////////////////////////////////////////
    // Panel s konfigurací
    public partial class SettingsPanel : UserControl 
    {
        // registr
        private RegistryKey rkApp = null;
        // konfigurace
        private ConfigUser m_Config;
        // readonly
        private bool m_ReadOnlyMode = false;


        // inicializace
        public SettingsPanel()
        {
            SecurePackLibrary.Utils.InitializeSB();

            InitializeComponent();

            try
            {
                // The key is opened writable. A SecurityException leaves rkApp null, which
                // _SaveSettings treats as missing write rights; a missing key (fresh Mono
                // registry) is made.
                rkApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true) // spuštění apliakce po restartu Windows
                    ?? Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            } 
            catch (System.Security.SecurityException exc)
            {
                // Only SecurityException is caught; logging it lets construction go on with rkApp
                // null.
                Log.Error(exc);
            }

            // This must follow InitializeComponent and the registry open, because it fills
            // sub-panels that InitializeComponent creates and reads rkApp.
            _LoadSettings();
        }


        // readOnly
        [System.ComponentModel.Category("_SettingsPanel")]
        [System.ComponentModel.Description("Polozky jen pro cteni")]
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(false)]
        public bool _ReadOnlyMode
        {
            get {
                return m_ReadOnlyMode;
            }
            set {
                m_ReadOnlyMode = value;
                // The setter passes the flag to every sub-panel. The getter returns only the
                // stored field.
                SetReadOnlyMode(m_ReadOnlyMode);
            }
        }



        // nastavi mod readonly = true (nelze menit) / false (lze menit) na vsech panelech
        private void SetReadOnlyMode(bool readOnly)
        {
            this.mainSettingsTabPanel1._ReadOnlyMode = readOnly;
            this.signatureSettingsTabPanel1._ReadOnlyMode = readOnly;
            this.connectionSettingsTabPanel1._ReadOnlyMode = readOnly;
            this.conversionToPdfTabPanel1._ReadOnlyMode = readOnly;
            this.storageTabPanel1._ReadOnlyMode = readOnly;
            this.integrationTabPanel1._ReadOnlyMode = readOnly;

            this.authorizedConversionSettings._ReadOnlyMode = readOnly;
            this.czechpointSettings._ReadOnlyMode = readOnly;
        }



        // ulozi konfiguraci ze vsech panelu
        public bool _SaveSettings()
        {
            // Without the main form instance there is nowhere to publish the result, so nothing is
            // gathered and false is returned.
            if (SMainForm._Instance == null)
                return false;
            
            // A new Config is built instead of editing m_Config.Config, so any member not copied
            // from a panel below keeps the value the Config constructor gives it.
            Config conf = new Config();
            
            conf.Signature = signatureSettingsTabPanel1._SignConfig;
            conf.Connection = connectionSettingsTabPanel1._ProxyConfiguration;
            conf.Misc = mainSettingsTabPanel1._GlobalConf;
            conf.Conversion = conversionToPdfTabPanel1._ConversionType;
            conf.ConvertToPdfByDefault = conversionToPdfTabPanel1._ConvertToPdfByDefault;
            conf.UseCustomStoragePath = storageTabPanel1._UseCustomStoragePath;
            conf.CustomStoragePath = storageTabPanel1._CustomStoragePath;
            // Integration is not assigned here, so this line relies on the Config constructor
            // creating it.
            conf.Integration.IntegrateToWindows = integrationTabPanel1._IntegrateToWindows;
           

            // Check Signature Certificate 
            if (string.IsNullOrEmpty(conf.Signature.SignerCertificate.CurrentCertThumbprint))
            {
                // The signature tab is brought to the front before the question, so the user sees
                // which setting is missing. Answering No returns false with nothing saved.
                this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs["tabSignatureSettings"];
                this.ultraTabControl1.ActiveTab = this.ultraTabControl1.SelectedTab;
                if (MessageBox.Show("Není vybrán certifikát pro podpis! Přesto uložit nastavení?", "Nastavení",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }

            // This assignment happens only after the certificate check passes, so a cancelled save
            // leaves m_Config as it was.
            m_Config.Config = conf;


            // registr
            if (rkApp != null)
            {
                if (m_Config.Config.Misc.StartWithWindows)
                {
                    // The Run value is written only when it is absent, so an existing value is
                    // kept even if it holds another path.
                    if (rkApp.GetValue("VerisignIT") == null)
                        rkApp.SetValue("VerisignIT", Application.ExecutablePath.ToString());
                }
                else
                {
                    // Passing false means no exception is thrown when the value is already
                    // missing.
                    rkApp.DeleteValue("VerisignIT", false);
                }
            }
            else
            {
                // Without a key the option is forced off before saving. The saved file then
                // matches what _LoadSettings derives, which is false whenever rkApp is null.
                m_Config.Config.Misc.StartWithWindows = false;
                MessageBox.Show("Nemáte práva zápisu do registru Windows!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The file is written here, before the NTP check. A false return from that check still
            // leaves it saved, and only the two sub-panel saves below are skipped.
            m_Config.InitialConfigSavedByUser = true;
            bool bRes = m_Config.Save();

            // The main form gets the saved config even if the NTP check below returns false.
            SMainForm._Instance._ConfigUser = m_Config;

            // Check NTP server
            if (m_Config.Config.Misc.TimeConfig.TimeType == TimeType.NTP)
            {
                // An address that is empty or only whitespace stops the method here, before any
                // network query.
                if (m_Config.Config.Misc.TimeConfig.NTPserverHostAddr.Trim() == "")
                {
                    MessageBox.Show("Není zadána validní adresa serveru", "VerisignIT", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                //otestujeme spojeni s serverem
                this.Cursor = Cursors.WaitCursor;
                System.DateTime Time;
                // The returned time is not used. The call only tests whether the server answers,
                // and the cursor is reset on both paths.
                if (!NTPClient.GetDateTimeUTC(out Time, m_Config.Config.Misc.TimeConfig.NTPserverHostAddr))
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Nelze získat čas z NTP serveru, ověřte prosím zda je dobře zadána adresa, nebo vypněte získávání času z NTP", "VerisignIT", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                this.Cursor = Cursors.Default;
            }

            //Authorized Gate
            authorizedConversionSettings.SaveSettings();

            //Czechpoint
            czechpointSettings.SaveSettings();


            // bRes reflects only m_Config.Save(); the two sub-panel saves do not change it.
            return bRes;
        }


        // nacte konfiguraci a rozesle na panely
        public void _LoadSettings()
        {
            if (SMainForm._Instance == null)
                return;

            // Reloading replaces the main form's shared config with the stored one, so edits not
            // yet saved in the panels are overwritten by the assignments below.
            SMainForm._Instance._ConfigUser = ConfigUser.Load();
            m_Config = SMainForm._Instance._ConfigUser;

            // registr
            if (rkApp != null && rkApp.GetValue("VerisignIT") != null)
            {
                // StartWithWindows is taken from the registry rather than from the file. The
                // presence of the Run value decides the flag, and a null rkApp always gives false.
                m_Config.Config.Misc.StartWithWindows = true;
            }
            else {
                m_Config.Config.Misc.StartWithWindows = false;
            }

            this.mainSettingsTabPanel1._GlobalConf = m_Config.Config.Misc;
            this.signatureSettingsTabPanel1._SignConfig = m_Config.Config.Signature;
            this.connectionSettingsTabPanel1._ProxyConfiguration = m_Config.Config.Connection;
            this.conversionToPdfTabPanel1._ConversionType = m_Config.Config.Conversion;
            this.conversionToPdfTabPanel1._ConvertToPdfByDefault = m_Config.Config.ConvertToPdfByDefault;
            this.storageTabPanel1._CustomStoragePath = m_Config.Config.CustomStoragePath;
            this.storageTabPanel1._UseCustomStoragePath = m_Config.Config.UseCustomStoragePath;
            this.integrationTabPanel1._IntegrateToWindows = m_Config.Config.Integration.IntegrateToWindows;


            //Authorized Gate
            authorizedConversionSettings.LoadSettings();

            //Czechpoint
            czechpointSettings.LoadSettings();


        }
    }
}
