/*
 * Pairs a check box with a caption label and arranges them in one of three layouts: caption beside
 * a left-hand box, caption beside a right-hand box, or caption above the box. Each setter of a
 * layout property stores its field and reruns NastavGrafiku, which recomputes height, docking and
 * alignment. Value, LabelText and ValueEditable read and write the inner controls directly
 * instead. Changes of the inner check box surface as CheckStateChanged, and in the left-box layout
 * a click on the caption text also toggles the value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;


namespace SecurePack.Controls
{
    /// <summary>
    /// Zaškrtávací pole s labelem
    /// </summary>
	public class CheckEditor : UserControl
    {
        #region event

        public event EventHandler<EventArgs> CheckStateChanged;
        protected virtual void OnCheckStateChanged(EventArgs e)
        {
            // Design-time changes, such as toggling Value in the property grid, raise nothing.
            if (!this.DesignMode)
            {
                EventHandler<System.EventArgs> handler = CheckStateChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        #endregion

        #region member variables

        private bool m_HorizontalOrientation = true;
        private int m_LabelWidth = 100;
        private string m_LabelText = "Label";
        private bool m_CheckBoxOnTheLeft = true;
        private bool m_ValueEditable = true;

        private System.ComponentModel.IContainer components = null;
        private UltraCheckEditor ultraCheckEditor1;
        private UltraLabel ultraLabel1;

        #endregion


        #region constructor
   
        public CheckEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Applies the default layout (horizontal, box on the left), which sets Height to 21
            // even though InitializeComponent set it to 43.
            NastavGrafiku();
        }

        #endregion


        #region custom property

        [Description("Zarovnat titulek doprava")]
        [Category("_CheckEditor")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public bool AlignmentRight
        {
            get { return m_AlignmentRight; }
            set
            {
                m_AlignmentRight = value;
                NastavGrafiku();
            }
        }
        private bool m_AlignmentRight;


        [Description("Umístit titulek na stejnou úroveň")]
        [Category("_CheckEditor")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public bool HorizontalOrientation
        {
            get { return m_HorizontalOrientation; }
            set
            {
                m_HorizontalOrientation = value;
                NastavGrafiku();
            }
        }

        
        
        [Description("Šířka titulku")]
        [Category("_CheckEditor")]
        [DefaultValue(100)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public int LabelWidth
        {
            get { return m_LabelWidth; }
            set
            {
                m_LabelWidth = value;
                NastavGrafiku();
            }
        }


        [Description("Šířka celé komponenty")]
        [Category("_CheckEditor")]
        [DefaultValue(200)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public int ControlWidth
        {
            get { return this.Width; }
            set { this.Width = value; }
        }


        /// <summary>
        /// ControlWidth and ControlHeight only proxy Width and Height and skip NastavGrafiku, so a
        /// height set here lasts only until the next layout property change resets it to 21 or 43.
        /// </summary>
        [Description("Výška celé komponenty")]
        [Category("_CheckEditor")]
        [DefaultValue(43)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public int ControlHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }


        [Description("Text titulku")]
        [Category("_CheckEditor")]
        [DefaultValue("Label")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public string LabelText
        {
            get
            {
                // The field is refreshed from the label, so the getter reports the displayed text
                // even if ultraLabel1 was changed directly.
                m_LabelText = ultraLabel1.Text;
                return m_LabelText;
            }
            set
            {
                m_LabelText = value;
                ultraLabel1.Text = m_LabelText;
                NastavGrafiku();
            }
        }


        [Description("Hodnota")]
        [Category("_CheckEditor")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public bool Value
        {
            get
            {
                // The check editor holds the real state; m_Value is only a cache that is refreshed
                // on each read.
                m_Value = ultraCheckEditor1.Checked;
                return m_Value;
            }
            set
            {
                m_Value = value;
                ultraCheckEditor1.Checked = m_Value;
            }
        }
        private bool m_Value;


        [Description("Umístit checkbox doleva na stejnou úroveň jako ostatní komponenty")]
        [Category("_CheckEditor")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public bool CheckBoxOnTheLeft
        {
            get { return m_CheckBoxOnTheLeft; }
            set
            {
                m_CheckBoxOnTheLeft = value;
                NastavGrafiku();
            }
        }


        [Description("Hodnota editovatelna uzivatelem")]
        [Category("_CheckEditor")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Localizable(true)]
        public bool ValueEditable
        {
            get
            {
                // Editability is the inner editor's Enabled flag; HandleLabelClick reads
                // m_ValueEditable, which this getter and setter keep equal to that flag.
                m_ValueEditable = this.ultraCheckEditor1.Enabled;
                return m_ValueEditable;
            }
            set
            {
                m_ValueEditable = value;
                this.ultraCheckEditor1.Enabled = m_ValueEditable;
            }
        }

        #endregion


        #region grafika

        private void NastavGrafiku()
        {
            // Padding is reset first because only the right-hand layout sets it; without the
            // reset, the 5-pixel inset would stay after switching to another layout.
            this.ultraLabel1.Padding = new Size(0, 0);

            if (HorizontalOrientation == true)
            {
                if (CheckBoxOnTheLeft == true)
                {
                    this.Height = 21;
                    ultraLabel1.Height = this.Height;

                    ultraLabel1.Width = LabelWidth;
                    ultraLabel1.Appearance.TextHAlign = AlignmentRight == true ? HAlign.Right : HAlign.Left;
                    ultraLabel1.Appearance.TextVAlign = VAlign.Middle;
                    ultraLabel1.Top = 0;
                    ultraLabel1.Left = 21;

                    ultraCheckEditor1.Top = 0;
                    ultraCheckEditor1.Left = 0;
                    ultraCheckEditor1.Width = 21;

                    // The check box comes after the label in Controls, so WinForms docks it first,
                    // and the Fill-docked label takes only the width left beside the 21-pixel box.
                    ultraCheckEditor1.Dock = DockStyle.Left;
                    ultraLabel1.Dock = DockStyle.Fill;
                }
                else
                {
                    this.Height = 21;

                    // With the box on the right, the label fills the rest of the control and gets
                    // a 5-pixel horizontal inset.
                    ultraCheckEditor1.Dock = DockStyle.Right;
                    ultraLabel1.Dock = DockStyle.Fill;

                    ultraLabel1.Appearance.TextHAlign = AlignmentRight == true ? HAlign.Right : HAlign.Left;
                    ultraLabel1.Appearance.TextVAlign = VAlign.Middle;
                    ultraLabel1.Padding = new Size(5, 0);
                }
            }
            else
            {
                // Docking is cleared so the explicit Top, Left and Width below take effect: the
                // caption sits in the top 21 pixels and the box starts at y 22. Both take the
                // control's width at this moment, and a later change of Width does not rerun this
                // layout.
                ultraCheckEditor1.Dock = DockStyle.None;
                ultraLabel1.Dock = DockStyle.None;

                this.Height = 43;
                ultraLabel1.Height = 21;
                
                ultraLabel1.Width = this.Width;
                // The vertical layout always aligns the caption left, ignoring AlignmentRight.
                ultraLabel1.Appearance.TextHAlign = HAlign.Left;
                ultraLabel1.Appearance.TextVAlign = VAlign.Bottom;
                ultraLabel1.Top = 0;
                ultraLabel1.Left = 0;

                ultraCheckEditor1.Top = 22;
                ultraCheckEditor1.Left = 0;
                ultraCheckEditor1.Width = this.Width;
            }
        }

        #endregion




        private void ultraCheckEditor1_CheckedChanged(object sender, EventArgs e)
        {
            OnCheckStateChanged(e);
        }

        private void HandleLabelClick(MouseEventArgs e)
        {
            if ((this.m_HorizontalOrientation) && (this.m_ValueEditable) && (m_CheckBoxOnTheLeft))
            {
                // The text width is approximated as 6 pixels per character: for "Label" (5
                // characters), a release at X up to 30 toggles the value, and a release further
                // right does nothing.
                if (e.Location.X <= (ultraLabel1.Text.Length * 6))
                {
                    // The toggle goes through the Value setter, so the change lands on the check
                    // editor, which is what Value reads back.
                    Value = !this.Value;
                }
            }
        }

        /// <summary>
        /// MouseUp is used because the toggle test needs the pointer's X position, which
        /// MouseEventArgs supplies.
        /// </summary>
        private void ultraLabel1_MouseUp(object sender, MouseEventArgs e)
        {
            HandleLabelClick(e);
        }


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two children with designer sizes; NastavGrafiku overwrites this geometry
        /// right after, in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraCheckEditor1
            // 
            this.ultraCheckEditor1.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.ultraCheckEditor1.Location = new System.Drawing.Point(0, 22);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(17, 21);
            this.ultraCheckEditor1.TabIndex = 2;
            this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor1_CheckedChanged);
            // 
            // ultraLabel1
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "ultraLabel1";
            this.ultraLabel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraLabel1_MouseUp);
            // 
            // CheckEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraCheckEditor1);
            this.MinimumSize = new System.Drawing.Size(21, 21);
            this.Name = "CheckEditor";
            this.Size = new System.Drawing.Size(200, 43);
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
