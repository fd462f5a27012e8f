namespace SecurePack.Controls.Settings
{
    partial class MainSettingsTabPanel
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlContentPanel = new Infragistics.Win.Misc.UltraPanel();
            this.cboHostList = new ComboEditor();
            this.btnTestNTP = new UltraButton2();
            this.chkUseNTPTime = new CheckEditor();
            this.chkStartWithWindows = new CheckEditor();
            this.chkCheckForUpdatesAfterStartUp = new CheckEditor();
            this.chkMaximizeAfterStartUp = new CheckEditor();
            this.pnlContentPanel.ClientArea.SuspendLayout();
            this.pnlContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Location = new System.Drawing.Point(14, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(139, 23);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "Obecná nastavení:";
            // 
            // pnlContentPanel
            // 
            this.pnlContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BorderColor = System.Drawing.Color.SteelBlue;
            this.pnlContentPanel.Appearance = appearance2;
            this.pnlContentPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlContentPanel.ClientArea
            // 
            this.pnlContentPanel.ClientArea.Controls.Add(this.cboHostList);
            this.pnlContentPanel.ClientArea.Controls.Add(this.btnTestNTP);
            this.pnlContentPanel.ClientArea.Controls.Add(this.chkUseNTPTime);
            this.pnlContentPanel.ClientArea.Controls.Add(this.chkStartWithWindows);
            this.pnlContentPanel.ClientArea.Controls.Add(this.chkCheckForUpdatesAfterStartUp);
            this.pnlContentPanel.ClientArea.Controls.Add(this.chkMaximizeAfterStartUp);
            this.pnlContentPanel.Location = new System.Drawing.Point(14, 41);
            this.pnlContentPanel.Name = "pnlContentPanel";
            this.pnlContentPanel.Size = new System.Drawing.Size(672, 135);
            this.pnlContentPanel.TabIndex = 5;
            // 
            // cboHostList
            // 
            this.cboHostList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboHostList.BackColor = System.Drawing.Color.Transparent;
            this.cboHostList.ControlHeight = 21;
            this.cboHostList.ControlWidth = 337;
            this.cboHostList.FreeText = true;
            this.cboHostList.HorizontalOrientation = true;
            this.cboHostList.LabelText = "NTP server:";
            this.cboHostList.LabelWidth = 80;
            this.cboHostList.Location = new System.Drawing.Point(168, 97);
            this.cboHostList.MaximumSize = new System.Drawing.Size(5000, 21);
            this.cboHostList.Name = "cboHostList";
            this.cboHostList.Size = new System.Drawing.Size(337, 21);
            this.cboHostList.TabIndex = 5;
            this.cboHostList.TextPortionEditable = true;
            // 
            // btnTestNTP
            // 
            this.btnTestNTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestNTP.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnTestNTP.Location = new System.Drawing.Point(519, 97);
            this.btnTestNTP.Name = "btnTestNTP";
            this.btnTestNTP.Size = new System.Drawing.Size(130, 21);
            this.btnTestNTP.TabIndex = 4;
            this.btnTestNTP.Text = "Test spojení na NTP";
            this.btnTestNTP.Click += new System.EventHandler(this.btnTestNTP_Click);
            // 
            // chkUseNTPTime
            // 
            this.chkUseNTPTime.BackColor = System.Drawing.Color.Transparent;
            this.chkUseNTPTime.ControlHeight = 21;
            this.chkUseNTPTime.ControlWidth = 159;
            this.chkUseNTPTime.LabelText = "Použít čas z NTP serveru";
            this.chkUseNTPTime.Location = new System.Drawing.Point(15, 97);
            this.chkUseNTPTime.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkUseNTPTime.Name = "chkUseNTPTime";
            this.chkUseNTPTime.Size = new System.Drawing.Size(159, 21);
            this.chkUseNTPTime.TabIndex = 3;
            // 
            // chkStartWithWindows
            // 
            this.chkStartWithWindows.BackColor = System.Drawing.Color.Transparent;
            this.chkStartWithWindows.ControlHeight = 21;
            this.chkStartWithWindows.ControlWidth = 173;
            this.chkStartWithWindows.LabelText = "Spustit po startu Windows";
            this.chkStartWithWindows.Location = new System.Drawing.Point(15, 16);
            this.chkStartWithWindows.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkStartWithWindows.Name = "chkStartWithWindows";
            this.chkStartWithWindows.Size = new System.Drawing.Size(173, 21);
            this.chkStartWithWindows.TabIndex = 0;
            // 
            // chkCheckForUpdatesAfterStartUp
            // 
            this.chkCheckForUpdatesAfterStartUp.BackColor = System.Drawing.Color.Transparent;
            this.chkCheckForUpdatesAfterStartUp.ControlHeight = 21;
            this.chkCheckForUpdatesAfterStartUp.ControlWidth = 244;
            this.chkCheckForUpdatesAfterStartUp.LabelText = "Po spuštění zjistit dostupnost nové verze";
            this.chkCheckForUpdatesAfterStartUp.Location = new System.Drawing.Point(15, 43);
            this.chkCheckForUpdatesAfterStartUp.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkCheckForUpdatesAfterStartUp.Name = "chkCheckForUpdatesAfterStartUp";
            this.chkCheckForUpdatesAfterStartUp.Size = new System.Drawing.Size(244, 21);
            this.chkCheckForUpdatesAfterStartUp.TabIndex = 2;
            // 
            // chkMaximizeAfterStartUp
            // 
            this.chkMaximizeAfterStartUp.BackColor = System.Drawing.Color.Transparent;
            this.chkMaximizeAfterStartUp.ControlHeight = 21;
            this.chkMaximizeAfterStartUp.ControlWidth = 231;
            this.chkMaximizeAfterStartUp.LabelText = "Maximalizovat okno aplikace po startu";
            this.chkMaximizeAfterStartUp.Location = new System.Drawing.Point(15, 70);
            this.chkMaximizeAfterStartUp.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkMaximizeAfterStartUp.Name = "chkMaximizeAfterStartUp";
            this.chkMaximizeAfterStartUp.Size = new System.Drawing.Size(231, 21);
            this.chkMaximizeAfterStartUp.TabIndex = 1;
            // 
            // MainSettingsTabPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.pnlContentPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "MainSettingsTabPanel";
            this.Size = new System.Drawing.Size(700, 420);
            this.Load += new System.EventHandler(this.MainSettingsTabPanel_Load);
            this.pnlContentPanel.ClientArea.ResumeLayout(false);
            this.pnlContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraPanel pnlContentPanel;
        private CheckEditor chkStartWithWindows;
        private CheckEditor chkCheckForUpdatesAfterStartUp;
        private CheckEditor chkMaximizeAfterStartUp;
        private CheckEditor chkUseNTPTime;
        private UltraButton2 btnTestNTP;
        private ComboEditor cboHostList;
    }
}
