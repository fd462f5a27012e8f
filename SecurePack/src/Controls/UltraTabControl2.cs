using Infragistics.Win.UltraWinTabControl;

namespace SecurePack.Controls
{
    /// <summary>
    /// Záložkový ovládací prvek aplikace (UltraTabControl se stejným chováním).
    /// </summary>
    public class UltraTabControl2 : UltraTabControl
    {
    }
}
