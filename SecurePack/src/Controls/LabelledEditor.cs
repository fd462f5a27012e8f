/*
 * Base for controls made of a caption and one input control. A derived constructor builds its
 * input and passes it to InitializeComponent, which creates the caption, adds both controls and
 * runs NastavGrafiku. NastavGrafiku lays the two out by docking, according to
 * HorizontalOrientation and LabelWidth, and every setter of those properties runs it again.
 * ultraLabel1 and m_Input stay null until InitializeComponent runs, so LabelText, SetInputFocus
 * and the layout setters all need it called first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
    /// <summary>
    /// Titulek a vstupní prvek vedle něj nebo pod ním: společný základ TextEditor a ComboEditor
    /// (stejný vzor jako CheckEditor).
    /// </summary>
    public abstract class LabelledEditor : UserControl
    {
        private bool m_HorizontalOrientation = true;
        private int m_LabelWidth = 100;

        private UltraLabel ultraLabel1;
        /// <summary>
        /// The input control is supplied by the derived class; this class only docks and focuses
        /// it.
        /// </summary>
        private Control m_Input;

        [Category("_LabelledEditor"), DefaultValue(true), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Umístit titulek na stejnou úroveň")]
        public bool HorizontalOrientation
        {
            get { return m_HorizontalOrientation; }
            set { m_HorizontalOrientation = value; NastavGrafiku(); }
        }

        [Category("_LabelledEditor"), DefaultValue(100), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Šířka titulku")]
        public int LabelWidth
        {
            get { return m_LabelWidth; }
            set { m_LabelWidth = value; NastavGrafiku(); }
        }

        [Category("_LabelledEditor"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Šířka celé komponenty")]
        public int ControlWidth
        {
            // ControlWidth and ControlHeight are aliases for the control's own Width and Height;
            // setting them runs no extra layout.
            get { return this.Width; }
            set { this.Width = value; }
        }

        [Category("_LabelledEditor"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Výška celé komponenty")]
        public int ControlHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        [Category("_LabelledEditor"), DefaultValue("Label"), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Text titulku")]
        public string LabelText
        {
            get { return ultraLabel1.Text; }
            set { ultraLabel1.Text = value; }
        }

        /// <summary>
        /// Zarovnání titulku vedle vstupního prvku (pod ním je titulek vždy vlevo).
        /// </summary>
        protected virtual HAlign HorizontalLabelAlign
        {
            get { return HAlign.Left; }
        }

        /// <summary>
        /// Přesune fokus do vstupního prvku.
        /// </summary>
        public void SetInputFocus()
        {
            // Select makes the input the active control of its container, and Focus then gives it
            // keyboard focus.
            m_Input.Select();
            m_Input.Focus();
        }

        /// <summary>
        /// Sestaví titulek a vstupní prvek (volá konstruktor odvozené třídy).
        /// </summary>
        protected void InitializeComponent(Control input, string name)
        {
            this.ultraLabel1 = new UltraLabel();
            this.m_Input = input;
            this.SuspendLayout();
            this.ultraLabel1.Appearance = new Infragistics.Win.Appearance();
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Text = "Label";
            input.TabIndex = 0;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(input);
            this.Controls.Add(this.ultraLabel1);
            this.MinimumSize = new Size(21, 21);
            this.Name = name;
            this.Size = new Size(200, 21);
            this.ResumeLayout(false);
            NastavGrafiku();
        }

        protected void NastavGrafiku()
        {
            if (m_HorizontalOrientation)
            {
                // Side by side, the caption is docked left at LabelWidth and the input fills the
                // rest. Example: the default width of 200 with LabelWidth 100 leaves 100 px for
                // the input.
                ultraLabel1.Dock = DockStyle.Left;
                ultraLabel1.Width = m_LabelWidth;
                ultraLabel1.Appearance.TextVAlign = VAlign.Middle;
                ultraLabel1.Appearance.TextHAlign = HorizontalLabelAlign;
                m_Input.Dock = DockStyle.Fill;
            }
            else
            {
                // Stacked, the caption takes a fixed 21 px at the top and LabelWidth is ignored.
                ultraLabel1.Dock = DockStyle.Top;
                ultraLabel1.Height = 21;
                ultraLabel1.Appearance.TextVAlign = VAlign.Bottom;
                ultraLabel1.Appearance.TextHAlign = HAlign.Left;
                // Docked to the top, the input keeps its own height. With the default height of 21
                // the caption takes all of it, so stacked layout needs ControlHeight raised, for
                // example to 42.
                m_Input.Dock = DockStyle.Top;
            }
        }
    }
}
