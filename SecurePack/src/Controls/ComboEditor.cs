/*
 * Wraps a standard ComboBox in the labelled layout of LabelledEditor, with each entry held as a
 * private Item pairing an integer key with its display text. _SetCustomDataSource rebuilds the
 * list. Value and Value_text then find entries by a linear scan through IndexOf and read back from
 * the selected Item. FreeText and TextPortionEditable together decide whether the box accepts
 * typed text, which changes what Value_text returns and accepts. SelectionChanged forwards the
 * inner box's SelectedIndexChanged outside design mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace SecurePack.Controls
{
    /// <summary>
    /// Rozbalovací seznam s titulkem. Položky mají celočíselný klíč (Value) a text (Value_text).
    /// </summary>
    public class ComboEditor : LabelledEditor
    {
        /// <summary>
        /// Položka seznamu: klíč a zobrazený text.
        /// </summary>
        private class Item
        {
            public int Key;
            public string Text;
            /// <summary>
            /// The ComboBox shows each item by calling ToString, so this is what appears in the
            /// list.
            /// </summary>
            public override string ToString() { return Text; }
        }

        private bool m_AlignmentRight;
        private bool m_FreeText;
        private bool m_TextPortionEditable;

        private ComboBox comboBox1;

        public ComboEditor()
        {
            this.comboBox1 = new ComboBox();
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // The base InitializeComponent adds the input and calls NastavGrafiku, which docks it,
            // so comboBox1 must be created and configured before this call.
            InitializeComponent(this.comboBox1, "ComboEditor");
        }

        /// <summary>
        /// Změna vybrané položky.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        [Category("_ComboEditor"), DefaultValue(false), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Zarovnat titulek doprava")]
        public bool AlignmentRight
        {
            get { return m_AlignmentRight; }
            // NastavGrafiku reads HorizontalLabelAlign again, so the new alignment is applied at
            // once.
            set { m_AlignmentRight = value; NastavGrafiku(); }
        }

        protected override HAlign HorizontalLabelAlign
        {
            // This only matters in side-by-side layout; when the label is stacked above, the base
            // class always aligns it left.
            get { return m_AlignmentRight ? HAlign.Right : HAlign.Left; }
        }

        /// <summary>
        /// Povolí zadat hodnotu, která v seznamu není.
        /// </summary>
        [Category("_ComboEditor"), DefaultValue(false), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool FreeText
        {
            get { return m_FreeText; }
            set { m_FreeText = value; SetDropDownStyle(); }
        }

        /// <summary>
        /// Povolí psaní do textové části seznamu.
        /// </summary>
        [Category("_ComboEditor"), DefaultValue(false), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool TextPortionEditable
        {
            get { return m_TextPortionEditable; }
            set { m_TextPortionEditable = value; SetDropDownStyle(); }
        }

        /// <summary>
        /// Klíč vybrané položky, -1 když není vybrána žádná.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            get
            {
                Item item = comboBox1.SelectedItem as Item;
                return item != null ? item.Key : -1;
            }
            set
            {
                // IndexOf returns the first item with this key, or -1 when none matches, and index
                // -1 clears the selection. Example: items {-1:"", 5:"A"} and Value = 5 select
                // index 1.
                comboBox1.SelectedIndex = IndexOf(x => x.Key == value);
            }
        }

        /// <summary>
        /// Text vybrané položky, u editovatelného seznamu zapsaný text.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Value_text
        {
            get
            {
                // In DropDownList mode the text can only come from a list item; in the editable
                // styles the typed text is returned as it is, even if no item matches.
                if (comboBox1.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    Item item = comboBox1.SelectedItem as Item;
                    return item != null ? item.Text : string.Empty;
                }
                return comboBox1.Text;
            }
            set
            {
                // The match is exact and case-sensitive. An unmatched text clears the selection in
                // DropDownList mode, because typed text is not allowed there. In the editable
                // styles it is written into the text box instead, with null becoming empty.
                int index = IndexOf(x => x.Text == value);
                if (index >= 0 || comboBox1.DropDownStyle == ComboBoxStyle.DropDownList)
                    comboBox1.SelectedIndex = index;
                else
                    comboBox1.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Naplní seznam z dvojic klíč - text.
        /// </summary>
        /// <param name="addEmptyItem">Přidá na začátek prázdnou položku s klíčem -1.</param>
        public void _SetCustomDataSource(Dictionary<int, string> data, bool addEmptyItem)
        {
            var keys = new List<int>();
            var texts = new List<string>();
            // A null dictionary gives empty lists, so the box ends up holding only the empty item,
            // or nothing.
            if (data != null)
            {
                foreach (KeyValuePair<int, string> pair in data)
                {
                    keys.Add(pair.Key);
                    texts.Add(pair.Value);
                }
            }
            _SetCustomDataSource(keys, texts, addEmptyItem);
        }

        /// <summary>
        /// Naplní seznam z klíčů a textů na stejných indexech.
        /// </summary>
        public void _SetCustomDataSource(List<int> keys, List<string> texts, bool addEmptyItem)
        {
            // BeginUpdate and EndUpdate suspend repainting while the items are cleared and
            // refilled.
            comboBox1.BeginUpdate();
            comboBox1.Items.Clear();
            if (addEmptyItem)
                comboBox1.Items.Add(new Item { Key = -1, Text = string.Empty });
            for (int i = 0; i < keys.Count; i++)
                comboBox1.Items.Add(new Item { Key = keys[i], Text = i < texts.Count ? texts[i] : keys[i].ToString() });
            comboBox1.EndUpdate();
        }

        private int IndexOf(Predicate<Item> match)
        {
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                // The cast holds because the private box is only filled by _SetCustomDataSource,
                // which adds Item objects.
                if (match((Item)comboBox1.Items[i]))
                    return i;
            }
            return -1;
        }

        private void SetDropDownStyle()
        {
            // Either flag switches to the editable DropDown style; with both flags off,
            // DropDownList limits the choice to list items.
            comboBox1.DropDownStyle = (m_FreeText || m_TextPortionEditable) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null && !DesignMode)
                SelectionChanged(this, e);
        }
    }
}
