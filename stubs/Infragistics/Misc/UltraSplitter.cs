// Stands in for Infragistics.Win.Misc.UltraSplitter (splitter of the Infragistics WinForms suite), written
// from the callers: a WinForms Splitter; a double click collapses the control it sizes and restores it to
// RestoreExtent.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum CollapseUIType { Default, None, ShowButton }

    public class UltraSplitter : Splitter
    {
        private Appearance appearance, buttonAppearance;

        public UltraSplitter()
        {
            Appearance = new Appearance();
            ButtonAppearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set { AppearanceBinding.Rebind(ref appearance, value, () => appearance.ApplyTo(this)); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance ButtonAppearance
        {
            get { return buttonAppearance; }
            set { buttonAppearance = value ?? new Appearance(); }
        }

        public CollapseUIType CollapseUIType { get; set; }

        /// <summary>Size the sized control gets back when the splitter is expanded.</summary>
        public int RestoreExtent { get; set; }

        /// <summary>True while the sized control is collapsed (hidden).</summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (collapsed == value) return;
                var target = FindTarget();
                if (target == null) return;
                collapsed = value;
                if (value)
                {
                    int extent = IsHorizontal ? target.Height : target.Width;
                    if (extent > 0) RestoreExtent = extent;
                    target.Visible = false;
                }
                else
                {
                    target.Visible = true;
                    if (RestoreExtent > 0)
                    {
                        if (IsHorizontal) target.Height = RestoreExtent; else target.Width = RestoreExtent;
                    }
                }
            }
        }
        private bool collapsed;

        private bool IsHorizontal { get { return Dock == DockStyle.Top || Dock == DockStyle.Bottom; } }

        protected override void OnDoubleClick(System.EventArgs e)
        {
            base.OnDoubleClick(e);
            if (CollapseUIType != CollapseUIType.None) Collapsed = !Collapsed;
        }

        /// <summary>The sibling docked on the same side just before this splitter (the control it sizes).</summary>
        private Control FindTarget()
        {
            if (Parent == null) return null;
            var siblings = Parent.Controls;
            for (int i = siblings.GetChildIndex(this) + 1; i < siblings.Count; i++)
                if (siblings[i].Dock == Dock) return siblings[i];
            return null;
        }
    }
}
