// Stands in for Infragistics.Win.Office2007ColorTable (the Office 2007 blue colour scheme of the
// Infragistics WinForms suite), written from the callers: only the colours the program reads.
using System.Drawing;

namespace Infragistics.Win
{
    public static class Office2007ColorTable
    {
        public static readonly Office2007Colors Colors = new Office2007Colors();
    }

    public class Office2007Colors
    {
        internal Office2007Colors() { }

        public Color OutlookNavPaneBorder { get { return Color.FromArgb(101, 147, 207); } }
        public Color OutlookNavPaneCurrentGroupHeaderForecolor { get { return Color.FromArgb(21, 66, 139); } }
        public Color OutlookNavPaneGroupHeaderGradientLight { get { return Color.FromArgb(227, 239, 255); } }
        public Color OutlookNavPaneGroupHeaderGradientDark { get { return Color.FromArgb(175, 210, 255); } }
    }
}
