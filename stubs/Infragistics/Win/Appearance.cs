// Stands in for Infragistics.Win.Appearance / AppearanceBase / FontData (the appearance objects of the
// Infragistics WinForms suite), written from the callers. The values are kept; controls of this stand-in
// apply them where WinForms has the same notion (colours, font, image, text alignment).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract class AppearanceBase
    {
        /// <summary>Raised whenever a property changes, so the owning control can re-apply it.</summary>
        internal event Action Changed;

        internal void OnChanged()
        {
            var h = Changed;
            if (h != null) h();
        }

        protected T Set<T>(ref T field, T value)
        {
            field = value;
            OnChanged();
            return value;
        }
    }

    public class FontData
    {
        private readonly AppearanceBase owner;
        private DefaultableBoolean bold, italic, underline;
        private string name;
        private float sizeInPoints;

        internal FontData(AppearanceBase owner) { this.owner = owner; }

        public DefaultableBoolean Bold { get { return bold; } set { bold = value; owner.OnChanged(); } }
        public DefaultableBoolean Italic { get { return italic; } set { italic = value; owner.OnChanged(); } }
        public DefaultableBoolean Underline { get { return underline; } set { underline = value; owner.OnChanged(); } }
        public string Name { get { return name; } set { name = value; owner.OnChanged(); } }
        public float SizeInPoints { get { return sizeInPoints; } set { sizeInPoints = value; owner.OnChanged(); } }

        internal bool IsSet
        {
            get
            {
                return bold != DefaultableBoolean.Default || italic != DefaultableBoolean.Default ||
                       underline != DefaultableBoolean.Default || !string.IsNullOrEmpty(name) || sizeInPoints > 0;
            }
        }

        /// <summary>The font made from <paramref name="baseFont"/> with the set values; null when nothing is set.</summary>
        internal Font CreateFont(Font baseFont)
        {
            if (!IsSet || baseFont == null) return null;
            FontStyle style = baseFont.Style;
            style = Apply(style, FontStyle.Bold, bold);
            style = Apply(style, FontStyle.Italic, italic);
            style = Apply(style, FontStyle.Underline, underline);
            return new Font(string.IsNullOrEmpty(name) ? baseFont.FontFamily.Name : name,
                sizeInPoints > 0 ? sizeInPoints : baseFont.SizeInPoints, style, GraphicsUnit.Point);
        }

        private static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
        {
            if (value == DefaultableBoolean.True) return style | flag;
            if (value == DefaultableBoolean.False) return style & ~flag;
            return style;
        }
    }

    public class Appearance : AppearanceBase
    {
        private Color backColor = Color.Empty, backColor2 = Color.Empty, backColorDisabled = Color.Empty,
            backColorDisabled2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty,
            borderColor3DBase = Color.Empty;
        private Alpha backColorAlpha, borderAlpha, foregroundAlpha;
        private short alphaLevel;
        private GradientStyle backGradientStyle;
        private GradientAlignment backGradientAlignment;
        private object image;
        private HAlign imageHAlign, textHAlign;
        private VAlign imageVAlign, textVAlign;
        private TextTrimming textTrimming;

        public Appearance()
        {
            FontData = new FontData(this);
        }

        public Color BackColor { get { return backColor; } set { Set(ref backColor, value); } }
        public Color BackColor2 { get { return backColor2; } set { Set(ref backColor2, value); } }
        public Color BackColorDisabled { get { return backColorDisabled; } set { Set(ref backColorDisabled, value); } }
        public Color BackColorDisabled2 { get { return backColorDisabled2; } set { Set(ref backColorDisabled2, value); } }
        public Color ForeColor { get { return foreColor; } set { Set(ref foreColor, value); } }
        public Color BorderColor { get { return borderColor; } set { Set(ref borderColor, value); } }
        public Color BorderColor3DBase { get { return borderColor3DBase; } set { Set(ref borderColor3DBase, value); } }
        public Alpha BackColorAlpha { get { return backColorAlpha; } set { Set(ref backColorAlpha, value); } }
        public Alpha BorderAlpha { get { return borderAlpha; } set { Set(ref borderAlpha, value); } }
        public Alpha ForegroundAlpha { get { return foregroundAlpha; } set { Set(ref foregroundAlpha, value); } }
        public short AlphaLevel { get { return alphaLevel; } set { Set(ref alphaLevel, value); } }
        public GradientStyle BackGradientStyle { get { return backGradientStyle; } set { Set(ref backGradientStyle, value); } }
        public GradientAlignment BackGradientAlignment { get { return backGradientAlignment; } set { Set(ref backGradientAlignment, value); } }

        /// <summary>An <see cref="System.Drawing.Image"/> or an index into the owner's image list.</summary>
        public object Image { get { return image; } set { Set(ref image, value); } }
        public HAlign ImageHAlign { get { return imageHAlign; } set { Set(ref imageHAlign, value); } }
        public VAlign ImageVAlign { get { return imageVAlign; } set { Set(ref imageVAlign, value); } }
        public HAlign TextHAlign { get { return textHAlign; } set { Set(ref textHAlign, value); } }
        public VAlign TextVAlign { get { return textVAlign; } set { Set(ref textVAlign, value); } }
        public TextTrimming TextTrimming { get { return textTrimming; } set { Set(ref textTrimming, value); } }

        public string TextHAlignAsString
        {
            get { return textHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public string TextVAlignAsString
        {
            get { return textVAlign.ToString(); }
            set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
        }

        public FontData FontData { get; private set; }

        // ---- helpers used by the controls of this stand-in ----

        /// <summary>The image as a System.Drawing.Image, looked up in <paramref name="list"/> when it is an index.</summary>
        internal System.Drawing.Image GetImage(ImageList list)
        {
            var img = image as System.Drawing.Image;
            if (img != null) return img;
            if (image is int && list != null)
            {
                int i = (int)image;
                if (i >= 0 && i < list.Images.Count) return list.Images[i];
            }
            return null;
        }

        internal static ContentAlignment ToContentAlignment(HAlign h, VAlign v, ContentAlignment fallback)
        {
            if (h == HAlign.Default && v == VAlign.Default) return fallback;
            int col = h == HAlign.Default ? ColumnOf(fallback) : (h == HAlign.Left ? 0 : h == HAlign.Center ? 1 : 2);
            int row = v == VAlign.Default ? RowOf(fallback) : (v == VAlign.Top ? 0 : v == VAlign.Middle ? 1 : 2);
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        private static int BitOf(ContentAlignment a)
        {
            int bit = 0;
            while (bit < 11 && ((int)a >> bit) != 1) bit++;
            return bit;
        }

        private static int ColumnOf(ContentAlignment a) { return BitOf(a) % 4; }

        private static int RowOf(ContentAlignment a) { return BitOf(a) / 4; }

        internal ContentAlignment TextAlign(ContentAlignment fallback)
        {
            return ToContentAlignment(textHAlign, textVAlign, fallback);
        }

        internal ContentAlignment ImageAlign(ContentAlignment fallback)
        {
            return ToContentAlignment(imageHAlign, imageVAlign, fallback);
        }

        /// <summary>The back colour as WinForms draws it (transparent when the appearance asks for it).</summary>
        internal Color EffectiveBackColor
        {
            get { return backColorAlpha == Alpha.Transparent ? Color.Transparent : backColor; }
        }

        /// <summary>Applies colours and font to a control; keeps the control's own values where nothing is set.</summary>
        internal void ApplyTo(Control c)
        {
            if (c == null) return;
            Color back = EffectiveBackColor;
            if (!back.IsEmpty) TrySetBackColor(c, back);
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            Font f = FontData.CreateFont(c.Font);
            if (f != null) c.Font = f;
        }

        internal static void TrySetBackColor(Control c, Color color)
        {
            try { c.BackColor = color; }
            catch (ArgumentException) { /* control without transparent back colour support */ }
        }

        /// <summary>Fills <paramref name="rect"/> with the back colour(s) and gradient.</summary>
        internal bool PaintBackground(Graphics g, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0 || backColorAlpha == Alpha.Transparent) return false;
            Color c1 = backColor, c2 = backColor2;
            if (c1.IsEmpty || c1 == Color.Transparent) return false;
            if (backColorAlpha == Alpha.UseAlphaLevel && alphaLevel > 0)
            {
                c1 = Color.FromArgb(Math.Min(255, (int)alphaLevel), c1);
                if (!c2.IsEmpty) c2 = Color.FromArgb(Math.Min(255, (int)alphaLevel), c2);
            }
            if (c2.IsEmpty || backGradientStyle == GradientStyle.Default || backGradientStyle == GradientStyle.None)
            {
                using (var b = new SolidBrush(c1)) g.FillRectangle(b, rect);
                return true;
            }
            float angle;
            switch (backGradientStyle)
            {
                case GradientStyle.Horizontal: angle = 0f; break;
                case GradientStyle.ForwardDiagonal: angle = 45f; break;
                case GradientStyle.BackwardDiagonal: angle = 135f; break;
                // Any gradient style other than horizontal and the two diagonals, including any
                // radial style, is drawn here as a linear top-to-bottom blend from BackColor to
                // BackColor2. The library draws its radial styles, such as circular and
                // elliptical, as non-linear fills.
                default: angle = 90f; break;
            }
            using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, c1, c2, angle))
                g.FillRectangle(b, rect);
            return true;
        }
    }
}
