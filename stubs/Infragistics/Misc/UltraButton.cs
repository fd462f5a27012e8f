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
