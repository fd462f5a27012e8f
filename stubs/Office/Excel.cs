// Stands in for Microsoft.Office.Interop.Excel (Excel's COM automation): the members the project calls.
// A workbook is its file: ExportAsFixedFormat(xlTypePDF) hands the rendering to LibreOffice's headless
// converter; Sheets.PrintOut puts a copy of the workbook into the named printer's spool folder
// (LibreOfficeHeadless.Soffice.Spool).
using System;
using System.Collections.Generic;
using System.IO;
using LibreOfficeHeadless;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }

    public interface _Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        string ActivePrinter { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Application : _Application { }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public ApplicationClass()
        {
            ActivePrinter = Environment.GetEnvironmentVariable("PRINTER") ?? string.Empty;
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public string ActivePrinter { get; set; }
        public Workbooks Workbooks { get { return workbooks; } }

        public void Quit()
        {
            workbooks.CloseAll();
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> open = new List<Workbook>();

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Excel reports a missing file with a COMException, while this stub throws
            // FileNotFoundException and ignores every argument but Filename.
            if (!File.Exists(Filename))
                throw new FileNotFoundException("'" + Filename + "' could not be found.", Filename);
            Workbook book = new WorkbookClass(this, Path.GetFullPath(Filename));
            open.Add(book);
            return book;
        }

        internal void Remove(Workbook book) { open.Remove(book); }

        internal void CloseAll() { open.Clear(); }
    }

    public interface _Workbook
    {
        Sheets Sheets { get; }
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
    }

    public interface Workbook : _Workbook { }

    public class WorkbookClass : Workbook
    {
        private readonly Workbooks owner;
        private readonly string file;

        internal WorkbookClass(Workbooks owner, string file)
        {
            this.owner = owner;
            this.file = file;
            Sheets = new Sheets(file);
        }

        public Sheets Sheets { get; private set; }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            owner.Remove(this);
        }

        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            // Excel also exports XPS and honours Quality, From and To, while this stub renders
            // only PDF of the whole workbook.
            if (Type != XlFixedFormatType.xlTypePDF)
                throw new NotSupportedException("Only PDF export is available.");
            Soffice.ConvertToPdf(file, Path.GetFullPath(Convert.ToString(Filename)), false);
        }
    }

    /// <summary>All sheets of a workbook.</summary>
    public class Sheets
    {
        private readonly string file;

        internal Sheets(string file) { this.file = file; }

        /// <summary>Prints the sheets to the printer named by ActivePrinter.</summary>
        public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter,
            object PrintToFile, object Collate, object PrToFileName)
        {
            // Unlike Excel, From, To, Preview and the print-to-file arguments are ignored, and the
            // printer comes only from the ActivePrinter argument, not the application's property.
            int copies = Copies is int ? (int)Copies : 1;
            for (int i = 0; i < copies; i++)
                Soffice.Spool(Convert.ToString(ActivePrinter), file);
        }
    }
}
