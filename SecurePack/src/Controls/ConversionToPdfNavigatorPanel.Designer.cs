namespace SecurePack.Controls
{
    partial class ConversionToPdfNavigatorPanel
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
            this.pdfConversionTypeSelectionPanel1 = new SecurePack.Controls.PDF.PDFConversionTypeSelectionPanel();
            this.lblConversionTypeLabel = new Label();
            this.SuspendLayout();
            // 
            // pdfConversionTypeSelectionPanel1
            // 
            this.pdfConversionTypeSelectionPanel1.Location = new System.Drawing.Point(12, 39);
            this.pdfConversionTypeSelectionPanel1.Name = "pdfConversionTypeSelectionPanel1";
            this.pdfConversionTypeSelectionPanel1.Size = new System.Drawing.Size(287, 70);
            this.pdfConversionTypeSelectionPanel1.TabIndex = 17;
            this.pdfConversionTypeSelectionPanel1.ConversionTypeChanged += new System.EventHandler<System.EventArgs>(this.pdfConversionTypeSelectionPanel1_ConversionTypeChanged);
            // 
            // lblConversionTypeLabel
            // 
            this.lblConversionTypeLabel.AlignmentRight = false;
            this.lblConversionTypeLabel.BackColor = global::System.Drawing.Color.Transparent;
            this.lblConversionTypeLabel.ControlHeight = 21;
            this.lblConversionTypeLabel.ControlWidth = 91;
            this.lblConversionTypeLabel.Emphasized = true;
            this.lblConversionTypeLabel.LabelColor = global::System.Drawing.Color.Empty;
            this.lblConversionTypeLabel.LabelText = "Typ konverze:";
            this.lblConversionTypeLabel.Location = new System.Drawing.Point(12, 12);
            this.lblConversionTypeLabel.Name = "lblConversionTypeLabel";
            this.lblConversionTypeLabel.Size = new System.Drawing.Size(91, 21);
            this.lblConversionTypeLabel.TabIndex = 18;
            this.lblConversionTypeLabel.Value = "lblTextValue";
            this.lblConversionTypeLabel.ValueColor = global::System.Drawing.Color.Empty;
            // 
            // ConversionToPdfNavigatorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblConversionTypeLabel);
            this.Controls.Add(this.pdfConversionTypeSelectionPanel1);
            this.MinimumSize = new System.Drawing.Size(220, 220);
            this.Name = "ConversionToPdfNavigatorPanel";
            this.Size = new System.Drawing.Size(332, 389);
            this.Load += new System.EventHandler(this.ConversionToPdfNavigatorPanel_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private SecurePack.Controls.PDF.PDFConversionTypeSelectionPanel pdfConversionTypeSelectionPanel1;
        private Label lblConversionTypeLabel;
    }
}
