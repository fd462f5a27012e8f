/*
 * Replaces the built-in UI text of four Infragistics libraries (grid, print preview, toolbars
 * manager and explorer bar) with Czech strings. LocalizeAllResourceStrings is the only public
 * entry. It calls four private methods, and each first points the shared rc field at one library's
 * resource customizer and then writes key/text pairs into it. Because rc is reassigned at the
 * start of each method, a method must set it before its first SetCustomizedString call, or its
 * strings land in another library's customizer.
 */
namespace SecurePack.Localization
{
    public static class InfragisticsAssemblyLocalization
    {
        /// <summary>
        /// Holds the customizer of the library being localized at the moment. After
        /// LocalizeAllResourceStrings finishes, it still points at the explorer bar's customizer.
        /// </summary>
        private static Infragistics.Shared.ResourceCustomizer rc;

        /// <summary>
        /// Each call targets a different library's customizer, so the four calls don't depend on
        /// one another's results. Adding a library means adding one more method of the same shape
        /// and calling it here.
        /// </summary>
        public static void LocalizeAllResourceStrings()
        {
            LocalizeResourceStrings_WinGrid();
            LocalizeResourceStrings_WinPrintPreviewDialog();
            LocalizeResourceStrings_WinToolbarsManager();
            LocalizeResourceStrings_WinExplorerBar();
        }

        /// <summary>
        /// Grid strings cover tooltips, the row filter drop-down and its operators, the custom
        /// filter dialog, the group-by prompt and the column chooser caption.
        /// </summary>
        private static void LocalizeResourceStrings_WinGrid()
        {
            rc = Infragistics.Win.UltraWinGrid.Resources.Customizer;

            // The first argument is the library's own resource key and must match it exactly. The
            // second is the text shown in its place.
            rc.SetCustomizedString("ColumnChooserButtonToolTip", "Klikněte zde pro výběr zobrazených sloupců.");
            rc.SetCustomizedString("FilterClearButtonToolTip_RowSelector", "Klikněte zde pro zrušení všech filtrovacích kritérií.");
            // {0} is a format placeholder that the library fills with the column, so any edit to
            // this text must keep it.
            rc.SetCustomizedString("FilterClearButtonToolTip_FilterCell", "Klikněte zde pro zrušení filtrovacích kritérií pro sloupec: {0}.");

            // Parenthesised texts mark the special entries of the filter drop-down (non-blank,
            // custom and blank), which sit apart from the real cell values listed there.
            rc.SetCustomizedString("RowFilterDropDownNonBlanksItem", "(Neprázdné)");
            rc.SetCustomizedString("RowFilterDropDownCustomItem", "(Vlastní)");
            rc.SetCustomizedString("RowFilterDropDownBlanksItem", "(Prázdné)");
            // Comparison operators offered in the filter drop-down, in the order equals, greater,
            // greater-or-equal, less, less-or-equal, like, regex match and not-equals.
            rc.SetCustomizedString("RowFilterDropDownEquals", "Rovná se");
            rc.SetCustomizedString("RowFilterDropDownGreaterThan", "Větší než");
            rc.SetCustomizedString("RowFilterDropDownGreaterThanOrEqualTo", "Větší než nebo rovno");
            rc.SetCustomizedString("RowFilterDropDownLessThan", "Menší než");
            rc.SetCustomizedString("RowFilterDropDownLessThanOrEqualTo", "Menší než nebo rovno");
            rc.SetCustomizedString("RowFilterDropDownLike", "Jako");
            rc.SetCustomizedString("RowFilterDropDownMatch", "Odpovídá regulárnímu výrazu");
            rc.SetCustomizedString("RowFilterDropDownNotEquals", "Nerovná se");
            rc.SetCustomizedString("RowFilterDialogTitlePrefix", "Zadejte filtrovací kritéria pro sloupec:");
            // Text-matching operators. Each positive form (contains, ends with, starts with) is
            // paired with its negated form.
            rc.SetCustomizedString("RowFilterDropDown_Operator_Contains", "Obsahuje");
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotContain", "Neobsahuje");
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotEndWith", "Nekončí na");
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotMatch", "Neodpovídá");
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotStartWith", "Nezačíná na");
            rc.SetCustomizedString("RowFilterDropDown_Operator_EndsWith", "Končí na");
            rc.SetCustomizedString("RowFilterDropDown_Operator_StartsWith", "Začíná na");
            rc.SetCustomizedString("RowFilterDropDown_Operator_NotLike", "Ne jako");
            // Label used in the filter dialog for database null values, kept distinct from the
            // blank and empty-text entries set just below.
            rc.SetCustomizedString("RowFilterDialogDBNullItem", "(Nic)");
            rc.SetCustomizedString("RowFilterDialogOperandHeaderCaption", "Operand");
            rc.SetCustomizedString("RowFilterDialogOperatorHeaderCaption", "Operátor");
            rc.SetCustomizedString("RowFilterDialogBlanksItem", "(Prázdné)");
            rc.SetCustomizedString("RowFilterDialogEmptyTextItem", "(Prázdný text)");
            // The ampersand marks the keyboard mnemonic: "&OK" gives Alt+O and "&Zrušit" gives
            // Alt+Z. Changing the text should keep exactly one ampersand before a letter that is
            // unique in the dialog.
            rc.SetCustomizedString("FilterDialogOkButtonText", "&OK");
            rc.SetCustomizedString("FilterDialogCancelButtonText", "&Zrušit");
            rc.SetCustomizedString("FilterDialogDeleteButtonText", "Smazat podmínku");
            rc.SetCustomizedString("FilterDialogAddConditionButtonText", "Přidat podmínku");
            // AccessibleDescription texts are not shown on screen. Accessibility tools such as
            // screen readers read them.
            rc.SetCustomizedString("FilterDialogAndRadio_AccessibleDescription", "Kombinovat podmínky s logickým A");
            rc.SetCustomizedString("FilterDialogOrRadio_AccessibleDescription", "Kombinovat podmínky s logickým NEBO");
            rc.SetCustomizedString("FilterDialogOrRadioText", "Podmínky NEBO");
            rc.SetCustomizedString("FilterDialogAndRadioText", "Podmínky A ZÁROVEŇ");
            rc.SetCustomizedString("FilterDialogOkButtonNoFiltersText", "Bez filtrů");
            // Prompt shown in the empty group-by box of the grid.
            rc.SetCustomizedString("GroupByBoxDefaultPrompt", "Pro seskupení dle sloupce sem přetáhněte jeho záhlaví.");
            rc.SetCustomizedString("ColumnChooserDialogCaption", "Výběr sloupců");
        }

        /// <summary>
        /// Print preview strings come mostly in pairs: a visible tool caption, plus an
        /// _AccessibleDescription variant for the same tool.
        /// </summary>
        private static void LocalizeResourceStrings_WinPrintPreviewDialog()
        {
            rc = Infragistics.Win.Printing.Resources.Customizer;

            // Describes the snapshot tool, which copies the preview to the clipboard. Its visible
            // caption is set further down under PrintPreview_Tool_Snapshot_Tool.
            rc.SetCustomizedString("PrintPreview_Tool_Snapshot_Tool_AccessibleDescription", "Uloží snímek náhledu do schránky");
            rc.SetCustomizedString("PrintPreview_Tool_Print", "Tisk");
            // ClosePreview and Exit get identical caption and description texts, so both ways of
            // leaving the preview read the same.
            rc.SetCustomizedString("PrintPreview_Tool_ClosePreview", "Zavřít");
            rc.SetCustomizedString("PrintPreview_Tool_ClosePreview_AccessibleDescription", "Zavřít okno náhledu");
            rc.SetCustomizedString("PrintPreview_Tool_Continuous", "Zobrazovat stránky průběžně");
            rc.SetCustomizedString("PrintPreview_Tool_Continuous_AccessibleDescription", "Při rolování zobrazovat stránky průběžně");
            rc.SetCustomizedString("PrintPreview_Tool_Current_Page", "Aktuální stránka");
            rc.SetCustomizedString("PrintPreview_Tool_Current_Page_AccessibleDescription", "Aktuálně zobrazená stránka v náhledu");
            rc.SetCustomizedString("PrintPreview_Tool_Dynamic_Zoom_Tool", "Dynamický zoom");
            rc.SetCustomizedString("PrintPreview_Tool_Dynamic_Zoom_Tool_AccessibleDescription", "Pro přiblížení nebo oddálení použijte myš");
            rc.SetCustomizedString("PrintPreview_Tool_Enlarge_Page_Thumbnails", "Zvětšit miniatury");
            rc.SetCustomizedString("PrintPreview_Tool_Enlarge_Page_Thumbnails_AccessibleDescription", "Zvětšit miniatury stránek");
            rc.SetCustomizedString("PrintPreview_Tool_Exit", "Zavřít");
            rc.SetCustomizedString("PrintPreview_Tool_Exit_AccessibleDescription", "Zavřít okno náhledu");
            rc.SetCustomizedString("PrintPreview_Tool_File", "Soubor");
            rc.SetCustomizedString("PrintPreview_Tool_File_AccessibleDescription", "Položka nabídky Soubor");
            rc.SetCustomizedString("PrintPreview_Tool_First_Page", "První stránka");
            rc.SetCustomizedString("PrintPreview_Tool_First_Page_AccessibleDescription", "Zobrazit první stránku");
            rc.SetCustomizedString("PrintPreview_Tool_Go_To", "Přejít na");
            rc.SetCustomizedString("PrintPreview_Tool_Go_To_AccessibleDescription", "Přejít na jinou stránku");
            rc.SetCustomizedString("PrintPreview_Tool_Hand_Tool", "Nástroj ručička");
            rc.SetCustomizedString("PrintPreview_Tool_Hand_Tool_AccessibleDescription", "Umožní rolovat pomocí myši");
            rc.SetCustomizedString("PrintPreview_Tool_Last_Page", "Poslední stránka");
            rc.SetCustomizedString("PrintPreview_Tool_Last_Page_AccessibleDescription", "Zobrazit poslední stránku");
            // Both {0} and {1} are filled by the library with two numbers from the page-grid
            // picker. With 2 and 3 the text reads "2 x 3 Stránky".
            rc.SetCustomizedString("PreviewRowColSelection_SelectedPages", "{0} x {1} Stránky");
            rc.SetCustomizedString("PrintPreview_Tool_Thumbnails", "Miniatury");
            rc.SetCustomizedString("AccessibleDescription_StatusBar", "Stavový řádek");
            rc.SetCustomizedString("PrintPreview_ToolCategory_Context_Menus", "Kontextové menu");
            // The library fills {0} with the current page and {1} with the page count. Page 3 of
            // 10 shows as "Stránka: 3 z 10".
            rc.SetCustomizedString("StatusBar_Page_X_OF_X", "Stránka: {0} z {1}");
            // The status-bar instruction texts below explain the mouse gestures of the active
            // tool. Each key matches one tool: snapshot, zoom in, zoom out, hand and dynamic zoom.
            rc.SetCustomizedString("StatusBar_SnapShot_Instructions", "Kliknutím zkopírujete celou oblast do schránky, stisknutím tlačítka myši a tažením pouze daný výběr");
            rc.SetCustomizedString("StatusBar_ZoomIn_Instructions", "Stisknutím tlačítka myši a tažením přiblížíte pohled nebo pouhým kliknutím jej přiblížíte o jednu úroveň");
            rc.SetCustomizedString("StatusBar_ZoomOut_Instructions", "Stisknutím tlačítka myši a tažením oddálíte pohled nebo pouhým kliknutím jej oddálíte o jednu úroveň");
            rc.SetCustomizedString("StatusBar_Hand_Instructions", "Stisknutím tlačítka myši a tažením rolujete obsah stránky");
            rc.SetCustomizedString("StatusBar_DynamicZoom_Instructions", "Stisknutím tlačítka myši a tažením nahoru pohled přiblížíte, tažením dolů jej oddálíte");
            rc.SetCustomizedString("PrintPreview_Tool_Reduce_Page_Thumbnails", "Zmenšit miniatury");
            rc.SetCustomizedString("PrintPreview_Tool_Reduce_Page_Thumbnails_AccessibleDescription", "Zmenšit miniatury stránek");
            rc.SetCustomizedString("PrintPreview_Tool_Page_Layout", "Rozvržení stránky");
            rc.SetCustomizedString("PreviewRowColSelection_Cancel", "Zrušit");
            rc.SetCustomizedString("PrintPreview_ToolTip_ClosePreview", "Zavřít náhled");
            rc.SetCustomizedString("PrintPreview_Tool_Snapshot_Tool", "Nástroj snímek");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_In", "Přiblížit");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_In_AccessibleDescription", "Přiblížit náhled");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_In_Tool", "Nástroj příblížení");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_In_Tool_AccessibleDescription", "Použijte myš pro přiblížení náhledu");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_Increments", "Úrovně přiblížení");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_Out", "Oddálit");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_Out_AccessibleDescription", "Oddálit náhled");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_Out_Tool", "Nástroj oddálení");
            rc.SetCustomizedString("PrintPreview_Tool_Zoom_Out_Tool_AccessibleDescription", "Použijte myš pro oddálení náhledu");
            rc.SetCustomizedString("PrintPreview_DialogCaption", "Náhled tisku");
            // The trailing ellipsis follows the Windows convention for a command that opens a
            // further dialog (here page setup).
            rc.SetCustomizedString("PrintPreview_Tool_Page_Setup", "Nastavení stránky...");
            rc.SetCustomizedString("PrintPreview_Tool_Page_Setup_AccessibleDescription", "Zobrazit dialog nastavení stránky");
            rc.SetCustomizedString("PrintPreview_Tool_View", "Pohled");
            rc.SetCustomizedString("PrintPreview_Tool_Page_Width", "Šířka stránky");
            // The zoom-list items and the matching tools further down (Margin_Width, Whole_Page)
            // get the same texts, so the list and the tools agree.
            rc.SetCustomizedString("PrintPreview_ZoomListItem_MarginWidth", "Na šířku okrajů");
            rc.SetCustomizedString("PrintPreview_ZoomListItem_PageWidth", "Na šířku stránky");
            rc.SetCustomizedString("PrintPreview_ZoomListItem_WholePage", "Celou stránku");
            rc.SetCustomizedString("PrintPreview_Tool_Previous_Page", "Předchozí stránka");
            rc.SetCustomizedString("PrintPreview_Tool_Next_Page", "Následující stránka");
            rc.SetCustomizedString("PrintPreview_Tool_Previous_View", "Předchozí pohled");
            rc.SetCustomizedString("PrintPreview_Tool_Previous_View_AccessibleDescription", "Zobrazí předchozí pohled v historii pohledů");
            rc.SetCustomizedString("PrintPreview_Tool_Next_View", "Následující pohled");
            rc.SetCustomizedString("PrintPreview_Tool_Next_View_AccessibleDescription", "Zobrazí následující pohled v historii pohledů");
            rc.SetCustomizedString("PrintPreview_Tool_Next_Page_AccessibleDescription", "Zobrazit další stránku pohledu");
            rc.SetCustomizedString("PrintPreview_Tool_Previous_Page_AccessibleDescription", "Zobrazit předchozí stránku pohledu");
            rc.SetCustomizedString("CustomizeImg_ToolBar_Standard", "Standardní");
            rc.SetCustomizedString("PrintPreview_Tool_Tools", "Nástroje");
            rc.SetCustomizedString("PrintPreview_Tool_Show_Page_Numbers", "Zobrazovat čísla stránek");
            rc.SetCustomizedString("PrintPreview_Tool_Whole_Page", "Celou stránku");
            rc.SetCustomizedString("PrintPreview_Tool_Margin_Width", "Na šířku okrajů");
            // The trailing colon suits a label placed in front of the zoom value box.
            rc.SetCustomizedString("PrintPreview_Tool_Zoom", "Lupa:");
        }

        /// <summary>
        /// Toolbars manager strings cover the toolbar context menu and the ribbon with its quick
        /// access toolbar.
        /// </summary>
        private static void LocalizeResourceStrings_WinToolbarsManager()
        {
            rc = Infragistics.Win.UltraWinToolbars.Resources.Customizer;

            rc.SetCustomizedString("LockToolbars", "Uzamknout panel nástrojů");
            rc.SetCustomizedString("Customize", "Upravit");
            rc.SetCustomizedString("QuickCustomizeToolTipXP", "Volby panelu nástrojů");
            rc.SetCustomizedString("CustomizeImg_Tool_View", "Zobrazení");
            rc.SetCustomizedString("ResetToolbar", "Obnovit panel nástrojů");
            rc.SetCustomizedString("AddRemoveButtons", "Přidat nebo odebrat tlačítka");
            // The short "Customize" variants are for the quick-customize menu. The longer
            // QuickAccessToolbarAboveRibbon/BelowRibbon texts spell out the whole toolbar name.
            rc.SetCustomizedString("QuickAccessToolbarBelowRibbonCustomize", "Umístit pod Ribbon");
            rc.SetCustomizedString("QuickAccessToolbarAboveRibbonCustomize", "Umístit nad Ribbon");
            rc.SetCustomizedString("QatQuickCustomizeHeader", "Upravit panel nástrojů pro rychlý přístup");
            rc.SetCustomizedString("QatQuickCustomizeToolTip", "Upravit panel nástrojů pro rychlý přístup");
            rc.SetCustomizedString("MinimizeRibbon", "Minimalizovat Ribbon");
            rc.SetCustomizedString("QuickAccessToolbarAboveRibbon", "Umístit panel nástrojů pro rychlý přístup nad Ribbon");
            rc.SetCustomizedString("QuickAccessToolbarBelowRibbon", "Umístit panel nástrojů pro rychlý přístup pod Ribbon");
        }

        /// <summary>
        /// Explorer bar strings cover the navigation pane's overflow menu and its options dialog.
        /// </summary>
        private static void LocalizeResourceStrings_WinExplorerBar()
        {
            rc = Infragistics.Win.UltraWinExplorerBar.Resources.Customizer;

            rc.SetCustomizedString("NavigationQuickCustomizeMenu_ShowMoreButtons", "Zobrazit více tlačítek");
            rc.SetCustomizedString("NavigationQuickCustomizeMenu_ShowFewerButtons", "Zobrazit méně tlačítek");
            // The ellipsis marks the menu item that opens the options dialog, whose caption is set
            // on the next line without it.
            rc.SetCustomizedString("NavigationQuickCustomizeMenu_NavigationPaneOptions", "Možnosti navigačního panelu...");
            rc.SetCustomizedString("NavigationPaneOptionsDialog_Caption", "Možnosti navigačního panelu");
            rc.SetCustomizedString("NavigationQuickCustomizeMenu_AddOrRemoveButtons", "Přidat nebo odebrat tlačítka");
            rc.SetCustomizedString("NavigationPaneOptionsDialog_Label", "Zobrazovat v tomto pořadí");
            rc.SetCustomizedString("NavigationPaneOptionsDialog_CancelButton", "Zrušit");
            // Unlike the grid filter dialog's "&OK", this button text has no ampersand, so it gets
            // no mnemonic.
            rc.SetCustomizedString("NavigationPaneOptionsDialog_OKButton", "OK");
            rc.SetCustomizedString("NavigationQuickCustomizeButton_Tooltip", "Nastavení");
        }
    }
}
