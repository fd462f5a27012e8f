/*
 * Converts the documents chosen in the list view to PDF on a BackgroundWorker while the panel
 * shows progress. _PDFConversionType must be set first, because _Convert uses it to keep only
 * convertible files and the worker uses it again for each conversion. _Convert fills m_Files and
 * m_CheckedFiles on the UI thread, then starts DoWork, which reads only those lists.
 * ProgressChanged moves the bar and shows the current file name, and RunWorkerCompleted re-enables
 * the controls. The abort button only sets a flag, which the worker checks before each file.
 */
using Infragistics.Win.UltraWinProgressBar;
using SecurePackCommon;
using System.Diagnostics;
using System.Collections.Generic;
using SecurePackLibrary;
using System.IO;
using System.ComponentModel;
using System;

namespace SecurePack.Controls
{
    ///<summary>
    ///PDF Konvertor
    ///</summary>
    public partial class PDFConversionPanel : System.Windows.Forms.UserControl
    {
        public PDFConversionPanel()
        {
            InitializeComponent();
            // Without a main form instance, the progress area keeps its designer visibility and
            // the list view keeps its default last directory.
            if (SMainForm._Instance != null)
            {
                HandleProgressInfoVisibility(false);
                this.listView1._LastDirectory = SMainForm._Instance._ConfigUser.ModuleConversionToPdfLastDirectory;
            }
        }
        #region Properties
        /// <summary>
        /// Written only by the _PDFConversionType setter. _Convert and DoWork both read it.
        /// </summary>
        private PDFConversionType m_PDFConversionType;

        /// <summary>
        /// Nastavi typ dostupneho konvertoru
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(
         System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public PDFConversionType _PDFConversionType
        {
            set
            {
                m_PDFConversionType = value;
                // Each new converter type makes the list view re-check which of its items that
                // converter supports.
                this.listView1._CheckItemsForPdfConversionSupport(m_PDFConversionType);
            }
        }
        #endregion
        #region Metody
        private void HandleProgressInfoVisibility(bool visible)
        {
            this.lblProgressLabel.Visible = visible;
            this.pnlProgressPanel.Visible = visible;
        }

        #region Konverze
        
        public void _Convert()
        {
            // None means no converter is available, so nothing can be converted.
            if (m_PDFConversionType == PDFConversionType.None)
            {
                System.Windows.Forms.MessageBox.Show("Není k dispozici žádný konvertor!",
                        "Konverze PDF",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (this.listView1._SelectedFiles.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Není vybrán žádný soubor ke konverzi!",
                   "Konverze PDF",
                   System.Windows.Forms.MessageBoxButtons.OK,
                   System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Rebuilt on every call, so files from an earlier run never carry over.
            m_Files = new List<string>();

            foreach (string file in this.listView1._SelectedFiles)
            {
                if (ConversionToPdfLogic._IsPdfConvertable(m_PDFConversionType, file))
                {
                    m_Files.Add(file);
                }
            }

            if (m_Files.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Není vybrán žádný soubor konvertovatelný do formátu PDF!",
                   "Konverze PDF",
                   System.Windows.Forms.MessageBoxButtons.OK,
                   System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // The last directory is saved even when a run is already in progress and nothing new
            // starts.
            SMainForm._Instance._ConfigUser.ModuleConversionToPdfLastDirectory = this.listView1._LastDirectory;
            SMainForm._Instance._ConfigUser.Save();
            //spustim konverzi na pozadi
            if (!this.backgroundWorker1.IsBusy)
            {
                // Reached only when the worker is idle, so a second _Convert during a run starts
                // nothing. These controls stay disabled until RunWorkerCompleted enables them
                // again.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnAdd.Enabled = false;
                this.btnDeleteAll.Enabled = false;
                this.btnDeleteSelected.Enabled = false;
                this.listView1.Enabled = false;
                HandleProgressInfoVisibility(true);
                // Snapshot of the checked items. DoWork opens the PDFs of only these files after
                // the run.
                m_CheckedFiles = this.listView1._CheckedItems;
                backgroundWorker1.RunWorkerAsync();
            }

        }
        #endregion

        #region Zpracovani souboru
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.listView1._ActionAddDocuments();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            this.listView1._ActionDelete();
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            this.listView1._ActionDeleteAll();
        }
       
        #endregion

        #region BackgroundWorker

        #region Promenne
        private List<string> m_Files;
        private List<string> m_CheckedFiles;

        #endregion

        #region Eventy backgroundWorker
        
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            bool conversionSucceded = true;
            List<string> checkedConvertedFiles = new List<string>();
            // The loop stops early only on cancellation. A failed file is logged and the loop
            // moves on to the next one.
            for (int i = 0; i < m_Files.Count; i++)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (i == 0)
                {
                    backgroundWorker1.ReportProgress(0, m_Files[i]);
                }
                else
                {
                    // Integer division sets the steps. With 3 files, 100/3 = 33, so files 1 and 2
                    // report 33 and 66. With more than 100 files, 100/count is 0 and the bar stays
                    // at 0 until the final 100.
                    backgroundWorker1.ReportProgress(((100 / m_Files.Count) * i), m_Files[i]);
                }

                if (m_Files.Count == 1)
                {
                    // With one file the bar goes 0, then 25, then 100 once that file is done.
                    backgroundWorker1.ReportProgress(25, m_Files[i]);
                }

                // No snapshot means no file counts as checked, so nothing is opened afterwards.
                bool isChecked = m_CheckedFiles == null ? false : m_CheckedFiles.Contains(m_Files[i]);

                try
                {
                    string ext = Path.GetExtension(m_Files[i]);
                    // The extension text is swapped for ".pdf", so "report.docx" becomes
                    // "report.pdf". A file with no extension gives an empty ext, which makes
                    // Replace throw, and the outer catch records that file as failed.
                    string outputPdfFile = m_Files[i].Replace(ext, ".pdf");

                    try
                    {
                        // The returned path is what gets opened later, not the one passed in.
                        outputPdfFile = ConversionToPdfLogic.ConvertToPdf(m_PDFConversionType, m_Files[i], outputPdfFile);
                        if (isChecked)
                        {
                            checkedConvertedFiles.Add(outputPdfFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        SecurePackCommon.Logging.Log.Error(ex);
                        // Rethrown so the outer catch can log the file name and set the failure
                        // flag.
                        throw;
                    }
                    

                }
                catch (Exception exception)
                {
                    SecurePackCommon.Logging.Log.Error("Konverze PDF: Chyba při konverzi souboru: " + m_Files[i], exception, true);
                    conversionSucceded = false;
                }

                // The last file always ends the bar at 100, whatever the rounded steps reached.
                if (i == m_Files.Count-1)
                {
                    backgroundWorker1.ReportProgress(100, m_Files[i]);
                }

            }

            // One failed file is enough to show the error summary instead of the success message.
            if (conversionSucceded)
            {
                System.Windows.Forms.MessageBox.Show("Konverze byla úspěšně dokončena.",
                       "Konverze PDF",
                       System.Windows.Forms.MessageBoxButtons.OK,
                       System.Windows.Forms.MessageBoxIcon.Information);

                
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Některé soubory se nezdařilo zkonvertovat!",
                  "Konverze PDF",
                  System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Error);

            }

            // Only files that were both checked and converted without an exception are opened.
            // Errors from opening are gathered into a single message.
            if (this.chkOpenInViewerAfterConversion.Value)
            {
                bool proBlemWithStart = false;
                foreach (var checkedConvertedFile in checkedConvertedFiles)
                {
                    try
                    {
                        Process.Start(checkedConvertedFile);
                    }
                    catch 
                    {
                        proBlemWithStart = true;
                    }
                }
                if (proBlemWithStart)
                {
                    System.Windows.Forms.MessageBox.Show("Některé zkonvertované PDF soubory se nepodařilo otevřít v asociovaném programu.",
                         "Konverze PDF",
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the thread that started the worker, so the controls can be updated here.
            // UserState carries the path passed to ReportProgress.
            this.ultraProgressBar1.Value = e.ProgressPercentage;
            this.lblProcessedFile.Value = (string)e.UserState;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAdd.Enabled = true;
            this.btnDeleteAll.Enabled = true;
            this.btnDeleteSelected.Enabled = true;
            this.listView1.Enabled = true;

            // Set only when DoWork throws outside the per-file catch. Single-file failures are
            // already handled inside the loop.
            if (e.Error != null)
            {
                SecurePackCommon.Logging.Log.Error(e.Error);
                System.Windows.Forms.MessageBox.Show("Chyba při konverzi souboru.",
                       "Konverze PDF",
                       System.Windows.Forms.MessageBoxButtons.OK,
                       System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            else if (e.Cancelled)
            {
                // After an error or a cancellation the progress area stays visible with its last
                // values. It is hidden only after a normal finish.
                System.Windows.Forms.MessageBox.Show("Konverze přezrušena uživatelem.",
                       "Konverze PDF",
                       System.Windows.Forms.MessageBoxButtons.OK,
                       System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            HandleProgressInfoVisibility(false);

        }
        #endregion

        #endregion

        private void btnAbortConversion_Click(object sender, EventArgs e)
        {
            // Only requests cancellation. The file being converted finishes, and the loop stops
            // before the next one, which leads to the cancelled branch in RunWorkerCompleted.
            this.backgroundWorker1.CancelAsync();
        }

        #endregion
    }
}
