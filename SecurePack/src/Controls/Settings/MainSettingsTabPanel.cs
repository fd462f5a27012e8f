/*
 * Shows the general application settings in check boxes and an NTP host combo, and turns them back
 * into a MiscConfig. Assigning _GlobalConf pushes the config into the controls through SetData.
 * Reading it runs GetData, which builds a fresh MiscConfig from the controls, so the object
 * returned is never the one that was assigned. On Load the combo is filled from
 * NTPClient.HostsList, and the test button queries whichever host is typed. Read-only mode
 * disables the content panel and hides the test button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

namespace SecurePack.Controls.Settings
{
    public partial class MainSettingsTabPanel : UserControl
    {
        /// <summary>
        /// Holds the last assigned config, but every read of _GlobalConf replaces it with a newly
        /// built object.
        /// </summary>
        private MiscConfig m_GlobalConf;
        private bool m_ReadOnlyMode;

        /// <summary>
        /// Cisteni pameti Disposem
        /// </summary>
        /// <param name="disposing">flag</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public MainSettingsTabPanel()
        {
            InitializeComponent();

            // The update check box is disabled from construction, so only SetData changes it,
            // while GetData still copies its value back.
            this.chkCheckForUpdatesAfterStartUp.Enabled = false;
        }

        /// <summary>
        /// Nastaveni pouze pro cteni
        /// </summary>
        [Description("Polozky jen pro cteni")]
        [Localizable(true)]
        [Category("_SettingsPanel")]
        [DefaultValue(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            // The property is write-only, and setting it applies the mode at once.
            set
            {
                m_ReadOnlyMode = value;
                SetReadOnlyMode(m_ReadOnlyMode);
            }
        }

        /// <summary>
        /// USerControl _MainConfig ze session . Objekt z roota
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MiscConfig _GlobalConf
        {
            get
            {
                // Each read rebuilds the config from the controls, so any MiscConfig field without
                // a control takes its constructor value, not the value that was assigned.
                GetData();
                return m_GlobalConf;
            }
            set
            {
                m_GlobalConf = value;
                // The value and its TimeConfig must be non-null, because SetData reads their
                // members directly.
                SetData();
            }
        }

        /// <summary>
        /// Do Controlu napuje z paramtru MainConfig
        /// </summary>
        private void SetData()
        {
            chkCheckForUpdatesAfterStartUp.Value = m_GlobalConf.CheckForNewVersionOnStartup;
            chkMaximizeAfterStartUp.Value = m_GlobalConf.StartMaximized;
            chkStartWithWindows.Value = m_GlobalConf.StartWithWindows;

            // Checked only for NTP. Every other time type shows as unchecked.
            chkUseNTPTime.Value = m_GlobalConf.TimeConfig.TimeType == TimeType.NTP;
            // The host is set as text, so an address that is not in HostsList still shows in the
            // free-text combo.
            cboHostList.Value_text = m_GlobalConf.TimeConfig.NTPserverHostAddr;
        }

        /// <summary>
        /// Do objektu MainConfig uklada data z Control.
        /// </summary>
        private void GetData()
        {
            // A new instance is made on each call, so a result read earlier does not reflect later
            // edits.
            m_GlobalConf = new MiscConfig();
            m_GlobalConf.CheckForNewVersionOnStartup = chkCheckForUpdatesAfterStartUp.Value;
            m_GlobalConf.StartMaximized = chkMaximizeAfterStartUp.Value;
            m_GlobalConf.StartWithWindows = chkStartWithWindows.Value;
            // An unchecked box always saves LocalMachine. Any other loaded TimeType is turned
            // into LocalMachine on the next read.
            m_GlobalConf.TimeConfig.TimeType = chkUseNTPTime.Value ? TimeType.NTP : TimeType.LocalMachine;
            // The host is saved exactly as typed, with surrounding whitespace included, because
            // only the test button trims it, and only to check that it is not blank.
            m_GlobalConf.TimeConfig.NTPserverHostAddr = cboHostList.Value_text;
        }

        /// <summary>
        /// Nastaveni readonly modu
        /// </summary>
        /// <param name="readOnly"></param>
        private void SetReadOnlyMode(bool readOnly)
        {
            // Disabling the panel disables every check box and the combo inside it; the test
            // button is also hidden.
            pnlContentPanel.Enabled = !readOnly;
            btnTestNTP.Visible = !readOnly;
        }

        /// <summary>
        /// Zkouska ve spojeni na externi NTP server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTestNTP_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only host stops here, before any network call is made.
            if (cboHostList.Value_text.Trim() == "")
            {
                MessageBox.Show("Není zadána validní adresa serveru", "MeldeVik", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The cursor is reset in both branches before the message box appears, so the dialog
            // does not show a busy cursor.
            Cursor = Cursors.WaitCursor;
            DateTime dttime = new DateTime();

            if (SecurePackLibrary.NTPClient.GetDateTimeUTC(out dttime, cboHostList.Value_text))
            {
                Cursor = Cursors.Default;
                // ToLocalTime converts the returned time to the machine's time zone for display.
                MessageBox.Show("Podařilo se úspěšně kontaktovat NTP server. Vrácený čas je " + dttime.ToLocalTime().ToString(), "MeldeVik", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show("Nepodařilo se získat čas s NTP serveru.", "MeldeVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each host's key is its array position, so the third entry in HostsList gets key 2.
        /// </summary>
        private void MainSettingsTabPanel_Load(object sender, EventArgs e)
        {
            //naplneni comboboxu
            Dictionary<int, string> combodata = new Dictionary<int, string>();
            for (int i = 0; i < SecurePackLibrary.NTPClient.HostsList.Length; i++)
            {
                combodata.Add(i, SecurePackLibrary.NTPClient.HostsList[i]);
            }       

            //nastaveni datasourcu
            cboHostList._SetCustomDataSource(combodata, false);
            
        }
    }
}
