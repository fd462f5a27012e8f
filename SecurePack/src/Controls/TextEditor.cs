/*
 * A captioned text box built on LabelledEditor. The constructor creates the inner TextBox and
 * hands it to InitializeComponent. Value, Text, PasswordChar and ReadOnly all read and write that
 * inner box, and its TextChanged is passed on as ValueChanged with the editor as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SecurePack.Controls
{
    /// <summary>
    /// Textové pole s titulkem (stejný vzor jako CheckEditor a Label).
    /// </summary>
    public class TextEditor : LabelledEditor
    {
        private TextBox textBox1;

        public TextEditor()
        {
            this.textBox1 = new TextBox();
            this.textBox1.Name = "textBox1";
            // The handler is attached before InitializeComponent, so text changes from then on,
            // including those made in code through Value, raise ValueChanged.
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            InitializeComponent(this.textBox1, "TextEditor");
        }

        /// <summary>
        /// Změna textu v poli.
        /// </summary>
        public event EventHandler ValueChanged;

        [Category("_TextEditor"), DefaultValue(""), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Hodnota")]
        public string Value
        {
            get { return textBox1.Text; }
            // Null is stored as an empty string, so Value never returns null through this setter's
            // path.
            set { textBox1.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Text ovládacího prvku je jeho hodnota.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Před InitializeComponent (volání z konstruktoru Control) ještě pole neexistuje.
            get { return textBox1 != null ? Value : base.Text; }
            set { if (textBox1 != null) Value = value; else base.Text = value; }
        }

        [Category("_TextEditor"), DefaultValue('\0'), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Znak zobrazený místo zadaných znaků (heslo)")]
        public char PasswordChar
        {
            get { return textBox1.PasswordChar; }
            set { textBox1.PasswordChar = value; }
        }

        [Category("_TextEditor"), DefaultValue(false), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Hodnota jen pro čtení")]
        public bool ReadOnly
        {
            get { return textBox1.ReadOnly; }
            set { textBox1.ReadOnly = value; }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Without subscribers the event field is null, so it is checked before raising; the
            // original EventArgs is passed, but the sender is this editor, not the inner TextBox.
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }
}
