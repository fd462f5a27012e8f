using System;
using System.ComponentModel;
using System.Windows.Forms;
using SecurePackLibrary.Signing;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;

namespace SecurePack.Controls.Sign
{
    partial class SignPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.signedFilesOverviewGrid1 = new SignedFilesOverviewGrid();
            this.SuspendLayout();
            // 
            // signedFilesOverviewGrid1
            // 
            this.signedFilesOverviewGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.signedFilesOverviewGrid1._AllowMultiselect = false;
            this.signedFilesOverviewGrid1._AlwaysSelectRowAfterInitMode = UltraGrid2.RowSelectionMode.none;
            this.signedFilesOverviewGrid1._ShowGroupPanel = false;
            this.signedFilesOverviewGrid1._ShowRowCountInfo = false;
            this.signedFilesOverviewGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signedFilesOverviewGrid1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.signedFilesOverviewGrid1.Location = new System.Drawing.Point(0, 0);
            this.signedFilesOverviewGrid1.Name = "signedFilesOverviewGrid1";
            this.signedFilesOverviewGrid1.Size = new System.Drawing.Size(710, 453);
            this.signedFilesOverviewGrid1.TabIndex = 0;
            this.signedFilesOverviewGrid1.StartSignWizardActionRequired += new EventHandler(signedFilesOverviewGrid1_StartSignWizardActionRequired);
            this.signedFilesOverviewGrid1.StartExportActionRequired += new EventHandler(signedFilesOverviewGrid1_StartExportActionRequired);
            this.signedFilesOverviewGrid1.StartPrintActionRequired += new EventHandler(signedFilesOverviewGrid1_StartPrintActionRequired);
            this.signedFilesOverviewGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(signedFilesOverviewGrid1_GridItemCounterValueChanged);
            // 
            // SignPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.signedFilesOverviewGrid1);
            this.Name = "SignPanel";
            this.Size = new System.Drawing.Size(710, 453);
            this.ResumeLayout(false);

        }
        #endregion

        private SignedFilesOverviewGrid signedFilesOverviewGrid1;

    }
}
