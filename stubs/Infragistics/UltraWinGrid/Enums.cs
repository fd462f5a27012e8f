// Stands in for the enums of Infragistics.Win.UltraWinGrid (UltraGrid of the Infragistics WinForms suite),
// written from the callers. The grid keeps every value; UltraGrid applies those WinForms has a notion for.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, NoEdit, ActivateOnly, Disabled }
    public enum AllowAddNew { Default, No, Yes, TemplateOnTop, TemplateOnBottom, FixedAddRowOnTop, FixedAddRowOnBottom }
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowRowSummaries { Default, False, True, BasedOnDataType }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
    public enum CellHottrackInvalidationStyle { Default, Always, Never, OneCell }
    public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }
    public enum ColumnStyle { Default, Edit, EditButton, CheckBox, DropDown, DropDownList, DateTime, Image, Button, URL }
    public enum FilterEvaluationTrigger { Default, OnCellValueChange, OnLeaveCell, OnEnterKey, OnEnterKeyOrLeaveCell, OnLeaveRow }
    public enum FilterUIType { Default, HeaderIcons, FilterRow }
    public enum FixedHeaderIndicator { Default, Button, InSwapDropDown, None }
    public enum FixedRowSortOrder { Default, Display, Sorted, FixOrder, None }
    public enum GroupByRowInitialExpansionState { Default, Collapsed, Expanded }
    public enum GroupBySummaryDisplayStyle { Default, Text, SummaryCells, SummaryCellsAlwaysBelowDescription }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
    public enum HeaderPlacement { Default, RepeatOnBreak, OncePerRowIsland, OncePerGroupedRowIsland, FixedOnTop }
    public enum MergedCellStyle { Default, Never, OnlyWhenSorted, Always }
    public enum NewBandLoadStyle { Default, Show, Hide }
    public enum NewColumnLoadStyle { Default, Show, Hide }
    public enum RowFilterAction { Default, AppearancesOnly, DisableFilteredOutRows, HideFilteredOutRows }
    public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton, ColumnChooserButtonFixedSize }
    public enum RowSelectorNumberStyle { Default, None, RowIndex, VisibleIndex, ListIndex }
    public enum RowSizing { Default, Fixed, Free, AutoFixed, AutoFree, Synchronized }
    public enum RowSizingArea { Default, RowSelectorsOnly, RowBordersOnly, EntireRow, CellsOnly }
    public enum Scrollbars { Default, None, Horizontal, Vertical, Both, Automatic }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
    public enum ShowBandLabels { All, AllExceptBand0, None }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }
    public enum SortIndicator { None, Ascending, Descending, Disabled }
    public enum TabNavigation { NextCell, NextControl, NextControlOnLastCell }
    public enum ViewStyle { SingleBand, MultiBand }
    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy, Card }
}
