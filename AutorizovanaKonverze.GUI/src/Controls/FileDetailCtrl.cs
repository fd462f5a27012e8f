/*
 * Shows and edits the details of one cFileInfo in a Windows Forms control. FillControl copies a
 * file's values into the editors and remembers the object, LoadFromControl writes the edited
 * values back into that same object, and ClearControl forgets it. ConversionType and
 * SetConversionForApplicant choose the layout, which changes only when SetVisibleItems runs. LE
 * shows the protective-mark list, and applicant mode swaps txtOU for a combo of Zadatel names
 * loaded from the database. In applicant mode, reading back a name not yet in the combo also
 * inserts it into the database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;

namespace AutorizovanaKonverze.GUI.Controls
{
    /// <summary>
    /// Detail jednoho souboru konverze (cFileInfo): počet stran a listů, označení vstupu, data,
    /// organizační jednotka nebo žadatel, poznámka a u LE ochranné prvky.
    /// </summary>
    public class FileDetailCtrl : UserControl
    {
        /// <summary>
        /// The item texts are also the values kept in ProtectiveMarks; "Jiné" is looked up by its
        /// text to enable the free-text box.
        /// </summary>
        private static readonly string[] protectiveMarkNames = { "Vodoznak", "Ochranná vlákna", "Hologram", "Mikrotisk", "Jiné" };

        /// <summary>
        /// The object last passed to FillControl; LoadFromControl updates it in place, so fields
        /// the control does not show keep their values.
        /// </summary>
        private cFileInfo fileInfo;
        /// <summary>
        /// Read by SetVisibleItems and LoadFromControl; a change has no visible effect until
        /// SetVisibleItems is called.
        /// </summary>
        private bool conversionForApplicant;

        private readonly NumericUpDown numPages = new NumericUpDown();
        private readonly NumericUpDown numSheets = new NumericUpDown();
        private readonly TextBox txtInputLabel = new TextBox();
        private readonly DateTimePicker dtSignitureDate = new DateTimePicker();
        private readonly DateTimePicker dtConversionDate = new DateTimePicker();
        private readonly Label lbOU = new Label();
        private readonly TextBox txtOU = new TextBox();
        private readonly ComboBox cmbApplicant = new ComboBox();
        private readonly TextBox txtNote = new TextBox();
        private readonly Label lbMarks = new Label();
        private readonly CheckedListBox lstMarks = new CheckedListBox();
        private readonly TextBox txtAnotherMarks = new TextBox();
        // Chyba poslední konverze souboru (např. odpověď služby Czech POINT), kterou ConversionDialog
        // po doběhnutí konverze zobrazí přes FillControl.
        private readonly Label lbError = new Label();

        public eConversionType ConversionType { get; set; }

        public FileDetailCtrl()
        {
            // Upper bounds for the spinners; FillControl clamps incoming counts into 0..100000
            // because setting Value outside the range throws.
            numPages.Maximum = 100000;
            numSheets.Maximum = 100000;
            // The check box lets the date be left empty; unchecked reads back as null.
            dtSignitureDate.ShowCheckBox = true;
            dtSignitureDate.Checked = false;
            cmbApplicant.DropDownStyle = ComboBoxStyle.DropDown;
            txtNote.Multiline = true;
            lstMarks.Items.AddRange(protectiveMarkNames);
            lstMarks.CheckOnClick = true;

            int y = 8;
            AddRow("Počet stran:", numPages, ref y);
            AddRow("Počet listů:", numSheets, ref y);
            AddRow("Označení vstupu:", txtInputLabel, ref y);
            AddRow("Datum sepsání:", dtSignitureDate, ref y);
            AddRow("Datum konverze:", dtConversionDate, ref y);
            lbOU.Text = "Organizační jednotka:";
            AddRow(lbOU, txtOU, ref y);
            // The combo sits exactly over txtOU; SetVisibleItems shows only one of them, and both
            // share the label lbOU.
            cmbApplicant.Location = txtOU.Location;
            cmbApplicant.Width = txtOU.Width;
            Controls.Add(cmbApplicant);
            txtNote.Height = 40;
            AddRow("Poznámka:", txtNote, ref y);
            // The error label goes below the last row, at the y reached after the note box.
            lbError.Location = new Point(8, y);
            lbError.Size = new Size(540, 30);
            lbError.ForeColor = Color.Red;
            Controls.Add(lbError);

            lbMarks.Text = "Ochranné prvky:";
            lbMarks.Location = new Point(340, 8);
            lbMarks.AutoSize = true;
            lstMarks.Location = new Point(340, 30);
            lstMarks.Size = new Size(200, 100);
            txtAnotherMarks.Location = new Point(340, 136);
            txtAnotherMarks.Width = 200;
            Controls.Add(lbMarks);
            Controls.Add(lstMarks);
            Controls.Add(txtAnotherMarks);
            // ItemCheck fires before the state changes, so IsAnotherMarkChecked uses e.NewValue
            // for the item being clicked and the current state for the others.
            lstMarks.ItemCheck += (s, e) => txtAnotherMarks.Enabled = IsAnotherMarkChecked(e);
            txtAnotherMarks.Enabled = false;
        }

        private void AddRow(string caption, Control editor, ref int y)
        {
            AddRow(new Label { Text = caption }, editor, ref y);
        }

        private void AddRow(Label label, Control editor, ref int y)
        {
            label.Location = new Point(8, y + 3);
            label.AutoSize = true;
            editor.Location = new Point(150, y);
            editor.Width = 180;
            Controls.Add(label);
            Controls.Add(editor);
            // E.g. the 40-pixel note box advances y by 46, while a 20-pixel box advances it by 28.
            y += Math.Max(editor.Height, 22) + 6;
        }

        private bool IsAnotherMarkChecked(ItemCheckEventArgs e)
        {
            // "Jiné" is found by text, so its position in protectiveMarkNames does not matter.
            int another = lstMarks.Items.IndexOf("Jiné");
            return e.Index == another ? e.NewValue == CheckState.Checked : lstMarks.GetItemChecked(another);
        }

        /// <summary>
        /// Konverze na žádost: místo organizační jednotky se vybírá žadatel.
        /// </summary>
        public void SetConversionForApplicant(bool forApplicant)
        {
            conversionForApplicant = forApplicant;
        }

        public void SetVisibleItems()
        {
            bool le = ConversionType == eConversionType.LE;
            lbMarks.Visible = le;
            lstMarks.Visible = le;
            txtAnotherMarks.Visible = le;

            txtOU.Visible = !conversionForApplicant;
            cmbApplicant.Visible = conversionForApplicant;
            lbOU.Text = conversionForApplicant ? "Žadatel:" : "Organizační jednotka:";
            // The names are reloaded on each call, so the list reflects the database at the time
            // the layout is set.
            if (conversionForApplicant)
                LoadApplicants();
        }

        private void LoadApplicants()
        {
            // Cleared first so repeated calls do not duplicate names.
            cmbApplicant.Items.Clear();
            foreach (var applicant in DatabaseOperation.GetApplicants())
                cmbApplicant.Items.Add(applicant.Zadatel1);
        }

        public void Disable()
        {
            Enabled = false;
        }

        public void Enable()
        {
            Enabled = true;
        }

        public void FillControl(cFileInfo info)
        {
            fileInfo = info;
            // Clamping keeps out-of-range counts from throwing; e.g. -3 shows as 0 and 250000 as
            // 100000.
            numPages.Value = Math.Min(numPages.Maximum, Math.Max(0, info.PagesCount));
            numSheets.Value = Math.Min(numSheets.Maximum, Math.Max(0, info.SheetsCount));
            txtInputLabel.Text = info.InputLabel ?? string.Empty;
            // The check box mirrors whether a date exists; Value is set only when there is one.
            dtSignitureDate.Checked = info.SignitureDate.HasValue;
            if (info.SignitureDate.HasValue)
                dtSignitureDate.Value = info.SignitureDate.Value;
            // A DateTime at or below the picker's MinDate, such as the default value, would throw
            // if assigned, so the picker keeps its current value instead.
            if (info.ConversionDate > dtConversionDate.MinDate)
                dtConversionDate.Value = info.ConversionDate;
            txtOU.Text = info.OU ?? string.Empty;
            // OU fills both editors, so the same text shows whichever of them is visible.
            cmbApplicant.Text = info.OU ?? string.Empty;
            txtNote.Text = info.note ?? string.Empty;
            for (int i = 0; i < lstMarks.Items.Count; i++)
                lstMarks.SetItemChecked(i, info.ProtectiveMarks != null && info.ProtectiveMarks.Contains((string)lstMarks.Items[i]));
            txtAnotherMarks.Text = info.anotherProtectiveMarks ?? string.Empty;
            // Only files in the error state show their message; any other state clears the label.
            lbError.Text = info.State == eFileState.Error ? info.ErrorMessage : string.Empty;
        }

        public void ClearControl()
        {
            fileInfo = null;
            numPages.Value = 0;
            numSheets.Value = 0;
            txtInputLabel.Text = string.Empty;
            dtSignitureDate.Checked = false;
            dtConversionDate.Value = DateTime.Now;
            txtOU.Text = string.Empty;
            cmbApplicant.Text = string.Empty;
            txtNote.Text = string.Empty;
            for (int i = 0; i < lstMarks.Items.Count; i++)
                lstMarks.SetItemChecked(i, false);
            txtAnotherMarks.Text = string.Empty;
            lbError.Text = string.Empty;
        }

        /// <summary>
        /// Vrátí celý cFileInfo vyplněného souboru, včetně položek, které ovládací prvek nezobrazuje.
        /// </summary>
        public cFileInfo LoadFromControl()
        {
            // Without a prior FillControl a new cFileInfo is made, holding only what the control
            // shows.
            cFileInfo info = fileInfo ?? new cFileInfo();
            info.PagesCount = (int)numPages.Value;
            info.SheetsCount = (int)numSheets.Value;
            info.InputLabel = txtInputLabel.Text;
            // An unchecked date box reads back as null, matching how FillControl shows a missing
            // date.
            info.SignitureDate = dtSignitureDate.Checked ? dtSignitureDate.Value : (DateTime?)null;
            info.ConversionDate = dtConversionDate.Value;
            info.note = txtNote.Text;
            if (conversionForApplicant)
            {
                info.OU = cmbApplicant.Text;
                // An empty name or one already listed is not inserted; a new name is added to the
                // combo only when InsertApplicant returns true.
                if (info.OU.Length > 0 && !cmbApplicant.Items.Contains(info.OU) && DatabaseOperation.InsertApplicant(info.OU))
                    cmbApplicant.Items.Add(info.OU);
            }
            else
                info.OU = txtOU.Text;
            // For EL the marks already on the object are left as they were.
            if (ConversionType == eConversionType.LE)
            {
                // A new list replaces the old one, so marks that are no longer checked are
                // dropped.
                info.ProtectiveMarks = new List<string>();
                foreach (object mark in lstMarks.CheckedItems)
                    info.ProtectiveMarks.Add((string)mark);
                info.anotherProtectiveMarks = txtAnotherMarks.Text;
            }
            return info;
        }
    }
}
