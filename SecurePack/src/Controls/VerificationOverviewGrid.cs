/*
 * Shows a list of verification runs in a hierarchical grid, with child rows for the files,
 * signatures, timestamps and unpaired files of each run. The constructor builds the bands in
 * InitializeComponent, then HandleColumns hides everything and reveals the chosen columns with
 * their captions, sort keys, date formats and a TimeType value list. Data arrives through _Data,
 * which rebinds the grid, and InitializeRow then sets icons and colours on each row as the grid
 * creates it. The row context menu is rebuilt at each opening from the first selected object read
 * through _Selection. Its open and save items open or copy the file behind that entry, while the
 * wizard, print and export items raise events for the host; selection, double-click and row-count
 * changes from the inner grid are re-raised with this control as sender.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using SecurePack.Properties;

using SecurePackCommon.Logging;

using SecurePackLibrary.Verification;

#endregion

namespace SecurePack.Controls
{
    /// <summary>
    /// Prehled overeni
    /// </summary>
    public class VerificationOverviewGrid : UserControl
    {
        #region private fields

        /// <summary>
        /// The list last assigned through _Data; null when nothing is bound.
        /// </summary>
        private List<MultipleVerification> m_Data;

        /// <summary>
        /// Null until InitializeComponent creates it; Dispose checks for null before releasing it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The inner grid that every pass-through property below reads and writes; its
        /// double-click, row initialization, counter and selection events are wired in
        /// InitializeComponent to the handlers in this class.
        /// </summary>
        private UltraGrid2 ultraGrid1;
        /// <summary>
        /// Bottom-docked strip holding the two counter labels; _ShowRowCountInfo and
        /// _ShowRowCountInfoHeight change its visibility and height.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel pnlCounterInfoPanel;
        /// <summary>
        /// Shows the count from the inner grid's counter event; UpdateRowCounter is the only code
        /// here that writes its text.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblCounterValue;
        private Infragistics.Win.Misc.UltraLabel lblCounterLabel;
        /// <summary>
        /// Assigned to the inner grid's _ContextMenuStrip in InitializeComponent; its Opening
        /// handler decides which items appear for the current selection.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Typed to MultipleVerification so the designer can build the bands from that type;
        /// BindData replaces it as the grid's data source once data is set.
        /// </summary>
        private BindingSource multipleVerificationBindingSource;
        /// <summary>
        /// The three open items all call Open with the current selection, so which file opens
        /// depends on the type of the first selected object, not on which item was clicked.
        /// </summary>
        private ToolStripMenuItem itemOpenOriginalFile;
        private ToolStripMenuItem itemOpenSignatureFile;
        private ToolStripMenuItem itemOpenExternalTimestampFile;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Likewise the three save items all call Save, which dispatches on the first selected
        /// object in the same way.
        /// </summary>
        private ToolStripMenuItem itemSaveOriginalFile;
        private ToolStripMenuItem itemSaveSignatureFile;
        private ToolStripMenuItem itemSaveExternalTimestampFile;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// The five save-all items each pass the current selection to SaveAll.
        /// </summary>
        private ToolStripMenuItem itemSaveAllOriginalFiles;
        private ToolStripMenuItem itemSaveAllSignatureFiles;
        private ToolStripMenuItem itemSaveAllExternalTimestampFiles;
        private ToolStripMenuItem itemSaveAllSignatureFilesForVerificationAction;
        private ToolStripMenuItem itemSaveAllExternalTimestampFilesForVerificationAction;
        /// <summary>
        /// The wizard, print and export items raise events for the host instead of acting here; the
        /// Opening handler sets their state from _AllowContextMenuGlobalItems.
        /// </summary>
        private ToolStripMenuItem itemStartVerificationWizard;
        private ToolStripMenuItem itemStartPrint;
        private ToolStripMenuItem itemStartExport;
        /// <summary>
        /// Separators are toggled explicitly in the Opening handler, because its hide-all loop
        /// skips them.
        /// </summary>
        private ToolStripSeparator toolStripSeparator3;

        #endregion private fields

        #region private constructors

        /// <summary>
        /// Runs the designer setup and then the band layout; no data is bound until a host assigns
        /// _Data.
        /// </summary>
        public VerificationOverviewGrid()
        {
            // HandleColumns must run after InitializeComponent, because the bands and columns it
            // looks up by key are created there.
            this.InitializeComponent();
            this.HandleColumns();
        }

        #endregion private constructors

        #region private functions

        /// <summary>
        /// Hides every band and column, then shows only the bands and columns named below. A column
        /// not set to Hidden = false here stays hidden, and the GeneralVerifications band is never
        /// shown. Every key used here must match a band or column created in InitializeComponent.
        /// </summary>
        private void HandleColumns()
        {
            // Because every band is reset first, a column that the designer left visible but that
            // is not listed below, such as UserLogin or VerificationTime, ends up hidden.
            foreach (var band in this.ultraGrid1.DisplayLayout.Bands)
            {
                foreach (var col in band.Columns)
                {
                    // Visible = false
                    col.Hidden = true;
                }
                band.Hidden = true;
            }

            // overeni
            UltraGridBand bandMultiple = this.ultraGrid1.DisplayLayout.Bands["MultipleVerification"];

            // overeni externi
            UltraGridBand bandSignatures = this.ultraGrid1.DisplayLayout.Bands["SignaturesVerifications"];
            // The signature and timestamp bands were created with parent index 1, the
            // FilesVerifications band, so their rows appear under each file row.
            UltraGridBand bandTimestamps = this.ultraGrid1.DisplayLayout.Bands["TimestampsVerifications"];

            // overeni interni
            UltraGridBand bandFiles = this.ultraGrid1.DisplayLayout.Bands["FilesVerifications"];
            // UnpairedFiles was created with parent index 0, so its rows hang directly under each
            // verification, beside the file rows.
            UltraGridBand bandUnpaired = this.ultraGrid1.DisplayLayout.Bands["UnpairedFiles"];

            bandMultiple.Hidden = false;

            bandSignatures.Hidden = false;
            bandTimestamps.Hidden = false;

            bandFiles.Hidden = false;
            bandUnpaired.Hidden = false;

            // The designer sort on VerificationTime is cleared so VerificationLocalTime is the
            // only sort key. The second argument true sorts descending, so the newest run comes
            // first.
            bandMultiple.SortedColumns.Clear();
            bandMultiple.SortedColumns.Add("VerificationLocalTime", true);

            bandFiles.SortedColumns.Clear();
            // false means ascending. Each child band likewise gets a single ascending key after
            // its designer sort is cleared.
            bandFiles.SortedColumns.Add("FileName", false);

            bandSignatures.SortedColumns.Clear();
            // Replaces the descending sort on SignatureFilePath set in the designer with an
            // ascending one.
            bandSignatures.SortedColumns.Add("SignatureFilePath", false);

            // TimestampFilePath was already ascending in the designer; clearing and re-adding
            // gives this band the same single-key sort as the others.
            bandTimestamps.SortedColumns.Clear();
            bandTimestamps.SortedColumns.Add("TimestampFilePath", false);

            // Both file lists, paired and unpaired, sort by FileName, so each appears ordered by
            // name under its verification.
            bandUnpaired.SortedColumns.Clear();
            bandUnpaired.SortedColumns.Add("FileName", false);

            // Captions set here override the designer's; this column had no caption there.
            bandMultiple.Columns["VerificationLocalTime"].Header.Caption = "Datum ověřovací akce";
            // Positions are renumbered from 1 among the revealed columns, so the visible order is
            // VerificationLocalTime, TimeType, Description.
            bandMultiple.Columns["VerificationLocalTime"].Header.VisiblePosition = 1;
            // Widths are starting values; the ResizeAllColumns auto-fit style set in the designer
            // rescales visible columns to fill the grid width.
            bandMultiple.Columns["VerificationLocalTime"].Width = 150;
            bandMultiple.Columns["VerificationLocalTime"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            // Two-digit day and month, four-digit year and 24-hour time with seconds; every date
            // column below uses the same format.
            bandMultiple.Columns["VerificationLocalTime"].Format = "dd.MM.yyyy HH:mm:ss";
            bandMultiple.Columns["VerificationLocalTime"].Hidden = false;

            // Cells in this column show the TimeType description through the value list attached
            // at the end of this method.
            bandMultiple.Columns["TimeType"].Header.Caption = "Zdroj času";
            bandMultiple.Columns["TimeType"].Header.VisiblePosition = 2;
            bandMultiple.Columns["TimeType"].Width = 150;
            bandMultiple.Columns["TimeType"].Hidden = false;

            bandMultiple.Columns["Description"].Header.Caption = "Popis ověřovací akce";
            bandMultiple.Columns["Description"].Header.VisiblePosition = 3;
            bandMultiple.Columns["Description"].Width = 300;
            bandMultiple.Columns["Description"].Hidden = false;

            // The icon column has an empty caption and takes no part in grouping or sort
            // indicators, because its cells hold a bitmap that InitializeRow sets per row.
            bandFiles.Columns["FileIcon"].Header.Caption = String.Empty;
            bandFiles.Columns["FileIcon"].AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            bandFiles.Columns["FileIcon"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            bandFiles.Columns["FileIcon"].SortIndicator = SortIndicator.Disabled;
            // MinWidth and MaxWidth both at 25 pin the column to 25 pixels, so neither auto-fit
            // nor user sizing can change it.
            bandFiles.Columns["FileIcon"].MinWidth = 25;
            bandFiles.Columns["FileIcon"].MaxWidth = 25;
            bandFiles.Columns["FileIcon"].Header.VisiblePosition = 1;
            bandFiles.Columns["FileIcon"].Width = 25;
            bandFiles.Columns["FileIcon"].Hidden = false;

            // The file name sits in the second visible position, right of the icon.
            bandFiles.Columns["FileName"].Header.Caption = "Originální soubor";
            bandFiles.Columns["FileName"].Header.VisiblePosition = 2;
            bandFiles.Columns["FileName"].Width = 300;
            bandFiles.Columns["FileName"].Hidden = false;

            // The signature band shows FileName, while SignatureFilePath, its sort key set above,
            // stays hidden.
            bandSignatures.Columns["FileName"].Header.Caption = "Soubor s podpisem";
            bandSignatures.Columns["FileName"].Header.VisiblePosition = 1;
            bandSignatures.Columns["FileName"].Width = 100;
            bandSignatures.Columns["FileName"].Hidden = false;

            bandSignatures.Columns["VerificationResultMsg"].Header.Caption = "Stav ověření";
            bandSignatures.Columns["VerificationResultMsg"].Header.VisiblePosition = 2;
            bandSignatures.Columns["VerificationResultMsg"].Width = 150;
            bandSignatures.Columns["VerificationResultMsg"].Hidden = false;

            // IsIntegrity is also the flag InitializeRow reads to tint rows whose check failed.
            bandSignatures.Columns["IsIntegrity"].Header.Caption = "Integrita zachována";
            bandSignatures.Columns["IsIntegrity"].Header.VisiblePosition = 3;
            bandSignatures.Columns["IsIntegrity"].Width = 100;
            bandSignatures.Columns["IsIntegrity"].Hidden = false;

            bandSignatures.Columns["VerifiedCreationLocalTime"].Header.Caption = "Ověřený čas vytvoření";
            bandSignatures.Columns["VerifiedCreationLocalTime"].Header.VisiblePosition = 4;
            bandSignatures.Columns["VerifiedCreationLocalTime"].Width = 120;
            bandSignatures.Columns["VerifiedCreationLocalTime"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            bandSignatures.Columns["VerifiedCreationLocalTime"].Format = "dd.MM.yyyy HH:mm:ss";
            bandSignatures.Columns["VerifiedCreationLocalTime"].Hidden = false;

            bandSignatures.Columns["NextVerificationLocalTime"].Header.Caption = "Čas příštího ověření CRL";
            bandSignatures.Columns["NextVerificationLocalTime"].Header.VisiblePosition = 5;
            bandSignatures.Columns["NextVerificationLocalTime"].Width = 120;
            bandSignatures.Columns["NextVerificationLocalTime"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            bandSignatures.Columns["NextVerificationLocalTime"].Format = "dd.MM.yyyy HH:mm:ss";
            // This column stays hidden, yet InitializeRow still colours its cells, so showing it
            // needs no other change.
            bandSignatures.Columns["NextVerificationLocalTime"].Hidden = true;

            // As in the signature band, the name column is shown while its TimestampFilePath sort
            // key stays hidden; NextVerificationLocalTime is never revealed in this band.
            bandTimestamps.Columns["FileName"].Header.Caption = "Soubor s externím časovým razítkem";
            bandTimestamps.Columns["FileName"].Header.VisiblePosition = 1;
            bandTimestamps.Columns["FileName"].Width = 100;
            bandTimestamps.Columns["FileName"].Hidden = false;

            bandTimestamps.Columns["VerificationResultMsg"].Header.Caption = "Stav ověření";
            bandTimestamps.Columns["VerificationResultMsg"].Header.VisiblePosition = 2;
            bandTimestamps.Columns["VerificationResultMsg"].Width = 150;
            bandTimestamps.Columns["VerificationResultMsg"].Hidden = false;

            bandTimestamps.Columns["IsIntegrity"].Header.Caption = "Integrita zachována";
            bandTimestamps.Columns["IsIntegrity"].Header.VisiblePosition = 3;
            bandTimestamps.Columns["IsIntegrity"].Width = 100;
            bandTimestamps.Columns["IsIntegrity"].Hidden = false;

            bandTimestamps.Columns["VerifiedCreationLocalTime"].Header.Caption = "Ověřený čas vytvoření";
            bandTimestamps.Columns["VerifiedCreationLocalTime"].Header.VisiblePosition = 4;
            bandTimestamps.Columns["VerifiedCreationLocalTime"].Width = 120;
            bandTimestamps.Columns["VerifiedCreationLocalTime"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            bandTimestamps.Columns["VerifiedCreationLocalTime"].Format = "dd.MM.yyyy HH:mm:ss";
            bandTimestamps.Columns["VerifiedCreationLocalTime"].Hidden = false;

            // Repeats the file band's icon column setup; InitializeRow fills these cells from
            // SavedFile rows.
            bandUnpaired.Columns["FileIcon"].Header.Caption = String.Empty;
            bandUnpaired.Columns["FileIcon"].AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            bandUnpaired.Columns["FileIcon"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            bandUnpaired.Columns["FileIcon"].SortIndicator = SortIndicator.Disabled;
            bandUnpaired.Columns["FileIcon"].MinWidth = 25;
            bandUnpaired.Columns["FileIcon"].MaxWidth = 25;
            bandUnpaired.Columns["FileIcon"].Header.VisiblePosition = 1;
            bandUnpaired.Columns["FileIcon"].Width = 25;
            bandUnpaired.Columns["FileIcon"].Hidden = false;

            bandUnpaired.Columns["FileName"].Header.Caption = "Nespárovaný soubor";
            bandUnpaired.Columns["FileName"].Header.VisiblePosition = 2;
            bandUnpaired.Columns["FileName"].Width = 100;
            bandUnpaired.Columns["FileName"].Hidden = false;

            // Created once per control. The list maps each TimeType value to its
            // ToStringDescription text.
            this.ultraGrid1.DisplayLayout.ValueLists.Add("TimeType");

            // Each enum value becomes one item whose data value is the enum itself, so a cell's
            // underlying value stays a TimeType and only the shown text changes.
            foreach (TimeType x in Enum.GetValues(typeof(TimeType)))
                this.ultraGrid1.DisplayLayout.ValueLists["TimeType"].ValueListItems.Add(x, x.ToStringDescription());

            // DisplayText makes the cells show the description instead of the enum name.
            this.ultraGrid1.DisplayLayout.ValueLists["TimeType"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayText;
            // The list takes effect only once attached to a column; the TimeType column of the
            // verification band is the only one that uses it.
            bandMultiple.Columns["TimeType"].ValueList = this.ultraGrid1.DisplayLayout.ValueLists["TimeType"];
        }

        #endregion private functions

        #region public members

        /// <summary>
        /// Data
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleVerification> _Data
        {
            get
            {
                return this.m_Data;
            }

            set
            {
                // A null list binds an empty list, so the grid shows no rows while the getter
                // still returns null.
                this.m_Data = value;

                // Every assignment rebinds, even when the same list is assigned again, so a caller
                // can refresh the grid after changing the list by assigning it anew.
                if (this.m_Data == null)
                    this._ClearDatasource();
                else
                    this.BindData();
            }
        }

        /// <summary>
        /// Public, so a host can empty the grid without going through _Data; m_Data keeps its
        /// previous list in that case, so _Data then no longer matches what is shown.
        /// </summary>
        public void _ClearDatasource()
        {
            this.ultraGrid1.DataSource = new List<MultipleVerification>();
        }

        /// <summary>
        /// Reached only from the _Data setter, and only with a non-null m_Data.
        /// </summary>
        private void BindData()
        {
            #region clear datasource

            // The grid is first bound to an empty list so the rows from the previous data are
            // dropped before the new list is bound.
            this._ClearDatasource();

            #endregion clear datasource

            #region set datasource

            // The list itself is bound, which replaces the BindingSource set in the designer.
            ultraGrid1.DataSource = this.m_Data;

            #endregion

            #region set up expansion

            // expandujeme prvni uzel, to zpusobi, ze se expanduji i jinde
            if (ultraGrid1.Rows.Count > 0)
                ultraGrid1.Rows[0].ExpandAll();

            #endregion
        }

        /// <summary>
        /// Zobrazit filtrovaci prvky
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Zobrazit filtrovaci prvky")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(Infragistics.Win.DefaultableBoolean.Default)]
        public Infragistics.Win.DefaultableBoolean _AllowFiltering
        {
            // None of the pass-through properties keeps a local copy; each reads and writes the
            // inner grid, so the getter returns whatever the grid currently holds.
            get
            {
                return this.ultraGrid1._AllowFiltering;
            }
            set
            {
                // InitializeComponent starts the inner grid at False, and the layout's row
                // filtering override is also False.
                this.ultraGrid1._AllowFiltering = value;
            }
        }

        /// <summary>
        /// Kontextove menu
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Kontextove menu, ktere se vyvola pravym tlacitkem mysi")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public ContextMenuStrip _ContextMenuStrip
        {
            get
            {
                return this.ultraGrid1._ContextMenuStrip;
            }
            set
            {
                // InitializeComponent assigns contextMenuStrip1 here; a strip set later does not
                // carry the Opening or item handlers wired in this class.
                this.ultraGrid1._ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// Zakazat double click
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Zakazat double click")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool _DisableDoubleClick
        {
            get
            {
                return this.ultraGrid1._DisableDoubleClick;
            }
            set
            {
                // ultraGrid1_DoubleClickRow reads this back through the property, so setting it
                // true stops GridRowDoubleClick here whatever the inner grid does with its own
                // event.
                this.ultraGrid1._DisableDoubleClick = value;
            }
        }

        /// <summary>
        /// Povolit zobrazeni context menu
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Povolit zobrazeni context menu")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool _AllowContextMenu
        {
            get
            {
                return this.ultraGrid1._AllowContextMenu;
            }
            set
            {
                // Whether the menu is blocked is decided in the inner grid; the Opening handler
                // here does not read this value.
                this.ultraGrid1._AllowContextMenu = value;
            }
        }

        /// <summary>
        /// Zobrazit group panel nahore
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Zobrazit group panel nahore")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool _ShowGroupPanel
        {
            get
            {
                return this.ultraGrid1._ShowGroupPanel;
            }
            set
            {
                // InitializeComponent starts this at false, and the layout's group-by box is
                // hidden there as well.
                this.ultraGrid1._ShowGroupPanel = value;
            }
        }

        /// <summary>
        /// Zobrazovat informacni prouzek s poctem zaznamu v gridu
        /// </summary>
		private bool m_ShowRowCountInfo = true;

        /// <summary>
        /// Zobrazovat informacni prouzek s poctem zaznamu v gridu
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Zobrazovat informacni prouzek s poctem zaznamu v gridu")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool _ShowRowCountInfo
        {
            // Backed by a field rather than the panel's Visible, so the getter reports the
            // requested state even before the control is on screen.
            get
            {
                return this.m_ShowRowCountInfo;
            }
            set
            {
                // The field starts true and the designer leaves the panel visible, so this setter
                // is the only place that hides it.
                this.m_ShowRowCountInfo = value;

                if (this.m_ShowRowCountInfo)
                {
                    // The height is restored before the panel is shown again, so it reappears at
                    // the configured height.
                    this.pnlCounterInfoPanel.Height = this.m_ShowRowCountInfoHeight;
                    this.pnlCounterInfoPanel.Visible = true;
                }
                else
                {
                    // Hiding the bottom-docked panel lets the fill-docked grid take over its
                    // space.
                    this.pnlCounterInfoPanel.Visible = false;
                    this.pnlCounterInfoPanel.Height = 0;
                }
            }
        }

        /// <summary>
        /// Vyska informacniho prouzku s poctem zaznamu v gridu
        /// </summary>
		private int m_ShowRowCountInfoHeight = 15;

        /// <summary>
        /// Vyska informacniho prouzku s poctem zaznamu v gridu
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Vyska informacniho prouzku s poctem zaznamu v gridu")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(15)]
        public int _ShowRowCountInfoHeight
        {
            // The stored value is the height that the _ShowRowCountInfo setter restores when the
            // panel is shown again.
            get
            {
                return this.m_ShowRowCountInfoHeight;
            }
            set
            {
                this.m_ShowRowCountInfoHeight = value;
                // Applied even while the panel is hidden; the MinimumSize set in the designer
                // keeps the height at 15 or more.
                this.pnlCounterInfoPanel.Height = this.m_ShowRowCountInfoHeight;
            }
        }

        /// <summary>
        /// Povolit vyber vice radku
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Povolit vyber vice radku")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _AllowMultiselect
        {
            // _Selection and _SelectionMulti loop over all selected rows, which matters only when
            // multiselect is on; with the designer's Single row selection they see at most one
            // row.
            get { return this.ultraGrid1._AllowMultiselect; }
            set { this.ultraGrid1._AllowMultiselect = value; }
        }

        /// <summary>
        /// Zpusob vyberu radku
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Zpusob vyberu radku")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UltraGrid2.RowSelectionMode _AlwaysSelectRowAfterInitMode
        {
            get { return this.ultraGrid1._AlwaysSelectRowAfterInitMode; }
            set { this.ultraGrid1._AlwaysSelectRowAfterInitMode = value; }
        }

        /// <summary>
        /// Povolit zobrazeni globalnich polozek v context menu
        /// </summary>
        private bool m_AllowContextMenuGlobalItems = true;

        /// <summary>
        /// Povolit zobrazeni globalnich polozek v context menu
        /// </summary>
        [Category("_VerificationOverviewGrid")]
        [Localizable(true)]
        [Description("Povolit zobrazeni globalnich polozek v context menu")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool _AllowContextMenuGlobalItems
        {
            get
            {
                return this.m_AllowContextMenuGlobalItems;
            }
            set
            {
                // Read only when the context menu opens.
                this.m_AllowContextMenuGlobalItems = value;
            }
        }

        /// <summary>
        /// Vyber
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> _Selection
        {
            // Reading this property also resets and recomputes the unpaired flag, so
            // _UnpairedItemSelected is only current right after a read here. It returns null
            // rather than an empty list when no row is selected, and it skips rows whose
            // ListObject is null.
            get
            {
                // Cleared first, so a read with nothing selected leaves the flag false rather than
                // stale.
                this.m_UnpairedItemSelected = false;
                if (this.ultraGrid1.Selected.Rows.Count > 0)
                {
                    List<object> selections = new List<object>();
                    // Selected rows can come from any visible band, so the list can mix objects of
                    // different types; callers dispatch on the type of the first element.
                    foreach (UltraGridRow row in this.ultraGrid1.Selected.Rows)                    
                    {
                        object obj = row.ListObject;
                        if (obj != null)
                            selections.Add(obj);
                        // The unpaired flag is set only when exactly one row is selected and that
                        // row belongs to the UnpairedFiles band. Any multi-row selection leaves it
                        // false.
                        if (this.ultraGrid1.Selected.Rows.Count == 1)
                            if (row.Band == this.ultraGrid1.DisplayLayout.Bands["UnpairedFiles"])
                                this.m_UnpairedItemSelected = true;
                    }
                    // A selection whose rows all lack a ListObject gives an empty list here, not
                    // null.
                    return selections;
                }
                return null;
            }
        }

        /// <summary>
        /// Vyber jedna
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MultipleVerification _SelectionSingle
        {
            // Uses only the first selected row and returns null when that row is a child row
            // rather than a verification.
            get
            {
                // Meant for hosts that act on one verification run; unlike _Selection it leaves
                // the unpaired flag untouched.
                if (this.ultraGrid1.Selected.Rows.Count > 0)
                {
                    UltraGridRow row = this.ultraGrid1.Selected.Rows[0];
                    return row.ListObject as MultipleVerification;
                }
                return null;
            }
        }

        /// <summary>
        /// Vyber vice
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleVerification> _SelectionMulti
        {
            // Keeps only top-level verification rows. It returns an empty list, not null, when
            // every selected row is a child row.
            get
            {
                if (this.ultraGrid1.Selected.Rows.Count > 0)
                {
                    // Example: with multiselect, choosing a verification row and two of its file
                    // rows returns a one-item list.
                    List<MultipleVerification> list = new List<MultipleVerification>();
                    foreach (UltraGridRow row in this.ultraGrid1.Selected.Rows)                    
                    {
                        MultipleVerification obj = row.ListObject as MultipleVerification;
                        if (obj != null)
                            list.Add(obj);
                    }
                    return list;
                }
                // Callers must therefore test both for null, meaning no rows, and for empty,
                // meaning only child rows.
                return null;
            }
        }

        /// <summary>
        /// bool
        /// </summary>
        private bool m_UnpairedItemSelected = false;

        /// <summary>
        /// Vyber
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _UnpairedItemSelected
        {
            // Holds the value computed by the last read of _Selection, not the live state of the
            // grid.
            get
            {
                return m_UnpairedItemSelected;
            }
        }

        /// <summary>
        /// Re-raised from the inner grid's counter event after the label is refreshed; the event
        /// data passes through unchanged.
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;

        /// <summary>
        /// The sender argument is ignored, and subscribers always receive this control as sender.
        /// The two other selection and double-click raisers below follow the same rule.
        /// </summary>
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            if (GridItemCounterValueChanged != null)
                GridItemCounterValueChanged(this, e);
        }

        /// <summary>
        /// Raised after each selection change with the selected row count; a listener that needs
        /// the objects reads _Selection or _SelectionMulti.
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridSelectionChanged;

        protected virtual void OnGridSelectionChanged(object sender, CustomGridEventArgs e)
        {
            if (GridSelectionChanged != null)
                GridSelectionChanged(this, e);
        }

        public event EventHandler<EventArgs> GridRowDoubleClick;

        protected virtual void OnGridRowDoubleClick(object sender, EventArgs e)
        {
            if (GridRowDoubleClick != null)
                GridRowDoubleClick(this, e);
        }

        /// <summary>
        /// Raised only from the wizard menu item; the control does not start the wizard itself.
        /// </summary>
        public event EventHandler StartVerificationWizardActionRequired;

        protected virtual void OnStartVerificationWizardActionRequired()
        {
            // Raised with null event data, so handlers must not read e. Print and export are
            // raised the same way.
            if (StartVerificationWizardActionRequired != null)
                StartVerificationWizardActionRequired(this, null);
        }

        /// <summary>
        /// Printing is left to the host, which receives this control as sender.
        /// </summary>
        public event EventHandler StartPrintActionRequired;

        protected virtual void OnStartPrintActionRequired()
		{
			if (this.StartPrintActionRequired != null)
                this.StartPrintActionRequired(this, null);
		}

        public event EventHandler StartExportActionRequired;

        protected virtual void OnStartExportActionRequired()
        {
            if (this.StartExportActionRequired != null)
                this.StartExportActionRequired(this, null);
        }

        /// <summary>
        /// Expects a lowercase extension with its leading dot, as the callers produce it. An empty
        /// or unlisted extension gets the New16 icon.
        /// </summary>
        private Bitmap GetIconForExtension(string ext)
        {
            switch (ext)
            {
                case ".pdf":
                    // Each bitmap comes from the project resources and is placed directly in a
                    // cell's Value by InitializeRow.
                    return Properties.Resources.PdfLogo16;
                case ".fo":
                    return Properties.Resources.fo16;
                case ".zfo":
                    return Properties.Resources.zfo16;
            }
            return Properties.Resources.New16;
        }

        #endregion public members

        #region grid events

        /// <summary>
        /// DoubleClickRow
        /// </summary>
        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // When double clicks are disabled, no GridRowDoubleClick is raised.
            if (this._DisableDoubleClick)
                return;

            // EventArgs.Empty replaces the grid's event data, so the double-clicked row is not
            // forwarded; handlers find it through the selection properties, since the RowSelect
            // click action selects a row on click.
            this.OnGridRowDoubleClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// AfterSelectChange
        /// </summary>
        private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // The event data carries the number of selected rows.
            this.OnGridSelectionChanged(sender, new CustomGridEventArgs(this.ultraGrid1.Selected.Rows.Count));
        }

        /// <summary>
        /// GridItemCounterValueChanged
        /// </summary>
        private void ultraGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // Requires VisibleItemsCount to have a value. The label is updated before subscribers
            // are notified.
            this.UpdateRowCounter(e.VisibleItemsCount.Value);
            this.OnGridItemCounterValueChanged(sender, e);
        }

        /// <summary>
        /// Called only from the counter handler; the label has no text until the inner grid first
        /// raises that event.
        /// </summary>
        private void UpdateRowCounter(int value)
        {
            // int.ToString uses no digit grouping, so 1500 shows as "1500".
            this.lblCounterValue.Text = value.ToString();
        }

        #endregion grid events

        /// <summary>
        /// Runs for each row as the grid creates or refreshes it, so icons and colours are
        /// recomputed after every rebind rather than stored in the data.
        /// </summary>
        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Top-level verification rows get no per-row formatting. Child rows are matched by the
            // type of their ListObject, so one row can pass both the FileVerification and the
            // GeneralVerification checks.
            MultipleVerification verification = e.Row.ListObject as MultipleVerification;
            if (verification != null)
                return;

            // Shared by the file and unpaired branches below; each branch assigns both before
            // using them.
            string ext;
            UltraGridCell cell;
            // Unlike the SavedFile branch, this one does not check the band, so it relies on every
            // FileVerification row having a FileIcon cell.
            FileVerification fileVerif = e.Row.ListObject as FileVerification;
            if (fileVerif != null)
            {
                // Path.GetExtension keeps the dot, and ToLower makes the match case-insensitive:
                // "Scan.PDF" gives ".pdf" and the PDF icon.
                ext = Path.GetExtension(fileVerif.FileName).ToLower();
                cell = e.Row.Cells["FileIcon"];
                cell.Value = GetIconForExtension(ext);
                cell.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            }

            GeneralVerification generalVerif = e.Row.ListObject as GeneralVerification;
            if (generalVerif != null)
            {
                // A null next time leaves the cell with the grid's default appearance.
                if (generalVerif.NextVerificationLocalTime != null)
                {
                    // The cast unwraps the nullable value, which the check above guarantees is
                    // present.
                    DateTime nextDT = (DateTime) generalVerif.NextVerificationLocalTime;
                    // The cell exists in both the signature and timestamp bands, so this lookup
                    // works for either, although the column is hidden in both.
                    Infragistics.Win.Appearance appCell = e.Row.Cells["NextVerificationLocalTime"].Appearance;
                    // Compared with the local clock: a time now or later is shown bold red, and a
                    // time already passed is shown bold dark green.
                    appCell.ForeColor = nextDT >= DateTime.Now ? Color.Red : Color.DarkGreen;
                    appCell.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                }

                if (!generalVerif.IsIntegrity)
                {
                    // A failed integrity check tints the whole row, except in the UnpairedFiles
                    // band.
                    if (e.Row.Band != this.ultraGrid1.DisplayLayout.Bands["UnpairedFiles"])
                        e.Row.Appearance.BackColor = Color.FromArgb(253, 167, 142);
                }
            }
            else
            {
                // Reached for every child row that is not a GeneralVerification, including
                // FileVerification rows already handled above.
                SavedFile savedFile = e.Row.ListObject as SavedFile;
                // A SavedFile gets an icon only in the UnpairedFiles band, one of the two bands
                // that have a FileIcon column.
                if (savedFile != null && e.Row.Band == this.ultraGrid1.DisplayLayout.Bands["UnpairedFiles"])
                {
                    ext = Path.GetExtension(savedFile.FileName).ToLower();
                    cell = e.Row.Cells["FileIcon"];
                    cell.Value = GetIconForExtension(ext);
                    cell.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                }
            }
        }

        #region context menu

        /// <summary>
        /// Opening
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Reading _Selection here also refreshes _UnpairedItemSelected, so that flag is
            // current while the menu is open.
            List<object> selection = this._Selection;

            if (selection != null && selection.Count > 0)
            {
                // Every item is hidden before the branches below reveal the ones that fit the
                // first selected object. Separators are left out of this loop because each one is
                // set individually.
                foreach (ToolStripItem item in this.contextMenuStrip1.Items)
                {
                    // The exact-type comparison exempts separators only; every other
                    // ToolStripItem, menu item or not, is hidden.
                    if (item.GetType() != typeof(ToolStripSeparator))
                        item.Visible = false;
                }
                this.toolStripSeparator3.Visible = false;
                this.toolStripSeparator1.Visible = false;
                this.toolStripSeparator2.Visible = false;

                // A top-level verification row shows only the wizard item. The early return also
                // skips the global-item settings at the end, so this item appears even when
                // _AllowContextMenuGlobalItems is false.
                MultipleVerification multiVerif = selection[0] as MultipleVerification;
                if (multiVerif != null)
                {
                    this.itemStartVerificationWizard.Visible = true;
                    this.itemStartVerificationWizard.Enabled = true;
                    return;
                }

                // All four casts run, but the else-if chain below acts on the first match in the
                // order file, signature, timestamp, saved file.
                FileVerification fileVerif = selection[0] as FileVerification;
                SigVerification sigVerif = selection[0] as SigVerification;
                TmsVerification tmsVerif = selection[0] as TmsVerification;
                SavedFile savedFile = selection[0] as SavedFile;

                if (fileVerif != null)
                {
                    this.itemOpenOriginalFile.Visible = true;
                    this.itemOpenOriginalFile.Enabled = true;
                    this.itemSaveOriginalFile.Visible = true;
                    this.itemSaveOriginalFile.Enabled = true;
                    this.itemSaveAllSignatureFiles.Visible = true;
                    this.itemSaveAllSignatureFiles.Enabled = true;
                    this.itemSaveAllExternalTimestampFiles.Visible = true;
                    this.itemSaveAllExternalTimestampFiles.Enabled = true;

                    this.toolStripSeparator1.Visible = true;
                    this.toolStripSeparator2.Visible = false;
                }
                else if (sigVerif != null)
                {
                    this.itemOpenSignatureFile.Visible = true;
                    this.itemSaveSignatureFile.Visible = true;
                    this.itemOpenSignatureFile.Enabled = true;
                    this.itemSaveSignatureFile.Enabled = true;

                    this.toolStripSeparator1.Visible = true;
                    this.toolStripSeparator2.Visible = false;
                }
                else if (tmsVerif != null)
                {
                    this.itemOpenExternalTimestampFile.Visible = true;
                    this.itemSaveExternalTimestampFile.Visible = true;
                    this.itemOpenExternalTimestampFile.Enabled = true;
                    this.itemSaveExternalTimestampFile.Enabled = true;

                    this.toolStripSeparator1.Visible = true;
                    this.toolStripSeparator2.Visible = false;
                }
                else if (savedFile != null) // je to nespárovaný originál soubor
                {
                    // An unpaired SavedFile leaves every per-file item hidden, so only the items
                    // set after this block can appear.
                    this.toolStripSeparator3.Visible = false;
                    this.toolStripSeparator1.Visible = false;
                    this.toolStripSeparator2.Visible = false;
                }
            }
            else
            {
                // With nothing selected, items are only disabled; their visibility stays as the
                // previous opening left it.
                foreach (ToolStripItem item in this.contextMenuStrip1.Items)
                {
                    if (item.GetType() != typeof(ToolStripSeparator))
                        item.Enabled = false;
                }
            }

            // Reached on every path except a top-level verification row. The flag is read at each
            // opening, so a change takes effect the next time the menu opens.
            this.itemStartVerificationWizard.Enabled = this.m_AllowContextMenuGlobalItems;
            this.itemStartPrint.Enabled = this.m_AllowContextMenuGlobalItems;
            this.itemStartExport.Enabled = this.m_AllowContextMenuGlobalItems;
            this.itemStartVerificationWizard.Visible = this.m_AllowContextMenuGlobalItems;
            this.itemStartPrint.Visible = this.m_AllowContextMenuGlobalItems;
            this.itemStartExport.Visible = this.m_AllowContextMenuGlobalItems;

            this.itemSaveAllOriginalFiles.Visible = false;
            this.itemSaveAllExternalTimestampFiles.Visible = false;
            this.itemSaveAllExternalTimestampFilesForVerificationAction.Visible = false;
            this.itemSaveAllSignatureFiles.Visible = false;
            this.itemSaveAllSignatureFilesForVerificationAction.Visible = false;

            this.toolStripSeparator2.Visible = false;

            this.itemStartExport.Visible = false;
            this.itemStartPrint.Visible = false;
        }

        #region open

        /// <summary>
        /// Otevrit originalni soubor
        /// </summary>
        private void itemOpenOriginalFile_Click(object sender, EventArgs e)
        {
            // Each click reads _Selection afresh, so Open sees the selection as it is when the
            // item is clicked.
            this.Open(this._Selection);
        }

        /// <summary>
        /// Otevrit soubor s podpisem
        /// </summary>
        private void itemOpenSignatureFile_Click(object sender, EventArgs e)
        {
            this.Open(this._Selection);
        }

        /// <summary>
        /// Otevrit soubor s externim casovym razitkem
        /// </summary>
        private void itemOpenExternalTimestampFile_Click(object sender, EventArgs e)
        {
            this.Open(this._Selection);
        }

        #endregion

        #region open/save

        /// <summary>
        /// Ulozit originalni soubor
        /// </summary>
        private void itemSaveOriginalFile_Click(object sender, EventArgs e)
        {
            this.Save(this._Selection);
        }

        /// <summary>
        /// Ulozit soubor s podpisem
        /// </summary>
        private void itemSaveSignatureFile_Click(object sender, EventArgs e)
        {
            this.Save(this._Selection);
        }

        /// <summary>
        /// Ulozit soubor s externim casovym razitkem
        /// </summary>
        private void itemSaveExternalTimestampFile_Click(object sender, EventArgs e)
        {
            this.Save(this._Selection);
        }

        #endregion

        #region saveall

        /// <summary>
        /// Ulozit vsechny originalni soubory daneho overeni
        /// </summary>
        private void itemSaveAllOriginalFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(this._Selection);
        }

        /// <summary>
        /// Ulozit vsechny soubory s podpisem daneho overeni
        /// </summary>
        private void itemSaveAllSignatureFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(this._Selection);
        }

        /// <summary>
        /// Ulozit vsechny soubory s externim casovym razitkem daneho overeni
        /// </summary>
        private void itemSaveAllExternalTimestampFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(this._Selection);
        }

        /// <summary>
        /// Ulozit vsechny soubory s podpisem celeho overeni
        /// </summary>
        private void itemSaveAllSignatureFilesForVerificationAction_Click(object sender, EventArgs e)
        {
            this.SaveAll(this._Selection);
        }

        /// <summary>
        /// Ulozit vsechny soubory s externim casovym razitkem celeho overeni
        /// </summary>
        private void itemSaveAllExternalTimestampFilesForVerificationAction_Click(object sender, EventArgs e)
        {
            this.SaveAll(this._Selection);
        }

        #endregion

        /// <summary>
        /// Called from the three open items, each passing a fresh read of _Selection.
        /// </summary>
        private void Open(List<object> selections)
        {
            // Only the first selected object is used. A top-level verification or an unpaired
            // SavedFile opens nothing.
            if (selections == null || selections.Count == 0)
                return;

            string filePath = String.Empty;
            // The type checks run in file, signature, timestamp order, the same order the Opening
            // handler uses.
            if (selections[0] is FileVerification)
                filePath = ((FileVerification) selections[0]).GetFilePath();
            else if (selections[0] is SigVerification)
                filePath = ((SigVerification) selections[0]).GetFilePath();
            else if (selections[0] is TmsVerification)
            {
                filePath = ((TmsVerification)selections[0]).GetFilePath();

                // Only timestamp entries are checked for a missing path here, and this warning is
                // shown in place of the generic failure message.
                if (String.IsNullOrEmpty(filePath))
                {
                    MessageBox.Show("Soubor s časovým razítkem neexistuje!", "Otevření souboru", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
                return;

            try
            {
                // The path is handed to the shell, which opens the file with the program
                // associated with its extension. Any failure is logged and reported to the user.
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                // The exception goes to the application log before the user sees a generic
                // message, so the details appear only in the log.
                Log.Error(ex);
                MessageBox.Show("Otevření souboru se nezdařilo!", "Otevření souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ulozit
        /// </summary>
        private void Save(List<object> selections)
        {
            // Uses the same dispatch as Open: only the first selected object counts, and any type
            // other than the three file verifications returns without showing a dialog.
            if (selections == null || selections.Count == 0)
                return;

            string filePath = String.Empty;
            // Unlike in Open, the name is needed here because it seeds the dialog's extension,
            // filter, proposed name and title.
            string fileName = String.Empty;
            if (selections[0] is FileVerification)
            {
                filePath = ((FileVerification)selections[0]).GetFilePath();
                fileName = ((FileVerification)selections[0]).FileName;
            }
            else if (selections[0] is SigVerification)
            {
                filePath = ((SigVerification)selections[0]).GetFilePath();
                fileName = ((SigVerification)selections[0]).FileName;
            }
            else if (selections[0] is TmsVerification)
            {
                filePath = ((TmsVerification)selections[0]).GetFilePath();
                fileName = ((TmsVerification)selections[0]).FileName;

                if (String.IsNullOrEmpty(filePath) || String.IsNullOrEmpty(fileName))
                {
                    MessageBox.Show("Soubor s časovým razítkem neexistuje!", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
                return;

            // One try covers the dialog, the config save and the copy, so a failure in any of them
            // shows the same message.
            try
            {
                // The using block disposes the dialog even when the copy throws.
                using (SaveFileDialog sd = new SaveFileDialog())
                {
                    // The last directory comes from the user config held by SMainForm._Instance,
                    // so the main form instance must exist when this runs.
                    string lastDirectoryChoosen = SMainForm._Instance._ConfigUser.ModuleVerificationGridContextMenuLastDirectory;

                    sd.DefaultExt = Path.GetExtension(fileName);
                    // Lets the dialog accept extensions that contain more than one dot when it
                    // checks names and appends the default extension.
                    sd.SupportMultiDottedExtensions = true;
                    // Example: for "scan.pdf" DefaultExt reads "pdf", so the filter becomes
                    // "pdf|*pdf", whose pattern matches names ending in pdf.
                    sd.Filter = string.Format("{0}|*{1}", sd.DefaultExt, sd.DefaultExt);
                    // Falls back to the user's Documents folder when no directory has been stored
                    // yet or the stored one no longer exists.
                    sd.InitialDirectory = Directory.Exists(lastDirectoryChoosen) ? lastDirectoryChoosen : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // GetFileName strips any folder part from the stored name, so only the bare
                    // name is proposed.
                    sd.FileName = Path.GetFileName(fileName);
                    // Restores the process working directory after the dialog closes; the last
                    // used folder is kept in the user config instead.
                    sd.RestoreDirectory = true;
                    // The title shows the stored name as it is, including any folder part that the
                    // line above strips from the proposed name.
                    sd.Title = "Uložení souboru: " + fileName;
                    // The dialog asks before overwriting, so WriteAllBytes below can replace an
                    // existing file without a further check.
                    sd.OverwritePrompt = true;

                    // Cancelling skips both the config update and the copy.
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog drops the leading dot, so for a source named "scan.pdf"
                        // DefaultExt reads "pdf", and a typed name "copy" becomes "copy.pdf". A
                        // source without an extension gives an empty DefaultExt; every name ends
                        // with that, so nothing is appended.
                        if (!sd.FileName.EndsWith(sd.DefaultExt))
                            sd.FileName += Path.GetExtension(fileName);

                        // The chosen directory is stored and the user config is saved before the
                        // copy, so the directory is remembered even if the write then fails.
                        SMainForm._Instance._ConfigUser.ModuleVerificationGridContextMenuLastDirectory = Path.GetDirectoryName(sd.FileName);
                        SMainForm._Instance._ConfigUser.Save();

                        // The whole source file is read into memory and written in one call. A
                        // missing or unreadable source throws into the catch below, which logs the
                        // error and shows the failure message.
                        File.WriteAllBytes(sd.FileName, File.ReadAllBytes(filePath));

                        MessageBox.Show("Soubor byl úspěšně uložen.", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                MessageBox.Show("Uložení souboru se nezdařilo!", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SaveAll(List<object> selections)
        {
        }

        #region start items

        /// <summary>
        /// Raised straight from the click; the host decides what the wizard works on, for example
        /// by reading _SelectionSingle.
        /// </summary>
        private void itemStartVerificationWizard_Click(object sender, EventArgs e)
        {
            this.OnStartVerificationWizardActionRequired();
        }

        private void itemStartPrint_Click(object sender, EventArgs e)
        {
            this.OnStartPrintActionRequired();
        }

		private void itemStartExport_Click(object sender, EventArgs e)
		{
			this.OnStartExportActionRequired();
		}
        #endregion

        #endregion

        #region designer

        /// <summary>
        /// The framework calls this with disposing true from Dispose and false from a finalizer; in
        /// the latter case only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the binding source, both created with it; child
            // controls are disposed by the base class.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code. The bands built here supply the keys HandleColumns looks up, and the row
        /// selection type is set to Single.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MultipleVerification", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UserLogin");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationTime", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimeType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FilesVerifications");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnpairedFiles");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FilesVerifications", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GeneralVerifications");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignaturesVerifications");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampsVerifications");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileIcon", 0);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("GeneralVerifications", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Detached");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsIntegrity");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningCertValidations");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NoticeMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SignaturesVerifications", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignatureFilePath", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampsVerifications");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Detached");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsIntegrity");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningCertValidations");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NoticeMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("TimestampsVerifications", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampFilePath", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignerCertValidation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TSPInfo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Detached");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerificationResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsIntegrity");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextVerificationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningCertValidations");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VerifiedCreationLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NoticeMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UnpairedFiles", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileIcon", 0);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemStartVerificationWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStartPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStartExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemOpenOriginalFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenSignatureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenExternalTimestampFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSaveOriginalFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveSignatureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveExternalTimestampFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSaveAllSignatureFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllExternalTimestampFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllOriginalFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllSignatureFilesForVerificationAction = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllExternalTimestampFilesForVerificationAction = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlCounterInfoPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblCounterValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCounterLabel = new Infragistics.Win.Misc.UltraLabel();
            this.multipleVerificationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraGrid1 = new UltraGrid2();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlCounterInfoPanel.ClientArea.SuspendLayout();
            this.pnlCounterInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multipleVerificationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemStartVerificationWizard,
            this.itemStartPrint,
            this.itemStartExport,
            this.toolStripSeparator3,
            this.itemOpenOriginalFile,
            this.itemOpenSignatureFile,
            this.itemOpenExternalTimestampFile,
            this.toolStripSeparator1,
            this.itemSaveOriginalFile,
            this.itemSaveSignatureFile,
            this.itemSaveExternalTimestampFile,
            this.toolStripSeparator2,
            this.itemSaveAllSignatureFiles,
            this.itemSaveAllExternalTimestampFiles,
            this.itemSaveAllOriginalFiles,
            this.itemSaveAllSignatureFilesForVerificationAction,
            this.itemSaveAllExternalTimestampFilesForVerificationAction});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(411, 330);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // itemStartVerificationWizard
            // 
            this.itemStartVerificationWizard.Name = "itemStartVerificationWizard";
            this.itemStartVerificationWizard.Size = new System.Drawing.Size(410, 22);
            this.itemStartVerificationWizard.Text = "Ověřit";
            this.itemStartVerificationWizard.Click += new System.EventHandler(this.itemStartVerificationWizard_Click);
            // 
            // itemStartPrint
            // 
            this.itemStartPrint.Name = "itemStartPrint";
            this.itemStartPrint.Size = new System.Drawing.Size(410, 22);
            this.itemStartPrint.Text = "Tisk";
            this.itemStartPrint.Click += new System.EventHandler(this.itemStartPrint_Click);
            // 
            // itemStartExport
            // 
            this.itemStartExport.Name = "itemStartExport";
            this.itemStartExport.Size = new System.Drawing.Size(410, 22);
            this.itemStartExport.Text = "Export";
            this.itemStartExport.Click += new System.EventHandler(this.itemStartExport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(407, 6);
            // 
            // itemOpenOriginalFile
            // 
            this.itemOpenOriginalFile.Name = "itemOpenOriginalFile";
            this.itemOpenOriginalFile.Size = new System.Drawing.Size(410, 22);
            this.itemOpenOriginalFile.Text = "Otevřít originální soubor";
            this.itemOpenOriginalFile.Click += new System.EventHandler(this.itemOpenOriginalFile_Click);
            // 
            // itemOpenSignatureFile
            // 
            this.itemOpenSignatureFile.Name = "itemOpenSignatureFile";
            this.itemOpenSignatureFile.Size = new System.Drawing.Size(410, 22);
            this.itemOpenSignatureFile.Text = "Otevřít soubor s podpisem";
            this.itemOpenSignatureFile.Click += new System.EventHandler(this.itemOpenSignatureFile_Click);
            // 
            // itemOpenExternalTimestampFile
            // 
            this.itemOpenExternalTimestampFile.Name = "itemOpenExternalTimestampFile";
            this.itemOpenExternalTimestampFile.Size = new System.Drawing.Size(410, 22);
            this.itemOpenExternalTimestampFile.Text = "Otevřít soubor s externím časovým razítkem";
            this.itemOpenExternalTimestampFile.Click += new System.EventHandler(this.itemOpenExternalTimestampFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(407, 6);
            // 
            // itemSaveOriginalFile
            // 
            this.itemSaveOriginalFile.Name = "itemSaveOriginalFile";
            this.itemSaveOriginalFile.Size = new System.Drawing.Size(410, 22);
            this.itemSaveOriginalFile.Text = "Uložit originální soubor";
            this.itemSaveOriginalFile.Click += new System.EventHandler(this.itemSaveOriginalFile_Click);
            // 
            // itemSaveSignatureFile
            // 
            this.itemSaveSignatureFile.Name = "itemSaveSignatureFile";
            this.itemSaveSignatureFile.Size = new System.Drawing.Size(410, 22);
            this.itemSaveSignatureFile.Text = "Uložit soubor s podpisem";
            this.itemSaveSignatureFile.Click += new System.EventHandler(this.itemSaveSignatureFile_Click);
            // 
            // itemSaveExternalTimestampFile
            // 
            this.itemSaveExternalTimestampFile.Name = "itemSaveExternalTimestampFile";
            this.itemSaveExternalTimestampFile.Size = new System.Drawing.Size(410, 22);
            this.itemSaveExternalTimestampFile.Text = "Uložit soubor s externím časovým razítkem";
            this.itemSaveExternalTimestampFile.Click += new System.EventHandler(this.itemSaveExternalTimestampFile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(407, 6);
            // 
            // itemSaveAllSignatureFiles
            // 
            this.itemSaveAllSignatureFiles.Name = "itemSaveAllSignatureFiles";
            this.itemSaveAllSignatureFiles.Size = new System.Drawing.Size(410, 22);
            this.itemSaveAllSignatureFiles.Text = "Uložit soubory s podpisem";
            this.itemSaveAllSignatureFiles.Click += new System.EventHandler(this.itemSaveAllSignatureFiles_Click);
            // 
            // itemSaveAllExternalTimestampFiles
            // 
            this.itemSaveAllExternalTimestampFiles.Name = "itemSaveAllExternalTimestampFiles";
            this.itemSaveAllExternalTimestampFiles.Size = new System.Drawing.Size(410, 22);
            this.itemSaveAllExternalTimestampFiles.Text = "Uložit soubory s externím časovým razítkem";
            this.itemSaveAllExternalTimestampFiles.Click += new System.EventHandler(this.itemSaveAllExternalTimestampFiles_Click);
            // 
            // itemSaveAllOriginalFiles
            // 
            this.itemSaveAllOriginalFiles.Name = "itemSaveAllOriginalFiles";
            this.itemSaveAllOriginalFiles.Size = new System.Drawing.Size(410, 22);
            this.itemSaveAllOriginalFiles.Text = "Uložit originální soubory celé ověřovací akce";
            this.itemSaveAllOriginalFiles.Click += new System.EventHandler(this.itemSaveAllOriginalFiles_Click);
            // 
            // itemSaveAllSignatureFilesForVerificationAction
            // 
            this.itemSaveAllSignatureFilesForVerificationAction.Name = "itemSaveAllSignatureFilesForVerificationAction";
            this.itemSaveAllSignatureFilesForVerificationAction.Size = new System.Drawing.Size(410, 22);
            this.itemSaveAllSignatureFilesForVerificationAction.Text = "Uložit soubory s podpisem celé ověřovací akce";
            this.itemSaveAllSignatureFilesForVerificationAction.Click += new System.EventHandler(this.itemSaveAllSignatureFilesForVerificationAction_Click);
            // 
            // itemSaveAllExternalTimestampFilesForVerificationAction
            // 
            this.itemSaveAllExternalTimestampFilesForVerificationAction.Name = "itemSaveAllExternalTimestampFilesForVerificationAction";
            this.itemSaveAllExternalTimestampFilesForVerificationAction.Size = new System.Drawing.Size(410, 22);
            this.itemSaveAllExternalTimestampFilesForVerificationAction.Text = "Uložit soubory s externím časovým razítkem celé ověřovací akce";
            this.itemSaveAllExternalTimestampFilesForVerificationAction.Click += new System.EventHandler(this.itemSaveAllExternalTimestampFilesForVerificationAction_Click);
            // 
            // pnlCounterInfoPanel
            // 
            appearance1.BackColor = System.Drawing.Color.LightBlue;
            appearance1.BorderColor = System.Drawing.Color.LightBlue;
            this.pnlCounterInfoPanel.Appearance = appearance1;
            this.pnlCounterInfoPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlCounterInfoPanel.ClientArea
            // 
            this.pnlCounterInfoPanel.ClientArea.Controls.Add(this.lblCounterValue);
            this.pnlCounterInfoPanel.ClientArea.Controls.Add(this.lblCounterLabel);
            this.pnlCounterInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCounterInfoPanel.Location = new System.Drawing.Point(0, 469);
            this.pnlCounterInfoPanel.MinimumSize = new System.Drawing.Size(0, 15);
            this.pnlCounterInfoPanel.Name = "pnlCounterInfoPanel";
            this.pnlCounterInfoPanel.Size = new System.Drawing.Size(930, 15);
            this.pnlCounterInfoPanel.TabIndex = 8;
            // 
            // lblCounterValue
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblCounterValue.Appearance = appearance2;
            this.lblCounterValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCounterValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounterValue.Location = new System.Drawing.Point(83, 0);
            this.lblCounterValue.Name = "lblCounterValue";
            this.lblCounterValue.Size = new System.Drawing.Size(109, 13);
            this.lblCounterValue.TabIndex = 1;
            // 
            // lblCounterLabel
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.lblCounterLabel.Appearance = appearance3;
            this.lblCounterLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCounterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounterLabel.Location = new System.Drawing.Point(0, 0);
            this.lblCounterLabel.Name = "lblCounterLabel";
            this.lblCounterLabel.Size = new System.Drawing.Size(83, 13);
            this.lblCounterLabel.TabIndex = 0;
            this.lblCounterLabel.Text = "Počet položek:";
            // 
            // multipleVerificationBindingSource
            // 
            this.multipleVerificationBindingSource.DataSource = typeof(SecurePackLibrary.Verification.MultipleVerification);
            // 
            // ultraGrid1
            // 
            this.ultraGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1._ContextMenuStrip = this.contextMenuStrip1;
            this.ultraGrid1._ShowGroupPanel = false;
            this.ultraGrid1._ShowRowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DataSource = this.multipleVerificationBindingSource;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance4;
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.Caption = "Uživatel (login)";
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 138;
            ultraGridColumn2.Header.Caption = "Datum a čas ověřovací akce";
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Width = 178;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 117;
            ultraGridColumn4.Header.Caption = "Popis";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 405;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 71;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 137;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            ultraGridColumn8.Header.VisiblePosition = 2;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn9.Header.VisiblePosition = 3;
            ultraGridColumn9.Width = 179;
            ultraGridColumn10.Header.VisiblePosition = 4;
            ultraGridColumn10.Width = 230;
            ultraGridColumn11.Header.Caption = "Originální soubor";
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Width = 780;
            ultraGridColumn12.DataType = typeof(System.Drawing.Bitmap);
            ultraGridColumn12.Header.VisiblePosition = 1;
            ultraGridColumn12.Width = 110;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12});
            ultraGridColumn13.Header.VisiblePosition = 3;
            ultraGridColumn14.Header.VisiblePosition = 1;
            ultraGridColumn15.Header.VisiblePosition = 2;
            ultraGridColumn16.Header.VisiblePosition = 4;
            ultraGridColumn17.Header.VisiblePosition = 5;
            ultraGridColumn18.Header.VisiblePosition = 6;
            ultraGridColumn19.Header.VisiblePosition = 10;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn20.Header.VisiblePosition = 7;
            ultraGridColumn21.Header.VisiblePosition = 9;
            ultraGridColumn22.Header.VisiblePosition = 8;
            ultraGridColumn23.Header.VisiblePosition = 0;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23});
            ultraGridBand3.Hidden = true;
            ultraGridColumn24.Header.Caption = "Soubor s podpisem";
            ultraGridColumn24.Header.VisiblePosition = 0;
            ultraGridColumn24.Width = 102;
            ultraGridColumn25.Header.VisiblePosition = 1;
            ultraGridColumn25.Hidden = true;
            ultraGridColumn26.Header.VisiblePosition = 5;
            ultraGridColumn26.Width = 75;
            ultraGridColumn27.Header.VisiblePosition = 3;
            ultraGridColumn27.Width = 69;
            ultraGridColumn28.Header.Caption = "Výsledek ověření";
            ultraGridColumn28.Header.VisiblePosition = 4;
            ultraGridColumn28.Width = 68;
            ultraGridColumn29.Header.Caption = "Integrita zachována";
            ultraGridColumn29.Header.VisiblePosition = 6;
            ultraGridColumn29.Width = 54;
            ultraGridColumn30.Header.Caption = "Čas příštího ověření";
            ultraGridColumn30.Header.VisiblePosition = 7;
            ultraGridColumn30.Width = 68;
            ultraGridColumn31.Header.VisiblePosition = 8;
            ultraGridColumn31.Width = 115;
            ultraGridColumn32.Header.VisiblePosition = 12;
            ultraGridColumn32.Hidden = true;
            ultraGridColumn33.Header.Caption = "Ověřený čas vytvoření";
            ultraGridColumn33.Header.VisiblePosition = 9;
            ultraGridColumn33.Width = 80;
            ultraGridColumn34.Header.VisiblePosition = 11;
            ultraGridColumn34.Width = 116;
            ultraGridColumn35.Header.Caption = "Zpráva";
            ultraGridColumn35.Header.VisiblePosition = 10;
            ultraGridColumn35.Width = 65;
            ultraGridColumn36.Header.VisiblePosition = 2;
            ultraGridColumn36.Width = 59;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36});
            ultraGridColumn37.Header.Caption = "Externí časové razítko";
            ultraGridColumn37.Header.VisiblePosition = 0;
            ultraGridColumn37.Width = 82;
            ultraGridColumn38.Header.VisiblePosition = 1;
            ultraGridColumn38.Hidden = true;
            ultraGridColumn38.Width = 173;
            ultraGridColumn39.Header.VisiblePosition = 2;
            ultraGridColumn39.Width = 57;
            ultraGridColumn40.Header.VisiblePosition = 5;
            ultraGridColumn40.Width = 69;
            ultraGridColumn41.Header.VisiblePosition = 6;
            ultraGridColumn41.Width = 64;
            ultraGridColumn42.Header.Caption = "Výsledek ověření";
            ultraGridColumn42.Header.VisiblePosition = 4;
            ultraGridColumn42.Width = 57;
            ultraGridColumn43.Header.Caption = "Integrita zachována";
            ultraGridColumn43.Header.VisiblePosition = 7;
            ultraGridColumn43.Width = 44;
            ultraGridColumn44.Header.Caption = "Čas příštího ověření";
            ultraGridColumn44.Header.VisiblePosition = 8;
            ultraGridColumn44.Width = 54;
            ultraGridColumn45.Header.VisiblePosition = 9;
            ultraGridColumn45.Width = 107;
            ultraGridColumn46.Header.VisiblePosition = 13;
            ultraGridColumn46.Hidden = true;
            ultraGridColumn47.Header.Caption = "Ověřený čas vytvoření";
            ultraGridColumn47.Header.VisiblePosition = 10;
            ultraGridColumn47.Width = 118;
            ultraGridColumn48.Header.VisiblePosition = 12;
            ultraGridColumn48.Width = 108;
            ultraGridColumn49.Header.Caption = "Zpráva";
            ultraGridColumn49.Header.VisiblePosition = 11;
            ultraGridColumn49.Width = 56;
            ultraGridColumn50.Header.VisiblePosition = 3;
            ultraGridColumn50.Width = 55;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50});
            ultraGridColumn51.Header.VisiblePosition = 0;
            ultraGridColumn51.Width = 780;
            ultraGridColumn52.DataType = typeof(System.Drawing.Bitmap);
            ultraGridColumn52.Header.VisiblePosition = 1;
            ultraGridColumn52.Width = 110;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn51,
            ultraGridColumn52});
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.ultraGrid1.DisplayLayout.GroupByBox.ShowBandLabels = Infragistics.Win.UltraWinGrid.ShowBandLabels.None;
            this.ultraGrid1.DisplayLayout.MaxBandDepth = 3;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.ForeColor = System.Drawing.Color.Black;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid1.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.ultraGrid1.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.ultraGrid1.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.LightGray;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid1.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
            this.ultraGrid1.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            this.ultraGrid1.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ultraGrid1.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowDescriptionMask = "\"[caption] : [value] (počet položek: [count])\"";
            this.ultraGrid1.DisplayLayout.Override.GroupBySummaryDisplayStyle = Infragistics.Win.UltraWinGrid.GroupBySummaryDisplayStyle.Text;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BackColor2 = System.Drawing.Color.LightGray;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.FontData.Name = "Tahoma";
            appearance12.FontData.SizeInPoints = 10F;
            appearance12.TextHAlignAsString = "Center";
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGrid1.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.OncePerRowIsland;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance13.BackColor2 = System.Drawing.Color.SkyBlue;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.HotTrackHeaderAppearance = appearance13;
            appearance14.AlphaLevel = ((short)(75));
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.FromArgb(255, 192, 128);
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.Color.FromArgb(255, 128, 0);
            appearance14.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            this.ultraGrid1.DisplayLayout.Override.HotTrackRowAppearance = appearance14;
            this.ultraGrid1.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.Color.LightGray;
            appearance15.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance15;
            this.ultraGrid1.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
            appearance16.BackColor = System.Drawing.Color.White;
            appearance16.BackColor2 = System.Drawing.Color.LightGray;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.White;
            appearance17.BackColor2 = System.Drawing.Color.LightGray;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance17;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.ListIndex;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            this.ultraGrid1.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ultraGrid1.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            appearance18.BackColor = System.Drawing.Color.White;
            appearance18.BackColor2 = System.Drawing.Color.LightSkyBlue;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance18.BorderColor = System.Drawing.Color.SkyBlue;
            appearance18.ForeColor = System.Drawing.Color.Black;
            this.ultraGrid1.DisplayLayout.Override.SelectedRowAppearance = appearance18;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(930, 484);
            this.ultraGrid1.TabIndex = 0;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
            this.ultraGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.ultraGrid1_GridItemCounterValueChanged);
            this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
            // 
            // VerificationOverviewGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCounterInfoPanel);
            this.Controls.Add(this.ultraGrid1);
            this.Name = "VerificationOverviewGrid";
            this.Size = new System.Drawing.Size(930, 484);
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlCounterInfoPanel.ClientArea.ResumeLayout(false);
            this.pnlCounterInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.multipleVerificationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion designer
    }
}
