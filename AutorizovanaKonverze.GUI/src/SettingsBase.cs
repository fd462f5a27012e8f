using System.Windows.Forms;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Společný základ dialogů nastavení autorizované konverze (např. přidání certifikátu).
    /// </summary>
    public class SettingsBase : Form
    {
        public SettingsBase()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
        }
    }
}
