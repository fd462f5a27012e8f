/*
 * Holds one shared draw filter, created on first read of HideFocusRect, that stops Infragistics
 * elements from drawing their focus rectangle.
 */
namespace SecurePack.Logic
{
    public static class AppUITweaks
    {
        private static NoFocusRect m_NoFocusRect;
        public static NoFocusRect HideFocusRect
        {
            get
            {
                if (m_NoFocusRect == null)
                {
                    m_NoFocusRect = new NoFocusRect();
                }
                return m_NoFocusRect;
            }
        }

        public class NoFocusRect : Infragistics.Win.IUIElementDrawFilter
        {
            public bool DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
            {
                // Returning true tells the library that this phase has been handled, so the
                // default focus rectangle is skipped.
                return true;
            }

            public Infragistics.Win.DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
            {
                // Only the phase just before focus drawing is filtered, so all other drawing stays
                // unchanged.
                return Infragistics.Win.DrawPhase.BeforeDrawFocus;
            }
        }
    }
}
