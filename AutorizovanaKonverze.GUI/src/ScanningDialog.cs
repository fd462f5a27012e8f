/*
 * A dialog that builds one PDF document page by page, either from a scanner through WIA or from an
 * image file the user picks. A scan is saved to a temporary image file. It can be previewed as its
 * own temporary PDF, then optionally handed to AppendImageFileToPdf, the same method the
 * image-file button uses. The target PDF path in FullFilePath is created on the first append
 * attempt and reused for every later page. After each successful append, the labels show that path
 * and the page count read back from the file. Finish returns OK only once that path exists, so the
 * caller can rely on FullFilePath being set.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Utils;
using Infragistics.Win.Misc;
using WIA;

#endregion

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// FullFilePath is the only state shared between button clicks; it stays null until the first
    /// append is attempted.
    /// </summary>
    public class ScanningDialog : FormBase
    {
        private IContainer components;
        private UltraButton btnFinish;
        private UltraButton btnAddPage;
        private UltraLabel ultraLabel1;
        private UltraLabel lbFileName;
        private UltraLabel ultraLabel3;
        private UltraLabel lbPagesCount;
        private UltraButton btnShowFile;
        private UltraButton btnAppendImage;

        /// <summary>
        ///     nazev souboru naskenovaneho dokumentu
        /// </summary>
        public string FullFilePath;

        /// <summary>
        ///     Uvolni vsechny zdroje používané aplikací.
        /// </summary>
        /// <param name="disposing">
        ///     je-li true, uvolni spravované prostředky; jinak false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Metoda podporovaná Designerem - neměňte její obsah v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            btnFinish = new UltraButton();
            btnAddPage = new UltraButton();
            ultraLabel1 = new UltraLabel();
            lbFileName = new UltraLabel();
            ultraLabel3 = new UltraLabel();
            lbPagesCount = new UltraLabel();
            btnShowFile = new UltraButton();
            btnAppendImage = new UltraButton();
            SuspendLayout();
            // 
            // btnFinish
            // 
            btnFinish.Location = new System.Drawing.Point(342, 107);
            btnFinish.Name = "btnFinish";
            btnFinish.Size = new System.Drawing.Size(75, 23);
            btnFinish.TabIndex = 0;
            btnFinish.Text = "Ukončit";
            btnFinish.Click += new EventHandler(btnFinish_Click);
            // 
            // btnAddPage
            // 
            btnAddPage.Location = new System.Drawing.Point(119, 107);
            btnAddPage.Name = "btnAddPage";
            btnAddPage.Size = new System.Drawing.Size(112, 23);
            btnAddPage.TabIndex = 1;
            btnAddPage.Text = "Scanovat stránku";
            btnAddPage.Click += new EventHandler(btnAddPage_Click);
            // 
            // ultraLabel1
            // 
            ultraLabel1.Location = new System.Drawing.Point(13, 13);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(100, 19);
            ultraLabel1.TabIndex = 2;
            ultraLabel1.Text = "Název Souboru:";
            // 
            // lbFileName
            // 
            lbFileName.Location = new System.Drawing.Point(104, 12);
            lbFileName.Name = "lbFileName";
            lbFileName.Size = new System.Drawing.Size(313, 44);
            lbFileName.TabIndex = 3;
            // 
            // ultraLabel3
            // 
            ultraLabel3.Location = new System.Drawing.Point(13, 62);
            ultraLabel3.Name = "ultraLabel3";
            ultraLabel3.Size = new System.Drawing.Size(100, 19);
            ultraLabel3.TabIndex = 4;
            ultraLabel3.Text = "Počet stran:";
            // 
            // lbPagesCount
            // 
            lbPagesCount.Location = new System.Drawing.Point(104, 62);
            lbPagesCount.Name = "lbPagesCount";
            lbPagesCount.Size = new System.Drawing.Size(313, 19);
            lbPagesCount.TabIndex = 5;
            // 
            // btnShowFile
            // 
            btnShowFile.Location = new System.Drawing.Point(12, 107);
            btnShowFile.Name = "btnShowFile";
            btnShowFile.Size = new System.Drawing.Size(101, 23);
            btnShowFile.TabIndex = 6;
            btnShowFile.Text = "Zobrazit soubor";
            btnShowFile.Click += new EventHandler(btnShowFile_Click);
            // 
            // btnAppendImage
            // 
            btnAppendImage.Location = new System.Drawing.Point(237, 107);
            btnAppendImage.Name = "btnAppendImage";
            btnAppendImage.Size = new System.Drawing.Size(99, 23);
            btnAppendImage.TabIndex = 7;
            btnAppendImage.Text = "Přidat obrázek";
            btnAppendImage.Click += new EventHandler(btnAppendImage_Click);
            // 
            // ScanningDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(428, 139);
            Controls.Add(btnAppendImage);
            Controls.Add(btnShowFile);
            Controls.Add(lbPagesCount);
            Controls.Add(ultraLabel3);
            Controls.Add(lbFileName);
            Controls.Add(ultraLabel1);
            Controls.Add(btnAddPage);
            Controls.Add(btnFinish);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ScanningDialog";
            Text = "Scanování souboru";
            ResumeLayout(false);
        }

        #endregion

        public ScanningDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Scanuje novy dokument, ulozi naskenovany dokument jako pdf
        /// </summary>
        private void ScanFile()
        {
            ImageFile imageFile = null;
            string tempFile = null;
            string tempPdfFile = null;
            try
            {
                // The WIA arguments are a scanner device, colour intent, a size-minimising bias, a
                // format ID string, always selecting a device, using the common UI and not raising
                // an error on cancel.
                var cd = new CommonDialogClass();
                imageFile = cd.ShowAcquireImage(WiaDeviceType.ScannerDeviceType,
                    WiaImageIntent.ColorIntent,
                    WiaImageBias.MinimizeSize, "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}",
                    true, true, false);
                // With the cancel-error flag false, WIA returns null when the user cancels, and
                // this branch reports the interruption instead of an exception.
                if (imageFile != null)
                {
                    // The name is the system temp name plus the scanner's extension, so the image
                    // keeps a format the PDF code and viewers can recognise.
                    tempFile = CreateTempFileName(imageFile.FileExtension);
                    imageFile.SaveFile(tempFile);
                    if (SystemDialogs.ShowQuestion("Přejete si zobrazit naskenovaný soubor ?",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The preview goes into a separate temporary PDF so that looking at a scan
                        // never adds a page to the result file.
                        tempPdfFile = CreateTempFileName("pdf");
                        if (PdfOperations.AppendImageToPdfFile(tempFile, tempPdfFile))
                        {
                            ShowFile(tempPdfFile);
                        }
                        else
                        {
                            SystemDialogs.ShowError("Vytvoření PDF souboru z naskenovaného obrázku se nezdařilo");
                        }
                    }
                    if (SystemDialogs.ShowQuestion("Přejete si přidat naskenovaný soubor do výsledného souboru ?",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Passing the temp image path makes AppendImageFileToPdf skip its file
                        // picker.
                        AppendImageFileToPdf(tempFile);
                    }
                    // The image is deleted only after both questions, because appending reads it.
                    DeleteTempFile(tempFile);
                }
                else
                {
                    SystemDialogs.ShowError("Scanování souboru bylo přerušeno");
                }
            }
            catch (COMException ex)
            {
                // This one COM error code is reported as a missing scanner; any other COM error
                // shows its own message, and exceptions of other types are not caught here.
                if (ex.ErrorCode == -2145320939) { SystemDialogs.ShowError("Nenalezen scanner"); }
                else
                {
                    SystemDialogs.ShowError("COM Error: " + ex.Message);
                }
            }
        }

        private string CreateTempFileName(string FileExtension)
        {
            // For example, a temp name ending in "tmp5C.tmp" with extension "jpg" becomes
            // "tmp5C.tmp.jpg".
            return System.IO.Path.GetTempFileName() + "." + FileExtension;
        }

        private void DeleteTempFile(string FilePath)
        {
            // Deletion failures are ignored so that cleanup never interrupts the scan flow.
            try
            {
                System.IO.File.Delete(FilePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Zobrazi soubor aplikaci prirazenou jeho pripone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowFile_Click(object sender, EventArgs e)
        {
            // Before the first page exists the path is null, and ShowFile then does nothing.
            ShowFile(FullFilePath);
        }

        /// <summary>
        ///     Zavola funkci na scanovani a ulozeni noveho dokumentu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddPage_Click(object sender, EventArgs e)
        {
            ScanFile();
        }

        /// <summary>
        ///     ukonci scanovani
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            // OK tells the caller a PDF path was produced; otherwise the dialog closes as
            // cancelled.
            if (FullFilePath != null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void ShowFile(string FullFilePath)
        {
            if (FullFilePath != null)
            {
                // The path is started as a document, so the shell opens it in the application
                // associated with its extension.
                Process.Start(FullFilePath);
            }
        }

        /// <summary>
        /// Returns true when the file is marked read-only or cannot be opened exclusively and read.
        /// Returns false when the file does not exist or the exclusive read succeeds. The ref
        /// parameter is only read.
        /// </summary>
        public bool isFileOpenOrReadOnly(ref string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    if ((File.GetAttributes(file) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    {
                        // FileShare.None makes the open fail with an IOException while any other
                        // process holds a handle, and the outer catch turns that into true.
                        using (var fileStream = new FileStream(file,
                            FileMode.OpenOrCreate, FileAccess.Read, FileShare.None))
                        {
                            try
                            {
                                fileStream.ReadByte();
                                return false;
                            }
                            catch (IOException)
                            {
                                return true;
                            }
                            finally
                            {
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        private void btnAppendImage_Click(object sender, EventArgs e)
        {
            // Null makes AppendImageFileToPdf ask the user for an image file.
            AppendImageFileToPdf(null);
        }

        private void AppendImageFileToPdf(string ImageFilePath)
        {
            OpenFileDialog dialog;
            // If the picker is cancelled, the method returns before a result path is created.
            if (ImageFilePath == null)
            {
                dialog = new OpenFileDialog();
                dialog.Filter = "Obrázky |*.jpg;*.gif;*.bmp;*.png;*.jpeg";
                dialog.Multiselect = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ImageFilePath = dialog.FileName;
                }
                else
                {
                    return;
                }
            }
            if (FullFilePath == null)
            {
                // The store path is joined without a separator, so it must already end with one.
                // The result is, for example, "<store>scan_638000000000000000.pdf".
                FullFilePath = Paths.GetScanStorePath() + "scan_" + DateTime.Now.Ticks + ".pdf";
            }

            // The append is repeated until it succeeds or the user declines to retry.
            bool loop = true;
            do
            {

                // The modal message gives the user a chance to close the open PDF before the
                // append is attempted. The append runs either way.
                if (isFileOpenOrReadOnly(ref FullFilePath))
                {
                    SystemDialogs.ShowInfo("Soubor je otevřený, před připojením další stránky ho zavřete prosím");
                }

                if (PdfOperations.AppendImageToPdfFile(ImageFilePath, FullFilePath))
                {
                    lbFileName.Text = FullFilePath;
                    // The page count is read back from the file after each append rather than
                    // counted locally.
                    lbPagesCount.Text = PdfOperations.GetNumberOfPages(FullFilePath).ToString();
                    loop = false;
                    SystemDialogs.ShowInfo("Stránka byla úspěšně přidána");
                }
                else
                {
                    // On failure, answering No ends the loop, and the file and labels keep their
                    // previous state.
                    if (SystemDialogs.ShowQuestion("Vytvoření PDF souboru z naskenovaného obrázku se nezdařilo. " +
                                                   "Chcete okci opakovat ?", MessageBoxButtons.YesNo) ==
                        DialogResult.No)
                    {
                        loop = false;
                    }
                }
            } while (loop);
        }
    }
}
