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

        protected override void OnSizeChanged(System.EventArgs e)
        {
            // Before the panel is shown its layout waits; size the client area at once so that its
            // anchored children keep their designed positions (see UltraPanelClientArea).
            if (!IsHandleCreated)
                ClientArea.Bounds = new Rectangle(Padding.Left, Padding.Top,
                    System.Math.Max(0, ClientSize.Width - Padding.Horizontal), System.Math.Max(0, ClientSize.Height - Padding.Vertical));
            base.OnSizeChanged(e);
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

        /// <summary>
        /// The designers add anchored children before they size the panel; until the area is shown,
        /// a resize takes the children's designed positions as they are instead of moving them.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (IsHandleCreated)
            {
                base.SetBoundsCore(x, y, width, height, specified);
                return;
            }
            var anchors = new AnchorStyles[Controls.Count];
            for (int i = 0; i < Controls.Count; i++)
            {
                anchors[i] = Controls[i].Anchor;
                if (Controls[i].Dock == DockStyle.None)
                    Controls[i].Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }
            base.SetBoundsCore(x, y, width, height, specified);
            for (int i = 0; i < Controls.Count; i++)
                if (Controls[i].Dock == DockStyle.None)
                    Controls[i].Anchor = anchors[i];
        }
    }
}
