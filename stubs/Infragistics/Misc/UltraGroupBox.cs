// Stands in for Infragistics.Win.Misc.UltraGroupBox (group box of the Infragistics WinForms suite), written
// from the callers: a WinForms GroupBox.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraGroupBox : GroupBox
    {
    }
}
