/*
 * Shows a caller-supplied list of TElX509Certificate objects in a read-only grid, grouped by
 * country and sorted by issuer, with a strip beneath it counting the visible rows. Assigning _Data
 * wraps each certificate in a TElX509CertificateX, binds the wrappers to the inner UltraGrid2 and
 * reapplies grouping. The selection properties unwrap grid rows back to the original certificates.
 * The context menu opens the Windows certificate dialog for the selected row, adds certificate
 * files to the database or removes the selected one, or asks for a reload. After a change the
 * control does not reload itself; it raises DataChangedByUser or GridDataUpdateRequested, and the
 * host must assign _Data again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SecurePack.Controls;
using System.IO;
using SBX509;
using SecurePackCommon.Logging;
using DBLibrary;
using System.Security.Cryptography.X509Certificates;

namespace SecurePack.Controls
{
    public partial class CertOverviewGrid : UserControl
    {
        /// <summary>
        /// Zdroj dat
        /// </summary>
        List<TElX509Certificate> m_OriginalData = null;

        /// <summary>
        /// Wrapper objects that are actually bound to the grid, built from m_OriginalData in the
        /// same order; null whenever the original list is null.
        /// </summary>
        List<TElX509CertificateX> m_Data;

        /// <summary>
        /// Zmena poctu zaznamu v gridu
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        /// <summary>
        /// Raises the event with this control as sender, whatever sender argument is passed, so
        /// subscribers see the CertOverviewGrid rather than the inner grid.
        /// </summary>
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            if (GridItemCounterValueChanged != null)
                GridItemCounterValueChanged(this, e);
        }

        /// <summary>
        /// Zmena vyberu v gridu
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridSelectionChanged;
        protected virtual void OnGridSelectionChanged(object sender, CustomGridEventArgs e)
        {
            if (GridSelectionChanged != null)
                GridSelectionChanged(this, e);
        }

        /// <summary>
        /// Doubleclick na rad v gridu
        /// </summary>
        public event EventHandler<EventArgs> GridRowDoubleClick;
        protected virtual void OnGridRowDoubleClick(object sender, EventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            EventHandler<EventArgs> handler = GridRowDoubleClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler DataChangedByUser;
        /// <summary>
        /// Raised after the user adds certificate files or confirms a removal; the grid's own rows
        /// are not touched, so a subscriber must reload and reassign _Data to show the change.
        /// </summary>
        protected virtual void OnDataChangedByUser()
        {
            EventHandler handler = DataChangedByUser;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler GridDataUpdateRequested;
        /// <summary>
        /// Raised only by the update menu item; the control does nothing else, so the reload is
        /// left entirely to subscribers.
        /// </summary>
        protected virtual void OnGridDataUpdateRequested()
        {
            EventHandler handler = GridDataUpdateRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whether the count strip is shown, and the height restored to it when it is shown again;
        /// 15 matches the strip's size in the designer.
        /// </summary>
        bool m_ShowRowCountInfo = true;
        int m_ShowRowCountInfoHeight = 15;

        /// <summary>
        /// Chooses which group of context menu items is visible; it is read only when the menu
        /// opens, so a change takes effect on the next opening.
        /// </summary>
        bool m_AllowCertManagementContextMenuItems = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CertOverviewGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Data
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TElX509Certificate> _Data
        {
            get
            {
                // Returns the same list instance that was assigned, not the wrappers, so later
                // edits to that list are not seen by the grid until _Data is set again.
                return m_OriginalData;
            }
            set
            {
                m_OriginalData = value;
                // A null list sets m_Data to null as well and leaves the grid bound to an empty
                // list, so both lists agree.
                if (value == null)
                {
                    m_Data = null;
                    _ClearDatasource();
                }
                else
                {
                    // Example: a list of three certificates yields three wrappers in the same
                    // order, and so three certificate rows under their country groups.
                    m_Data = new List<TElX509CertificateX>();
                    TElX509CertificateX newObject;
                    foreach (TElX509Certificate certObject in value)
                    {
                        newObject = new TElX509CertificateX(certObject);
                        m_Data.Add(newObject);
                    }
                    BindData();
                }
                // Runs on every assignment, including null, so the country grouping and issuer
                // order are reapplied after each rebind.
                GroupOn();
            }
        }

        /// <summary>
        /// Vymaze datovy zdroj
        /// </summary>
        public void _ClearDatasource()
        {
            // Binds an empty list of wrappers, leaving the grid with no rows; m_Data itself is
            // left as it is.
            ultraGrid1.DataSource = new List<TElX509CertificateX>();
        }

        /// <summary>
        /// Provede bindovani dat do gridu
        /// </summary>
        void BindData()
        {
            // The grid is first pointed at an empty list, so it switches to a different source
            // object before m_Data is attached.
            _ClearDatasource();
            ultraGrid1.DataSource = m_Data;
        }

        /// <summary>
        /// Povoleni filtrovani
        /// </summary>
        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Zobrazit filtrovaci prvky")]
        [DefaultValue(Infragistics.Win.DefaultableBoolean.False)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public Infragistics.Win.DefaultableBoolean _AllowFiltering
        {
            // Forwards to the inner grid, which holds the value; this control keeps no copy, and
            // the other pass-through properties below work the same way.
            get
            {
                return ultraGrid1._AllowFiltering;
            }
            set
            {
                ultraGrid1._AllowFiltering = value;
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Kontextove menu, ktere se vyvola pravym tlacitkem mysi")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public System.Windows.Forms.ContextMenuStrip _ContextMenuStrip
        {
            get
            {
                return ultraGrid1._ContextMenuStrip;
            }
            set
            {
                ultraGrid1._ContextMenuStrip = value;
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Ukazat v context menu pridani polozky pro spravu certifikatu")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _AllowCertManagementContextMenuItems
        {
            get
            {
                return m_AllowCertManagementContextMenuItems;
            }
            // Stored here rather than on the grid, because only contextMenuStrip1_Opening reads
            // it.
            set
            {
                m_AllowCertManagementContextMenuItems = value;
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Zakazat double click")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _DisableDoubleClick
        {
            // The same flag is read in ultraGrid1_DoubleClickRow; when it is set,
            // GridRowDoubleClick is not raised.
            get
            {
                return ultraGrid1._DisableDoubleClick;
            }
            set
            {
                ultraGrid1._DisableDoubleClick = value;
            }
        }

        /// <summary>
        /// Povoleni zobrazeni contextoveho menu
        /// </summary>
        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Povolit zobrazeni context menu")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _AllowContextMenu
        {
            get
            {
                return ultraGrid1._AllowContextMenu;
            }
            set
            {
                ultraGrid1._AllowContextMenu = value;
            }
        }

        /// <summary>
        /// Zobrazit GroupPanel nahore
        /// </summary>
        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Zobrazit group panel nahore")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _ShowGroupPanel
        {
            get
            {
                return ultraGrid1._ShowGroupPanel;
            }
            set
            {
                ultraGrid1._ShowGroupPanel = value;
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Zobrazovat informacni prouzek s poctem zaznamu v gridu")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _ShowRowCountInfo
        {
            get
            {
                return m_ShowRowCountInfo;
            }
            set
            {
                m_ShowRowCountInfo = value;
                // Showing restores the stored height before making the strip visible; hiding also
                // collapses it to zero height.
                if (m_ShowRowCountInfo)
                {
                    pnlCounterInfoPanel.Height = m_ShowRowCountInfoHeight;
                    pnlCounterInfoPanel.Visible = true;
                }
                else
                {
                    pnlCounterInfoPanel.Visible = false;
                    pnlCounterInfoPanel.Height = 0;
                }
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Vyska informacniho prouzku s poctem zaznamu v gridu")]
        [DefaultValue(15)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public int _ShowRowCountInfoHeight
        {
            get
            {
                return m_ShowRowCountInfoHeight;
            }
            set
            {
                m_ShowRowCountInfoHeight = value;
                // Applied to the panel even while the strip is hidden, so the panel's height is no
                // longer zero, though it stays invisible until _ShowRowCountInfo is set to true.
                pnlCounterInfoPanel.Height = m_ShowRowCountInfoHeight;
            }
        }

        /// <summary>
        /// Povoleni vyberu vice radku
        /// </summary>
        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Povolit vyber vice radku")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _AllowMultiselect
        {
            get
            {
                return ultraGrid1._AllowMultiselect;
            }
            set
            {
                ultraGrid1._AllowMultiselect = value;
            }
        }

        [Browsable(true)]
        [Category("_CertOverviewGrid")]
        [Description("Zpusob vyberu radku")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public UltraGrid2.RowSelectionMode _AlwaysSelectRowAfterInitMode
        {
            get
            {
                return ultraGrid1._AlwaysSelectRowAfterInitMode;
            }
            set
            {
                ultraGrid1._AlwaysSelectRowAfterInitMode = value;
            }
        }

        /// <summary>
        /// Objekt oznaceny kurzorem
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TElX509Certificate _SelectionSingle
        {
            get
            {
                // When several rows are selected, only the first one counts; an empty selection,
                // or a row whose list object is not a wrapper, gives null.
                if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = ultraGrid1.Selected.Rows[0];
                    TElX509CertificateX rowItem = selectedRow.ListObject as TElX509CertificateX;
                    if (rowItem == null)
                        return null;
                    else
                        return rowItem._Certificate;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Objekty oznacene v gridu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TElX509Certificate> _SelectionMulti
        {
            get
            {
                // Returns null, not an empty list, when nothing is selected; selected rows that
                // are not wrappers are skipped, so a non-null result can still be empty.
                if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    List<TElX509Certificate> selectedItems = new List<TElX509Certificate>();
                    TElX509CertificateX rowItem;
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow gridRow in ultraGrid1.Selected.Rows)
                    {
                        rowItem = gridRow.ListObject as TElX509CertificateX;
                        if (rowItem != null)
                            selectedItems.Add(rowItem._Certificate);
                    }
                    return selectedItems;
                }
                return null;
            }
        }

        /// <summary>
        /// Nastav hodnotu do citace zobrazeneho poctu prvku
        /// </summary>
        /// <param name="value">Hodnota, ktera se nastavi</param>
        void UpdateRowCounter(int value)
        {
            lblCounterValue.Text = value.ToString();
        }

        void ultraGrid1_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            // When the flag is set, GridRowDoubleClick is not raised.
            if (_DisableDoubleClick)
                return;
            OnGridRowDoubleClick(this, EventArgs.Empty);
        }

        void ultraGrid1_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            // Passes the number of selected rows, so a subscriber can tell a single selection from
            // a multiple one, for example 0 after the selection is cleared.
            OnGridSelectionChanged(sender, new CustomGridEventArgs(ultraGrid1.Selected.Rows.Count));
        }


        void ultraGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // The inner grid reports its visible item count; the count is shown in the strip and
            // then passed on unchanged to this control's subscribers.
            UpdateRowCounter((int)e.VisibleItemsCount);
            OnGridItemCounterValueChanged(sender, e);
        }

        /// <summary>
        /// Nastav skupinovani dat
        /// </summary>
        void GroupOn()
        {
            // Band 0 is the single TElX509CertificateX band defined in the designer; clearing it
            // first keeps earlier sort or group columns from piling up.
            ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Clear();
            // The arguments ask for ascending order with group-by on, so rows fall under one group
            // row per country code.
            ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Add("_Country", false, true);
            // Within each country group, rows are ordered by issuer, ascending.
            ultraGrid1.DisplayLayout.Bands[0].Columns["_Issuer"].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;

            // Group rows start expanded, so the certificates are visible without opening each
            // country.
            ultraGrid1.DisplayLayout.Override.GroupByRowInitialExpansionState = Infragistics.Win.UltraWinGrid.GroupByRowInitialExpansionState.Expanded;
            // The grid's selection mode is applied only when no row is selected, so an existing
            // selection survives a rebind.
            if (_SelectionSingle == null)
                ultraGrid1._ApplyGridRowSelectionMode();
        }

        private void itemOpenCertDetail_Click(object sender, EventArgs e)
        {
            _ActionOpenCertificateDetail();
        }

        public void _ActionOpenCertificateDetail()
        {
            try
            {
                // Both a missing selection and a failure are reported to the user in a message box
                // rather than thrown.
                if (_SelectionSingle == null)
                {
                    MessageBox.Show("Vyberte certifikát!", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
                // The certificate is written out by SaveToStream and its bytes are handed to
                // X509Certificate2, which is the form the Windows certificate dialog accepts.
                using (MemoryStream stream = new MemoryStream())
                {
                    _SelectionSingle.SaveToStream(stream);
                    certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(stream.ToArray());
                }
                // The dialog's owner is the parent form's handle; if the control has no parent
                // form, the resulting exception lands in the catch below like any other failure.
                X509Certificate2UI.DisplayCertificate(certificate, this.ParentForm.Handle);
            }
            catch
            {
                MessageBox.Show("Otevření detailu certifikátu se nezdařilo!", "Detail certifikátu", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every item starts disabled, separators included; the steps below enable only what
            // fits the current selection.
            foreach (ToolStripItem tsItem in contextMenuStrip1.Items)
                tsItem.Enabled = false;

            // Opening the detail and removing a certificate both need a selected row.
            if (_SelectionSingle != null)
            {
                itemOpenCertDetail.Enabled = true;
                itemRemoveCert.Enabled = true;
            }

            //Manage certs
            itemAddCert.Enabled = true;
            itemUpdate.Enabled = true;

            // The two groups swap places: with management on, the add item, the remove item and
            // the first separator show and the update item hides, and with it off the reverse
            // holds. The detail item stays visible either way. Example: with management off and
            // nothing selected, the menu shows a disabled detail item, the second separator and an
            // enabled update item.
            if (m_AllowCertManagementContextMenuItems)
            {
                toolStripSeparator1.Visible = true;
                itemRemoveCert.Visible = true;
                itemAddCert.Visible = true;
                toolStripSeparator2.Visible = false;
                itemUpdate.Visible = false;
            }
            else
            {
                toolStripSeparator1.Visible = false;
                itemRemoveCert.Visible = false;
                itemAddCert.Visible = false;
                toolStripSeparator2.Visible = true;
                itemUpdate.Visible = true;
            }
        }

        private void itemAddCert_Click(object sender, EventArgs e)
        {
            _ActionAddCustomCert();
        }

        private void itemRemoveCert_Click(object sender, EventArgs e)
        {
            _ActionRemoveCustomCert();
        }

        private void itemUpdate_Click(object sender, EventArgs e)
        {
            OnGridDataUpdateRequested();
        }

        public void _ActionAddCustomCert()
        {
            List<string> fileNames = new List<string>();

            //load configuration
            string initDir = SMainForm._Instance._ConfigUser.ModuleCustomCertManagementGridContextMenuLastDirectory;
            // Falls back to the Personal folder when the saved directory is missing or no longer
            // exists.
            openFileDialog1.InitialDirectory = Directory.Exists(initDir) ? initDir : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // FileName is also the first entry of FileNames, so Distinct below drops the
                // duplicate; picking a.cer and b.cer gives two files, not three.
                fileNames.Add(openFileDialog1.FileName);
                fileNames.AddRange(openFileDialog1.FileNames);
                fileNames = fileNames.Distinct().ToList();

                TElX509Certificate newCert;
                // Each file is handled on its own: a read, parse or database error is logged and
                // the loop moves on to the next file.
                foreach (string file in fileNames)
                {
                    try
                    {
                        newCert = new TElX509Certificate();
                        newCert.LoadFromBuffer(File.ReadAllBytes(file));
                        DBOperations.AddCACert(SMainForm._Instance._LoggedUser.Login, false, newCert);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Method ActionAddCustomCert: ", ex, false);
                    }
                }

                //save configuration
                if (fileNames.Count > 0)
                {
                    // The directory of the first chosen file is remembered for the next dialog and
                    // written to the user configuration straight away.
                    SMainForm._Instance._ConfigUser.ModuleCustomCertManagementGridContextMenuLastDirectory = Path.GetDirectoryName(fileNames[0]);
                    SMainForm._Instance._ConfigUser.Save();
                }
                // Raised after any OK, even if every file failed, so the host reloads in every
                // case.
                OnDataChangedByUser();
            }
        }

        public void _ActionRemoveCustomCert()
        {
            if (_SelectionSingle == null)
            {
                MessageBox.Show("Vyberte certifikát!", "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The certificate is removed only after a Yes; No leaves the database and the grid
            // unchanged.
            if (MessageBox.Show("Opravdu chcete odebrat vybraný certifikát?", "Odebrání certifikátu", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The database entry is removed here, but the row stays in the grid until the host
                // handles DataChangedByUser and reassigns _Data.
                DBOperations.RemoveCACert(SMainForm._Instance._LoggedUser.Login, _SelectionSingle, false);
                OnDataChangedByUser();
            }
        }
        
    }
}
