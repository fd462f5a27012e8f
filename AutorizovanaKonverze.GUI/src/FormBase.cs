using System.Windows.Forms;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Společný základ dialogů autorizované konverze (konverzní a scanovací dialog).
    /// </summary>
    public class FormBase : Form
    {
        public FormBase()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }
}
