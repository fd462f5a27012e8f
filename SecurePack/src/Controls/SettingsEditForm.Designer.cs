namespace SecurePack.Controls
{
    partial class SettingsEditForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsPanel1 = new SecurePack.Controls.Settings.SettingsPanel();
            this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
            this.btnSaveSettings = new UltraButton2();
            this.btnCancel = new UltraButton2();
            this.pnlButtonsPanel.ClientArea.SuspendLayout();
            this.pnlButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsPanel1
            // 
            this.settingsPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.settingsPanel1.Location = new System.Drawing.Point(0, 0);
            this.settingsPanel1.Name = "settingsPanel1";
            this.settingsPanel1.Size = new System.Drawing.Size(702, 476);
            this.settingsPanel1.TabIndex = 0;
            // 
            // pnlButtonsPanel
            // 
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnSaveSettings);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnCancel);
            this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 476);
            this.pnlButtonsPanel.Name = "pnlButtonsPanel";
            this.pnlButtonsPanel.Size = new System.Drawing.Size(702, 50);
            this.pnlButtonsPanel.TabIndex = 1;
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveSettings.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007CommandButton;
            this.btnSaveSettings.Location = new System.Drawing.Point(462, 8);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(132, 30);
            this.btnSaveSettings.TabIndex = 1;
            this.btnSaveSettings.Text = "Uložit nastavení";
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007CommandButton;
            this.btnCancel.Location = new System.Drawing.Point(600, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Zavřít";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SettingsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 526);
            this.Controls.Add(this.settingsPanel1);
            this.Controls.Add(this.pnlButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení";
            this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
            this.pnlButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SecurePack.Controls.Settings.SettingsPanel settingsPanel1;
        private Infragistics.Win.Misc.UltraPanel pnlButtonsPanel;
        private UltraButton2 btnCancel;
        private UltraButton2 btnSaveSettings;



    }
}
