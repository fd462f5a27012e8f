// Stands in for ExpertPdf's PDF merge component (ExpertPdf.MergePdf.PDFMerge): only the members
// 002 PdfOperations calls. PDF documents and images are collected in order and written out as one
// document by iTextSharp (PdfReader/PdfCopy); an image becomes one A4 page.
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ExpertPdf.MergePdf
{
    public class PDFMerge
    {
        private readonly List<byte[]> documents = new List<byte[]>();
        private int pageCount;

        public void AppendPDFStream(Stream pdfStream)
        {
            MemoryStream ms = new MemoryStream();
            pdfStream.CopyTo(ms);
            Append(ms.ToArray());
        }

        public void AppendPDFFile(string pdfFilePath)
        {
            Append(File.ReadAllBytes(pdfFilePath));
        }

        public void AppendImageFile(string imageFilePath)
        {
            Image image = Image.GetInstance(imageFilePath);
            using (MemoryStream ms = new MemoryStream())
            {
                Document document = new Document(PageSize.A4, 0, 0, 0, 0);
                PdfWriter writer = PdfWriter.GetInstance(document, ms);
                document.Open();
                image.ScaleToFit(PageSize.A4.Width, PageSize.A4.Height);
                image.SetAbsolutePosition((PageSize.A4.Width - image.ScaledWidth) / 2, PageSize.A4.Height - image.ScaledHeight);
                document.Add(image);
                document.Close();
                Append(ms.ToArray());
            }
        }

        public int GetCurrentPageCount()
        {
            return pageCount;
        }

        public void SaveMergedPDFToStream(Stream outStream)
        {
            Document document = new Document();
            PdfCopy copy = new PdfCopy(document, outStream);
            copy.CloseStream = false;
            document.Open();
            foreach (byte[] pdf in documents)
            {
                PdfReader reader = new PdfReader(pdf);
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    copy.AddPage(copy.GetImportedPage(reader, i));
                }
                copy.FreeReader(reader);
                reader.Close();
            }
            document.Close();
        }

        public void SaveMergedPDFToFile(string pdfFilePath)
        {
            using (FileStream fs = new FileStream(pdfFilePath, FileMode.Create))
            {
                SaveMergedPDFToStream(fs);
            }
        }

        private void Append(byte[] pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            pageCount += reader.NumberOfPages;
            reader.Close();
            documents.Add(pdf);
        }
    }
}
