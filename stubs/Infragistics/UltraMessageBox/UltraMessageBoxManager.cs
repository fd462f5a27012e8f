// Stands in for Infragistics.Win.UltraMessageBox.UltraMessageBoxManager (message boxes of the Infragistics
// WinForms suite), written from the callers: shows a WinForms MessageBox.
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
    public class UltraMessageBoxManager : System.ComponentModel.Component
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
