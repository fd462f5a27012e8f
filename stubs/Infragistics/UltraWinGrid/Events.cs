// Stands in for the event arguments and handlers of Infragistics.Win.UltraWinGrid.UltraGrid, written from
// the callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
    public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);
    public delegate void BeforeColumnChooserDisplayedEventHandler(object sender, BeforeColumnChooserDisplayedEventArgs e);
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reinitialize) { Row = row; ReInitialize = reinitialize; }
        public UltraGridRow Row { get; private set; }
        public bool ReInitialize { get; private set; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        /// <summary>The kind of object whose selection changed (UltraGridRow here).</summary>
        public Type Type { get; private set; }
    }

    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type, Selected newSelections) { Type = type; NewSelections = newSelections; }
        public Type Type { get; private set; }
        public Selected NewSelections { get; private set; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class AfterRowFilterChangedEventArgs : EventArgs
    {
        public AfterRowFilterChangedEventArgs(UltraGridColumn column) { Column = column; }
        public UltraGridColumn Column { get; private set; }
    }

    public class BeforeColumnChooserDisplayedEventArgs : CancelEventArgs
    {
        public BeforeColumnChooserDisplayedEventArgs(ColumnChooserDialog dialog) { Dialog = dialog; }
        public ColumnChooserDialog Dialog { get; private set; }
    }

    /// <summary>
    /// The column chooser: a small window listing the columns of the bands with a check box each;
    /// unchecking a column hides it.
    /// </summary>
    public class ColumnChooserDialog : Form
    {
        private readonly CheckedListBox list = new CheckedListBox();

        public ColumnChooserDialog(UltraGrid grid)
        {
            Text = "Column chooser";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(220, 300);
            list.Dock = DockStyle.Fill;
            list.CheckOnClick = true;
            Controls.Add(list);
            foreach (UltraGridBand band in grid.DisplayLayout.Bands)
            {
                if (band.Hidden) continue;
                foreach (UltraGridColumn col in band.Columns)
                    list.Items.Add(col, !col.Hidden);
            }
            list.ItemCheck += (s, e) =>
            {
                ((UltraGridColumn)list.Items[e.Index]).Hidden = e.NewValue != CheckState.Checked;
            };
        }
    }
}
