using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace SecurePack.Controls.CA
{
    /// <summary>
    /// Panel zalozky a nastaveni certifikatu
    /// </summary>
    public partial class CustomCertManagementPanel : UserControl
    {
        #region ::Events::
        /// <summary>
        /// Nastala udalost kdy je nutne upravit stav v navigatoru (napriklad zmenil se celkovy pocet polozek)
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        /// <summary>
        /// Nastala udalost kdy je nutne upravit stav v navigatoru (napriklad zmenil se celkovy pocet polozek)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // Raised with this panel as sender; the sender argument is ignored and the event args
            // from the grid are passed on unchanged.
            if(this.GridItemCounterValueChanged != null)
                this.GridItemCounterValueChanged(this, e);
        }
        #endregion

        #region ::Events::
        /// <summary>
        /// Zmena dat uzivatelem
        /// </summary>
        public event EventHandler DataChangedByUser;
        /// <summary>
        /// Zmena dat uzivatelem
        /// </summary>
        protected virtual void OnDataChangedByUser()
        {
            // Only the grid's DataChangedByUser leads here; nothing in this panel raises it on its
            // own.
            if(DataChangedByUser != null)
                DataChangedByUser(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CustomCertManagementPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nastav seznam certifikátů v gridu
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SBX509.TElX509Certificate> _Certificates
        {
            set
            {
                // Write-only: the list goes straight to the grid and no reference is kept here, so
                // a null or empty list is handled by the grid as it stands.
                certOverviewGrid1._Data = value;
            }
        }

        /// <summary>
        /// Pocet polozek v gridu, je nutne upravit cislo v navigatoru
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void certOverviewGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // Re-raised so listeners attach to this panel instead of the inner grid.
            OnGridItemCounterValueChanged(this, e);
        }

        /// <summary>
        /// Uzivatel udelal zmenu pro kterou je nutne povolit Navigator button Save
        /// </summary>
        private void certOverviewGrid1_DataChangedByUser(object sender, EventArgs e)
        {
            OnDataChangedByUser();
        }

        /// <summary>
        /// Zobraz detail okno certifikatu
        /// </summary>
        public void _ActionOpenCertDetail()
        {
            // The grid is set up in the designer for single selection with filtering off; these
            // actions are delegated to it unchanged.
            certOverviewGrid1._ActionOpenCertificateDetail();
        }

        /// <summary>
        /// Smaž certifikát
        /// </summary>
        public void _ActionRemoveCertificate()
        {
            certOverviewGrid1._ActionRemoveCustomCert();
        }

        /// <summary>
        /// Přidej nový certifikát
        /// </summary>
        public void _ActionAddCertificate()
        {
            certOverviewGrid1._ActionAddCustomCert();
        }
    }
}
