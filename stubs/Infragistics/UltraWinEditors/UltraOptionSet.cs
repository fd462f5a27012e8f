// Stands in for Infragistics.Win.UltraWinEditors.UltraOptionSet (radio-button group of the Infragistics
// WinForms suite), written from the callers: a panel with one WinForms RadioButton per ValueListItem;
// CheckedIndex -1 means none is checked.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        private Appearance appearance;
        private int checkedIndex = -1;
        private int itemSpacingVertical;
        private bool updating;

        public UltraOptionSet()
        {
            Items = new OptionSetItemCollection(this);
            Appearance = new Appearance();
        }

        public event EventHandler ValueChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OptionSetItemCollection Items { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                AppearanceBinding.Rebind(ref appearance, value, () =>
                {
                    appearance.ApplyTo(this);
                    foreach (Control c in Controls) appearance.ApplyTo(c);
                });
            }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                // Any style other than None or Default becomes a plain single-line border in this
                // stub, while the library draws each UIElementBorderStyle, such as rounded or
                // inset, in its own way.
                base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        private UIElementBorderStyle borderStyle;

        public Color BackColorInternal
        {
            get { return BackColor; }
            set { Appearance.TrySetBackColor(this, value); }
        }

        /// <summary>
        /// Stored but never used to draw the radio glyphs in this stub, whereas the library draws
        /// the option glyph from it.
        /// </summary>
        public GlyphInfoBase GlyphInfo { get; set; }

        /// <summary>
        /// Read only to hide the buttons' focus cues in this stub, while the library passes a draw
        /// filter each drawing phase of its elements.
        /// </summary>
        public IUIElementDrawFilter DrawFilter { get; set; }

        public int ItemSpacingVertical
        {
            get { return itemSpacingVertical; }
            set { itemSpacingVertical = value; LayoutItems(); }
        }

        /// <summary>Index of the checked item; -1 when none is checked.</summary>
        public int CheckedIndex
        {
            get { return checkedIndex; }
            set
            {
                if (value < -1 || value >= Items.Count) value = -1;
                if (value == checkedIndex) return;
                checkedIndex = value;
                updating = true;
                for (int i = 0; i < Controls.Count; i++)
                    ((RadioButton)Controls[i]).Checked = i == value;
                updating = false;
                var h = ValueChanged;
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public ValueListItem CheckedItem
        {
            get { return checkedIndex >= 0 ? Items[checkedIndex] : null; }
        }

        /// <summary>DataValue of the checked item, or null.</summary>
        [Browsable(false)]
        public object Value
        {
            // Read-only in this stub; in the library, setting Value checks the item with that
            // DataValue.
            get { return CheckedItem == null ? null : CheckedItem.DataValue; }
        }

        internal void RebuildButtons()
        {
            SuspendLayout();
            Controls.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                if (checkedIndex < 0 && Items[i].CheckState == CheckState.Checked) checkedIndex = i;
                int index = i;
                var rb = new NoFocusRadioButton(this)
                {
                    Text = Items[i].DisplayText,
                    AutoSize = true,
                    Checked = i == checkedIndex,
                    BackColor = Color.Transparent,
                };
                rb.CheckedChanged += (s, e) => { if (!updating && rb.Checked) CheckedIndex = index; };
                rb.MouseClick += (s, e) => OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, e.X + rb.Left, e.Y + rb.Top, e.Delta));
                appearance.ApplyTo(rb);
                Controls.Add(rb);
            }
            LayoutItems();
            ResumeLayout();
        }

        private void LayoutItems()
        {
            int y = 0;
            foreach (Control c in Controls)
            {
                c.Location = new Point(0, y);
                y += c.Height + itemSpacingVertical;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private sealed class NoFocusRadioButton : RadioButton
        {
            private readonly UltraOptionSet owner;
            public NoFocusRadioButton(UltraOptionSet owner) { this.owner = owner; }

            protected override bool ShowFocusCues
            {
                get { return !DrawFilterHelper.SuppressesFocus(owner.DrawFilter, null) && base.ShowFocusCues; }
            }
        }
    }

    public class OptionSetItemCollection : System.Collections.Generic.IEnumerable<ValueListItem>
    {
        private readonly UltraOptionSet owner;
        private readonly System.Collections.Generic.List<ValueListItem> items = new System.Collections.Generic.List<ValueListItem>();

        internal OptionSetItemCollection(UltraOptionSet owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public ValueListItem this[int index] { get { return items[index]; } }

        public void AddRange(ValueListItem[] values)
        {
            items.AddRange(values);
            owner.RebuildButtons();
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            var item = new ValueListItem(dataValue, displayText);
            items.Add(item);
            owner.RebuildButtons();
            return item;
        }

        public void Clear()
        {
            items.Clear();
            owner.RebuildButtons();
        }

        public System.Collections.Generic.IEnumerator<ValueListItem> GetEnumerator() { return items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
