// Stands in for Infragistics.Win.UltraWinGrid.UltraGridBand / UltraGridColumn / ColumnHeader and their
// collections (UltraGrid of the Infragistics WinForms suite), written from the callers. A band is one level
// of the bound data (the root list or a child list property / relation); its columns are the item's
// properties plus any unbound columns the designer added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBand
    {
        private readonly int parentIndex;
        private bool hidden;

        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            this.parentIndex = parentIndex;
            Columns = new ColumnsCollection(this);
            SortedColumns = new SortedColumnsCollection(this);
        }

        public string Key { get; set; }
        public UltraGridLayout Layout { get; internal set; }
        public ColumnsCollection Columns { get; private set; }
        public SortedColumnsCollection SortedColumns { get; private set; }

        public bool Hidden
        {
            get { return hidden; }
            set { if (hidden != value) { hidden = value; Changed(); } }
        }

        public int Index { get { return Layout == null ? -1 : Layout.Bands.IndexOf(this); } }

        public UltraGridBand ParentBand
        {
            get
            {
                if (Layout == null || parentIndex < 0 || parentIndex >= Layout.Bands.Count) return null;
                return Layout.Bands[parentIndex];
            }
        }

        internal int ParentIndex { get { return parentIndex; } }

        /// <summary>Level of the band: 0 for the root band.</summary>
        public int HierarchicalLevel
        {
            get { int n = 0; for (var b = ParentBand; b != null && n < 32; b = b.ParentBand) n++; return n; }
        }

        /// <summary>The columns shown, in visible-position order.</summary>
        internal List<UltraGridColumn> VisibleColumns
        {
            get
            {
                return Columns.Cast<UltraGridColumn>().Where(c => !c.Hidden && !c.IsChaptered)
                    .OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index).ToList();
            }
        }

        internal void Changed()
        {
            if (Layout != null) Layout.OnChanged();
        }

        public override string ToString() { return Key; }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> items = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return items.Count; } }
        public UltraGridColumn this[int index] { get { return items[index]; } }

        public UltraGridColumn this[string key]
        {
            get
            {
                var c = items.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new ArgumentException("Key not found: " + key, "key");
                return c;
            }
        }

        public bool Exists(string key) { return items.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }

        public int IndexOf(UltraGridColumn column) { return items.IndexOf(column); }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn c in columns) Add(c);
        }

        public UltraGridColumn Add(string key)
        {
            var c = new UltraGridColumn(key);
            c.Header.VisiblePosition = items.Count;
            return Add(c);
        }

        internal UltraGridColumn Add(UltraGridColumn column)
        {
            column.Band = band;
            items.Add(column);
            if (column.PendingSort != SortIndicator.None) column.SortIndicator = column.PendingSort;
            band.Changed();
            return column;
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;
        private int visiblePosition;

        internal ColumnHeader(UltraGridColumn column) { this.column = column; }

        public UltraGridColumn Column { get { return column; } }
        public UltraGridBand Band { get { return column.Band; } }

        /// <summary>The header text; the column key when no caption was set.</summary>
        public string Caption
        {
            get { return caption ?? column.Key; }
            set { caption = value; column.Changed(); }
        }

        public int VisiblePosition
        {
            get { return visiblePosition; }
            set { visiblePosition = value; column.Changed(); }
        }

        public Appearance Appearance { get; set; }
    }

    public class UltraGridColumn
    {
        private bool hidden;
        private int width = 100;
        private SortIndicator sortIndicator;
        private string format;
        private ValueList valueList;
        private ColumnStyle style;

        public UltraGridColumn(string key) : this(key, -1) { }

        public UltraGridColumn(string key, int index)
        {
            Key = key;
            Header = new ColumnHeader(this);
            if (index >= 0) Header.VisiblePosition = index;
            CellActivation = Activation.AllowEdit;
        }

        public UltraGridColumn(string key, int index, object valueList, int visiblePosition, SortIndicator sortIndicator, bool hidden)
            : this(key, index)
        {
            this.valueList = valueList as ValueList;
            Header.VisiblePosition = visiblePosition;
            PendingSort = sortIndicator;
            this.hidden = hidden;
        }

        public string Key { get; set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; private set; }
        public Type DataType { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public Activation CellActivation { get; set; }
        public Appearance CellAppearance { get; set; }
        public object Tag { get; set; }

        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }

        public bool Hidden { get { return hidden; } set { if (hidden != value) { hidden = value; Changed(); } } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public string Format { get { return format; } set { format = value; Changed(); } }
        public ValueList ValueList { get { return valueList; } set { valueList = value; Changed(); } }
        public ColumnStyle Style { get { return style; } set { style = value; Changed(); } }

        /// <summary>The sort state; Ascending/Descending put the column into the band's sorted columns.</summary>
        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set
            {
                if (Band == null) { PendingSort = value; return; }
                if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
                {
                    var existing = Band.SortedColumns.Find(this);
                    bool groupBy = existing != null && existing.GroupBy;
                    Band.SortedColumns.Remove(this);
                    sortIndicator = value;
                    Band.SortedColumns.Insert(this, value == SortIndicator.Descending, groupBy);
                }
                else
                {
                    sortIndicator = value;
                    Band.SortedColumns.Remove(this);
                }
            }
        }

        internal void SetSortIndicatorOnly(SortIndicator value) { sortIndicator = value; }

        internal SortIndicator PendingSort { get; set; }

        /// <summary>Bound property of the item, or null for an unbound column.</summary>
        internal PropertyDescriptor Property { get; set; }

        /// <summary>True when the column stands for a child list (shown as a child band, not as a cell).</summary>
        internal bool IsChaptered { get; set; }

        internal bool IsImage
        {
            get
            {
                return style == ColumnStyle.Image || (DataType != null && typeof(System.Drawing.Image).IsAssignableFrom(DataType));
            }
        }

        internal void Changed() { if (Band != null) Band.Changed(); }

        public override string ToString() { return Header.Caption; }
    }

    /// <summary>One entry of a band's sort (and group-by) order.</summary>
    internal class SortEntry
    {
        public UltraGridColumn Column;
        public bool Descending;
        public bool GroupBy;
    }

    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        internal readonly List<SortEntry> Entries = new List<SortEntry>();

        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return Entries.Count; } }
        public UltraGridColumn this[int index] { get { return Entries[index].Column; } }

        public void Clear()
        {
            foreach (var e in Entries) e.Column.SetSortIndicatorOnly(SortIndicator.None);
            Entries.Clear();
            band.Changed();
        }

        public int Add(string key, bool descending) { return Add(key, descending, false); }

        public int Add(string key, bool descending, bool groupBy)
        {
            var col = band.Columns[key];
            Remove(col);
            Insert(col, descending, groupBy);
            return Entries.Count - 1;
        }

        public int Add(UltraGridColumn column, bool descending) { return Add(column.Key, descending, false); }

        internal SortEntry Find(UltraGridColumn column) { return Entries.FirstOrDefault(e => e.Column == column); }

        internal void Insert(UltraGridColumn column, bool descending, bool groupBy)
        {
            var e = new SortEntry { Column = column, Descending = descending, GroupBy = groupBy };
            // group-by columns come before the plain sort columns
            int pos = groupBy ? Entries.Count(x => x.GroupBy) : Entries.Count;
            Entries.Insert(pos, e);
            column.SetSortIndicatorOnly(descending ? SortIndicator.Descending : SortIndicator.Ascending);
            band.Changed();
        }

        internal void Remove(UltraGridColumn column)
        {
            if (Entries.RemoveAll(e => e.Column == column) > 0)
            {
                if (column.SortIndicator != SortIndicator.Disabled) column.SetSortIndicatorOnly(SortIndicator.None);
                band.Changed();
            }
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return Entries.Select(e => e.Column).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
