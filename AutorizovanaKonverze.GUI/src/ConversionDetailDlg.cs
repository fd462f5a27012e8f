/*
 * Shows one stored conversion as read-only text with a row of buttons underneath. The constructor
 * loads the record by its ID and takes the result GUID from it. It then builds the text through
 * Describe. The GUID decides which buttons exist: export, file view, preview and print appear only
 * when both the record and its GUID are present. Each click handler reads the same conversion and
 * guid fields and passes them to DocumentUtils.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Detail uložené konverze z knihy konverzí: údaje konverze, ověřovací doložka a evidence,
    /// tisk a náhled doložky, zobrazení a export uloženého dokumentu.
    /// </summary>
    public class ConversionDetailDlg : Form
    {
        /// <summary>
        /// Loaded once in the constructor. It is null when no conversion has the requested ID, and
        /// then only the not-found message and the close button appear.
        /// </summary>
        private readonly Konverze1 conversion;
        /// <summary>
        /// GUID of the stored result document. It stays null when the conversion, its result or the
        /// result's GUID is missing, and that hides every button except Zavřít.
        /// </summary>
        private readonly string guid;

        public ConversionDetailDlg(int conversionId)
        {
            conversion = DatabaseOperation.GetConversion(conversionId);
            if (conversion != null && conversion.VysledekKonverze != null)
                guid = conversion.VysledekKonverze.GUID;

            Text = "Detail konverze";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(640, 480);

            var info = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
            info.Text = conversion == null ? "Konverze nebyla nalezena." : Describe();

            // With RightToLeft flow the first button added, Zavřít, sits at the right edge and
            // each later button lands to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            AddButton(buttons, "Zavřít", (s, e) => Close());
            // guid can be non-null only when VysledekKonverze was present, so the preview and
            // print handlers can read its Dolozka_HTML.
            if (conversion != null && guid != null)
            {
                string documentName = "Doložka " + conversion.PoradoveCislo;
                AddButton(buttons, "Export", (s, e) => DocumentUtils.ExportFile(guid, conversion.VstupniDokument));
                AddButton(buttons, "Zobrazit soubor", (s, e) => DocumentUtils.ShowFile(guid));
                AddButton(buttons, "Náhled", (s, e) => DocumentUtils.ShowPreviewWindow(conversion.VysledekKonverze.Dolozka_HTML));
                AddButton(buttons, "Tisk", (s, e) => DocumentUtils.ShowPrintDialog(conversion.VysledekKonverze.Dolozka_HTML, documentName));
            }
            // The Fill text box is added before the bottom-docked panel. Docking therefore gives
            // the panel its strip first, and the text box fills only the remaining area.
            Controls.Add(info);
            Controls.Add(buttons);
        }

        private static void AddButton(Control parent, string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
        }

        /// <summary>
        /// Called only when conversion is non-null. Fields are concatenated as they are, so a null
        /// field leaves nothing after its label.
        /// </summary>
        private string Describe()
        {
            string nl = Environment.NewLine;
            string text = "Pořadové číslo: " + conversion.PoradoveCislo + nl
                + "Datum konverze: " + conversion.DatumKonverze + nl
                + "Vstupní dokument: " + conversion.VstupniDokument + nl
                + "Datum sepsání: " + conversion.DatumVstupnihoDokumentu + nl
                + "Organizační jednotka: " + conversion.OrganizacniJednotka + nl
                + "Uživatel: " + conversion.Uzivatel + nl
                + "Poplatek: " + conversion.Poplatek + nl
                + "Poznámka: " + conversion.Poznamka + nl;
            // The GUID, the verification URL, the clause and the record section appear only for
            // conversions that have a stored result.
            if (conversion.VysledekKonverze != null)
            {
                text += "GUID: " + guid + nl
                    + "Ověření: " + DatabaseOperation.GetCzechpointCheckUrl() + nl + nl
                    + "Ověřovací doložka:" + nl + conversion.VysledekKonverze.Dolozka + nl + nl
                    + "Evidence:" + nl + conversion.VysledekKonverze.Evidence;
            }
            return text;
        }
    }
}
