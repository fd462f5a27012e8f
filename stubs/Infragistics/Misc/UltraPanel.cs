// Stands in for Infragistics.Win.Misc.UltraPanel (panel of the Infragistics WinForms suite), written from
// the callers: a WinForms Panel whose child controls live in ClientArea; the Appearance's back colour,
// gradient and border colour are painted.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPanel : Panel
    {
        private Appearance appearance;
        private UIElementBorderStyle borderStyle;

        public UltraPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            ClientArea = new UltraPanelClientArea(this) { Dock = DockStyle.Fill };
            Controls.Add(ClientArea);
            Appearance = new Appearance();
        }

        /// <summary>The container the panel's child controls are added to.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraPanelClientArea ClientArea { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, ApplyAppearance); }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                bool border = value != UIElementBorderStyle.None && value != UIElementBorderStyle.Default;
                base.Padding = border ? new Padding(1) : Padding.Empty;
                Invalidate();
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; ClientArea.AutoSize = value; }
        }

        private void ApplyAppearance()
        {
            appearance.ApplyTo(this);
            if (!appearance.BackColor2.IsEmpty || appearance.BackColorAlpha == Alpha.Transparent)
                Appearance.TrySetBackColor(ClientArea, Color.Transparent);
            Invalidate(true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!appearance.PaintBackground(e.Graphics, ClientRectangle))
                base.OnPaintBackground(e);
            if (Padding.Left > 0)
            {
                Color c = appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : appearance.BorderColor;
                using (var pen = new Pen(c))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }

    /// <summary>The inner container of an <see cref="UltraPanel"/>; transparent over the panel's background.</summary>
    public class UltraPanelClientArea : Panel
    {
        internal UltraPanelClientArea(UltraPanel owner)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
