/*
 * Sets the captions of the inherited total and current-view labels. It also offers two write-only
 * count properties that show their value as text in those labels.
 */
using System.ComponentModel;

namespace SecurePack.Controls
{
    /// <summary>
    /// Navigační panel ověřovací knihy: počty ověřovacích akcí a filtr podle data ověření.
    /// </summary>
    public class VerificationNavigatorPanel : DateRangeNavigatorPanel
    {
        public VerificationNavigatorPanel()
        {
            lblTotal.LabelText = "Ověřovacích akcí celkem:";
            lblActualView.LabelText = "V aktuálním pohledu:";
            Name = "VerificationNavigatorPanel";
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _VerificationActionsTotal
        {
            // Write-only; the count appears as int.ToString text, for example 1500 as "1500".
            set { lblTotal.Value = value.ToString(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _VerificationActionsActualView
        {
            set { lblActualView.Value = value.ToString(); }
        }
    }
}
