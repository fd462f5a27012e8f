namespace SecurePack.Controls.Verification
{
    partial class VerificationPanel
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.verificationOverviewGrid1 = new SecurePack.Controls.VerificationOverviewGrid();
            this.signatureVerificationDetail1 = new SecurePack.Controls.Verification.SignatureVerificationDetail();
            this.SuspendLayout();
            // 
            // ultraSplitter1
            // 
            appearance1.BackColor = System.Drawing.Color.LightBlue;
            this.ultraSplitter1.Appearance = appearance1;
            this.ultraSplitter1.BackColor = System.Drawing.Color.LightBlue;
            appearance2.BackColor = System.Drawing.Color.LightBlue;
            this.ultraSplitter1.ButtonAppearance = appearance2;
            this.ultraSplitter1.CollapseUIType = Infragistics.Win.Misc.CollapseUIType.None;
            this.ultraSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraSplitter1.Location = new System.Drawing.Point(0, 154);
            this.ultraSplitter1.Name = "ultraSplitter1";
            this.ultraSplitter1.RestoreExtent = 184;
            this.ultraSplitter1.Size = new System.Drawing.Size(587, 7);
            this.ultraSplitter1.TabIndex = 2;
            this.ultraSplitter1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraSplitter1_MouseUp);
            // 
            // verificationOverviewGrid1
            // 
            this.verificationOverviewGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.verificationOverviewGrid1._AllowMultiselect = false;
            this.verificationOverviewGrid1._AlwaysSelectRowAfterInitMode = UltraGrid2.RowSelectionMode.none;
            this.verificationOverviewGrid1._ShowGroupPanel = false;
            this.verificationOverviewGrid1._ShowRowCountInfo = false;
            this.verificationOverviewGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verificationOverviewGrid1.Location = new System.Drawing.Point(0, 0);
            this.verificationOverviewGrid1.Name = "verificationOverviewGrid1";
            this.verificationOverviewGrid1.Size = new System.Drawing.Size(587, 154);
            this.verificationOverviewGrid1.TabIndex = 0;
            this.verificationOverviewGrid1.StartVerificationWizardActionRequired += new System.EventHandler(this.verificationOverviewGrid1_StartVerificationWizardActionRequired);
            this.verificationOverviewGrid1.StartExportActionRequired += new System.EventHandler(this.verificationOverviewGrid1_StartExportActionRequired);
            this.verificationOverviewGrid1.StartPrintActionRequired += new System.EventHandler(this.verificationOverviewGrid1_StartPrintActionRequired);
            this.verificationOverviewGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.verificationOverviewGrid1_GridItemCounterValueChanged);
            this.verificationOverviewGrid1.GridSelectionChanged += new System.EventHandler<CustomGridEventArgs>(this.verificationOverviewGrid1_GridSelectionChanged);
            // 
            // signatureVerificationDetail1
            // 
            this.signatureVerificationDetail1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.signatureVerificationDetail1.Location = new System.Drawing.Point(0, 161);
            this.signatureVerificationDetail1.Name = "signatureVerificationDetail1";
            this.signatureVerificationDetail1.Size = new System.Drawing.Size(587, 226);
            this.signatureVerificationDetail1.TabIndex = 1;
            // 
            // VerificationPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.verificationOverviewGrid1);
            this.Controls.Add(this.ultraSplitter1);
            this.Controls.Add(this.signatureVerificationDetail1);
            this.Name = "VerificationPanel";
            this.Size = new System.Drawing.Size(587, 387);
            this.SizeChanged += new System.EventHandler(this.VerificationPanel_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private VerificationOverviewGrid verificationOverviewGrid1;
        private SignatureVerificationDetail signatureVerificationDetail1;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter1;
    }
}
