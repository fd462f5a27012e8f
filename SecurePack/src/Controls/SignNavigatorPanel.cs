/*
 * Adapts the date-range navigator panel to the signing log by relabelling its two counters and
 * exposing write-only properties that show the counts as text.
 */
using System.ComponentModel;

namespace SecurePack.Controls
{
    /// <summary>
    /// Navigační panel podpisové knihy: počty podpisových akcí a filtr podle data podpisu.
    /// </summary>
    public class SignNavigatorPanel : DateRangeNavigatorPanel
    {
        public SignNavigatorPanel()
        {
            lblTotal.LabelText = "Podpisových akcí celkem:";
            lblActualView.LabelText = "V aktuálním pohledu:";
            Name = "SignNavigatorPanel";
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _SignActionsTotal
        {
            // Each set replaces the label's text with the number's string form; the value cannot
            // be read back.
            set { lblTotal.Value = value.ToString(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _SignActionsActualView
        {
            set { lblActualView.Value = value.ToString(); }
        }
    }
}
