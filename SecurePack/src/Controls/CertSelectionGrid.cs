/*
 * Hosts a grid of CertInStore rows inside a user control that passes its designer properties
 * through to the inner grid, exposes the selected and bound items, and re-raises grid events with
 * the control itself as sender. Callers bind a list through _DataSource, and each row is then
 * styled in InitializeRow from its SelectionType and from the certificate's validity, measured
 * against a timestamp taken once when the control is built. Grid events reach the public events
 * through private handlers, and the counter handler also refreshes the label in the bottom panel.
 * The constructor must run InitializeComponent before any property can touch gridCertInStore or
 * the counter panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using SBX509;
using SecurePackLibrary;

#pragma warning disable 1591
#pragma warning disable 3001

namespace SecurePack.Controls
{
    // ReSharper disable once RedundantNameQualifier
    public partial class CertSelectionGrid : System.Windows.Forms.UserControl
    {
        private const int certExpirationWarningBeforeDays = 14;
        /// <summary>
        /// The text is built from the constant when the instance is created, so changing
        /// certExpirationWarningBeforeDays changes both the threshold and the shown day count.
        /// </summary>
        private readonly string certExpirationWarningMsg = "Certifikát expiruje za " + certExpirationWarningBeforeDays + " dní.";

        private const string certExpiratedMsg = "Certifikát není časově platný";

        /// <summary>
        /// Taken in UTC once, when the control is constructed, and never refreshed, so every
        /// warning check in InitializeRow compares against this same moment even if the control
        /// stays open for days.
        /// </summary>
        private DateTime now = DateTime.Now.ToUniversalTime();
        private bool m_ShowRowCountInfo = true;

        /// <summary>
        /// Kept apart from the panel's actual height so that showing the strip again restores this
        /// value after hiding has set the height to 0.
        /// </summary>
        private int m_ShowRowCountInfoHeight = 15;

        public CertSelectionGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Properties like this one keep no state of their own and read and write the inner grid
        /// directly, so a designer value and the grid's value cannot drift apart;
        /// InitializeComponent itself sets this one to False.
        /// </summary>
        [Localizable(true)]
        [Category("_CertSelectionGrid")]
        [Browsable(true)]
        [DefaultValue(DefaultableBoolean.Default)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Zobrazit filtrovaci prvky")]
        public DefaultableBoolean _AllowFiltering
        {
            get { return gridCertInStore._AllowFiltering; }
            set { gridCertInStore._AllowFiltering = value; }
        }

        [Browsable(true)]
        [Category("_CertSelectionGrid")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Description("Kontextove menu, ktere se vyvola pravym tlacitkem mysi")]
        [DefaultValue(null)]
        public ContextMenuStrip _ContextMenuStrip
        {
            get { return gridCertInStore._ContextMenuStrip; }
            set { gridCertInStore._ContextMenuStrip = value; }
        }

        [Category("_CertSelectionGrid")]
        [DefaultValue(false)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Zakazat double click")]
        public bool _DisableDoubleClick
        {
            get { return gridCertInStore._DisableDoubleClick; }
            set { gridCertInStore._DisableDoubleClick = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Browsable(true)]
        [Description("Povolit zobrazeni context menu")]
        [DefaultValue(true)]
        [Category("_CertSelectionGrid")]
        public bool _AllowContextMenu
        {
            get { return gridCertInStore._AllowContextMenu; }
            set { gridCertInStore._AllowContextMenu = value; }
        }

        [Description("Zobrazit group panel nahore")]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("_CertSelectionGrid")]
        public bool _ShowGroupPanel
        {
            get { return gridCertInStore._ShowGroupPanel; }
            set { gridCertInStore._ShowGroupPanel = value; }
        }

        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_CertSelectionGrid")]
        [Description("Zobrazovat informacni prouzek s poctem zaznamu v gridu")]
        public bool _ShowRowCountInfo
        {
            get { return m_ShowRowCountInfo; }
            set
            {
                m_ShowRowCountInfo = value;
                // Showing sets the height before making the panel visible; hiding does the reverse
                // and collapses the height to 0, while the stored height stays for the next time
                // it is shown.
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

        [DefaultValue(15)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Vyska informacniho prouzku s poctem zaznamu v gridu")]
        [Localizable(true)]
        [Category("_CertSelectionGrid")]
        public int _ShowRowCountInfoHeight
        {
            get { return m_ShowRowCountInfoHeight; }
            set
            {
                m_ShowRowCountInfoHeight = value;
                // The new height is applied straight away, even while the strip is hidden.
                pnlCounterInfoPanel.Height = m_ShowRowCountInfoHeight;
            }
        }


        [Browsable(true)]
        [Description("Povolit vyber vice radku")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Category("_CertSelectionGrid")]
        public bool _AllowMultiselect
        {
            get { return gridCertInStore._AllowMultiselect; }
            set { gridCertInStore._AllowMultiselect = value; }
        }

        [Category("_CertSelectionGrid")]
        [Browsable(true)]
        [Description("Zpusob vyberu radku")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public UltraGrid2.RowSelectionMode _AlwaysSelectRowAfterInitMode
        {
            get { return gridCertInStore._AlwaysSelectRowAfterInitMode; }
            set { gridCertInStore._AlwaysSelectRowAfterInitMode = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CertInStore _SelectionSingle
        {
            get
            {
                // Only the first selected row is used; if that row's list object is not a
                // CertInStore, this returns null even when rows are selected.
                if (gridCertInStore.Selected.Rows.Count > 0)
                {
                    var k = gridCertInStore.Selected.Rows[0];

                    return (k.ListObject as CertInStore);
                }
                return null;
            }
        }

        public void _PreSelectCertificate(string thumbprint)
        {
            // Null or empty input does nothing and leaves any existing selection as it is.
            if (string.IsNullOrEmpty(thumbprint))
            {
                return;
            }

            // The comparison is plain, case-sensitive string equality, so the input is lowercased
            // first; a match needs the helper to return the thumbprint in that same lowercase
            // form.
            thumbprint = thumbprint.ToLower();
            foreach (UltraGridRow uiA in gridCertInStore.DisplayLayout.Rows)
            {
                var certInStore = uiA.ListObject as CertInStore;
                if (certInStore  != null)
                {
                    // Stops at the first match, so only one row is selected. Other rows that are
                    // already selected are not cleared here. If nothing matches, the selection
                    // does not change.
                    if (Cert.GetCertThumbprint(certInStore.Certificate, true) == thumbprint)
                    {
                        uiA.Selected = true;
                        return;
                    }
                }

            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Collections.Generic.List<CertInStore> _SelectionMulti
        {
            get
            {
                // Returns null rather than an empty list when nothing is selected, so callers must
                // check for null. Selected rows without a CertInStore are skipped, so the list can
                // be shorter than the selection count.
                if (gridCertInStore.Selected.Rows.Count > 0)
                {
                    var rows  = new System.Collections.Generic.List<CertInStore>();
                    foreach (UltraGridRow k in gridCertInStore.Selected.Rows)
                    {
                        var roleStat = k.ListObject as CertInStore;
                        if (roleStat != null)
                        {
                            rows.Add(roleStat);
                        }
                    }
                    return rows;
                }
                return null;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Collections.Generic.List<CertInStore> _DataSource
        {
            get
            {
                var rows = new System.Collections.Generic.List<CertInStore>();
                // Reads the grid's current rows rather than a stored list, so the result is
                // rebuilt on every call and leaves out rows whose list object is not a
                // CertInStore.
                foreach (UltraGridRow k in gridCertInStore.DisplayLayout.Rows)
                {
                    var roleStat = k.ListObject as CertInStore;
                    if (roleStat != null)
                    {
                        rows.Add(roleStat);
                    }
                }
                return rows;
            }
            set
            {
                // The grid is bound to an empty list before value is bound, so it always passes
                // through an empty state first; the rows that value then produces go through
                // InitializeRow for styling.
                gridCertInStore.DataSource = new System.Collections.Generic.List<CertInStore>();
                gridCertInStore.DataSource = value;

            }

        }

        private void gridCertInStore_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Only the selected row count is passed on; subscribers read the items through
            // _SelectionSingle or _SelectionMulti.
            var ce = new CustomGridEventArgs(gridCertInStore.Selected.Rows.Count);
            OnGridSelectionChanged(sender, ce);
        }

        private void ultraGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // Assumes VisibleItemsCount carries a value; the label is updated before subscribers
            // are told, so they already see the new number on screen.
            UpdateRowCounter(e.VisibleItemsCount.Value);
            OnGridItemCounterValueChanged(sender, e);
        }

        private void UpdateRowCounter(int value)
        {
            lblCounterValue.Text = value.ToString();
        }

        private void ultraGrid1_GridDispose(object sender, EventArgs e)
        {
            SMainForm mainForm = SMainForm._Instance;
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Edit and delete are enabled only when exactly one row is selected; zero rows and
            // multiselect both disable them.
            if (gridCertInStore.Selected.Rows.Count.Equals(1))
            {
                itemDeleteRole.Enabled = true;
                itemEditRole.Enabled = true;

            }
            else
            {
                itemDeleteRole.Enabled = false;
                itemEditRole.Enabled = false;
            }


        }

        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // The sender argument is not used and the control itself is raised as sender; the same
            // holds for the other two raisers below.
            if (GridItemCounterValueChanged != null) GridItemCounterValueChanged(this, e);
        }



        public event EventHandler<CustomGridEventArgs> GridSelectionChanged;
        protected virtual void OnGridSelectionChanged(object sender, CustomGridEventArgs e)
        {
            if (GridSelectionChanged != null) GridSelectionChanged(this, e);
        }

        public event EventHandler<EventArgs> GridRowDoubleClick;
        protected virtual void OnGridRowDoubleClick(object sender, EventArgs e)
        {
            if (GridRowDoubleClick != null) GridRowDoubleClick(this, e);
        }

        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // The flag is read from the inner grid through the _DisableDoubleClick property, so
            // setting it at run time takes effect on the next double click.
            if (_DisableDoubleClick)
            {
                return;
            }
            OnGridRowDoubleClick(this, EventArgs.Empty);
        }

        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // This is a hard cast, so every bound row must be a CertInStore. Any other list object
            // throws here. Rows with no list object, such as group header rows, are skipped.
            if (e.Row.ListObject == null)
            {
                return;
            }
            var row = (CertInStore) e.Row.ListObject;

            // Selection types other than Current and Used keep the grid's default row appearance.
            switch (row.SelectionType)
            {
                case CertSelectionType.Current:
                e.Row.Appearance.BackColor = System.Drawing.Color.LightBlue;
                    break;
                case CertSelectionType.Used:
                    e.Row.Appearance.BackColor = System.Drawing.Color.LightSteelBlue;
                    break;
            }

            // An expired or not-yet-valid certificate marks both date cells red and overrides any
            // expiry warning, since the else branch then never runs.
            if (!CertUtils.IsCertTimeValid(row.Certificate))
            {
                e.Row.Cells["ValidFrom"].Appearance.BackColor  = e.Row.Cells["ValidUntil"].Appearance.BackColor = System.Drawing.Color.Red;
                e.Row.ToolTipText = certExpiratedMsg;
            }
            else
            {
                // Example: if now is the 1st, the threshold is the 15th; a certificate valid until
                // the 10th turns pink and gets the warning tooltip, while one valid until the 20th
                // does not.
                if (row.ValidUntil < now.AddDays(certExpirationWarningBeforeDays))
                {
                    e.Row.Cells["ValidUntil"].Appearance.BackColor = System.Drawing.Color.Pink;
                    e.Row.ToolTipText = certExpirationWarningMsg;
                }
            }
        }
    }
}
#pragma warning restore 1591
