/*
 * Adds or removes two Explorer context-menu verbs for every file type under
 * HKEY_CLASSES_ROOT\*\shell, each launching the running executable with the clicked file and a
 * trailing "S" or "V" argument. The two buttons call the registry writer or remover, copy the
 * boolean outcome into the checkbox, and save it through the main form's user configuration. A
 * read-only switch disables and hides the controls, and a load flag decides whether the registry
 * access check may show a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using DBLibrary;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Panel s nastavením integrace na operační systém
    /// </summary>
    public class IntegrationTabPanel : UserControl
    {
        // variables

        private bool m_Loaded = false;
        /// <summary>
        /// Stores the last value given to _ReadOnlyMode; SetReadOnlyMode works from its argument,
        /// not from this field.
        /// </summary>
        private bool m_ReadOnlyMode = false;

        // controls

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraPanel pnlContentPanel1;
        private CheckEditor chkIntegrateToWindows;
        private Label lblRightsWarningMessage;
        private UltraButton2 btnIntegrate;
        private UltraButton2 btnUnIntegrate;

        // contructors

        /// <summary>
        /// Konstruktor panelu
        /// </summary>
        public IntegrationTabPanel()
        {
            InitializeComponent();

            // Set after InitializeComponent, which leaves the checkbox label empty.
            chkIntegrateToWindows.LabelText = "Integrace VerisignIT do Windows";
        }

        /// <summary>
        /// Uvolnění použitých prostředků
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlContentPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.btnUnIntegrate = new UltraButton2();
            this.btnIntegrate = new UltraButton2();
            this.lblRightsWarningMessage = new Label();
            this.chkIntegrateToWindows = new CheckEditor();
            this.pnlContentPanel1.ClientArea.SuspendLayout();
            this.pnlContentPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel2
            // 
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance1;
            this.ultraLabel2.Location = new System.Drawing.Point(14, 12);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(245, 23);
            this.ultraLabel2.TabIndex = 14;
            this.ultraLabel2.Text = "Nastavení integrace:";
            // 
            // pnlContentPanel1
            // 
            this.pnlContentPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BorderColor = System.Drawing.Color.SteelBlue;
            this.pnlContentPanel1.Appearance = appearance2;
            this.pnlContentPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlContentPanel1.ClientArea
            // 
            this.pnlContentPanel1.ClientArea.Controls.Add(this.btnUnIntegrate);
            this.pnlContentPanel1.ClientArea.Controls.Add(this.btnIntegrate);
            this.pnlContentPanel1.ClientArea.Controls.Add(this.lblRightsWarningMessage);
            this.pnlContentPanel1.ClientArea.Controls.Add(this.chkIntegrateToWindows);
            this.pnlContentPanel1.Location = new System.Drawing.Point(14, 41);
            this.pnlContentPanel1.Name = "pnlContentPanel1";
            this.pnlContentPanel1.Size = new System.Drawing.Size(672, 91);
            this.pnlContentPanel1.TabIndex = 13;
            // 
            // btnUnIntegrate
            // 
            this.btnUnIntegrate.Location = new System.Drawing.Point(121, 48);
            this.btnUnIntegrate.Name = "btnUnIntegrate";
            this.btnUnIntegrate.ShowFocusRect = false;
            this.btnUnIntegrate.ShowOutline = false;
            this.btnUnIntegrate.Size = new System.Drawing.Size(100, 30);
            this.btnUnIntegrate.TabIndex = 3;
            this.btnUnIntegrate.Text = "Zrušit integraci";
            this.btnUnIntegrate.Click += new System.EventHandler(this.btnUnIntegrate_Click);
            // 
            // btnIntegrate
            // 
            this.btnIntegrate.Location = new System.Drawing.Point(15, 48);
            this.btnIntegrate.Name = "btnIntegrate";
            this.btnIntegrate.ShowFocusRect = false;
            this.btnIntegrate.ShowOutline = false;
            this.btnIntegrate.Size = new System.Drawing.Size(100, 30);
            this.btnIntegrate.TabIndex = 2;
            this.btnIntegrate.Text = "Integrovat";
            this.btnIntegrate.Click += new System.EventHandler(this.btnIntegrate_Click);
            // 
            // lblRightsWarningMessage
            // 
            this.lblRightsWarningMessage.AlignmentRight = false;
            this.lblRightsWarningMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblRightsWarningMessage.ControlHeight = 21;
            this.lblRightsWarningMessage.ControlWidth = 246;
            this.lblRightsWarningMessage.LabelColor = System.Drawing.Color.Empty;
            this.lblRightsWarningMessage.LabelText = "<---";
            this.lblRightsWarningMessage.LabelWidth = 25;
            this.lblRightsWarningMessage.Location = new System.Drawing.Point(227, 53);
            this.lblRightsWarningMessage.Name = "lblRightsWarningMessage";
            this.lblRightsWarningMessage.Size = new System.Drawing.Size(246, 21);
            this.lblRightsWarningMessage.TabIndex = 1;
            this.lblRightsWarningMessage.Value = "Vyžaduje administrátorská oprávnění!";
            this.lblRightsWarningMessage.ValueColor = System.Drawing.Color.Red;
            // 
            // chkIntegrateToWindows
            // 
            this.chkIntegrateToWindows.BackColor = System.Drawing.Color.Transparent;
            this.chkIntegrateToWindows.ControlHeight = 21;
            this.chkIntegrateToWindows.ControlWidth = 202;
            this.chkIntegrateToWindows.LabelText = "";
            this.chkIntegrateToWindows.Location = new System.Drawing.Point(15, 16);
            this.chkIntegrateToWindows.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkIntegrateToWindows.Name = "chkIntegrateToWindows";
            this.chkIntegrateToWindows.Size = new System.Drawing.Size(202, 21);
            this.chkIntegrateToWindows.TabIndex = 0;
            this.chkIntegrateToWindows.ValueEditable = false;
            // 
            // IntegrationTabPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.pnlContentPanel1);
            this.Name = "IntegrationTabPanel";
            this.Size = new System.Drawing.Size(718, 288);
            this.Load += new System.EventHandler(this.IntegrationTabPanel_Load);
            this.pnlContentPanel1.ClientArea.ResumeLayout(false);
            this.pnlContentPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Způsob zobrazení položek v panelu nastavení (editovatelné, needitovatelné, nebo skryté)
        /// </summary>
        [DefaultValue(false)]
        [Category(@"_StorageTabPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Description(@"Polozky jen pro cteni")]
        [Browsable(true)]
        public bool _ReadOnlyMode
        {
            // Write-only property, so every assignment, including one serialized by the designer,
            // applies visibility at once.
            set
            {
                m_ReadOnlyMode = value;
                SetReadOnlyMode(m_ReadOnlyMode);
            }
        }

        /// <summary>
        /// Nastaví panel na editovatelný nebo jen pro čtení
        /// </summary>
        /// <param name="readOnly"></param>
        private void SetReadOnlyMode(bool readOnly)
        {
            // Disabling the panel blocks the checkbox and buttons; the buttons and warning are
            // also hidden so only the current state remains visible.
            pnlContentPanel1.Enabled = !readOnly;
            btnIntegrate.Visible = !readOnly;
            btnUnIntegrate.Visible = !readOnly;
            lblRightsWarningMessage.Visible = !readOnly;
        }

        /// <summary>
        /// Get or Set - integrace v Microsoft Windows
        /// </summary>
        public bool _IntegrateToWindows
        {
            get
            {
                return chkIntegrateToWindows.Value;
            }
            set
            {
                chkIntegrateToWindows.Value = value;
            }
        }

        /// <summary>
        /// Integrace
        /// </summary>
        private void btnIntegrate_Click(object sender, EventArgs e)
        {
            // True checks the box and saves true; any failure saves false, even when the sign verb
            // was written before the verify verb failed.
            bool bRet = SetToRegistry();
            chkIntegrateToWindows.Value = bRet; 
            
            // Needs the main form instance to already hold its user configuration; Save persists
            // the whole configuration, not just this flag.
            ConfigUser config = SMainForm._Instance._ConfigUser;
            config.Config.Integration.IntegrateToWindows = bRet;
            config.Save();
        }

        /// <summary>
        /// Zrušit integraci
        /// </summary>
        private void btnUnIntegrate_Click(object sender, EventArgs e)
        {
            bool bRet = RemoveFromRegistry();
            // Negated because a successful removal (true) means no longer integrated, so false is
            // shown and saved; a failed removal leaves it marked as integrated.
            chkIntegrateToWindows.Value = !bRet;
            
            ConfigUser config = SMainForm._Instance._ConfigUser;
            config.Config.Integration.IntegrateToWindows = !bRet;
            config.Save();
        }

        /// <summary>
        /// Nastavení integrace do registrů
        /// </summary>
        /// <returns></returns>
        private bool SetToRegistry()
        {
            string subKeyFileSign = @"VerisignIT podepsat soubor";
            string valueFileSign = @"VerisignIT podepsat soubor";

            string subKeyFileVerify = @"VerisignIT ověřit soubor";
            string valueFileVerify = @"VerisignIT ověřit soubor";

            // For an executable at C:\App\app.exe this gives "C:\App\app.exe" "%1" "S"; the shell
            // replaces %1 with the clicked file, and the quotes keep paths with spaces as single
            // arguments.
            string valueCommandSign = string.Format("\"{0}\" \"%1\" \"S\"", Application.ExecutablePath);
            string valueCommandVerify = string.Format("\"{0}\" \"%1\" \"V\"", Application.ExecutablePath);

            RegistryKey rkey = null;

            try
            {
                // Opened writable because subkeys are created beneath it; without write rights
                // this can throw, which the catch below turns into false.
                rkey = Registry.ClassesRoot.OpenSubKey(@"*\shell", true);

                if (rkey == null)
                {
                    rkey = Registry.ClassesRoot.CreateSubKey(@"*\shell");

                    if (rkey == null)
                    {
                        return false;
                    }
                }

                string subcesta_signfile = subKeyFileSign + @"\command";
                string subcesta_verifyfile = subKeyFileVerify + @"\command";

                // A two-level path makes CreateSubKey create or open both the verb key and its
                // command child in one call, so repeated integration overwrites rather than
                // duplicates.
                RegistryKey rkeySignFile = rkey.CreateSubKey(subcesta_signfile);
                RegistryKey rkeyVerifyFile = rkey.CreateSubKey(subcesta_verifyfile);

                if (rkeySignFile != null)
                {
                    // The empty value name writes the key's default value, which the shell reads
                    // as the command line.
                    rkeySignFile.SetValue("", valueCommandSign);

                    rkeySignFile.Close();

                    // The verb key's default value supplies the menu caption and is written only
                    // after the command key is closed.
                    RegistryKey rkeySignFileNext = rkey.OpenSubKey(subKeyFileSign, true);
                    if (rkeySignFileNext != null)
                    {
                        rkeySignFileNext.SetValue("", valueFileSign);
                        rkeySignFileNext.Close();
                    }
                }
                else
                {
                    return false;
                }

                if (rkeyVerifyFile != null)
                {
                    rkeyVerifyFile.SetValue("", valueCommandVerify);
                    rkeyVerifyFile.Close();

                    RegistryKey rkeyVerifyFileNext = rkey.OpenSubKey(subKeyFileVerify, true);

                    if (rkeyVerifyFileNext != null)
                    {
                        rkeyVerifyFileNext.SetValue("", valueFileVerify);
                        rkeyVerifyFileNext.Close();
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception yields false; the finally block still closes the shell key.
                return false;
            }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }

            return true;
        }

        /// <summary>
        /// Odstranit integraci
        /// </summary>
        /// <returns></returns>
        private bool RemoveFromRegistry()
        {
            string subKeyFileSign = @"VerisignIT podepsat soubor";
            string subKeyFileVerify = @"VerisignIT ověřit soubor";

            RegistryKey rkey = null;
          
            try
            {
                rkey = Registry.ClassesRoot.OpenSubKey(@"*\shell", true);

                if (rkey == null)
                {
                    rkey = Registry.ClassesRoot.CreateSubKey(@"*\shell");

                    if (rkey == null)
                    {
                        // If the shell key cannot be obtained there is nothing to remove, so this
                        // counts as success.
                        return true;
                    }
                }

                RegistryKey rkeySignFile = rkey.OpenSubKey(subKeyFileSign, true);

                if (rkeySignFile != null)
                {
                    // DeleteSubKeyTree removes the verb and its command child together; the
                    // existence check avoids the exception it throws for a missing key.
                    rkey.DeleteSubKeyTree(subKeyFileSign);
                }

                RegistryKey rkeyVerifyFile = rkey.OpenSubKey(subKeyFileVerify, true);

                if (rkeyVerifyFile != null)
                {
                    rkey.DeleteSubKeyTree(subKeyFileVerify);
                }
            }
            catch (Exception)
            {
                // The caller negates this, so a failure keeps the checkbox and configuration
                // marked as integrated.
                return false;
            }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }
          
            return true;
        }

        /// <summary>
        /// Zkontrolovat, zda se má do registru zapisovat
        /// </summary>
        private bool CheckRegistryAccess()
        {
            try
            {
                // Write access is probed by opening an existing key writable; a missing key
                // returns null and still counts as access.
                RegistryKey rkey = Registry.ClassesRoot.OpenSubKey(".txt", true);

                if (rkey != null)
                {
                    rkey.Close();
                }

                return true;
            }
            catch (System.Security.SecurityException)
            {
                // The message appears only after Load, so a check made before the panel is shown
                // fails silently.
                if (m_Loaded)
                    MessageBox.Show(@"Nemáte práva zápisu do registru Windows!", @"Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
            }

            // Reached only through an exception; non-security exceptions are swallowed and also
            // reported as no access.
            return false;
        }

        private void IntegrationTabPanel_Load(object sender, EventArgs e)
        {
            // Set on the first Load, enabling the access-check message from then on.
            m_Loaded = true;
        }
    }
}
