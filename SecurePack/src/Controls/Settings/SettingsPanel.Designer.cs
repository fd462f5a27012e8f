namespace SecurePack.Controls.Settings
{
    partial class SettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl SettingsTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private MainSettingsTabPanel mainSettingsTabPanel1;
        private SignatureSettingsTabPanel signatureSettingsTabPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private ConnectionSettingsTabPanel connectionSettingsTabPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private ConversionToPdfTabPanel conversionToPdfTabPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private StorageTabPanel storageTabPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private UltraTabControl2 ultraTabControl1;
        private IntegrationTabPanel integrationTabPanel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private AuthorizedConversionSettings authorizedConversionSettings;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private CzechpointSettings czechpointSettings;




        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.SettingsTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mainSettingsTabPanel1 = new SecurePack.Controls.Settings.MainSettingsTabPanel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.signatureSettingsTabPanel1 = new SecurePack.Controls.Settings.SignatureSettingsTabPanel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.connectionSettingsTabPanel1 = new SecurePack.Controls.Settings.ConnectionSettingsTabPanel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.storageTabPanel1 = new SecurePack.Controls.Settings.StorageTabPanel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.conversionToPdfTabPanel1 = new SecurePack.Controls.Settings.ConversionToPdfTabPanel();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.integrationTabPanel1 = new SecurePack.Controls.Settings.IntegrationTabPanel();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.authorizedConversionSettings = new SecurePack.Controls.Settings.AuthorizedConversionSettings();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.czechpointSettings = new SecurePack.Controls.Settings.CzechpointSettings();
            this.ultraTabControl1 = new SecurePack.Controls.UltraTabControl2();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.SettingsTabControl.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            this.ultraTabPageControl6.SuspendLayout();
            this.ultraTabPageControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SettingsTabControl
            // 
            this.SettingsTabControl.Controls.Add(this.mainSettingsTabPanel1);
            this.SettingsTabControl.Location = new System.Drawing.Point(-10000, -10000);
            this.SettingsTabControl.Name = "SettingsTabControl";
            this.SettingsTabControl.Size = new System.Drawing.Size(758, 476);
            // 
            // mainSettingsTabPanel1
            // 
            this.mainSettingsTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.mainSettingsTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSettingsTabPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.mainSettingsTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.mainSettingsTabPanel1.Name = "mainSettingsTabPanel1";
            this.mainSettingsTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.mainSettingsTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.signatureSettingsTabPanel1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(758, 476);
            // 
            // signatureSettingsTabPanel1
            // 
            this.signatureSettingsTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.signatureSettingsTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signatureSettingsTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.signatureSettingsTabPanel1.Name = "signatureSettingsTabPanel1";
            this.signatureSettingsTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.signatureSettingsTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.connectionSettingsTabPanel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(758, 476);
            // 
            // connectionSettingsTabPanel1
            // 
            this.connectionSettingsTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.connectionSettingsTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.connectionSettingsTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.connectionSettingsTabPanel1.Name = "connectionSettingsTabPanel1";
            this.connectionSettingsTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.connectionSettingsTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.storageTabPanel1);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(758, 476);
            // 
            // storageTabPanel1
            // 
            this.storageTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.storageTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storageTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.storageTabPanel1.Name = "storageTabPanel1";
            this.storageTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.storageTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.conversionToPdfTabPanel1);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(758, 476);
            // 
            // conversionToPdfTabPanel1
            // 
            this.conversionToPdfTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.conversionToPdfTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionToPdfTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.conversionToPdfTabPanel1.Name = "conversionToPdfTabPanel1";
            this.conversionToPdfTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.conversionToPdfTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.integrationTabPanel1);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(758, 476);
            // 
            // integrationTabPanel1
            // 
            this.integrationTabPanel1._IntegrateToWindows = false;
            this.integrationTabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.integrationTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.integrationTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.integrationTabPanel1.Name = "integrationTabPanel1";
            this.integrationTabPanel1.Size = new System.Drawing.Size(758, 476);
            this.integrationTabPanel1.TabIndex = 0;
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.authorizedConversionSettings);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(1, 31);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(758, 476);
            // 
            // authorizedConversionSettings
            // 
            this.authorizedConversionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.authorizedConversionSettings.Location = new System.Drawing.Point(0, 0);
            this.authorizedConversionSettings.Name = "authorizedConversionSettings";
            this.authorizedConversionSettings.Size = new System.Drawing.Size(758, 476);
            this.authorizedConversionSettings.TabIndex = 0;
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.czechpointSettings);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(758, 476);
            // 
            // czechpointSettings
            // 
            this.czechpointSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.czechpointSettings.Location = new System.Drawing.Point(0, 0);
            this.czechpointSettings.Name = "czechpointSettings";
            this.czechpointSettings.Size = new System.Drawing.Size(758, 476);
            this.czechpointSettings.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.SettingsTabControl);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl5);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl6);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl7);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(760, 508);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.Key = "tabCommon";
            ultraTab1.TabPage = this.SettingsTabControl;
            ultraTab1.Text = "Obecné";
            ultraTab2.Key = "tabSignatureSettings";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Podpisy";
            ultraTab3.Key = "tabConnection";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "Připojení";
            ultraTab4.Key = "tabStorage";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Úložiště";
            ultraTab4.Visible = false;
            ultraTab5.Key = "tabConversion";
            ultraTab5.TabPage = this.ultraTabPageControl3;
            ultraTab5.Text = "Konverze PDF";
            ultraTab6.Key = "tabIntegration";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            ultraTab6.Text = "Integrace";
            ultraTab7.Key = "tabAuthorizedConversion";
            ultraTab7.TabPage = this.ultraTabPageControl6;
            ultraTab7.Text = "Autorizovaná konverze";
            ultraTab8.Key = "tabCzechpoint";
            ultraTab8.TabPage = this.ultraTabPageControl7;
            ultraTab8.Text = "Czechpoint";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8});
            this.ultraTabControl1.TabSize = new System.Drawing.Size(0, 30);
            this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(758, 476);
            // 
            // SettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "SettingsPanel";
            this.Size = new System.Drawing.Size(760, 508);
            this.SettingsTabControl.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
