using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
    /// <summary>
    /// Tlačítko aplikace: UltraButton bez obdélníku fokusu a bez obrysu.
    /// </summary>
    public class UltraButton2 : UltraButton
    {
        public UltraButton2()
        {
            this.ShowFocusRect = false;
            this.ShowOutline = false;
        }
    }
}
