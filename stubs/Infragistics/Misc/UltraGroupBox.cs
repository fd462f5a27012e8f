// Stands in for Infragistics.Win.Misc.UltraGroupBox (group box of the Infragistics WinForms suite), written
// from the callers: a WinForms GroupBox that takes the designers' BeginInit/EndInit.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(false);
        }
    }
}
