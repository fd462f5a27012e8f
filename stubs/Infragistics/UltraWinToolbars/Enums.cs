// Stands in for the enums of Infragistics.Win.UltraWinToolbars (toolbars and ribbon of the Infragistics
// WinForms suite), written from the callers.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Left, Right, Top, Bottom, Floating }

    public enum FormDisplayStyle { Default, Standard, RoundedSizable, RoundedFixedToolSize }

    public enum MenuAnimationStyle { Default, None, Random, Unfold, Slide, Fade, Highlight }

    [System.Flags]
    public enum RuntimeCustomizationOptions { None = 0, AllowCustomizeDialog = 1, AllowToolbarCustomization = 2, AllowAll = 3 }

    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, WindowsXP, Office2007, Office2010 }

    public enum RibbonToolSize { Default, ImageOnly, Normal, Large }

    public enum ToolDisplayStyle { Default, DefaultForToolType, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText }
}
