/*
 * Lists the conversions of one type in a grid and lets the user open a conversion's detail, show
 * its file or start a new conversion from a right-click menu or by double-clicking a row.
 * ConversionType should be set before the control loads and before LoadData, because both the
 * query and the new-conversion menu label depend on it. Each action reads the id from the hidden
 * idKonverze cell of the first selected row, with 0 meaning no selection. When a ShowDetail
 * handler is attached, detail requests go to it instead of the built-in detail dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AutorizovanaKonverze.Global;
using Infragistics.Win.UltraWinGrid;
using AutorizovanaKonverze.Database;

namespace AutorizovanaKonverze.GUI.Controls
{
    public partial class ConversionBook : UserControl
    {
        private eConversionType _conversionType;
        public eConversionType ConversionType
        {
            get { return _conversionType; }
            set { _conversionType = value; }
        }

        /// <summary>
        /// Handlers take no arguments, so a subscriber must call GetSelectedConversionID itself to
        /// learn which conversion to show.
        /// </summary>
        public delegate void ShowDetailDeleagate();
        public event ShowDetailDeleagate ShowDetail;
        public ConversionBook()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Replaces the grid's whole data source with a fresh query for the current type; call it
        /// again after changing ConversionType to refresh the list.
        /// </summary>
        public void LoadData()
        {
            conversionBookGrid.DataSource = DatabaseOperation.GetConversions(_conversionType);
        }


        /// <summary>
        /// Returns the id of the selected conversion, or 0 when no row is selected.
        /// </summary>
        public int GetSelectedConversionID()
        {
            return GetSelectedId();
        }
        private bool IsRowSelected()
        {
            if (conversionBookGrid.Selected.Rows.Count > 0)
            {
                return true;
            }
            else { return false; }
        }
        private int GetSelectedId()
        {
            if (IsRowSelected())
            {
                // int.Parse throws if the hidden id cell does not hold an integer.
                return int.Parse(conversionBookGrid.Selected.Rows[0].Cells["idKonverze"].Text);
            }
            else { return 0; }
        }
        /// <summary>
        /// Returns null when no row is selected, and that null is passed straight on to
        /// DocumentUtils.ShowFile.
        /// </summary>
        private string GetSelectedGuid()
        {
            int id = GetSelectedId();
            string guid = null;
            if (id != 0)
            {
                guid = DatabaseOperation.GetGuidByConversionID(id);
            }
            return guid;

        }

        private void ShowContextMenu(UltraGrid grid, ContextMenuStrip contextMenu, Point Location)
        {
            // Hit-tests the click point to find the row under the cursor; if the point hits no
            // row, or its id cell does not parse, nothing changes and no menu opens.
            Infragistics.Win.UIElement rowUIElement = grid.DisplayLayout.UIElement.ElementFromPoint(Location);
            UltraGridRow row = rowUIElement != null ? rowUIElement.GetContext(typeof(UltraGridRow)) as UltraGridRow : null;
            int idConversion;
            if (row != null && int.TryParse(row.Cells["idKonverze"].Text, out idConversion))
            {
                // Deselecting the old row first leaves the right-clicked row as Selected.Rows[0],
                // which the menu handlers read.
                if (IsRowSelected())
                {
                    grid.Selected.Rows[0].Activated = false;
                    grid.Selected.Rows[0].Selected = false;
                }
                row.Selected = true;
                row.Activated = true;
                contextMenu.Show(grid, Location);
            }
        }

        private void novaKonverze_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogManager.ShowConversionDialog(_conversionType);
        }

        /// <summary>
        /// Same decision as a row double-click: use the ShowDetail handler if one is attached,
        /// otherwise open the modal detail dialog.
        /// </summary>
        private void zobrazitDetail_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsRowSelected())
            {
                if (ShowDetail != null) { this.ShowDetail(); }
                else
                {
                    int idConvesion = GetSelectedId();
                    if (idConvesion != 0)
                    {
                        using (ConversionDetailDlg detailDlg = new ConversionDetailDlg(idConvesion))
                        {
                            detailDlg.ShowDialog();
                        }
                    }
                    else
                    {
                        SystemDialogs.ShowInfo("Není vybrána žádná konverze");
                    }
                
                }
            }
        }

        private void smazat_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show("Tato funkce není implementována","Informace", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void zobrazitSoubor_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocumentUtils.ShowFile(GetSelectedGuid());
        }

        private void ConversionBook_Load(object sender, EventArgs e)
        {
            if (_conversionType == eConversionType.LE)
            {
                // For example, "Nová konverze EL" becomes "Nová konverze LE"; the designer text
                // holds EL only once.
                novaKonverze_ToolStripMenuItem.Text = novaKonverze_ToolStripMenuItem.Text.Replace("EL", "LE");
            }
        }

        private void ConversionBookGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (IsRowSelected())
            {
                if (ShowDetail != null) { this.ShowDetail(); }
                else
                {
                    int idConvesion = GetSelectedId();
                    if (idConvesion != 0)
                    {
                        using (ConversionDetailDlg detailDlg = new ConversionDetailDlg(idConvesion))
                        {
                            detailDlg.ShowDialog();
                        }
                    }
                    else
                    {
                        SystemDialogs.ShowInfo("Není vybrána žádná konverze");
                    }
                }
            }
        }

        private void ConversionBookGrid_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; left clicks are left to the grid's own row
            // selection.
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(conversionBookGrid, bookOfConversionsELContextMenu, e.Location);
            }
        }
    }
}
