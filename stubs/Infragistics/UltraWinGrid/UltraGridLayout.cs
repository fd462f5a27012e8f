// Stands in for Infragistics.Win.UltraWinGrid.UltraGridLayout (DisplayLayout), UltraGridOverride, GroupByBox
// and the bands collection (UltraGrid of the Infragistics WinForms suite), written from the callers. Settings
// are kept; UltraGrid applies those a DataGridView has a notion of (selection, sorting, filter row, sizing,
// row selectors, colours).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        private readonly UltraGrid grid;
        private Appearance appearance = new Appearance();
        private DefaultableBoolean columnChooserEnabled;
        private int maxBandDepth = 100;
        private bool maxBandDepthSet;
        private ViewStyle viewStyle = ViewStyle.MultiBand;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            Bands = new BandsCollection(this);
            Override = new UltraGridOverride(this);
            GroupByBox = new GroupByBox(this);
            ValueLists = new ValueListsCollection();
            EmptyRowSettings = new EmptyRowSettings();
            Appearance = appearance;
        }

        public UltraGrid Grid { get { return grid; } }
        public BandsCollection Bands { get; private set; }
        /// <summary>Designer form of adding bands (in parent-first order).</summary>
        public BandsCollection BandsSerializer { get { return Bands; } }
        public UltraGridOverride Override { get; private set; }
        public GroupByBox GroupByBox { get; private set; }
        public ValueListsCollection ValueLists { get; private set; }
        public EmptyRowSettings EmptyRowSettings { get; private set; }

        /// <summary>The top-level rows (same as the grid's Rows).</summary>
        public RowsCollection Rows { get { return grid.Rows; } }

        /// <summary>Hit-test root over the grid's client area.</summary>
        public UIElement UIElement { get { return grid.GetMainUIElement(); } }

        public Appearance Appearance
        {
            get { return appearance; }
            set { appearance = value ?? new Appearance(); OnChanged(); }
        }

        public DefaultableBoolean ColumnChooserEnabled
        {
            get { return columnChooserEnabled; }
            set { columnChooserEnabled = value; OnChanged(); }
        }

        /// <summary>How many band levels are bound and shown (1 = root band only).</summary>
        public int MaxBandDepth
        {
            get { return maxBandDepth; }
            set { maxBandDepth = Math.Max(1, value); maxBandDepthSet = true; OnChanged(); }
        }

        /// <summary>
        /// Child bands are shown in the MultiBand view style, or when a depth above 1 was set explicitly
        /// (a SingleBand grid given a deeper MaxBandDepth still lists its child rows).
        /// </summary>
        internal bool ShowsChildBands
        {
            // UltraGrid's SingleBand view style shows only the root band whatever MaxBandDepth
            // holds; this stub also lists child bands under SingleBand once a depth above 1 has
            // been set explicitly.
            get { return viewStyle == ViewStyle.MultiBand || (maxBandDepthSet && maxBandDepth > 1); }
        }

        public ViewStyle ViewStyle
        {
            get { return viewStyle; }
            set { viewStyle = value; OnChanged(); }
        }

        public AutoFitStyle AutoFitStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public CellHottrackInvalidationStyle CellHottrackInvalidationStyle { get; set; }
        public Color DefaultSelectedBackColor { get; set; }
        public Color DefaultSelectedForeColor { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public NewBandLoadStyle NewBandLoadStyle { get; set; }
        public NewColumnLoadStyle NewColumnLoadStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public bool UseFixedHeaders { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }

        internal void OnChanged() { grid.LayoutChanged(); }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private readonly List<UltraGridBand> items = new List<UltraGridBand>();
        private readonly UltraGridLayout layout;

        internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }

        public int Count { get { return items.Count; } }
        public UltraGridBand this[int index] { get { return items[index]; } }

        public UltraGridBand this[string key]
        {
            get
            {
                var b = items.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (b == null) throw new ArgumentException("Key not found: " + key, "key");
                return b;
            }
        }

        public bool Exists(string key) { return items.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }

        public int IndexOf(UltraGridBand band) { return items.IndexOf(band); }

        public void Add(UltraGridBand band)
        {
            band.Layout = layout;
            items.Add(band);
            layout.OnChanged();
        }

        internal void Clear() { items.Clear(); }

        public IEnumerator<UltraGridBand> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class EmptyRowSettings
    {
        public bool ShowEmptyRows { get; set; }
    }

    public class GroupByBox
    {
        private readonly UltraGridLayout layout;
        private bool hidden;

        internal GroupByBox(UltraGridLayout layout) { this.layout = layout; }

        public bool Hidden { get { return hidden; } set { hidden = value; layout.OnChanged(); } }
        public ShowBandLabels ShowBandLabels { get; set; }
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    /// <summary>Grid-wide defaults. Selection, filtering, sorting, sizing and the row appearances are applied.</summary>
    public class UltraGridOverride
    {
        private readonly UltraGridLayout layout;
        private SelectType selectTypeRow;
        private DefaultableBoolean allowRowFiltering, rowSelectors;
        private Appearance rowAppearance, cellAppearance, headerAppearance, selectedRowAppearance;

        internal UltraGridOverride(UltraGridLayout layout) { this.layout = layout; }

        public SelectType SelectTypeRow { get { return selectTypeRow; } set { selectTypeRow = value; layout.OnChanged(); } }
        public DefaultableBoolean AllowRowFiltering { get { return allowRowFiltering; } set { allowRowFiltering = value; layout.OnChanged(); } }
        public DefaultableBoolean RowSelectors { get { return rowSelectors; } set { rowSelectors = value; layout.OnChanged(); } }
        public Appearance RowAppearance { get { return rowAppearance; } set { rowAppearance = value; layout.OnChanged(); } }
        public Appearance CellAppearance { get { return cellAppearance; } set { cellAppearance = value; layout.OnChanged(); } }
        public Appearance HeaderAppearance { get { return headerAppearance; } set { headerAppearance = value; layout.OnChanged(); } }
        public Appearance SelectedRowAppearance { get { return selectedRowAppearance; } set { selectedRowAppearance = value; layout.OnChanged(); } }

        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleRowSelector { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public TextOrientationInfo ColumnHeaderTextOrientation { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
        public FixedRowSortOrder FixedRowSortOrder { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance GroupByRowConnectorAppearance { get; set; }
        public string GroupByRowDescriptionMask { get; set; }
        public GroupByRowInitialExpansionState GroupByRowInitialExpansionState { get; set; }
        public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyle { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance HotTrackHeaderAppearance { get; set; }
        public Appearance HotTrackRowAppearance { get; set; }
        public Appearance HotTrackRowCellAppearance { get; set; }
        public MergedCellStyle MergedCellStyle { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public Appearance RowSelectorAppearance { get; set; }
        public Appearance RowSelectorHeaderAppearance { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
        public HeaderStyle RowSelectorStyle { get; set; }
        public RowSizing RowSizing { get; set; }
        public RowSizingArea RowSizingArea { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
    }
}
