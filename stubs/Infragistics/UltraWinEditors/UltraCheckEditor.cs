// Stands in for Infragistics.Win.UltraWinEditors.UltraCheckEditor (check box of the Infragistics WinForms
// suite), written from the callers: a WinForms CheckBox showing its Appearance (CheckedAppearance while
// checked); Style Button makes it a toggle button.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// The GlyphInfo set here is stored but never used to draw the check glyph in this stub,
    /// whereas the library draws the check box glyph from it.
    /// </summary>
    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        private Appearance appearance, checkedAppearance;
        private EditCheckStyle style;
        private Color savedBackColor, savedForeColor;
        private bool saved;

        public UltraCheckEditor()
        {
            Appearance = new Appearance();
            CheckedAppearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, ApplyAppearance); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance CheckedAppearance
        {
            get { return checkedAppearance; }
            set { AppearanceBinding.Rebind(ref checkedAppearance, value, ApplyAppearance); }
        }

        public EditCheckStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                base.Appearance = value == EditCheckStyle.Button ? System.Windows.Forms.Appearance.Button : System.Windows.Forms.Appearance.Normal;
            }
        }

        /// <summary>The back colour of the editor area.</summary>
        public Color BackColorInternal
        {
            get { return BackColor; }
            set { Appearance.TrySetBackColor(this, value); }
        }

        public GlyphInfoBase GlyphInfo { get; set; }

        /// <summary>
        /// This stub consults the draw filter only to hide focus cues, while the library hands a
        /// draw filter each drawing phase of the control's elements.
        /// </summary>
        public IUIElementDrawFilter DrawFilter { get; set; }

        protected override bool ShowFocusCues
        {
            get { return !DrawFilterHelper.SuppressesFocus(DrawFilter, null) && base.ShowFocusCues; }
        }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            ApplyAppearance();
            base.OnCheckedChanged(e);
        }

        private void ApplyAppearance()
        {
            if (appearance == null || checkedAppearance == null) return;
            if (saved && !Checked)
            {
                Appearance.TrySetBackColor(this, savedBackColor);
                ForeColor = savedForeColor;
                saved = false;
            }
            appearance.ApplyTo(this);
            if (Checked)
            {
                if (!saved) { savedBackColor = BackColor; savedForeColor = ForeColor; saved = true; }
                checkedAppearance.ApplyTo(this);
            }
            var a = Checked && checkedAppearance.GetImage(null) != null ? checkedAppearance : appearance;
            var img = a.GetImage(null);
            if (img != null) Image = img;
            TextAlign = appearance.TextAlign(ContentAlignment.MiddleLeft);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
