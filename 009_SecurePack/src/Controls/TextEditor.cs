using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
    /// <summary>
    /// Textové pole s titulkem (stejný vzor jako CheckEditor a Label).
    /// </summary>
    public class TextEditor : UserControl
    {
        private bool m_HorizontalOrientation = true;
        private int m_LabelWidth = 100;

        private UltraLabel ultraLabel1;
        private TextBox textBox1;

        public TextEditor()
        {
            InitializeComponent();
            NastavGrafiku();
        }

        /// <summary>
        /// Změna textu v poli.
        /// </summary>
        public event EventHandler ValueChanged;

        [Category("_TextEditor"), DefaultValue(true), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Umístit titulek na stejnou úroveň")]
        public bool HorizontalOrientation
        {
            get { return m_HorizontalOrientation; }
            set { m_HorizontalOrientation = value; NastavGrafiku(); }
        }

        [Category("_TextEditor"), DefaultValue(100), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Šířka titulku")]
        public int LabelWidth
        {
            get { return m_LabelWidth; }
            set { m_LabelWidth = value; NastavGrafiku(); }
        }

        [Category("_TextEditor"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Šířka celé komponenty")]
        public int ControlWidth
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        [Category("_TextEditor"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Výška celé komponenty")]
        public int ControlHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        [Category("_TextEditor"), DefaultValue("Label"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Text titulku")]
        public string LabelText
        {
            get { return ultraLabel1.Text; }
            set { ultraLabel1.Text = value; }
        }

        [Category("_TextEditor"), DefaultValue(""), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Hodnota")]
        public string Value
        {
            get { return textBox1.Text; }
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

        /// <summary>
        /// Přesune fokus do textového pole.
        /// </summary>
        public void SetInputFocus()
        {
            textBox1.Select();
            textBox1.Focus();
        }

        private void NastavGrafiku()
        {
            if (m_HorizontalOrientation)
            {
                ultraLabel1.Dock = DockStyle.Left;
                ultraLabel1.Width = m_LabelWidth;
                ultraLabel1.Appearance.TextVAlign = VAlign.Middle;
                textBox1.Dock = DockStyle.Fill;
            }
            else
            {
                ultraLabel1.Dock = DockStyle.Top;
                ultraLabel1.Height = 21;
                ultraLabel1.Appearance.TextVAlign = VAlign.Bottom;
                textBox1.Dock = DockStyle.Top;
            }
            ultraLabel1.Appearance.TextHAlign = HAlign.Left;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        private void InitializeComponent()
        {
            this.ultraLabel1 = new UltraLabel();
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            this.ultraLabel1.Appearance = new Infragistics.Win.Appearance();
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Text = "Label";
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.ultraLabel1);
            this.MinimumSize = new Size(21, 21);
            this.Name = "TextEditor";
            this.Size = new Size(200, 21);
            this.ResumeLayout(false);
        }
    }
}
