// Stands in for Infragistics.Win.Misc.UltraLabel (label of the Infragistics WinForms suite), written from
// the callers: a WinForms Label showing its Appearance (colours, font, text and image alignment).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        private Appearance appearance;

        public UltraLabel()
        {
            TextAlign = ContentAlignment.TopLeft;
            Appearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, ApplyAppearance); }
        }

        /// <summary>
        /// Kept but never drawn here; the Infragistics label paints an inner border in this style.
        /// </summary>
        public UIElementBorderStyle BorderStyleInner { get; set; }

        public UIElementBorderStyle BorderStyleOuter
        {
            get { return borderStyleOuter; }
            set
            {
                borderStyleOuter = value;
                // Any style but None and Default draws one flat line here; the Infragistics label
                // draws the chosen style.
                BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        private UIElementBorderStyle borderStyleOuter;

        /// <summary>Horizontal and vertical space between the border and the text.</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        private void ApplyAppearance()
        {
            appearance.ApplyTo(this);
            TextAlign = appearance.TextAlign(ContentAlignment.TopLeft);
            var img = appearance.GetImage(null);
            if (img != null)
            {
                Image = img;
                ImageAlign = appearance.ImageAlign(ContentAlignment.MiddleLeft);
            }
            AutoEllipsis = appearance.TextTrimming == TextTrimming.EllipsisCharacter || appearance.TextTrimming == TextTrimming.EllipsisWord;
        }
    }
}
