// Stands in for Infragistics.Win.UltraMessageBox.UltraMessageBoxManager (message boxes of the Infragistics
// WinForms suite), written from the callers: shows a WinForms MessageBox.
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
    public class UltraMessageBoxManager : System.ComponentModel.Component
    {
        /// <summary>
        /// Test hook, set only by tests (tests/Security.Tests): when set, it answers each message box
        /// in place of the user and no box is shown. The program never sets it.
        /// </summary>
        public static System.Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> TestAnswer;

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (TestAnswer != null)
                return TestAnswer(text, caption, buttons, icon);
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
