// Stands in for Infragistics.Win.Printing (UltraPrintDocument, UltraPrintPreviewDialog and the printing
// string customizer of the Infragistics WinForms suite), written from the callers: a WinForms PrintDocument,
// and a preview window around a WinForms PrintPreviewControl with Print and Close buttons.
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.Printing
{
    public class UltraPrintDocument : PrintDocument
    {
        public UltraPrintDocument() { }

        public UltraPrintDocument(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }
    }

    public class UltraPrintPreviewDialog : Form
    {
        private readonly PrintPreviewControl preview;
        private PrintDocument document;

        public UltraPrintPreviewDialog()
        {
            var rc = Resources.Customizer;
            Text = rc.Get("PrintPreview_Caption", "Print Preview");
            Width = 800;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            preview = new PrintPreviewControl { Dock = DockStyle.Fill, AutoZoom = true, UseAntiAlias = true };
            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            var print = new ToolStripButton(rc.Get("PrintPreview_Tool_Print", "Print")) { Name = "Print" };
            print.Click += (s, e) => Print();
            var close = new ToolStripButton(rc.Get("PrintPreview_Tool_ClosePreview", "Close")) { Name = "ClosePreview" };
            close.ToolTipText = rc.Get("PrintPreview_Tool_ClosePreview_AccessibleDescription", null);
            close.Click += (s, e) => Close();
            bar.Items.Add(print);
            bar.Items.Add(close);
            Controls.Add(preview);
            Controls.Add(bar);
        }

        /// <summary>The document previewed and printed.</summary>
        public PrintDocument Document
        {
            get { return document; }
            set { document = value; preview.Document = value; }
        }

        public ToolbarStyle Style { get; set; }

        private void Print()
        {
            if (document == null) return;
            using (var dlg = new PrintDialog { Document = document, UseEXDialog = true })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // Mono's preview control leaves its preview controller on the document: print to the printer.
                document.PrintController = new StandardPrintController();
                document.Print();
            }
        }
    }

    public static class Resources
    {
        public static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
    }
}
