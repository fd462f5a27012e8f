/*
 * Shows signing actions as parent rows of an Infragistics grid, each with its files as child rows,
 * and lets the user open or copy those files from a context menu. The constructor builds a
 * two-band layout, then HandleColumns hides everything and re-shows chosen columns, so the band
 * and column keys must match between the two. Data arrives later through _Data, which rebinds the
 * grid; ultraGrid1_InitializeRow then checks each parent row and sets each file row's icon. Grid
 * events are re-raised as this control's own events. Context menu clicks read _Selection at click
 * time and pass it, with an ActionFileType, to Open, Save or SaveAll. Save and SaveAll share one
 * remembered target directory, kept in the user settings reached through SMainForm._Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using SecurePack.Properties;
using SecurePackCommon.Logging;
using SecurePackLibrary.Signing;
using MessageBox = System.Windows.Forms.MessageBox;
using Ico = SecurePack.Properties.Resources;

namespace SecurePack.Controls
{
    /// <summary>
    /// Most underscore-prefixed public properties forward straight to same-named members of
    /// ultraGrid1, so their state lives in the inner grid. Only the row-count strip settings and
    /// the bound list are kept in this class's own fields.
    /// </summary>
    public class SignedFilesOverviewGrid : UserControl
    {
        /// <summary>
        /// Holds the list last assigned through _Data, which may be null. When it is not null, it
        /// is the same list instance that was given to the grid as DataSource, and the getter
        /// returns that reference.
        /// </summary>
        private List<MultipleSigning> m_Data;
        /// <summary>
        /// Raised after the inner grid reports a new visible item count and after the counter label
        /// has been updated from that count.
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation. The same pattern is used in the raisers
            // below.
            var eh = GridItemCounterValueChanged;

            // The sender argument is ignored; this control is always passed as the sender.
            if (eh != null) eh(this, e);
        }

        /// <summary>
        /// The count in the event args covers every selected row, parent and file rows alike.
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridSelectionChanged;
        protected virtual void OnGridSelectionChanged(object sender, CustomGridEventArgs e)
        {
            var eh = GridSelectionChanged;

            if (eh != null) eh(this, e);
        }

        /// <summary>
        /// The args carry no row, so subscribers must find the double-clicked row some other way,
        /// such as through the selection properties.
        /// </summary>
        public event EventHandler<EventArgs> GridRowDoubleClick;
        protected virtual void OnGridRowDoubleClick(object sender, EventArgs e)
        {
            var eh = GridRowDoubleClick;

            if (eh != null) eh(this, e);
        }

        /// <summary>
        /// This control only raises the event; whatever starts the wizard has to be done by a
        /// subscribed handler.
        /// </summary>
        public event EventHandler StartSignWizardActionRequired;
        protected virtual void OnStartSignWizardActionRequired()
        {
            var eh = StartSignWizardActionRequired;

            // Handlers receive null EventArgs, not EventArgs.Empty, and must not dereference them.
            if (eh != null) eh(this, null);
        }

        public event EventHandler StartPrintActionRequired;
        protected virtual void OnStartPrintActionRequired()
        {
            var eh = StartPrintActionRequired;

            if (eh != null) eh(this, null);
        }

        public event EventHandler StartExportActionRequired;
        protected virtual void OnStartExportActionRequired()
        {
            var eh = StartExportActionRequired;

            if (eh != null) eh(this, null);
        }

        /// <summary>
        /// Backs _ShowRowCountInfo. Only the property setter touches the panel, so at construction
        /// the panel keeps the state InitializeComponent gave it.
        /// </summary>
        private bool m_ShowRowCountInfo = true;
        /// <summary>
        /// Backs _ShowRowCountInfoHeight. The designer also gives the panel a MinimumSize height of
        /// 15. WinForms keeps a control's size at or above its MinimumSize, so heights set below 15
        /// end up as 15.
        /// </summary>
        private int m_ShowRowCountInfoHeight = 15;

        /// <summary>
        /// The order matters: HandleColumns looks up bands and columns by key, and those exist only
        /// after InitializeComponent has added them to the layout.
        /// </summary>
        public SignedFilesOverviewGrid()
        {
            InitializeComponent();
            HandleColumns();
        }

        /// <summary>
        /// Turns the designer's generic bands into the displayed layout: captions, widths, visible
        /// positions, sort order, and a value list for TimeType. It is called from the constructor,
        /// before any data is bound.
        /// </summary>
        private void HandleColumns()
        {
            // Everything is hidden first, and only the two bands and the columns below that set
            // Hidden = false are shown. Any new data column stays hidden until it is listed here.
            foreach (UltraGridBand band in ultraGrid1.DisplayLayout.Bands)
            {
                foreach (var column in band.Columns)
                {
                    column.Hidden = true;
                }
                band.Hidden = true;
            }

            // These band keys must match the keys created in InitializeComponent; an unknown key
            // throws from the constructor.
            var bMultipleSigning = ultraGrid1.DisplayLayout.Bands["MultipleSigning"];
            var bFilesToSignAndTimestamp = ultraGrid1.DisplayLayout.Bands["FilesToSignAndTimestamp"];

            bMultipleSigning.Hidden = false;
            bFilesToSignAndTimestamp.Hidden = false;

            // Clearing drops the sort that InitializeComponent gives the Description column, which
            // is created with an ascending sort indicator. Without it, Description would stay as a
            // sort key ahead of the date.
            bMultipleSigning.SortedColumns.Clear();
            // True means descending, so the newest signing action is listed first. Files inside an
            // action are sorted by original name, ascending.
            bMultipleSigning.SortedColumns.Add("SigningLocalTime", true);

            bFilesToSignAndTimestamp.SortedColumns.Clear();
            // For files of one action, such as "b.docx" and "a.pdf", the "a.pdf" row is listed
            // first.
            bFilesToSignAndTimestamp.SortedColumns.Add("OriginalFileName", false);


            // SigningLocalTime is the one time column shown. SigningTime and UserGuid also exist
            // in this band but stay hidden from the first loop.
            bMultipleSigning.Columns["SigningLocalTime"].Header.Caption = "Datum podpisové akce";
            bMultipleSigning.Columns["SigningLocalTime"].Header.VisiblePosition = 1;
            bMultipleSigning.Columns["SigningLocalTime"].Width = 100;
            bMultipleSigning.Columns["SigningLocalTime"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
            // The format shows day.month.year with 24-hour time and seconds. It applies only to
            // display and does not change the stored value.
            bMultipleSigning.Columns["SigningLocalTime"].Format = "dd.MM.yyyy HH:mm:ss";
            bMultipleSigning.Columns["SigningLocalTime"].Hidden = false;

            // The cells show the description text from the value list attached at the end of this
            // method.
            bMultipleSigning.Columns["TimeType"].Header.Caption = "Zdroj času";
            bMultipleSigning.Columns["TimeType"].Header.VisiblePosition = 2;
            bMultipleSigning.Columns["TimeType"].Width = 120;
            bMultipleSigning.Columns["TimeType"].Hidden = false;

            bMultipleSigning.Columns["SignerCN"].Header.Caption = "Podepisovatel (CN)";
            bMultipleSigning.Columns["SignerCN"].Header.VisiblePosition = 3;
            bMultipleSigning.Columns["SignerCN"].Width = 120;
            bMultipleSigning.Columns["SignerCN"].Hidden = false;

            bMultipleSigning.Columns["Description"].Header.Caption = "Popis podpisové akce";
            bMultipleSigning.Columns["Description"].Header.VisiblePosition = 4;
            bMultipleSigning.Columns["Description"].Width = 360;
            bMultipleSigning.Columns["Description"].Hidden = false;

            // The parent band shows this column, while the file band shows its own ConvertedToPDF
            // column with the per-file result.
            bMultipleSigning.Columns["ConvertToPDF"].Header.Caption = "Konverze PDF";
            bMultipleSigning.Columns["ConvertToPDF"].Header.VisiblePosition = 5;
            bMultipleSigning.Columns["ConvertToPDF"].Width = 50;
            bMultipleSigning.Columns["ConvertToPDF"].Hidden = false;

            // This column is not filled by binding. Its Bitmap is written for each file row in
            // ultraGrid1_InitializeRow.
            bFilesToSignAndTimestamp.Columns["FileIcon"].Header.Caption = string.Empty;
            bFilesToSignAndTimestamp.Columns["FileIcon"].AllowGroupBy = DefaultableBoolean.False;
            bFilesToSignAndTimestamp.Columns["FileIcon"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            bFilesToSignAndTimestamp.Columns["FileIcon"].SortIndicator = SortIndicator.Disabled;
            bFilesToSignAndTimestamp.Columns["FileIcon"].MinWidth = 25;
            // MinWidth, MaxWidth and Width are all 25, so the user cannot resize the icon column.
            bFilesToSignAndTimestamp.Columns["FileIcon"].MaxWidth = 25;
            // File band column order is: icon 1, original 2, signed 3, signature 4, signing state
            // 5, timestamp file 6, timestamp state 7, conversion 8, conversion state 9.
            bFilesToSignAndTimestamp.Columns["FileIcon"].Header.VisiblePosition = 1;
            bFilesToSignAndTimestamp.Columns["FileIcon"].Width = 25;
            bFilesToSignAndTimestamp.Columns["FileIcon"].Hidden = false;


            bFilesToSignAndTimestamp.Columns["OriginalFileName"].Header.Caption = "Originální soubor";
            bFilesToSignAndTimestamp.Columns["OriginalFileName"].Header.VisiblePosition = 2;
            bFilesToSignAndTimestamp.Columns["OriginalFileName"].Width = 200;
            bFilesToSignAndTimestamp.Columns["OriginalFileName"].Hidden = false;

            // The file row icon is derived from this column's extension, not from
            // OriginalFileName.
            bFilesToSignAndTimestamp.Columns["SignedFileName"].Header.Caption = "Podepisovaný soubor";
            bFilesToSignAndTimestamp.Columns["SignedFileName"].Header.VisiblePosition = 3;
            bFilesToSignAndTimestamp.Columns["SignedFileName"].Width = 200;
            bFilesToSignAndTimestamp.Columns["SignedFileName"].Hidden = false;

            // Open and Save treat an empty timestamp path or name as a missing timestamp file, so
            // this cell can be blank for some files.
            bFilesToSignAndTimestamp.Columns["TimestampFileName"].Header.Caption = "Soubor s časovým razítkem";
            bFilesToSignAndTimestamp.Columns["TimestampFileName"].Header.VisiblePosition = 6;
            bFilesToSignAndTimestamp.Columns["TimestampFileName"].Width = 200;
            bFilesToSignAndTimestamp.Columns["TimestampFileName"].Hidden = false;

            bFilesToSignAndTimestamp.Columns["ConvertedToPDF"].Header.Caption = "Konverze PDF";
            bFilesToSignAndTimestamp.Columns["ConvertedToPDF"].Header.VisiblePosition = 8;
            bFilesToSignAndTimestamp.Columns["ConvertedToPDF"].Width = 100;
            bFilesToSignAndTimestamp.Columns["ConvertedToPDF"].Hidden = false;

            // Only the message columns are shown. SigningResult, TimestampingResult,
            // OutDirectoryName and OriginalFileIsSignedFile in this band, and IsOverallOK in the
            // parent band, all stay hidden.
            bFilesToSignAndTimestamp.Columns["ConversionResultMsg"].Header.Caption = "Stav konverze";
            bFilesToSignAndTimestamp.Columns["ConversionResultMsg"].Header.VisiblePosition = 9;
            bFilesToSignAndTimestamp.Columns["ConversionResultMsg"].Width = 150;
            bFilesToSignAndTimestamp.Columns["ConversionResultMsg"].Hidden = false;

            bFilesToSignAndTimestamp.Columns["SigningResultMsg"].Header.Caption = "Stav podepsání";
            bFilesToSignAndTimestamp.Columns["SigningResultMsg"].Header.VisiblePosition = 5;
            bFilesToSignAndTimestamp.Columns["SigningResultMsg"].Width = 150;
            bFilesToSignAndTimestamp.Columns["SigningResultMsg"].Hidden = false;

            bFilesToSignAndTimestamp.Columns["TimestampingResultMsg"].Header.Caption = "Stav časového razítka";
            bFilesToSignAndTimestamp.Columns["TimestampingResultMsg"].Header.VisiblePosition = 7;
            bFilesToSignAndTimestamp.Columns["TimestampingResultMsg"].Width = 150;
            bFilesToSignAndTimestamp.Columns["TimestampingResultMsg"].Hidden = false;

            bFilesToSignAndTimestamp.Columns["SignatureFileName"].Header.Caption = "Soubor s podpisem";
            bFilesToSignAndTimestamp.Columns["SignatureFileName"].Header.VisiblePosition = 4;
            bFilesToSignAndTimestamp.Columns["SignatureFileName"].Width = 200;
            bFilesToSignAndTimestamp.Columns["SignatureFileName"].Hidden = false;

            // The cell keeps the TimeType enum value while the grid displays its description text.
            // Every enum member gets an entry, so none is shown as a raw value.
            ultraGrid1.DisplayLayout.ValueLists.Add("TimeType");
            foreach (TimeType timeType in Enum.GetValues(typeof(TimeType)))
            {
                ultraGrid1.DisplayLayout.ValueLists["TimeType"].ValueListItems.Add(timeType, timeType.ToStringDescription());
            }
            ultraGrid1.DisplayLayout.ValueLists["TimeType"].DisplayStyle = ValueListDisplayStyle.DisplayText;
            // The list is attached only to the parent band's TimeType column, because the file
            // band has no such column.
            bMultipleSigning.Columns["TimeType"].ValueList = ultraGrid1.DisplayLayout.ValueLists["TimeType"];
        }


        #region Datasource properties
        /// <summary>
        /// Hidden from the property grid and not serialized by the designer, so data is set only
        /// from code at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleSigning> _Data
        {
            get { return m_Data; }
            // Assigning the same list again still goes through BindData, so the grid is reset and
            // rebound on every assignment.
            set
            {
                // The field is stored before the branch. After assigning null, the getter returns
                // null even though the grid is bound to an empty list.
                m_Data = value;
                // Null is turned into an empty list rather than a null DataSource, so the grid
                // keeps its two bands and column layout.
                if (m_Data == null)
                {
                    _ClearDatasource();
                }
                else
                {
                    BindData();
                }
            }
        }

        /// <summary>
        /// Public, so callers can empty the grid without touching m_Data. After such a call, _Data
        /// still returns the previous list while the grid shows no rows.
        /// </summary>
        public void _ClearDatasource()
        {
            // A new empty list is made on each call. The first call replaces the designer's
            // multipleSigningBindingSource as the grid's data source.
            ultraGrid1.DataSource = new List<MultipleSigning>();
        }

        /// <summary>
        /// Precondition: m_Data is not null. Its only caller is the _Data setter, which checks this
        /// first.
        /// </summary>
        private void BindData()
        {
            // The grid is reset to an empty list before the new data is bound.
            _ClearDatasource();
            // Each row the grid creates from this list goes through ultraGrid1_InitializeRow,
            // which throws for a signing action without files.
            ultraGrid1.DataSource = m_Data;
            // Only the first top-level row is expanded, so its files are visible right after
            // binding. An empty list expands nothing.
            if (ultraGrid1.Rows.Count > 0) ultraGrid1.Rows[0].ExpandAll();
        }
        #endregion

        #region Displayed properties
        /// <summary>
        /// DefaultValue only tells the designer when to skip serialization. The run-time value
        /// comes from the inner grid, which InitializeComponent sets to False.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Zobrazit filtrovaci prvky")]
        [DefaultValue(DefaultableBoolean.Default)]
        [Localizable(true)]
        public DefaultableBoolean _AllowFiltering
        {
            get { return ultraGrid1._AllowFiltering; }
            set { ultraGrid1._AllowFiltering = value; }
        }

        /// <summary>
        /// InitializeComponent passes contextMenuStrip1 to the inner grid through this same
        /// property. The Opening and click handlers in this class are attached to contextMenuStrip1
        /// only.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Kontextove menu, ktere se vyvola pravym tlacitkem mysi")]
        [DefaultValue(null)]
        [Localizable(true)]
        public ContextMenuStrip _ContextMenuStrip
        {
            get { return ultraGrid1._ContextMenuStrip; }
            set { ultraGrid1._ContextMenuStrip = value; }
        }

        /// <summary>
        /// ultraGrid1_DoubleClickRow also reads this property, so the flag stored in the inner grid
        /// decides whether GridRowDoubleClick is raised.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Zakazat double click")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool _DisableDoubleClick
        {
            get { return ultraGrid1._DisableDoubleClick; }
            set { ultraGrid1._DisableDoubleClick = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Povolit zobrazeni context menu")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool _AllowContextMenu
        {
            get { return ultraGrid1._AllowContextMenu; }
            set { ultraGrid1._AllowContextMenu = value; }
        }

        /// <summary>
        /// The attribute default is true, while InitializeComponent sets the inner grid's value to
        /// false.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Zobrazit group panel nahore")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool _ShowGroupPanel
        {
            get { return ultraGrid1._ShowGroupPanel; }
            set { ultraGrid1._ShowGroupPanel = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Zobrazovat informacni prouzek s poctem zaznamu v gridu")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool _ShowRowCountInfo
        {
            // Returns the stored flag, not the panel's Visible, which WinForms reports as false
            // while the control itself is not shown.
            get { return m_ShowRowCountInfo; }
            // When shown, the height is applied before the panel becomes visible; when hidden, it
            // is set to 0 after hiding.
            set
            {
                m_ShowRowCountInfo = value;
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
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Vyska informacniho prouzku s poctem zaznamu v gridu")]
        [DefaultValue(15)]
        [Localizable(true)]
        public int _ShowRowCountInfoHeight
        {
            get { return m_ShowRowCountInfoHeight; }
            set
            {
                // The height is applied at once, even while the panel is hidden.
                m_ShowRowCountInfoHeight = value;
                pnlCounterInfoPanel.Height = m_ShowRowCountInfoHeight;
            }
        }

        /// <summary>
        /// There is no DefaultValue attribute here, so the designer writes this value into the form
        /// code every time.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Povolit vyber vice radku")]
        [Localizable(true)]
        public bool _AllowMultiselect
        {
            get { return ultraGrid1._AllowMultiselect; }
            set { ultraGrid1._AllowMultiselect = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_SignedFilesOverviewGrid")]
        [Description("Zpusob vyberu radku")]
        [Localizable(true)]
        public UltraGrid2.RowSelectionMode _AlwaysSelectRowAfterInitMode
        {
            get { return ultraGrid1._AlwaysSelectRowAfterInitMode; }
            set { ultraGrid1._AlwaysSelectRowAfterInitMode = value; }
        }

        /// <summary>
        /// Returns null when nothing is selected. It also returns null when the first selected row
        /// is a file row.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MultipleSigning _SelectionSingle
        {
            // Only Selected.Rows[0] is read. InitializeComponent sets SelectTypeRow to Single, so
            // with that setting a selection has at most one row.
            get
            {
                if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    var row = ultraGrid1.Selected.Rows[0];
                    return (row.ListObject as MultipleSigning);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected, not an empty list. File rows are skipped, so a
        /// selection of file rows only gives an empty list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleSigning> _SelectionMulti
        {
            get
            {
                if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    // The list follows the order of the grid's Selected.Rows collection.
                    List<MultipleSigning> multipleSignings = new List<MultipleSigning>();
                    MultipleSigning multipleSigning;

                    foreach (UltraGridRow row in ultraGrid1.Selected.Rows)
                    {
                        multipleSigning = (row.ListObject as MultipleSigning);
                        if (multipleSigning != null)
                        {
                            multipleSignings.Add(multipleSigning);
                        }
                    }
                    return multipleSignings;
                }
                return null;
            }
        }

        /// <summary>
        /// Holds both parent and file row objects. It returns null, not an empty list, when nothing
        /// is selected, and this is what the context menu actions receive.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<object> _Selection
        {
            get
            {
                if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    // Rows whose ListObject is null are left out, so this count can be lower than
                    // the count reported through GridSelectionChanged.
                    List<object> data = new List<object>();
                    object obj;

                    foreach (UltraGridRow row in ultraGrid1.Selected.Rows)
                    {
                        obj = row.ListObject;
                        if (obj != null)
                        {
                            data.Add(obj);
                        }
                    }
                    return data;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Returns the top-level rows' objects in grid order. It throws if any top-level row does
        /// not carry a MultipleSigning, so it returns either every row or nothing.
        /// </summary>
        public MultipleSigning[] GetAllMultipleSignings()
        {
            // The capacity is the top-level row count, which is also the final length whenever no
            // exception is thrown.
            List<MultipleSigning> multipleSignings = new List<MultipleSigning>(ultraGrid1.Rows.Count);
            MultipleSigning multipleSigning;

            foreach (var row in ultraGrid1.Rows)
            {
                multipleSigning = (row.ListObject as MultipleSigning);
                if (multipleSigning != null)
                {
                    multipleSignings.Add(multipleSigning);
                }
                else
                {
                    // A plain Exception is thrown, so callers can only catch it generically.
                    throw new Exception("Object's type is not " + typeof(MultipleSigning).FullName + ".");
                }
            }

            return multipleSignings.ToArray();
        }

        /// <summary>
        /// Writes only the label text. Whether the strip is visible is up to _ShowRowCountInfo.
        /// </summary>
        private void UpdateRowCounter(int value)
        {
            lblCounterValue.Text = value.ToString();
        }

        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // When double click is disabled, GridRowDoubleClick is never raised.
            if (_DisableDoubleClick) return;
            // Passes EventArgs.Empty here, while the three action events pass null.
            OnGridRowDoubleClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// The sender passed on is the inner grid, but the raiser replaces it with this control.
        /// </summary>
        private void ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Subscribers receive only the number of selected rows; they read the objects through
            // the selection properties.
            OnGridSelectionChanged(sender, new CustomGridEventArgs(ultraGrid1.Selected.Rows.Count));
        }

        /// <summary>
        /// The label is updated before the event is raised, so subscribers already see the current
        /// count in the strip.
        /// </summary>
        private void ultraGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // VisibleItemsCount must have a value; Value throws on a null Nullable.
            UpdateRowCounter(e.VisibleItemsCount.Value);
            OnGridItemCounterValueChanged(sender, e);
        }

        /// <summary>
        /// Dispatches on the row's list object. Parent rows are checked for files and file rows get
        /// their icon; rows with any other list object, or none, are left alone.
        /// </summary>
        private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            MultipleSigning multipleSigning = (e.Row.ListObject as MultipleSigning);
            if (multipleSigning != null)
            {
                if (multipleSigning.FilesToSignAndTimestamp == null || multipleSigning.FilesToSignAndTimestamp.Count == 0)
                {
                    // Invariant: every MultipleSigning bound to the grid carries at least one
                    // file. An empty or null list throws here during binding, so data must be
                    // checked before it is assigned to _Data.
                    throw new Exception("NoHiearchicalDataPresentException"); // Tento exception se nesmi stat!!!
                }
                // Parent rows get no icon, because FileIcon exists only in the file band.
                return;
            }
            FileToSignAndTimestamp multipleSigningFile = (e.Row.ListObject as FileToSignAndTimestamp);
            if (multipleSigningFile != null)
            {
                // Precondition: SignedFileName is not null. Path.GetExtension returns null for
                // null, and ToLower would then throw inside InitializeRow.
                string ext = Path.GetExtension(multipleSigningFile.SignedFileName).ToLower();
                // The cell is looked up by key. This works only for file rows, and the branch
                // above ensures that.
                var cell = e.Row.Cells["FileIcon"];
                cell.Value = GetIconForExtension(ext);
                // Centres the 16-pixel-style image inside the fixed 25-pixel column.
                cell.Appearance.ImageHAlign = HAlign.Center;
            }
        }
        /// <summary>
        /// The extension is already lower-cased, so "a.PDF" gets the PDF icon. Unknown extensions
        /// and names without one get the default icon.
        /// </summary>
        private Bitmap GetIconForExtension(string ext)
        {
            // Only the last extension counts. "x.zfo" gives zfo16, while "x.pdf.zip" yields ".zip"
            // and so gets the default New16 icon.
            if (ext == ".pdf") return Ico.PdfLogo16;
            if (ext == ".fo") return Ico.fo16;
            if (ext == ".zfo") return Ico.zfo16;
            return Ico.New16;
        }

        /// <summary>
        /// Runs each time the menu is about to open and sets item visibility from the current
        /// selection. Anything the branches below do not touch keeps the state from the previous
        /// opening.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            List<object> selections = this._Selection;

            if (selections != null && selections.Count > 0)
            {
                // Every non-separator item is hidden first; the branches below then show only the
                // group that fits the type of the first selected row.
                foreach (var toolItem in contextMenuStrip1.Items)
                {
                    // The type is compared exactly, so plain separators keep their Visible state
                    // through this loop. Only separators 1 and 2 are then set by the branches.
                    if (toolItem.GetType() != typeof(ToolStripSeparator))
                        (toolItem as ToolStripItem).Visible = false;
                }

                // These locals are used only to test the type of the first selection.
                MultipleSigning multipleSigning;
                FileToSignAndTimestamp fileToSignAndTimestamp;
                // Only the first selected row decides the menu. Parent rows get the Save All
                // group, file rows get the Open and Save groups.
                if ((multipleSigning = (selections[0] as MultipleSigning)) != null) // MultipleSigning selected
                {
                    // Result for a parent row: Podepsat, separator 3 (never changed here), then
                    // the four Save All items. Separators 1 and 2 are hidden.
                    itemSaveAllOriginalFiles.Visible = true; itemSaveAllSignedFiles.Visible = true; itemSaveAllSignatureFiles.Visible = true; itemSaveAllTimestampFiles.Visible = true;
                    itemSaveAllOriginalFiles.Enabled = true; itemSaveAllSignedFiles.Enabled = true; itemSaveAllSignatureFiles.Enabled = true; itemSaveAllTimestampFiles.Enabled = true;
                    toolStripSeparator1.Visible = false; toolStripSeparator2.Visible = false;
                }
                else if ((fileToSignAndTimestamp = (selections[0] as FileToSignAndTimestamp)) != null) // FileToSignAndTimestamp selected
                {
                    // Result for a file row: Podepsat, separator 3, the four Open items, separator
                    // 1, and the four Save items. Separator 2 and the Save All group stay hidden.
                    itemOpenOriginalFile.Visible = true; itemOpenSignatureFile.Visible = true; itemOpenSignedFile.Visible = true; itemOpenTimestampFile.Visible = true;
                    itemSaveOriginalFile.Visible = true; itemSaveSignatureFile.Visible = true; itemSaveSignedFile.Visible = true; itemSaveTimestampFile.Visible = true;
                    itemOpenOriginalFile.Enabled = true; itemOpenSignatureFile.Enabled = true; itemOpenSignedFile.Enabled = true; itemOpenTimestampFile.Enabled = true;
                    itemSaveOriginalFile.Enabled = true; itemSaveSignatureFile.Enabled = true; itemSaveSignedFile.Enabled = true; itemSaveTimestampFile.Enabled = true;
                    toolStripSeparator1.Visible = true; toolStripSeparator2.Visible = false;
                }
            }
            else
            {
                // With nothing selected, items are only disabled, not hidden, so their visibility
                // stays as the previous opening left it.
                foreach (var toolItem in contextMenuStrip1.Items)
                {
                    if (toolItem.GetType() != typeof(ToolStripSeparator))
                        (toolItem as ToolStripItem).Enabled = false;
                }
            }
            // These lines undo both loops for the three action items, so their enabled state does
            // not depend on the selection.
            itemStartSignWizard.Enabled = true;
            itemStartPrint.Enabled = true;
            itemStartExport.Enabled = true;
            itemStartSignWizard.Visible = true;
            itemStartPrint.Visible = true;
            itemStartExport.Visible = true;
            // This runs after the lines above, so Print and Export always end up hidden and only
            // the sign wizard item is shown and enabled, whatever is selected.
            itemStartExport.Visible = false; itemStartPrint.Visible = false;
        }

        /// <summary>
        /// Selects which of a file's four paths and names Open, Save and SaveAll use.
        /// </summary>
        private enum ActionFileType { originalFile, signedFile, signatureFile, timestampFile }

        /// <summary>
        /// Opens one of the four files of the first selected row. Any further selected rows are
        /// ignored.
        /// </summary>
        private void Open(ActionFileType actionFileType, List<Object> selections)
        {
            if (selections == null || selections.Count == 0) return;

            // The empty value is only a starting point, because every ActionFileType member has
            // its own case below.
            string sourceFilePath = string.Empty;
            switch (actionFileType)
            {
                // Precondition: selections[0] is a FileToSignAndTimestamp, since the Open items
                // are shown only for file rows. The cast sits outside the try, so any other row
                // type throws to the caller.
                case ActionFileType.originalFile: sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetOriginalFilePath(); break;
                case ActionFileType.signedFile: sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetSignedFilePath(); break;
                case ActionFileType.signatureFile: sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetSignaturePath(); break;
                case ActionFileType.timestampFile:
                    sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetTimestampPath();
                    // Only the timestamp file may be absent. The other paths are passed to
                    // Process.Start unchecked, and a failure there ends in the catch below.
                    if (string.IsNullOrEmpty(sourceFilePath))
                    {
                        MessageBox.Show("Soubor s časovým razítkem neexistuje!", "Otevření souboru", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    break;
            }

            try
            {
                // With the default shell execution, the file opens in the application associated
                // with its extension.
                Process.Start(sourceFilePath);
            }
            catch (Exception ex)
            {
                // The failure is logged and reported, not rethrown, so the click handler always
                // returns normally.
                Log.Error(ex);
                MessageBox.Show("Otevření souboru se nezdařilo!", "Otevření souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies one of the first selected file's four files to a location the user picks. The
        /// copy reads from the path getter, while the dialog's suggested name comes from the
        /// matching name property.
        /// </summary>
        private void Save(ActionFileType actionFileType, List<Object> selections)
        {
            if (selections == null || selections.Count == 0) return;

            string sourceFilePath = string.Empty;
            string sourceFileName = string.Empty;
            switch (actionFileType)
            {
                case ActionFileType.originalFile:
                    // As in Open, the casts run outside the try, so a first selection that is not
                    // a file row throws out to the click handler.
                    sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetOriginalFilePath();
                    sourceFileName = ((FileToSignAndTimestamp)selections[0]).OriginalFileName;
                    break;
                case ActionFileType.signedFile:
                    sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetSignedFilePath();
                    sourceFileName = ((FileToSignAndTimestamp)selections[0]).SignedFileName;
                    break;
                case ActionFileType.signatureFile:
                    sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetSignaturePath();
                    sourceFileName = ((FileToSignAndTimestamp)selections[0]).SignatureFileName;
                    break;
                case ActionFileType.timestampFile:
                    sourceFilePath = ((FileToSignAndTimestamp)selections[0]).GetTimestampPath();
                    sourceFileName = ((FileToSignAndTimestamp)selections[0]).TimestampFileName;
                    // The timestamp needs both a path and a name. The other types are assumed to
                    // always have both.
                    if (string.IsNullOrEmpty(sourceFilePath) || string.IsNullOrEmpty(sourceFileName))
                    {
                        MessageBox.Show("Soubor s časovým razítkem neexistuje!", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    break;
            }

            try
            {
                using (var sfd = new SaveFileDialog())
                {
                    // SMainForm._Instance must already exist here; the remembered directory is
                    // shared by Save and SaveAll.
                    string lastCommonInitialDir = SMainForm._Instance._ConfigUser.ModuleSignGridContextMenuLastDirectory;
                    // The extension comes from the name property, not from the path, so the dialog
                    // suggests the name's type even if the stored path differs.
                    sfd.DefaultExt = Path.GetExtension(sourceFileName);
                    sfd.SupportMultiDottedExtensions = true;
                    // The filter has one entry whose label and pattern both come from that
                    // extension, so the dialog lists only files of the same type.
                    sfd.Filter = string.Format("{0}|*{1}", sfd.DefaultExt, sfd.DefaultExt);
                    // Directory.Exists is false for a null, empty or deleted path, so the dialog
                    // then starts in the user's documents folder.
                    sfd.InitialDirectory = Directory.Exists(lastCommonInitialDir) ? lastCommonInitialDir : System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Path.GetFileName strips any directory part the name may carry, so the dialog
                    // suggests only the bare name, while the title shows the full name.
                    sfd.FileName = Path.GetFileName(sourceFileName);
                    // The process current directory is restored after the dialog closes, so
                    // browsing in it does not change relative paths elsewhere.
                    sfd.RestoreDirectory = true;
                    sfd.Title = "Uložení souboru: " + sourceFileName;
                    sfd.OverwritePrompt = true;
                    // Cancel leaves the settings and the disk untouched and shows no message.
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // SaveFileDialog drops the leading dot from DefaultExt, so for "a.pdf" the
                        // filter is "pdf|*pdf" and a typed name "C:\out\a" gains ".pdf" here. When
                        // the source name has no extension, DefaultExt is empty, EndsWith("") is
                        // true and nothing is appended.
                        if (!sfd.FileName.EndsWith(sfd.DefaultExt)) // Prida dodatecnou pripanu, jestlize ji uzivatel smaze
                        {
                            sfd.FileName += Path.GetExtension(sourceFileName);
                        }
                        // The chosen directory is remembered and saved before the copy, so it is
                        // kept even when File.Copy fails.
                        SMainForm._Instance._ConfigUser.ModuleSignGridContextMenuLastDirectory = Path.GetDirectoryName(sfd.FileName);
                        SMainForm._Instance._ConfigUser.Save();
                        // Overwrite is true because the dialog's OverwritePrompt has already asked
                        // the user to confirm replacing the file.
                        File.Copy(sourceFilePath, sfd.FileName, true);
                        // The success message is shown only after File.Copy has returned without
                        // throwing.
                        MessageBox.Show("Soubor byl úspěšně uložen.", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here as one generic error, including a settings Save failure or
                // SMainForm._Instance being null.
                Log.Error(ex);
                MessageBox.Show("Uložení souboru se nezdařilo!", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the chosen kind of file for each file of the first selected signing action,
        /// asking for a target for each file in list order.
        /// </summary>
        private void SaveAll(ActionFileType actionFileType, List<Object> selections)
        {
            bool isSavedSomething = false;
            // isSavedSomething becomes true after the first successful copy, and filesSavedCorrect
            // becomes false on the first exception; neither flag ever goes back. Example with
            // three files: the first is saved, the second dialog is cancelled, and the third copy
            // throws. That gives one per-file error and then the "some files failed" summary.
            bool filesSavedCorrect = true;

            if (selections == null || selections.Count == 0) return;
            string sourceFilePath, sourceFileName;

            // Save All works on the first selected row only, and only when it is a signing action.
            // A file row returns without any message.
            if (!(selections[0] is MultipleSigning)) return;

            MultipleSigning multipleSigning = (selections[0] as MultipleSigning);
            // An action with no files, or a null file list, returns with no message.
            if (multipleSigning.FilesToSignAndTimestamp == null || multipleSigning.FilesToSignAndTimestamp.Count == 0) return;


            // One save dialog is shown per file. Cancelling a dialog skips only that file, and the
            // loop goes on to the next one.
            foreach (var file in multipleSigning.FilesToSignAndTimestamp)
            {
                // Reset on each pass, so a file whose type matches no case can never reuse the
                // previous file's path or name.
                sourceFilePath = string.Empty;
                sourceFileName = string.Empty;
                switch (actionFileType)
                {
                    case ActionFileType.originalFile:
                        sourceFilePath = file.GetOriginalFilePath();
                        sourceFileName = file.OriginalFileName;
                        break;
                    case ActionFileType.signedFile:
                        sourceFilePath = file.GetSignedFilePath();
                        sourceFileName = file.SignedFileName;
                        break;
                    case ActionFileType.signatureFile:
                        sourceFilePath = file.GetSignaturePath();
                        sourceFileName = file.SignatureFileName;
                        break;
                    case ActionFileType.timestampFile:
                        sourceFilePath = file.GetTimestampPath();
                        sourceFileName = file.TimestampFileName;
                        break;
                }

                // Files without a path or name for the chosen type, for example a file without a
                // timestamp, are skipped with no message.
                if (!string.IsNullOrEmpty(sourceFilePath) && !string.IsNullOrEmpty(sourceFileName))
                {
                    // The try sits inside the loop, so one failed file does not stop the files
                    // after it.
                    try
                    {
                        using (var sfd = new SaveFileDialog())
                        {
                            // Read again on each pass, so it picks up the directory stored after
                            // the previous file's dialog.
                            string lastCommonInitialDir = SMainForm._Instance._ConfigUser.ModuleSignGridContextMenuLastDirectory;
                            sfd.DefaultExt = Path.GetExtension(sourceFileName);
                            sfd.SupportMultiDottedExtensions = true;
                            sfd.Filter = string.Format("{0}|*{1}", sfd.DefaultExt, sfd.DefaultExt);
                            sfd.InitialDirectory = Directory.Exists(lastCommonInitialDir) ? lastCommonInitialDir : System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            sfd.FileName = Path.GetFileName(sourceFileName);
                            sfd.RestoreDirectory = true;
                            sfd.Title = "Uložení souboru: " + sourceFileName;
                            sfd.OverwritePrompt = true;
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                // Same extension rule as in Save: "C:\out\a" becomes
                                // "C:\out\a.pdf" for a source "a.pdf", and a source without an
                                // extension adds nothing.
                                if (!sfd.FileName.EndsWith(sfd.DefaultExt)) // Prida dodatecnou pripanu, jestlize ji uzivatel smaze
                                {
                                    sfd.FileName += Path.GetExtension(sourceFileName);
                                }
                                // The directory is stored after each accepted dialog, so the next
                                // file's dialog opens where the previous one was saved.
                                SMainForm._Instance._ConfigUser.ModuleSignGridContextMenuLastDirectory = Path.GetDirectoryName(sfd.FileName);
                                SMainForm._Instance._ConfigUser.Save();
                                File.Copy(sourceFilePath, sfd.FileName, true);
                                // Set only after File.Copy returns, so a copy that throws does not
                                // count as a saved file.
                                isSavedSomething = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                        filesSavedCorrect = false;
                        // Unlike Save, the error names the file, because several files are handled
                        // in one run.
                        MessageBox.Show(string.Format("Uložení souboru {0} se nezdařilo!", sourceFileName), "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // The summary appears only if at least one file was copied. If every dialog is
            // cancelled, nothing is shown.
            if (isSavedSomething)
            {
                // Reached only when at least one copy succeeded. For example, two saved files and
                // one exception give the error summary, not the success one.
                if (filesSavedCorrect)
                {
                    MessageBox.Show("Všechny soubory byly úspěšně uloženy.", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Některé soubory se nezdařilo uložit!", "Uložení souboru", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #region context-menu - actions
        #region Original
        /// <summary>
        /// Each click handler reads _Selection at click time, after the Opening handler has already
        /// shaped the menu for that same selection.
        /// </summary>
        private void itemOpenOriginalFile_Click(object sender, EventArgs e)
        {
            this.Open(ActionFileType.originalFile, _Selection);
        }

        private void itemSaveOriginalFile_Click(object sender, EventArgs e)
        {
            this.Save(ActionFileType.originalFile, _Selection);
        }

        private void itemSaveAllOriginalFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(ActionFileType.originalFile, _Selection);
        }
        #endregion

        #region Signed
        private void itemOpenSignedFile_Click(object sender, EventArgs e)
        {
            this.Open(ActionFileType.signedFile, _Selection);
        }

        private void itemSaveSignedFile_Click(object sender, EventArgs e)
        {
            this.Save(ActionFileType.signedFile, _Selection);
        }

        private void itemSaveAllSignedFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(ActionFileType.signedFile, _Selection);
        }
        #endregion

        #region Signature
        private void itemOpenSignatureFile_Click(object sender, EventArgs e)
        {
            this.Open(ActionFileType.signatureFile, _Selection);
        }

        private void itemSaveSignatureFile_Click(object sender, EventArgs e)
        {
            this.Save(ActionFileType.signatureFile, _Selection);
        }

        private void itemSaveAllSignatureFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(ActionFileType.signatureFile, _Selection);
        }
        #endregion

        #region Timestamp
        private void itemOpenTimestampFile_Click(object sender, EventArgs e)
        {
            this.Open(ActionFileType.timestampFile, _Selection);
        }

        private void itemSaveTimestampFile_Click(object sender, EventArgs e)
        {
            this.Save(ActionFileType.timestampFile, _Selection);
        }

        private void itemSaveAllTimestampFiles_Click(object sender, EventArgs e)
        {
            this.SaveAll(ActionFileType.timestampFile, _Selection);
        }
        #endregion

        #region Others
        /// <summary>
        /// Only raises StartSignWizardActionRequired; it does not look at the selection.
        /// </summary>
        private void itemStartSignWizard_Click(object sender, EventArgs e)
        {
            this.OnStartSignWizardActionRequired();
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

        #region Component Designer generated code
        /// <summary>
        /// Owned by this control. contextMenuStrip1 and multipleSigningBindingSource are created
        /// with this container, so Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container is released only when disposing is true. The grid and panel are children
        /// in Controls and are disposed by the base UserControl, not by this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the bands by key: "MultipleSigning", and "FilesToSignAndTimestamp" with parent
        /// index 0. HandleColumns later looks both up by these keys and overrides the positions and
        /// widths set here. The four grid event handlers and the menu's Opening handler are also
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MultipleSigning", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignerCN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UserGuid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningLocalTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ConvertToPDF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimeType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsOverallOK");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FilesToSignAndTimestamp");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FilesToSignAndTimestamp", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalFileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OutDirectoryName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignedFileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ConvertedToPDF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalFileIsSignedFile");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampFileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SignatureFileName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ConversionResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SigningResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampingResult");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimestampingResultMsg");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileIcon", 0);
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
            this.itemStartSignWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStartPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStartExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemOpenOriginalFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenSignedFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenSignatureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOpenTimestampFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSaveOriginalFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveSignedFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveSignatureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveTimestampFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSaveAllOriginalFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllSignedFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllSignatureFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSaveAllTimestampFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlCounterInfoPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblCounterValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCounterLabel = new Infragistics.Win.Misc.UltraLabel();
            this.multipleSigningBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraGrid1 = new UltraGrid2();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlCounterInfoPanel.ClientArea.SuspendLayout();
            this.pnlCounterInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multipleSigningBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemStartSignWizard,
            this.itemStartPrint,
            this.itemStartExport,
            this.toolStripSeparator3,
            this.itemOpenOriginalFile,
            this.itemOpenSignedFile,
            this.itemOpenSignatureFile,
            this.itemOpenTimestampFile,
            this.toolStripSeparator1,
            this.itemSaveOriginalFile,
            this.itemSaveSignedFile,
            this.itemSaveSignatureFile,
            this.itemSaveTimestampFile,
            this.toolStripSeparator2,
            this.itemSaveAllOriginalFiles,
            this.itemSaveAllSignedFiles,
            this.itemSaveAllSignatureFiles,
            this.itemSaveAllTimestampFiles});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(416, 382);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // itemStartSignWizard
            // 
            this.itemStartSignWizard.Name = "itemStartSignWizard";
            this.itemStartSignWizard.Size = new System.Drawing.Size(415, 24);
            this.itemStartSignWizard.Text = "Podepsat";
            this.itemStartSignWizard.Click += new System.EventHandler(this.itemStartSignWizard_Click);
            // 
            // itemStartPrint
            // 
            this.itemStartPrint.Name = "itemStartPrint";
            this.itemStartPrint.Size = new System.Drawing.Size(415, 24);
            this.itemStartPrint.Text = "Tisk";
            this.itemStartPrint.Click += new System.EventHandler(this.itemStartPrint_Click);
            // 
            // itemStartExport
            // 
            this.itemStartExport.Name = "itemStartExport";
            this.itemStartExport.Size = new System.Drawing.Size(415, 24);
            this.itemStartExport.Text = "Export";
            this.itemStartExport.Click += new System.EventHandler(this.itemStartExport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(412, 6);
            // 
            // itemOpenOriginalFile
            // 
            this.itemOpenOriginalFile.Name = "itemOpenOriginalFile";
            this.itemOpenOriginalFile.Size = new System.Drawing.Size(415, 24);
            this.itemOpenOriginalFile.Text = "Otevřít originální soubor";
            this.itemOpenOriginalFile.Click += new System.EventHandler(this.itemOpenOriginalFile_Click);
            // 
            // itemOpenSignedFile
            // 
            this.itemOpenSignedFile.Name = "itemOpenSignedFile";
            this.itemOpenSignedFile.Size = new System.Drawing.Size(415, 24);
            this.itemOpenSignedFile.Text = "Otevřít podepisovaný soubor";
            this.itemOpenSignedFile.Click += new System.EventHandler(this.itemOpenSignedFile_Click);
            // 
            // itemOpenSignatureFile
            // 
            this.itemOpenSignatureFile.Name = "itemOpenSignatureFile";
            this.itemOpenSignatureFile.Size = new System.Drawing.Size(415, 24);
            this.itemOpenSignatureFile.Text = "Otevřít soubor s podpisem";
            this.itemOpenSignatureFile.Click += new System.EventHandler(this.itemOpenSignatureFile_Click);
            // 
            // itemOpenTimestampFile
            // 
            this.itemOpenTimestampFile.Name = "itemOpenTimestampFile";
            this.itemOpenTimestampFile.Size = new System.Drawing.Size(415, 24);
            this.itemOpenTimestampFile.Text = "Otevřít soubor s časovým razítkem";
            this.itemOpenTimestampFile.Click += new System.EventHandler(this.itemOpenTimestampFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(412, 6);
            // 
            // itemSaveOriginalFile
            // 
            this.itemSaveOriginalFile.Name = "itemSaveOriginalFile";
            this.itemSaveOriginalFile.Size = new System.Drawing.Size(415, 24);
            this.itemSaveOriginalFile.Text = "Uložit originální soubor";
            this.itemSaveOriginalFile.Click += new System.EventHandler(this.itemSaveOriginalFile_Click);
            // 
            // itemSaveSignedFile
            // 
            this.itemSaveSignedFile.Name = "itemSaveSignedFile";
            this.itemSaveSignedFile.Size = new System.Drawing.Size(415, 24);
            this.itemSaveSignedFile.Text = "Uložit podepisovaný soubor";
            this.itemSaveSignedFile.Click += new System.EventHandler(this.itemSaveSignedFile_Click);
            // 
            // itemSaveSignatureFile
            // 
            this.itemSaveSignatureFile.Name = "itemSaveSignatureFile";
            this.itemSaveSignatureFile.Size = new System.Drawing.Size(415, 24);
            this.itemSaveSignatureFile.Text = "Uložit soubor s podpisem";
            this.itemSaveSignatureFile.Click += new System.EventHandler(this.itemSaveSignatureFile_Click);
            // 
            // itemSaveTimestampFile
            // 
            this.itemSaveTimestampFile.Name = "itemSaveTimestampFile";
            this.itemSaveTimestampFile.Size = new System.Drawing.Size(415, 24);
            this.itemSaveTimestampFile.Text = "Uložit soubor s časovým razítkem";
            this.itemSaveTimestampFile.Click += new System.EventHandler(this.itemSaveTimestampFile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(412, 6);
            // 
            // itemSaveAllOriginalFiles
            // 
            this.itemSaveAllOriginalFiles.Name = "itemSaveAllOriginalFiles";
            this.itemSaveAllOriginalFiles.Size = new System.Drawing.Size(415, 24);
            this.itemSaveAllOriginalFiles.Text = "Uložit originální soubory celé podpisové akce";
            this.itemSaveAllOriginalFiles.Click += new System.EventHandler(this.itemSaveAllOriginalFiles_Click);
            // 
            // itemSaveAllSignedFiles
            // 
            this.itemSaveAllSignedFiles.Name = "itemSaveAllSignedFiles";
            this.itemSaveAllSignedFiles.Size = new System.Drawing.Size(415, 24);
            this.itemSaveAllSignedFiles.Text = "Uložit podepisované soubory celé podpisové akce";
            this.itemSaveAllSignedFiles.Click += new System.EventHandler(this.itemSaveAllSignedFiles_Click);
            // 
            // itemSaveAllSignatureFiles
            // 
            this.itemSaveAllSignatureFiles.Name = "itemSaveAllSignatureFiles";
            this.itemSaveAllSignatureFiles.Size = new System.Drawing.Size(415, 24);
            this.itemSaveAllSignatureFiles.Text = "Uložit soubory s podpisem celé podpisové akce";
            this.itemSaveAllSignatureFiles.Click += new System.EventHandler(this.itemSaveAllSignatureFiles_Click);
            // 
            // itemSaveAllTimestampFiles
            // 
            this.itemSaveAllTimestampFiles.Name = "itemSaveAllTimestampFiles";
            this.itemSaveAllTimestampFiles.Size = new System.Drawing.Size(415, 24);
            this.itemSaveAllTimestampFiles.Text = "Uložit soubory s časovým razítkem celé podpisové akce";
            this.itemSaveAllTimestampFiles.Click += new System.EventHandler(this.itemSaveAllTimestampFiles_Click);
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
            this.pnlCounterInfoPanel.Location = new System.Drawing.Point(0, 323);
            this.pnlCounterInfoPanel.MinimumSize = new System.Drawing.Size(0, 15);
            this.pnlCounterInfoPanel.Name = "pnlCounterInfoPanel";
            this.pnlCounterInfoPanel.Size = new System.Drawing.Size(767, 15);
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
            // multipleSigningBindingSource
            // 
            this.multipleSigningBindingSource.DataSource = typeof(MultipleSigning);
            // 
            // ultraGrid1
            // 
            this.ultraGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1._ContextMenuStrip = this.contextMenuStrip1;
            this.ultraGrid1._ShowGroupPanel = false;
            this.ultraGrid1._ShowRowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DataSource = this.multipleSigningBindingSource;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance4;
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 79;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 122;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 92;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 80;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 100;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 106;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 78;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Width = 89;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            ultraGridColumn10.Header.VisiblePosition = 1;
            ultraGridColumn10.Width = 20;
            ultraGridColumn11.Header.VisiblePosition = 2;
            ultraGridColumn11.Width = 66;
            ultraGridColumn12.Header.VisiblePosition = 3;
            ultraGridColumn12.Width = 42;
            ultraGridColumn13.Header.VisiblePosition = 4;
            ultraGridColumn13.Width = 52;
            ultraGridColumn14.Header.VisiblePosition = 5;
            ultraGridColumn14.Width = 144;
            ultraGridColumn15.Header.VisiblePosition = 6;
            ultraGridColumn15.Width = 57;
            ultraGridColumn16.Header.VisiblePosition = 7;
            ultraGridColumn16.Width = 54;
            ultraGridColumn17.Header.VisiblePosition = 8;
            ultraGridColumn17.Width = 39;
            ultraGridColumn18.Header.VisiblePosition = 9;
            ultraGridColumn18.Width = 58;
            ultraGridColumn19.Header.VisiblePosition = 10;
            ultraGridColumn19.Width = 49;
            ultraGridColumn20.Header.VisiblePosition = 11;
            ultraGridColumn20.Width = 56;
            ultraGridColumn21.Header.VisiblePosition = 12;
            ultraGridColumn21.Width = 65;
            ultraGridColumn22.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn22.DataType = typeof(System.Drawing.Bitmap);
            ultraGridColumn22.Header.VisiblePosition = 0;
            ultraGridColumn22.MaxWidth = 25;
            ultraGridColumn22.MinWidth = 25;
            ultraGridColumn22.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn22.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
            ultraGridColumn22.Width = 25;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22});
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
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
            this.ultraGrid1.DisplayLayout.MaxBandDepth = 2;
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
            this.ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.LightGray;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid1.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnDisplay;
            this.ultraGrid1.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            this.ultraGrid1.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.ultraGrid1.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.FixOrder;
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
            this.ultraGrid1.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance13.BackColor2 = System.Drawing.Color.SkyBlue;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.HotTrackHeaderAppearance = appearance13;
            appearance14.AlphaLevel = ((short)(75));
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance14.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            this.ultraGrid1.DisplayLayout.Override.HotTrackRowAppearance = appearance14;
            this.ultraGrid1.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.Color.LightGray;
            appearance15.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance15;
            this.ultraGrid1.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            appearance16.BackColor = System.Drawing.Color.White;
            appearance16.BackColor2 = System.Drawing.Color.LightGray;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.White;
            appearance17.BackColor2 = System.Drawing.Color.LightGray;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance17;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ExtendFirstColumn;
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
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(767, 323);
            this.ultraGrid1.TabIndex = 0;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.ultraGrid1_GridItemCounterValueChanged);
            this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
            this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            // 
            // SignedFilesOverviewGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGrid1);
            this.Controls.Add(this.pnlCounterInfoPanel);
            this.Name = "SignedFilesOverviewGrid";
            this.Size = new System.Drawing.Size(767, 338);
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlCounterInfoPanel.ClientArea.ResumeLayout(false);
            this.pnlCounterInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.multipleSigningBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// UltraGrid2 supplies the underscore-prefixed properties and the
        /// GridItemCounterValueChanged event used by this control.
        /// </summary>
        private UltraGrid2 ultraGrid1;
        /// <summary>
        /// Serves only as the design-time data source, because _ClearDatasource replaces it at run
        /// time.
        /// </summary>
        private System.Windows.Forms.BindingSource multipleSigningBindingSource;
        /// <summary>
        /// Docked at the bottom under the grid. Its height and visibility are driven by the two
        /// row-count properties.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel pnlCounterInfoPanel;
        /// <summary>
        /// Its text is written only by UpdateRowCounter.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblCounterValue;
        private Infragistics.Win.Misc.UltraLabel lblCounterLabel;
        /// <summary>
        /// The items are added in this order: three action items, separator 3, four Open items,
        /// separator 1, four Save items, separator 2, and four Save All items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem itemOpenOriginalFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveOriginalFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveAllOriginalFiles;
        /// <summary>
        /// Sits between the Open and Save groups and is shown only by the file-row branch of the
        /// Opening handler.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem itemOpenSignedFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveSignedFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveAllSignedFiles;
        /// <summary>
        /// Sits between the Save and Save All groups. Both type branches of the Opening handler
        /// hide it.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemOpenSignatureFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveSignatureFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveAllSignatureFiles;
        private System.Windows.Forms.ToolStripMenuItem itemOpenTimestampFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveTimestampFile;
        private System.Windows.Forms.ToolStripMenuItem itemSaveAllTimestampFiles;
        private System.Windows.Forms.ToolStripMenuItem itemStartSignWizard;
        private System.Windows.Forms.ToolStripMenuItem itemStartPrint;
        private System.Windows.Forms.ToolStripMenuItem itemStartExport;
        /// <summary>
        /// Sits after the three action items, and the Opening handler never changes it.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        #endregion
    }
}
