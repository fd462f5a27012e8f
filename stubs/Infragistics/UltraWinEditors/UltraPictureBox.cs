// Stands in for Infragistics.Win.UltraWinEditors.UltraPictureBox (picture box of the Infragistics WinForms
// suite), written from the callers: a WinForms PictureBox whose Image may be given as any object holding
// an image.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraPictureBox : PictureBox
    {
        private Appearance appearance;
        private object image;

        public UltraPictureBox()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            Appearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, () => appearance.ApplyTo(this)); }
        }

        /// <summary>The shown image: an <see cref="System.Drawing.Image"/> or an <see cref="Icon"/>.</summary>
        public new object Image
        {
            get { return image; }
            set
            {
                image = value;
                var icon = value as Icon;
                base.Image = icon != null ? icon.ToBitmap() : value as System.Drawing.Image;
                if (AutoSize && base.Image != null) Size = base.Image.Size;
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                if (value) SizeMode = PictureBoxSizeMode.AutoSize;
            }
        }

        public Color BorderShadowColor { get; set; }
    }
}
