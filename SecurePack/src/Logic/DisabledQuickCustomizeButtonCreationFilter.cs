/*
 * A creation filter that removes the quick customize button from an explorer bar's navigation
 * overflow area. BeforeCreateChildElements returns false, so the library builds the child elements
 * as usual. AfterCreateChildElements then looks for the button among that area's descendants and
 * removes it from the child list. Parents of any other type are left alone.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinExplorerBar;

namespace SecurePack.Logic
{
    /// <summary>
    /// trida ktera zamezi vykreslovani quickCustomize tlacitka v UltraExplorerBaru
    /// </summary>
    public class DisabledQuickCustomizeButtonCreationFilter : Infragistics.Win.IUIElementCreationFilter
    {
        #region IUIElementCreationFilter Members
        void Infragistics.Win.IUIElementCreationFilter.AfterCreateChildElements(Infragistics.Win.UIElement parent)
        {
            // Get the quick customize button descendant.
            if (parent is Infragistics.Win.UltraWinExplorerBar.NavigationOverflowButtonAreaUIElement)
            {
                // GetDescendant searches the whole subtree, not just the direct children. The null
                // check covers the case where no such button was created.
                Infragistics.Win.UltraWinExplorerBar.NavigationOverflowQuickCustomizeButtonUIElement quickCustomizeButtonElement = parent.GetDescendant(typeof(Infragistics.Win.UltraWinExplorerBar.NavigationOverflowQuickCustomizeButtonUIElement)) as Infragistics.Win.UltraWinExplorerBar.NavigationOverflowQuickCustomizeButtonUIElement;

                if (quickCustomizeButtonElement != null)
                    parent.ChildElements.Remove(quickCustomizeButtonElement);
            }
        }

        bool Infragistics.Win.IUIElementCreationFilter.BeforeCreateChildElements(Infragistics.Win.UIElement parent)
        {
            return false;
        }
        #endregion // IUIElementCreationFilter Members
    }
}
