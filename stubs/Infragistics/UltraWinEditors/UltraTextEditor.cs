// Stands in for Infragistics.Win.UltraWinEditors.UltraTextEditor (text editor of the Infragistics WinForms
// suite), written from the callers: a WinForms TextBox showing its Appearance.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private Appearance appearance;

        public UltraTextEditor()
        {
            Appearance = new Appearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                AppearanceBinding.Rebind(ref appearance, value, () =>
                {
                    appearance.ApplyTo(this);
                    var h = appearance.TextHAlign;
                    TextAlign = h == HAlign.Right ? HorizontalAlignment.Right : h == HAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                });
            }
        }

        public bool AlwaysInEditMode { get; set; }

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        /// <summary>The scroll bars of a multiline editor.</summary>
        public ScrollBars Scrollbars
        {
            get { return ScrollBars; }
            set { ScrollBars = value; }
        }

        /// <summary>The edited value (the text).</summary>
        [Browsable(false)]
        public object Value
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
