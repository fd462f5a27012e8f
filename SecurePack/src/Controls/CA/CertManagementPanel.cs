/*
 * Hosts a single CertOverviewGrid that fills the panel and acts as its front: callers hand in the
 * certificate list through _Certificates and ask for a detail view through _ActionOpenCertDetail,
 * and both go straight to the grid. InitializeComponent wires the grid's item-count and
 * data-update events to private handlers. Those handlers re-raise the events from the panel, so
 * subscribers see the panel as sender and need no reference to the inner grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;




namespace SecurePack.Controls.CA
{
    public class CertManagementPanel : UserControl
    {
      
        #region events

        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler<CustomGridEventArgs> handler = GridItemCounterValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        public event EventHandler GridDataUpdateRequested;
        protected virtual void OnGridDataUpdateRequested()
        {
            EventHandler handler = GridDataUpdateRequested;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #region konstruktor

        public CertManagementPanel()
        {
            InitializeComponent();
        }

        #endregion



        #region control events&methods

        /// <summary>
        /// Otevření certifikátu
        /// </summary>
        public void _ActionOpenCertDetail()
        {
            certOverviewGrid1._ActionOpenCertificateDetail();
        }

        /// <summary>
        /// The property is write-only and hidden from the designer, so the list is never serialized
        /// into form code; each assignment hands the list to the grid's _Data.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SBX509.TElX509Certificate> _Certificates
        {
            set
            {
                certOverviewGrid1._Data = value;
            }
        }

        
        private void certOverviewGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            this.OnGridItemCounterValueChanged(this, e);
        }

        private void certOverviewGrid1_GridDataUpdateRequested(object sender, EventArgs e)
        {
            this.OnGridDataUpdateRequested();
        }


        #endregion


        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private CertOverviewGrid certOverviewGrid1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.certOverviewGrid1 = new CertOverviewGrid();
            this.SuspendLayout();
            // 
            // certOverviewGrid1
            // 
            this.certOverviewGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.certOverviewGrid1._AllowMultiselect = false;
            this.certOverviewGrid1._AlwaysSelectRowAfterInitMode = UltraGrid2.RowSelectionMode.none;
            this.certOverviewGrid1._ShowGroupPanel = false;
            this.certOverviewGrid1._ShowRowCountInfo = false;
            this.certOverviewGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certOverviewGrid1.Location = new System.Drawing.Point(0, 0);
            this.certOverviewGrid1.Name = "certOverviewGrid1";
            this.certOverviewGrid1.Size = new System.Drawing.Size(747, 352);
            this.certOverviewGrid1.TabIndex = 0;
            this.certOverviewGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.certOverviewGrid1_GridItemCounterValueChanged);
            this.certOverviewGrid1.GridDataUpdateRequested += new System.EventHandler(this.certOverviewGrid1_GridDataUpdateRequested);
            // 
            // CertManagementPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.certOverviewGrid1);
            this.Name = "CertManagementPanel";
            this.Size = new System.Drawing.Size(747, 352);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
