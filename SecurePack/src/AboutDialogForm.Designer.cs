namespace SecurePack
{
    partial class AboutDialogForm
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialogForm));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblVisualDelimiter = new Infragistics.Win.Misc.UltraLabel();
            this.btnOk = new SecurePack.Controls.UltraButton2();
            this.lblVersion = new Infragistics.Win.Misc.UltraLabel();
            this.lblCopyRight = new Infragistics.Win.Misc.UltraLabel();
            this.lblUrl = new Infragistics.Win.Misc.UltraLabel();
            this.lblEmail = new SecurePack.Controls.Label();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.pnlLogo = new Infragistics.Win.Misc.UltraPanel();
            this.pnlButtonsPanel.ClientArea.SuspendLayout();
            this.pnlButtonsPanel.SuspendLayout();
            this.pnlLogo.ClientArea.SuspendLayout();
            this.pnlLogo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtonsPanel
            // 
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.lblVisualDelimiter);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnOk);
            this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 374);
            this.pnlButtonsPanel.Name = "pnlButtonsPanel";
            this.pnlButtonsPanel.Size = new System.Drawing.Size(554, 50);
            this.pnlButtonsPanel.TabIndex = 0;
            // 
            // lblVisualDelimiter
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
            this.lblVisualDelimiter.Appearance = appearance1;
            this.lblVisualDelimiter.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVisualDelimiter.Location = new System.Drawing.Point(0, 0);
            this.lblVisualDelimiter.Name = "lblVisualDelimiter";
            this.lblVisualDelimiter.Size = new System.Drawing.Size(554, 1);
            this.lblVisualDelimiter.TabIndex = 7;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(235, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.ShowFocusRect = false;
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.TextHAlignAsString = "Center";
            this.lblVersion.Appearance = appearance2;
            this.lblVersion.Location = new System.Drawing.Point(12, 305);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(530, 17);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "== nazev a verze aplikace ==";
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.TextHAlignAsString = "Center";
            this.lblCopyRight.Appearance = appearance3;
            this.lblCopyRight.Location = new System.Drawing.Point(12, 328);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(530, 17);
            this.lblCopyRight.TabIndex = 4;
            this.lblCopyRight.Text = "== Copyright © 2010 ==";
            // 
            // lblUrl
            // 
            this.lblUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.ForeColor = System.Drawing.Color.Blue;
            appearance4.TextHAlignAsString = "Center";
            this.lblUrl.Appearance = appearance4;
            this.lblUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUrl.Location = new System.Drawing.Point(12, 351);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(530, 17);
            this.lblUrl.TabIndex = 5;
            this.lblUrl.Text = "== URL ==";
            this.lblUrl.Click += new System.EventHandler(this.lblUrl_Click);
            // 
            // lblEmail
            // 
            this.lblEmail._HyperLink = true;
            this.lblEmail._HyperLinkValue = "mailto:helpdesk@vendor.example";
            this.lblEmail.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.ControlHeight = 21;
            this.lblEmail.ControlWidth = 228;
            this.lblEmail.LabelColor = System.Drawing.Color.Empty;
            this.lblEmail.LabelText = "E-mail:";
            this.lblEmail.LabelWidth = 50;
            this.lblEmail.Location = new System.Drawing.Point(174, 278);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(228, 21);
            this.lblEmail.TabIndex = 9;
            this.lblEmail.Value = "helpdesk@vendor.example";
            this.lblEmail.ValueColor = System.Drawing.Color.Blue;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BackColor = System.Drawing.Color.White;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(528, 247);
            this.ultraPictureBox1.TabIndex = 10;
            // 
            // pnlLogo
            // 
            this.pnlLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.Color.White;
            this.pnlLogo.Appearance = appearance5;
            this.pnlLogo.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.pnlLogo.ClientArea.Controls.Add(this.ultraPictureBox1);
            this.pnlLogo.Location = new System.Drawing.Point(12, 12);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(530, 249);
            this.pnlLogo.TabIndex = 11;
            // 
            // AboutDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(554, 424);
            this.Controls.Add(this.pnlLogo);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pnlButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O aplikaci";
            this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
            this.pnlButtonsPanel.ResumeLayout(false);
            this.pnlLogo.ClientArea.ResumeLayout(false);
            this.pnlLogo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel pnlButtonsPanel;
        private Infragistics.Win.Misc.UltraLabel lblVisualDelimiter;
        private Infragistics.Win.Misc.UltraLabel lblVersion;
        private Infragistics.Win.Misc.UltraLabel lblCopyRight;
        private Infragistics.Win.Misc.UltraLabel lblUrl;
        private SecurePack.Controls.UltraButton2 btnOk;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.Misc.UltraPanel pnlLogo;
        private SecurePack.Controls.Label lblEmail;

        
    }
}
