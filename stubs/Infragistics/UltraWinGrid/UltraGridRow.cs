// Stands in for Infragistics.Win.UltraWinGrid.UltraGridRow / UltraGridGroupByRow / UltraGridCell /
// RowsCollection / UltraGridChildBand / Selected (UltraGrid of the Infragistics WinForms suite), written from
// the callers. A row wraps one item of the bound list (ListObject); its cells read and write the item's
// properties; its child bands hold the rows of the item's child lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow
    {
        private readonly UltraGrid grid;
        private Appearance appearance;
        private CellsCollection cells;
        private bool expanded;

        internal UltraGridRow(UltraGrid grid, UltraGridBand band, object listObject, UltraGridRow parentRow)
        {
            this.grid = grid;
            Band = band;
            ListObject = listObject;
            ParentRow = parentRow;
            ChildBands = new ChildBandsCollection();
        }

        public UltraGridBand Band { get; private set; }
        public object ListObject { get; private set; }
        public UltraGridRow ParentRow { get; private set; }
        public ChildBandsCollection ChildBands { get; private set; }
        public RowsCollection ParentCollection { get; internal set; }
        public object Tag { get; set; }
        public bool Hidden { get; set; }
        public string ToolTipText { get; set; }

        public virtual bool IsGroupByRow { get { return false; } }

        /// <summary>True while a filter hides the row.</summary>
        public bool IsFilteredOut { get; internal set; }

        public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }

        /// <summary>Position of the item in its bound list (-1 for a group-by row).</summary>
        public int ListIndex { get; internal set; }

        public UltraGridLayout Layout { get { return grid.DisplayLayout; } }

        public CellsCollection Cells
        {
            get { return cells ?? (cells = new CellsCollection(this)); }
        }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null) Appearance = new Appearance();
                return appearance;
            }
            set
            {
                appearance = value;
                if (value != null) value.Changed += () => grid.RowAppearanceChanged(this);
                grid.RowAppearanceChanged(this);
            }
        }

        internal bool HasAppearance { get { return appearance != null; } }

        public bool Expanded
        {
            get { return expanded; }
            set { if (expanded != value) { expanded = value; grid.RowExpansionChanged(this); } }
        }

        internal void SetExpandedSilently(bool value) { expanded = value; }

        public bool Selected
        {
            get { return grid.Selected.Rows.Contains(this); }
            set { grid.SetRowSelected(this, value); }
        }

        public bool Activated
        {
            get { return grid.ActiveRow == this; }
            set
            {
                if (value) grid.ActiveRow = this;
                else if (grid.ActiveRow == this) grid.ActiveRow = null;
            }
        }

        /// <summary>Child rows shown under this row (the rows of all child bands, or the grouped rows).</summary>
        internal virtual IEnumerable<UltraGridRow> AllChildRows
        {
            get { return ChildBands.Cast<UltraGridChildBand>().SelectMany(cb => cb.Rows); }
        }

        public bool HasChild() { return AllChildRows.Any(); }

        public void ExpandAll()
        {
            grid.BeginUpdate();
            try { SetExpandedDeep(this, true); }
            finally { grid.EndUpdate(); }
        }

        public void CollapseAll()
        {
            grid.BeginUpdate();
            try { SetExpandedDeep(this, false); }
            finally { grid.EndUpdate(); }
        }

        private static void SetExpandedDeep(UltraGridRow row, bool value)
        {
            row.Expanded = value;
            foreach (var child in row.AllChildRows) SetExpandedDeep(child, value);
        }

        /// <summary>Re-reads the row's values from its list object.</summary>
        public void Refresh() { grid.RowAppearanceChanged(this); }

        public UltraGridRow GetSibling(SiblingRow sibling)
        {
            if (ParentCollection == null) return null;
            int i = Index;
            switch (sibling)
            {
                case SiblingRow.First: return ParentCollection.Count > 0 ? ParentCollection[0] : null;
                case SiblingRow.Last: return ParentCollection.Count > 0 ? ParentCollection[ParentCollection.Count - 1] : null;
                case SiblingRow.Previous: return i > 0 ? ParentCollection[i - 1] : null;
                default: return i + 1 < ParentCollection.Count ? ParentCollection[i + 1] : null;
            }
        }

        internal UltraGrid Grid { get { return grid; } }
    }

    public enum SiblingRow { First, Last, Next, Previous }

    /// <summary>A row that heads the rows sharing one value of a group-by column.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGrid grid, UltraGridBand band, UltraGridColumn column, object value, UltraGridRow parent)
            : base(grid, band, null, parent)
        {
            Column = column;
            Value = value;
            Rows = new RowsCollection(band, this);
            ListIndex = -1;
        }

        public UltraGridColumn Column { get; private set; }
        public object Value { get; private set; }
        public RowsCollection Rows { get; private set; }

        public override bool IsGroupByRow { get { return true; } }

        public string Description
        {
            get
            {
                int n = Rows.FilteredInNonGroupByRowCount;
                string text = Rows.Count > 0 && !Rows[0].IsGroupByRow ? Rows[0].Cells[Column].Text : Convert.ToString(Value);
                var mask = Column.Band != null && Column.Band.Layout != null ? Column.Band.Layout.Override.GroupByRowDescriptionMask : null;
                if (!string.IsNullOrEmpty(mask))
                    return mask.Replace("[caption]", Column.Header.Caption).Replace("[value]", text).Replace("[count]", n.ToString(CultureInfo.CurrentCulture));
                return string.Format("{0}: {1} ({2})", Column.Header.Caption, text, n);
            }
        }

        internal override IEnumerable<UltraGridRow> AllChildRows { get { return Rows; } }
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(UltraGridBand band, UltraGridRow parentRow)
        {
            Band = band;
            ParentRow = parentRow;
            Rows = new RowsCollection(band, parentRow);
        }

        public UltraGridBand Band { get; private set; }
        public UltraGridRow ParentRow { get; private set; }
        public RowsCollection Rows { get; private set; }
        public string Key { get { return Band.Key; } }
    }

    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        private readonly List<UltraGridChildBand> items = new List<UltraGridChildBand>();

        public int Count { get { return items.Count; } }
        public UltraGridChildBand this[int index] { get { return items[index]; } }

        public UltraGridChildBand this[string key]
        {
            get
            {
                var cb = items.FirstOrDefault(x => string.Equals(x.Band.Key, key, StringComparison.OrdinalIgnoreCase));
                if (cb == null) throw new ArgumentException("Key not found: " + key, "key");
                return cb;
            }
        }

        public UltraGridChildBand this[UltraGridBand band] { get { return items.First(x => x.Band == band); } }

        public bool Exists(string key) { return items.Any(x => string.Equals(x.Band.Key, key, StringComparison.OrdinalIgnoreCase)); }

        internal void Add(UltraGridChildBand childBand) { items.Add(childBand); }

        public IEnumerator<UltraGridChildBand> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();

        internal RowsCollection(UltraGridBand band, UltraGridRow parentRow)
        {
            Band = band;
            ParentRow = parentRow;
        }

        public UltraGridBand Band { get; private set; }
        public UltraGridRow ParentRow { get; private set; }
        public int Count { get { return Items.Count; } }
        public UltraGridRow this[int index] { get { return Items[index]; } }

        public int IndexOf(UltraGridRow row) { return Items.IndexOf(row); }

        /// <summary>Rows of this collection a filter does not hide.</summary>
        public int FilteredInRowCount { get { return Items.Count(r => !r.IsFilteredOut && !r.Hidden); } }

        /// <summary>Data rows (not group-by rows) a filter does not hide, counted through the group-by rows.</summary>
        public int FilteredInNonGroupByRowCount
        {
            get
            {
                int n = 0;
                foreach (var r in Items)
                {
                    if (r.IsFilteredOut || r.Hidden) continue;
                    var g = r as UltraGridGroupByRow;
                    n += g != null ? g.Rows.FilteredInNonGroupByRowCount : 1;
                }
                return n;
            }
        }

        public UltraGridRow GetRowWithListIndex(int listIndex) { return Items.FirstOrDefault(r => r.ListIndex == listIndex); }

        public void ExpandAll(bool recursive)
        {
            foreach (var r in Items) { if (recursive) r.ExpandAll(); else r.Expanded = true; }
        }

        public void CollapseAll(bool recursive)
        {
            foreach (var r in Items) { if (recursive) r.CollapseAll(); else r.Expanded = false; }
        }

        internal void Set(IEnumerable<UltraGridRow> rows)
        {
            Items.Clear();
            foreach (var r in rows) { r.ParentCollection = this; Items.Add(r); }
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return Items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row) { this.row = row; }

        public int Count { get { return row.Band.Columns.Count; } }

        public UltraGridCell this[string key] { get { return this[row.Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                UltraGridCell cell;
                if (!cells.TryGetValue(column, out cell))
                {
                    cell = new UltraGridCell(row, column);
                    cells[column] = cell;
                }
                return cell;
            }
        }

        public bool Exists(string key) { return row.Band.Columns.Exists(key); }

        internal bool TryGet(UltraGridColumn column, out UltraGridCell cell) { return cells.TryGetValue(column, out cell); }

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            return row.Band.Columns.Select(c => this[c]).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridCell
    {
        private Appearance appearance;
        private object localValue;
        private bool hasLocalValue;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public UltraGridBand Band { get { return Column.Band; } }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public Activation Activation { get; set; }

        /// <summary>The bound property's value (or the value set on an unbound / read-only column).</summary>
        public object Value
        {
            get
            {
                if (hasLocalValue) return localValue;
                var pd = Column.Property;
                if (pd == null || Row.ListObject == null) return null;
                try { return pd.GetValue(Row.ListObject); }
                catch (Exception) { return null; }
            }
            set
            {
                var pd = Column.Property;
                if (pd != null && !pd.IsReadOnly && Row.ListObject != null)
                {
                    object v = value;
                    if (v != null && !pd.PropertyType.IsInstanceOfType(v))
                    {
                        try
                        {
                            var t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                            v = t == typeof(object) ? v : Convert.ChangeType(v, t, CultureInfo.CurrentCulture);
                        }
                        catch (Exception) { v = value; }
                    }
                    if (v == null && Row.ListObject is DataRowView) v = DBNull.Value;
                    pd.SetValue(Row.ListObject, v);
                    var drv = Row.ListObject as DataRowView;
                    if (drv != null && drv.IsEdit) drv.EndEdit();
                    hasLocalValue = false;
                }
                else
                {
                    localValue = value;
                    hasLocalValue = true;
                }
                Row.Grid.CellValueChanged(this);
            }
        }

        /// <summary>
        /// In this stub this is just the current Value; in UltraGrid it gives the value the cell
        /// held before the pending edit was made.
        /// </summary>
        public object OriginalValue { get { return Value; } }

        /// <summary>The text the cell shows: the value list's display text, or the value formatted with the column's Format.</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if (v == null || v is DBNull) return string.Empty;
                if (Column.ValueList != null) return Column.ValueList.GetDisplayText(v);
                var f = v as IFormattable;
                if (f != null && !string.IsNullOrEmpty(Column.Format))
                {
                    try { return f.ToString(Column.Format, CultureInfo.CurrentCulture); }
                    catch (FormatException) { }
                }
                if (v is Enum) return v.ToString();
                return Convert.ToString(v, CultureInfo.CurrentCulture);
            }
        }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null) Appearance = new Appearance();
                return appearance;
            }
            set
            {
                appearance = value;
                if (value != null) value.Changed += () => Row.Grid.RowAppearanceChanged(Row);
                Row.Grid.RowAppearanceChanged(Row);
            }
        }

        internal bool HasAppearance { get { return appearance != null; } }

        public bool Activated { get { return Row.Activated; } set { Row.Activated = value; } }
        public bool Selected { get { return Row.Selected; } set { Row.Selected = value; } }
    }

    /// <summary>The selected objects of the grid (rows here).</summary>
    public class Selected
    {
        internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }

        public SelectedRowsCollection Rows { get; private set; }
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid grid;
        internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();

        internal SelectedRowsCollection(UltraGrid grid) { this.grid = grid; }

        public int Count { get { return Items.Count; } }
        public UltraGridRow this[int index] { get { return Items[index]; } }
        public bool Contains(UltraGridRow row) { return Items.Contains(row); }

        public void Add(UltraGridRow row)
        {
            if (grid != null) grid.SetRowSelected(row, true);
            else if (!Items.Contains(row)) Items.Add(row);
        }

        public void Remove(UltraGridRow row)
        {
            if (grid != null) grid.SetRowSelected(row, false);
            else Items.Remove(row);
        }

        public void Clear()
        {
            if (grid != null) grid.ClearSelectedRows();
            else Items.Clear();
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return Items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
