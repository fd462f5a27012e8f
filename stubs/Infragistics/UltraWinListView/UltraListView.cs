// Stands in for Infragistics.Win.UltraWinListView.UltraListView (list view of the Infragistics WinForms suite)
// and its items, sub-item columns and settings, written from the callers. It is a WinForms ListView: each
// UltraListViewItem owns a ListViewItem whose text and sub-items follow the item's Value and SubItems; the
// sub-item columns visible in the details view become the ListView columns (image values are drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { List, Details, Icons, Tiles, Thumbnails }
    public enum CheckBoxStyle { None, CheckBox, TriStateCheckBox, RadioButton }
    public enum ColumnAutoSizeMode { None, Header, VisibleItems, AllItems, Fill }
    public enum Sorting { None, Ascending, Descending }
    public enum LassoSelectMode { Default, None, ContainsAlways, IntersectsAlways, ContainsOrIntersects }

    public class UltraListView : ListView, ISupportInitialize
    {
        private UltraListViewStyle view = UltraListViewStyle.Icons;
        private bool initializing;
        private UIElement mainElement;

        public UltraListView()
        {
            Items = new UltraListViewItemsCollection(this);
            SelectedItems = new UltraListViewSelectedItemsCollection(this);
            CheckedItems = new UltraListViewCheckedItemsCollection(this);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            MainColumn = new UltraListViewMainColumn(this);
            ViewSettingsDetails = new UltraListViewDetailsViewSettings(this);
            ViewSettingsIcons = new UltraListViewIconsViewSettings(this);
            ViewSettingsTiles = new UltraListViewTilesViewSettings();
            ItemSettings = new UltraListViewItemSettings(this);
            base.View = System.Windows.Forms.View.LargeIcon;
            FullRowSelect = true;
            HideSelection = false;
        }

        public event EventHandler ViewChanged;

        public new UltraListViewStyle View
        {
            get { return view; }
            set
            {
                if (view == value) return;
                view = value;
                ApplyView();
                var h = ViewChanged;
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        public new UltraListViewItemsCollection Items { get; private set; }
        public new UltraListViewSelectedItemsCollection SelectedItems { get; private set; }
        public new UltraListViewCheckedItemsCollection CheckedItems { get; private set; }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get; private set; }
        public UltraListViewMainColumn MainColumn { get; private set; }
        public UltraListViewDetailsViewSettings ViewSettingsDetails { get; private set; }
        public UltraListViewIconsViewSettings ViewSettingsIcons { get; private set; }
        public UltraListViewTilesViewSettings ViewSettingsTiles { get; private set; }
        public UltraListViewItemSettings ItemSettings { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUIElementDrawFilter DrawFilter { get; set; }

        /// <summary>The focused item.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraListViewItem ActiveItem
        {
            get { return FocusedItem == null ? null : FocusedItem.Tag as UltraListViewItem; }
            set { FocusedItem = value == null ? null : value.ListViewItem; }
        }

        /// <summary>Hit-test root: the element under a point carries the item there as its context.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElement UIElement
        {
            get
            {
                if (mainElement == null)
                {
                    mainElement = new UIElement(null, this, Rectangle.Empty);
                    mainElement.HitTest = p =>
                    {
                        var lvi = GetItemAt(p.X, p.Y);
                        var item = lvi == null ? null : lvi.Tag as UltraListViewItem;
                        return item == null ? null : new UIElement(mainElement, item, lvi.Bounds);
                    };
                }
                mainElement.Rect = ClientRectangle;
                return mainElement;
            }
        }

        void ISupportInitialize.BeginInit() { initializing = true; }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            SettingsChanged();
        }

        protected override bool ShowFocusCues
        {
            get { return !DrawFilterHelper.SuppressesFocus(DrawFilter, UIElement) && base.ShowFocusCues; }
        }

        private void ApplyView()
        {
            switch (view)
            {
                case UltraListViewStyle.Details: base.View = System.Windows.Forms.View.Details; break;
                case UltraListViewStyle.List: base.View = System.Windows.Forms.View.List; break;
                case UltraListViewStyle.Tiles: base.View = System.Windows.Forms.View.Tile; break;
                // Thumbnails falls through to LargeIcon with Icons here, so it looks the same as
                // Icons in this stub, while Infragistics shows a separate thumbnails view.
                default: base.View = System.Windows.Forms.View.LargeIcon; break;
            }
            SettingsChanged();
        }

        /// <summary>The sub-item columns shown in the details view, in order.</summary>
        internal List<UltraListViewSubItemColumn> VisibleSubItemColumns
        {
            get
            {
                return SubItemColumns.Where(c => c.VisibleInDetailsView == DefaultableBoolean.True ||
                    (c.VisibleInDetailsView == DefaultableBoolean.Default && ViewSettingsDetails.SubItemColumnsVisibleByDefault)).ToList();
            }
        }

        /// <summary>Re-applies columns, settings and all item texts.</summary>
        internal void SettingsChanged()
        {
            if (initializing) return;
            BeginUpdate();
            try
            {
                var cols = VisibleSubItemColumns;
                Columns.Clear();
                var main = Columns.Add(MainColumn.Text ?? string.Empty, MainColumn.Width);
                main.Name = "__main";
                foreach (var c in cols)
                {
                    var ch = Columns.Add(c.Text ?? c.Key, c.Width);
                    ch.Name = c.Key;
                    ch.TextAlign = c.SubItemAppearance.TextHAlign == HAlign.Right ? HorizontalAlignment.Right
                        : c.SubItemAppearance.TextHAlign == HAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                }
                SmallImageList = ViewSettingsDetails.ImageList;
                LargeImageList = ViewSettingsIcons.ImageList ?? ViewSettingsDetails.ImageList;
                // TriStateCheckBox and RadioButton give the same two-state ListView check boxes as
                // CheckBox in this stub, whereas Infragistics draws three-state boxes and radio
                // buttons for them.
                CheckBoxes = ViewSettingsDetails.CheckBoxStyle != CheckBoxStyle.None;
                FullRowSelect = ViewSettingsDetails.FullRowSelect;
                AllowColumnReorder = ViewSettingsDetails.AllowColumnMoving;
                HideSelection = ItemSettings.HideSelection;
                LabelEdit = ItemSettings.AllowEdit == DefaultableBoolean.True;
                ShowItemToolTips = ItemSettings.SubItemsVisibleInToolTipByDefault;
                Sorting = MainColumn.Sorting == UltraWinListView.Sorting.Ascending ? SortOrder.Ascending
                    : MainColumn.Sorting == UltraWinListView.Sorting.Descending ? SortOrder.Descending : SortOrder.None;
                OwnerDraw = view == UltraListViewStyle.Details && cols.Any(c => c.DataType != null && typeof(Image).IsAssignableFrom(c.DataType));
                foreach (var item in Items) item.Update();
            }
            finally
            {
                EndUpdate();
            }
            FitMainColumn();
        }

        private void FitMainColumn()
        {
            if (view != UltraListViewStyle.Details || MainColumn.AutoSizeMode != ColumnAutoSizeMode.Fill || Columns.Count == 0) return;
            int others = 0;
            for (int i = 1; i < Columns.Count; i++) others += Columns[i].Width;
            int w = ClientSize.Width - others - 4;
            if (w > 40) Columns[0].Width = w;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitMainColumn();
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = view != UltraListViewStyle.Details;
            base.OnDrawItem(e);
        }

        /// <summary>Draws image sub-items; everything else is drawn by the ListView itself.</summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            var item = e.Item == null ? null : e.Item.Tag as UltraListViewItem;
            var cols = VisibleSubItemColumns;
            int c = e.ColumnIndex - 1;
            object v = item != null && c >= 0 && c < cols.Count ? item.SubItems[cols[c].Key].Value : null;
            var img = v as Image;
            if (img == null)
            {
                if (e.ColumnIndex == 0 || !e.Item.Selected) { e.DrawDefault = true; base.OnDrawSubItem(e); return; }
            }
            bool sel = e.Item.Selected;
            using (var b = new SolidBrush(sel ? SystemColors.Highlight : BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            if (img != null)
            {
                var align = cols[c].SubItemAppearance.ImageHAlign;
                int x = align == HAlign.Center ? e.Bounds.X + (e.Bounds.Width - img.Width) / 2
                    : align == HAlign.Right ? e.Bounds.Right - img.Width - 2 : e.Bounds.X + 2;
                e.Graphics.DrawImage(img, x, e.Bounds.Y + Math.Max(0, (e.Bounds.Height - img.Height) / 2), img.Width, Math.Min(img.Height, e.Bounds.Height));
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds,
                    sel ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                    (cols[c].SubItemAppearance.TextHAlign == HAlign.Right ? TextFormatFlags.Right : TextFormatFlags.Left));
            }
            base.OnDrawSubItem(e);
        }

        internal static string Format(object value, string format)
        {
            if (value == null || value is Image) return string.Empty;
            var f = value as IFormattable;
            if (f != null && !string.IsNullOrEmpty(format))
            {
                try { return f.ToString(format, CultureInfo.CurrentCulture); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal void AddListViewItem(ListViewItem lvi) { base.Items.Add(lvi); }
        internal void RemoveListViewItem(ListViewItem lvi) { base.Items.Remove(lvi); }
        internal void ClearListViewItems() { base.Items.Clear(); }
        internal ListView.SelectedListViewItemCollection BaseSelected { get { return base.SelectedItems; } }
        internal ListView.CheckedListViewItemCollection BaseChecked { get { return base.CheckedItems; } }
    }

    public class UltraListViewItem
    {
        private readonly UltraListView owner;
        private object value;
        private Appearance appearance;

        internal UltraListViewItem(UltraListView owner, string key, object value)
        {
            this.owner = owner;
            Key = key;
            this.value = value;
            ListViewItem = new ListViewItem { Tag = this, Name = key };
            SubItems = new UltraListViewSubItemsCollection(this);
        }

        internal ListViewItem ListViewItem { get; private set; }
        internal UltraListView Owner { get { return owner; } }

        public string Key { get; private set; }
        public object Tag { get; set; }
        public UltraListViewSubItemsCollection SubItems { get; private set; }

        public object Value
        {
            get { return value; }
            set { this.value = value; Update(); }
        }

        public string Text { get { return UltraListView.Format(value, owner.MainColumn.Format); } }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Appearance();
                    appearance.Changed += Update;
                }
                return appearance;
            }
        }

        public int Index { get { return ListViewItem.Index; } }

        public bool IsSelected { get { return ListViewItem.Selected; } }

        public CheckState CheckState
        {
            get { return ListViewItem.Checked ? CheckState.Checked : CheckState.Unchecked; }
            // Only Checked maps to a checked box, so Indeterminate is stored as Unchecked and
            // never read back in this stub, unlike Infragistics, which keeps the indeterminate
            // state with three-state check boxes.
            set { ListViewItem.Checked = value == CheckState.Checked; }
        }

        /// <summary>Writes the text, image and sub-items to the ListViewItem.</summary>
        internal void Update()
        {
            var lvi = ListViewItem;
            lvi.Text = Text;
            if (appearance != null && appearance.Image is int) lvi.ImageIndex = (int)appearance.Image;
            var cols = owner.VisibleSubItemColumns;
            while (lvi.SubItems.Count > 1) lvi.SubItems.RemoveAt(lvi.SubItems.Count - 1);
            var tip = new System.Text.StringBuilder(Text);
            foreach (var c in cols)
            {
                var sub = SubItems[c.Key];
                string text = UltraListView.Format(sub.Value, c.Format);
                lvi.SubItems.Add(text);
                tip.AppendLine().Append(c.Text ?? c.Key).Append(": ").Append(text);
            }
            lvi.ToolTipText = owner.ItemSettings.SubItemsVisibleInToolTipByDefault ? tip.ToString() : Text;
        }

        public override string ToString() { return Text; }
    }

    public class UltraListViewSubItem
    {
        private readonly UltraListViewItem item;
        private object value;

        internal UltraListViewSubItem(UltraListViewItem item, string key)
        {
            this.item = item;
            Key = key;
        }

        public string Key { get; private set; }
        public UltraListViewItem Item { get { return item; } }

        public object Value
        {
            get { return value; }
            set { this.value = value; if (item.ListViewItem.ListView != null) item.Update(); }
        }

        public string Text
        {
            get
            {
                var col = item.Owner.SubItemColumns.Exists(Key) ? item.Owner.SubItemColumns[Key] : null;
                return UltraListView.Format(value, col == null ? null : col.Format);
            }
        }
    }

    public class UltraListViewSubItemsCollection : IEnumerable<UltraListViewSubItem>
    {
        private readonly UltraListViewItem item;
        private readonly Dictionary<string, UltraListViewSubItem> subItems = new Dictionary<string, UltraListViewSubItem>(StringComparer.OrdinalIgnoreCase);

        internal UltraListViewSubItemsCollection(UltraListViewItem item) { this.item = item; }

        /// <summary>The sub-item of the column <paramref name="key"/> (the column must exist).</summary>
        public UltraListViewSubItem this[string key]
        {
            get
            {
                UltraListViewSubItem s;
                if (!subItems.TryGetValue(key, out s))
                {
                    if (!item.Owner.SubItemColumns.Exists(key)) throw new ArgumentException("Key not found: " + key, "key");
                    s = new UltraListViewSubItem(item, key);
                    subItems[key] = s;
                }
                return s;
            }
        }

        public UltraListViewSubItem this[UltraListViewSubItemColumn column] { get { return this[column.Key]; } }

        public int Count { get { return item.Owner.SubItemColumns.Count; } }

        public IEnumerator<UltraListViewSubItem> GetEnumerator()
        {
            return item.Owner.SubItemColumns.Select(c => this[c.Key]).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView owner;
        private readonly List<UltraListViewItem> items = new List<UltraListViewItem>();

        internal UltraListViewItemsCollection(UltraListView owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public UltraListViewItem this[int index] { get { return items[index]; } }
        public UltraListViewItem this[string key] { get { return items.FirstOrDefault(i => i.Key == key); } }
        public bool Exists(string key) { return items.Any(i => i.Key == key); }

        public UltraListViewItem Add(string key, object value)
        {
            if (key != null && Exists(key)) throw new ArgumentException("An item with the key already exists: " + key, "key");
            var item = new UltraListViewItem(owner, key, value);
            items.Add(item);
            item.Update();
            owner.AddListViewItem(item.ListViewItem);
            return item;
        }

        public void Remove(UltraListViewItem item)
        {
            if (items.Remove(item)) owner.RemoveListViewItem(item.ListViewItem);
        }

        public void Clear()
        {
            items.Clear();
            owner.ClearListViewItems();
        }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView owner;

        internal UltraListViewSelectedItemsCollection(UltraListView owner) { this.owner = owner; }

        private List<UltraListViewItem> Current
        {
            get { return owner.BaseSelected.Cast<ListViewItem>().Select(l => l.Tag as UltraListViewItem).Where(i => i != null).ToList(); }
        }

        public int Count { get { return owner.BaseSelected.Count; } }
        public UltraListViewItem this[int index] { get { return Current[index]; } }
        public bool Contains(UltraListViewItem item) { return item.ListViewItem.Selected; }
        public void Add(UltraListViewItem item) { item.ListViewItem.Selected = true; }
        public void Remove(UltraListViewItem item) { item.ListViewItem.Selected = false; }

        public void Clear()
        {
            foreach (var i in Current) i.ListViewItem.Selected = false;
        }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return Current.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewCheckedItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView owner;

        internal UltraListViewCheckedItemsCollection(UltraListView owner) { this.owner = owner; }

        private List<UltraListViewItem> Current
        {
            get { return owner.BaseChecked.Cast<ListViewItem>().Select(l => l.Tag as UltraListViewItem).Where(i => i != null).ToList(); }
        }

        public int Count { get { return owner.BaseChecked.Count; } }
        public UltraListViewItem this[int index] { get { return Current[index]; } }
        public IEnumerator<UltraListViewItem> GetEnumerator() { return Current.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewSubItemColumn
    {
        private readonly UltraListView owner;
        private string text, format;
        private int width = 100;
        private DefaultableBoolean visibleInDetailsView;
        private Type dataType;

        internal UltraListViewSubItemColumn(UltraListView owner, string key)
        {
            this.owner = owner;
            Key = key;
            SubItemAppearance = new Appearance();
            SubItemAppearance.Changed += owner.SettingsChanged;
        }

        public string Key { get; private set; }
        public Appearance SubItemAppearance { get; private set; }
        public string Text { get { return text; } set { text = value; owner.SettingsChanged(); } }
        public int Width { get { return width; } set { width = value; owner.SettingsChanged(); } }
        public string Format { get { return format; } set { format = value; owner.SettingsChanged(); } }
        public Type DataType { get { return dataType; } set { dataType = value; owner.SettingsChanged(); } }

        public DefaultableBoolean VisibleInDetailsView
        {
            get { return visibleInDetailsView; }
            set { visibleInDetailsView = value; owner.SettingsChanged(); }
        }
    }

    public class UltraListViewSubItemColumnsCollection : IEnumerable<UltraListViewSubItemColumn>
    {
        private readonly UltraListView owner;
        private readonly List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();

        internal UltraListViewSubItemColumnsCollection(UltraListView owner) { this.owner = owner; }

        public int Count { get { return columns.Count; } }
        public UltraListViewSubItemColumn this[int index] { get { return columns[index]; } }

        public UltraListViewSubItemColumn this[string key]
        {
            get
            {
                var c = columns.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new ArgumentException("Key not found: " + key, "key");
                return c;
            }
        }

        public bool Exists(string key) { return columns.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }

        public UltraListViewSubItemColumn Add(string key)
        {
            var c = new UltraListViewSubItemColumn(owner, key);
            columns.Add(c);
            owner.SettingsChanged();
            return c;
        }

        public IEnumerator<UltraListViewSubItemColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }

    public class UltraListViewMainColumn
    {
        private readonly UltraListView owner;
        private string text, format;
        private int width = 200;
        private Sorting sorting;
        private ColumnAutoSizeMode autoSizeMode;

        internal UltraListViewMainColumn(UltraListView owner) { this.owner = owner; }

        public Type DataType { get; set; }
        /// <summary>
        /// AllowMoving, AllowSizing and ShowSortIndicators are only stored and change nothing in
        /// this stub, while in Infragistics they decide whether the main column can be moved or
        /// sized and whether it shows a sort arrow.
        /// </summary>
        public DefaultableBoolean AllowMoving { get; set; }
        public DefaultableBoolean AllowSizing { get; set; }
        public DefaultableBoolean ShowSortIndicators { get; set; }
        public string Text { get { return text; } set { text = value; owner.SettingsChanged(); } }
        public string Format { get { return format; } set { format = value; owner.SettingsChanged(); } }
        public int Width { get { return width; } set { width = value; owner.SettingsChanged(); } }
        public Sorting Sorting { get { return sorting; } set { sorting = value; owner.SettingsChanged(); } }
        public ColumnAutoSizeMode AutoSizeMode { get { return autoSizeMode; } set { autoSizeMode = value; owner.SettingsChanged(); } }
    }

    public class UltraListViewDetailsViewSettings
    {
        private readonly UltraListView owner;
        private ImageList imageList;
        private bool subItemColumnsVisibleByDefault = true, fullRowSelect = true, allowColumnMoving = true;
        private CheckBoxStyle checkBoxStyle;

        internal UltraListViewDetailsViewSettings(UltraListView owner) { this.owner = owner; }

        public ImageList ImageList { get { return imageList; } set { imageList = value; owner.SettingsChanged(); } }
        /// <summary>
        /// ImageSize and ColumnHeaderStyle are only stored here; item images keep the size of the
        /// ImageList, while Infragistics scales details-view images to ImageSize.
        /// </summary>
        public Size ImageSize { get; set; }
        public HeaderStyle ColumnHeaderStyle { get; set; }
        public bool SubItemColumnsVisibleByDefault { get { return subItemColumnsVisibleByDefault; } set { subItemColumnsVisibleByDefault = value; owner.SettingsChanged(); } }
        public CheckBoxStyle CheckBoxStyle { get { return checkBoxStyle; } set { checkBoxStyle = value; owner.SettingsChanged(); } }
        public bool FullRowSelect { get { return fullRowSelect; } set { fullRowSelect = value; owner.SettingsChanged(); } }
        public bool AllowColumnMoving { get { return allowColumnMoving; } set { allowColumnMoving = value; owner.SettingsChanged(); } }
    }

    public class UltraListViewIconsViewSettings
    {
        private readonly UltraListView owner;
        private ImageList imageList;

        internal UltraListViewIconsViewSettings(UltraListView owner) { this.owner = owner; }

        public ImageList ImageList { get { return imageList; } set { imageList = value; owner.SettingsChanged(); } }
        /// <summary>
        /// ImageSize and MaxLines are stored only and never read, whereas Infragistics sizes
        /// icons-view images by ImageSize and cuts item text to MaxLines lines.
        /// </summary>
        public Size ImageSize { get; set; }
        public int MaxLines { get; set; }
    }

    public class UltraListViewTilesViewSettings
    {
        /// <summary>
        /// Tile sub-items are never shown in this stub whatever this holds, while Infragistics
        /// shows sub-items in the tiles view when it is true.
        /// </summary>
        public bool SubItemsVisibleByDefault { get; set; }
    }

    public class UltraListViewItemSettings
    {
        private readonly UltraListView owner;
        private bool hideSelection = true, subItemsInToolTip;
        private DefaultableBoolean allowEdit;

        internal UltraListViewItemSettings(UltraListView owner) { this.owner = owner; }

        public bool HideSelection { get { return hideSelection; } set { hideSelection = value; owner.SettingsChanged(); } }
        public DefaultableBoolean AllowEdit { get { return allowEdit; } set { allowEdit = value; owner.SettingsChanged(); } }
        public bool SubItemsVisibleInToolTipByDefault { get { return subItemsInToolTip; } set { subItemsInToolTip = value; owner.SettingsChanged(); } }
        /// <summary>
        /// LassoSelectMode is stored but ignored; drag selection is left to the plain ListView,
        /// while Infragistics chooses by this mode whether items are lassoed by containment or
        /// intersection.
        /// </summary>
        public LassoSelectMode LassoSelectMode { get; set; }
        /// <summary>
        /// SelectedAppearance is never applied, so selected items use the system highlight here,
        /// unlike Infragistics, which styles selected items with this appearance.
        /// </summary>
        public Appearance SelectedAppearance { get; set; }
    }
}
