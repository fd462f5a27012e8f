// Stands in for Infragistics.Win.Misc.UltraButton (push button of the Infragistics WinForms suite), written
// from the callers: a WinForms Button showing its Appearance.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        private Appearance appearance;
        private UIElementButtonStyle buttonStyle;
        private bool paintingFace;

        public UltraButton()
        {
            ShowFocusRect = true;
            ShowOutline = true;
            Appearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, ApplyAppearance); }
        }

        public UIElementButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == UIElementButtonStyle.OfficeXPToolbar || value == UIElementButtonStyle.Office2007RibbonButton
                    ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        /// <summary>Whether the focus rectangle is drawn when the button has focus.</summary>
        public bool ShowFocusRect { get; set; }

        /// <summary>Whether the default-button outline is drawn.</summary>
        public bool ShowOutline { get; set; }

        /// <summary>Empty while the base paints the face: the caption is drawn once, by <see cref="OnPaint"/>.</summary>
        public override string Text
        {
            get { return paintingFace ? string.Empty : base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// The face as WinForms draws it, then the caption over the client area as the suite's button draws it
        /// (WinForms on Mono leaves out a caption taller than the face's inner rectangle, e.g. on scaled dialogs).
        /// A caption wider than the button is drawn smaller, as Linux fonts run wider than the designer's.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            paintingFace = true;
            try { base.OnPaint(e); }
            finally { paintingFace = false; }
            string text = Text;
            Rectangle r = Rectangle.Inflate(ClientRectangle, -3, -2);
            if (text.Length == 0 || r.Width <= 0) return;
            int a = (int)TextAlign;
            var flags = TextFormatFlags.WordBreak
                | ((a & 0x444) != 0 ? TextFormatFlags.Right : (a & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left)
                | ((a & 0x700) != 0 ? TextFormatFlags.Bottom : (a & 0x070) != 0 ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top);
            int width = TextRenderer.MeasureText(e.Graphics, text, Font, Size.Empty, TextFormatFlags.NoPadding).Width;
            Font font = width > r.Width ? new Font(Font.FontFamily, Font.Size * r.Width / width, Font.Style, Font.Unit) : Font;
            TextRenderer.DrawText(e.Graphics, text, font, r, Enabled ? ForeColor : SystemColors.GrayText, flags);
            if (font != Font) font.Dispose();
        }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRect && base.ShowFocusCues; }
        }

        private void ApplyAppearance()
        {
            appearance.ApplyTo(this);
            TextAlign = appearance.TextAlign(ContentAlignment.MiddleCenter);
            var img = appearance.GetImage(null);
            if (img != null)
            {
                Image = img;
                ImageAlign = appearance.ImageAlign(ContentAlignment.MiddleLeft);
            }
        }
    }
}
