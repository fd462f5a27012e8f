/*
 * Edits the stored default conversion settings in a Windows Forms control. LoadFromDb reads a
 * ConversionInfo through DatabaseOperation, creates missing Dolozka and Evidence parts and shows
 * the values. GetConversionInfo writes the edited values back into that same object, and the save
 * button passes it to DatabaseOperation.SaveConversionSettings. ConversionType decides whether the
 * template box shows and edits Overeni_le or Overeni_el. It must be set before LoadFromDb and left
 * unchanged until the settings are read back, or the text is written into the other template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;

namespace AutorizovanaKonverze.GUI.Controls
{
    /// <summary>
    /// Výchozí údaje konverze (doložka a evidence) uložené v databázi: typ konverze, označení
    /// vstupu, správní poplatek, osvobození, důvod a číslo dokladu, šablona ověřovací doložky.
    /// </summary>
    public class ConversionSettingsCtrl : UserControl
    {
        /// <summary>
        /// Kept between load and save, so values the control does not show, such as the other
        /// conversion type's template, survive a round trip.
        /// </summary>
        private ConversionInfo conversionInfo;

        private readonly ComboBox cmbTypKonverze = new ComboBox();
        private readonly TextBox txtOznaceniVstupu = new TextBox();
        private readonly TextBox txtSpravniPoplatek = new TextBox();
        private readonly CheckBox chkOsvobozeno = new CheckBox();
        private readonly TextBox txtDuvod = new TextBox();
        private readonly TextBox txtCisloDokladu = new TextBox();
        private readonly TextBox txtSablona = new TextBox();
        private readonly Button btnSave = new Button();

        public eConversionType ConversionType { get; set; }

        public ConversionSettingsCtrl()
        {
            cmbTypKonverze.DropDownStyle = ComboBoxStyle.DropDownList;
            // The item strings are also the stored values: SelectedItem is matched against
            // Dolozka.Typ_konverze on load and copied back on save.
            cmbTypKonverze.Items.AddRange(new object[] { "z moci úřední", "na žádost" });
            chkOsvobozeno.Text = "Osvobozeno od poplatku";
            txtSablona.Multiline = true;
            txtSablona.ScrollBars = ScrollBars.Vertical;
            btnSave.Text = "Uložit jako výchozí";
            btnSave.AutoSize = true;
            // Saving goes through GetConversionInfo, so a click before LoadFromDb first loads from
            // the database and then overwrites those values with the current box contents.
            btnSave.Click += (s, e) => DatabaseOperation.SaveConversionSettings(GetConversionInfo());

            // The left column starts at x 8; the template box gets its own column at x 330 with a
            // separate y, so it sits beside the other rows.
            int y = 8;
            AddRow("Typ konverze:", cmbTypKonverze, 8, ref y);
            AddRow("Označení vstupu:", txtOznaceniVstupu, 8, ref y);
            AddRow("Správní poplatek:", txtSpravniPoplatek, 8, ref y);
            AddRow(string.Empty, chkOsvobozeno, 8, ref y);
            AddRow("Důvod:", txtDuvod, 8, ref y);
            AddRow("Číslo dokladu:", txtCisloDokladu, 8, ref y);
            int y2 = 8;
            txtSablona.Height = 140;
            AddRow("Šablona doložky:", txtSablona, 330, ref y2);
            // The button goes below the template: after that row y2 is 8 + 140 + 6 = 154.
            btnSave.Location = new Point(430, y2);
            Controls.Add(btnSave);
        }

        private void AddRow(string caption, Control editor, int x, ref int y)
        {
            // The label is set 3 pixels lower to line up with the editor's text; the editor starts
            // at x + 110 with a fixed width of 190.
            Controls.Add(new Label { Text = caption, Location = new Point(x, y + 3), AutoSize = true });
            editor.Location = new Point(x + 110, y);
            editor.Width = 190;
            Controls.Add(editor);
            // Rows advance by the editor height, at least 22, plus 6; e.g. a 20-pixel text box
            // moves y by 28.
            y += Math.Max(editor.Height, 22) + 6;
        }

        /// <summary>
        /// Načte uložené výchozí nastavení konverze z databáze a zobrazí ho.
        /// </summary>
        public void LoadFromDb()
        {
            // A missing record yields a fresh ConversionInfo and missing parts are created, so
            // later code can use Dolozka and Evidence without null checks.
            conversionInfo = DatabaseOperation.LoadConversionSettings() ?? new ConversionInfo();
            if (conversionInfo.Dolozka == null)
                conversionInfo.Dolozka = new Dolozka();
            if (conversionInfo.Evidence == null)
                conversionInfo.Evidence = new Evidence();

            cmbTypKonverze.SelectedItem = conversionInfo.Dolozka.Typ_konverze;
            // When no item ends up selected, e.g. because the stored Typ_konverze is null on first
            // use, the first item is chosen.
            if (cmbTypKonverze.SelectedIndex < 0)
                cmbTypKonverze.SelectedIndex = 0;
            txtOznaceniVstupu.Text = conversionInfo.Evidence.Oznaceni_vstupu;
            txtSpravniPoplatek.Text = conversionInfo.Evidence.Spravni_poplatek;
            // Osvobozeno is stored as the text "ANO" or "NE"; any other value shows as unchecked.
            chkOsvobozeno.Checked = conversionInfo.Evidence.Osvobozeno == "ANO";
            txtDuvod.Text = conversionInfo.Evidence.Duvod;
            txtCisloDokladu.Text = conversionInfo.Evidence.Cislo_dokladu;
            txtSablona.Text = ConversionType == eConversionType.LE ? conversionInfo.Dolozka.Overeni_le : conversionInfo.Dolozka.Overeni_el;
        }

        /// <summary>
        /// Vrátí nastavení konverze s hodnotami zadanými v ovládacím prvku.
        /// </summary>
        public ConversionInfo GetConversionInfo()
        {
            // Loading first guarantees that Dolozka and Evidence exist before they are written.
            if (conversionInfo == null)
                LoadFromDb();
            conversionInfo.Dolozka.Typ_konverze = (string)cmbTypKonverze.SelectedItem;
            // Evidence keeps its own copy of Typ_konverze, set equal to the Dolozka value on every
            // read-back.
            conversionInfo.Evidence.Typ_konverze = conversionInfo.Dolozka.Typ_konverze;
            conversionInfo.Evidence.Oznaceni_vstupu = txtOznaceniVstupu.Text;
            conversionInfo.Evidence.Spravni_poplatek = txtSpravniPoplatek.Text;
            conversionInfo.Evidence.Osvobozeno = chkOsvobozeno.Checked ? "ANO" : "NE";
            conversionInfo.Evidence.Duvod = txtDuvod.Text;
            conversionInfo.Evidence.Cislo_dokladu = txtCisloDokladu.Text;
            if (ConversionType == eConversionType.LE)
                conversionInfo.Dolozka.Overeni_le = txtSablona.Text;
            else
                conversionInfo.Dolozka.Overeni_el = txtSablona.Text;
            return conversionInfo;
        }
    }
}
