namespace SecurePack
{
    partial class ErrorLogOverviewForm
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSaveToFile = new SecurePack.Controls.UltraButton2();
            this.btnSendViaEmail = new SecurePack.Controls.UltraButton2();
            this.btnCopyToClipboard = new SecurePack.Controls.UltraButton2();
            this.btnClose = new SecurePack.Controls.UltraButton2();
            this.btnReload = new SecurePack.Controls.UltraButton2();
            this.btnDeleteErrorLog = new SecurePack.Controls.UltraButton2();
            this.chkSwitch = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSwitch)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.AlwaysInEditMode = true;
            this.ultraTextEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.White;
            this.ultraTextEditor1.Appearance = appearance1;
            this.ultraTextEditor1.BackColor = System.Drawing.Color.White;
            this.ultraTextEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraTextEditor1.HideSelection = false;
            this.ultraTextEditor1.Location = new System.Drawing.Point(12, 12);
            this.ultraTextEditor1.MaxLength = 5242880;
            this.ultraTextEditor1.Multiline = true;
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.ReadOnly = true;
            this.ultraTextEditor1.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.ultraTextEditor1.Size = new System.Drawing.Size(674, 218);
            this.ultraTextEditor1.TabIndex = 1;
            this.ultraTextEditor1.TabStop = false;
            this.ultraTextEditor1.WordWrap = false;
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveToFile.Location = new System.Drawing.Point(420, 236);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(130, 30);
            this.btnSaveToFile.TabIndex = 7;
            this.btnSaveToFile.Text = "Uložit do souboru";
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // btnSendViaEmail
            // 
            this.btnSendViaEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSendViaEmail.Location = new System.Drawing.Point(556, 236);
            this.btnSendViaEmail.Name = "btnSendViaEmail";
            this.btnSendViaEmail.Size = new System.Drawing.Size(130, 30);
            this.btnSendViaEmail.TabIndex = 8;
            this.btnSendViaEmail.Text = "Odeslat jako E-mail";
            this.btnSendViaEmail.Click += new System.EventHandler(this.btnSendViaEmail_Click);
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopyToClipboard.Location = new System.Drawing.Point(284, 236);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(130, 30);
            this.btnCopyToClipboard.TabIndex = 6;
            this.btnCopyToClipboard.Text = "Kopírovat do schránky";
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(556, 272);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(130, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Zavřít";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnReload
            // 
            this.btnReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReload.Location = new System.Drawing.Point(12, 236);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(130, 30);
            this.btnReload.TabIndex = 4;
            this.btnReload.Text = "Obnovit";
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // btnDeleteErrorLog
            // 
            this.btnDeleteErrorLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteErrorLog.Location = new System.Drawing.Point(148, 236);
            this.btnDeleteErrorLog.Name = "btnDeleteErrorLog";
            this.btnDeleteErrorLog.Size = new System.Drawing.Size(130, 30);
            this.btnDeleteErrorLog.TabIndex = 5;
            this.btnDeleteErrorLog.Text = "Smazat záznamy";
            this.btnDeleteErrorLog.Click += new System.EventHandler(this.btnDeleteErrorLog_Click);
            // 
            // chkSwitch
            // 
            this.chkSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.chkSwitch.Appearance = appearance2;
            this.chkSwitch.Checked = true;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.chkSwitch.CheckedAppearance = appearance3;
            this.chkSwitch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSwitch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkSwitch.Location = new System.Drawing.Point(12, 272);
            this.chkSwitch.Name = "chkSwitch";
            this.chkSwitch.Size = new System.Drawing.Size(30, 30);
            this.chkSwitch.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkSwitch.TabIndex = 3;
            this.chkSwitch.CheckedChanged += new System.EventHandler(this.chkSwitch_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ErrorLogOverviewForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(698, 314);
            this.Controls.Add(this.chkSwitch);
            this.Controls.Add(this.btnDeleteErrorLog);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.btnSendViaEmail);
            this.Controls.Add(this.btnSaveToFile);
            this.Controls.Add(this.ultraTextEditor1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(714, 350);
            this.Name = "ErrorLogOverviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Protokol chyb";
            this.Load += new System.EventHandler(this.ErrorLogOverviewForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSwitch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private SecurePack.Controls.UltraButton2 btnSaveToFile;
        private SecurePack.Controls.UltraButton2 btnSendViaEmail;
        private SecurePack.Controls.UltraButton2 btnCopyToClipboard;
        private SecurePack.Controls.UltraButton2 btnClose;
        private SecurePack.Controls.UltraButton2 btnReload;
        private SecurePack.Controls.UltraButton2 btnDeleteErrorLog;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSwitch;
        private System.Windows.Forms.Timer timer1;
    }
}
