namespace SecurePack.Controls.CA
{
    partial class CustomCertManagementPanel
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
            this.certOverviewGrid1 = new CertOverviewGrid();
            this.SuspendLayout();
            // 
            // certOverviewGrid1
            // 
            this.certOverviewGrid1._AllowCertManagementContextMenuItems = true;
            this.certOverviewGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.certOverviewGrid1._AllowMultiselect = false;
            this.certOverviewGrid1._ShowGroupPanel = false;
            this.certOverviewGrid1._ShowRowCountInfo = false;
            this.certOverviewGrid1._AlwaysSelectRowAfterInitMode = UltraGrid2.RowSelectionMode.none;
            this.certOverviewGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certOverviewGrid1.Location = new System.Drawing.Point(0, 0);
            this.certOverviewGrid1.Name = "certOverviewGrid1";
            this.certOverviewGrid1.Size = new System.Drawing.Size(738, 383);
            this.certOverviewGrid1.TabIndex = 0;
            this.certOverviewGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.certOverviewGrid1_GridItemCounterValueChanged);
            this.certOverviewGrid1.DataChangedByUser += new System.EventHandler(this.certOverviewGrid1_DataChangedByUser);
            // 
            // CustomCertManagementPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.certOverviewGrid1);
            this.Name = "CustomCertManagementPanel";
            this.Size = new System.Drawing.Size(738, 383);
            this.ResumeLayout(false);

        }

        #endregion

        private CertOverviewGrid certOverviewGrid1;
    }
}
