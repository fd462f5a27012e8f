// Stands in for Infragistics.Win.UltraWinToolbars.Resources (the toolbars' string customizer of the
// Infragistics WinForms suite), written from the callers.
namespace Infragistics.Win.UltraWinToolbars
{
    public static class Resources
    {
        public static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
    }
}
