// Stands in for Infragistics.Win (core enums of the Infragistics WinForms suite), written from the callers.
namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, False, True }

    public enum HAlign { Default, Left, Center, Right }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel, Semitransparent }

    public enum GradientStyle { Default, None, Vertical, Horizontal, ForwardDiagonal, BackwardDiagonal, GlassTop50 }

    public enum GradientAlignment { Default, Element, Row }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Raised, Inset, Rounded1, Rounded4 }

    public enum UIElementButtonStyle
    {
        Default, Button, Button3D, Flat, Borderless, OfficeXPToolbar, Office2007CommandButton,
        Office2007RibbonButton, WindowsVistaButton
    }

    public enum HeaderStyle { Default, Standard, Raised, WindowsXPCommand, WindowsVista }

    public enum EditCheckStyle { Default, Check, Button, Custom }

    public enum EmbeddableElementDisplayStyle { Default, Standard, Office2007 }

    public enum TextRenderingMode { Default, GDI, GDIPlus }

    public enum ValueListDisplayStyle { Default, DisplayText, DataValue, Picture, DisplayTextAndPicture }

    [System.Flags]
    public enum DrawPhase
    {
        None = 0, BeforeDrawElement = 1, BeforeDrawBackColor = 2, AfterDrawBackColor = 4, BeforeDrawImageBackground = 8,
        BeforeDrawBorders = 16, BeforeDrawForeground = 32, BeforeDrawFocus = 64, AfterDrawFocus = 128,
        AfterDrawElement = 256
    }

    public enum TextFlowDirection { Horizontal, Vertical }
}
