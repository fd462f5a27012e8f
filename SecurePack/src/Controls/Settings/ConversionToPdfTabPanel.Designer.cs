namespace SecurePack.Controls.Settings
{
    partial class ConversionToPdfTabPanel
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

        #region Component Designer generated code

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
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlContentPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.pdfConversionTypeSelectionPanel1 = new SecurePack.Controls.PDF.PDFConversionTypeSelectionPanel();
            this.pnlContentPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.chkConvertToPdfByDefault = new CheckEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlContentPanel1.ClientArea.SuspendLayout();
            this.pnlContentPanel1.SuspendLayout();
            this.pnlContentPanel2.ClientArea.SuspendLayout();
            this.pnlContentPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Location = new System.Drawing.Point(14, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(139, 23);
            this.ultraLabel1.TabIndex = 10;
            this.ultraLabel1.Text = "Typ konverze:";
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
            this.pnlContentPanel1.ClientArea.Controls.Add(this.pdfConversionTypeSelectionPanel1);
            this.pnlContentPanel1.Location = new System.Drawing.Point(14, 41);
            this.pnlContentPanel1.Name = "pnlContentPanel1";
            this.pnlContentPanel1.Size = new System.Drawing.Size(672, 99);
            this.pnlContentPanel1.TabIndex = 9;
            // 
            // pdfConversionTypeSelectionPanel1
            // 
            this.pdfConversionTypeSelectionPanel1.Location = new System.Drawing.Point(16, 13);
            this.pdfConversionTypeSelectionPanel1.Name = "pdfConversionTypeSelectionPanel1";
            this.pdfConversionTypeSelectionPanel1.Size = new System.Drawing.Size(277, 70);
            this.pdfConversionTypeSelectionPanel1.TabIndex = 0;
            // 
            // pnlContentPanel2
            // 
            this.pnlContentPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BorderColor = System.Drawing.Color.SteelBlue;
            this.pnlContentPanel2.Appearance = appearance3;
            this.pnlContentPanel2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlContentPanel2.ClientArea
            // 
            this.pnlContentPanel2.ClientArea.Controls.Add(this.chkConvertToPdfByDefault);
            this.pnlContentPanel2.Location = new System.Drawing.Point(14, 175);
            this.pnlContentPanel2.Name = "pnlContentPanel2";
            this.pnlContentPanel2.Size = new System.Drawing.Size(672, 53);
            this.pnlContentPanel2.TabIndex = 11;
            // 
            // chkConvertToPdfByDefault
            // 
            this.chkConvertToPdfByDefault.BackColor = System.Drawing.Color.Transparent;
            this.chkConvertToPdfByDefault.ControlHeight = 21;
            this.chkConvertToPdfByDefault.ControlWidth = 423;
            this.chkConvertToPdfByDefault.LabelText = "Při podepisování vždy konvertovat podporované typy souborů do formátu PDF";
            this.chkConvertToPdfByDefault.Location = new System.Drawing.Point(16, 16);
            this.chkConvertToPdfByDefault.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkConvertToPdfByDefault.Name = "chkConvertToPdfByDefault";
            this.chkConvertToPdfByDefault.Size = new System.Drawing.Size(423, 21);
            this.chkConvertToPdfByDefault.TabIndex = 0;
            this.chkConvertToPdfByDefault.Value = true;
            // 
            // ultraLabel2
            // 
            appearance4.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance4;
            this.ultraLabel2.Location = new System.Drawing.Point(14, 146);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(245, 23);
            this.ultraLabel2.TabIndex = 12;
            this.ultraLabel2.Text = "Nastavení pro podepisování souborů:";
            // 
            // ConversionToPdfTabPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.pnlContentPanel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.pnlContentPanel1);
            this.Name = "ConversionToPdfTabPanel";
            this.Size = new System.Drawing.Size(700, 329);
            this.pnlContentPanel1.ClientArea.ResumeLayout(false);
            this.pnlContentPanel1.ResumeLayout(false);
            this.pnlContentPanel2.ClientArea.ResumeLayout(false);
            this.pnlContentPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SecurePack.Controls.PDF.PDFConversionTypeSelectionPanel pdfConversionTypeSelectionPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraPanel pnlContentPanel1;
        private Infragistics.Win.Misc.UltraPanel pnlContentPanel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private CheckEditor chkConvertToPdfByDefault;
    }
}
