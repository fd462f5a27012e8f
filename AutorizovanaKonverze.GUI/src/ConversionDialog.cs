/*
 * Lets the user collect PDF files and convert them in the background, one record per file, between
 * paper and electronic form in either direction. Records live in fileInfos, keyed by a generated
 * GUID string. Each time the dictionary changes, the grid is rebuilt from its values; the grid's
 * hidden GUID column links each row back to its record. ConvertSelectedFiles first saves the
 * detail-panel edits and validates the chosen records; for EL it can also filter them through the
 * signature-verification event. RunConversion then packs user credentials and settings into
 * cBackgroundWorkFilesArgs and starts the worker. For each file, _bwConvertFiles_DoWork
 * authenticates, builds the clause, writes an encrypted PDF to the document store, registers the
 * conversion and saves it to the database. It sends progress back through UpdateStatus, and
 * RunWorkerCompleted re-enables the form and reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Service;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Dialogové okno pro konverzi dokumentů.
    /// </summary>
    public partial class ConversionDialog : FormBase
    {
        /// <summary>
        /// Delegát pro obsluhu události načítání souborů k ověření.
        /// </summary>
        /// <param name="args">obsahuje pole s cestami k souborům k ověření</param>
        public delegate void FileVerificationEventHandler(FileVerificationEventArgs args);
        /// <summary>
        /// Událost pro načtení souborů k ověření.
        /// </summary>
        public event FileVerificationEventHandler FileVerificationRequired;
        /// <summary>
        /// Událost pro sděolvání o výsledku ověření.
        /// </summary>
        public event EventHandler FileVerificationResultRequired;
        /// <summary>
        /// Nastavení zda je ověřování podpisů souboru povinné.
        /// </summary>
        public bool IsFileVerificationRequired = false;
        /// <summary>
        /// True when the dialog is built with only a conversion type, so Shown loads the default
        /// folder; the file-path constructor clears it so that only the given file is listed.
        /// </summary>
        private bool loadDefaultFolder = true;
        /// <summary>
        /// Typ konverze.
        /// </summary>
        public eConversionType ConversionType
        {
            get { return _conversionType; }
        }
        private eConversionType _conversionType;
        /// <summary>
        /// Maps the GUID created in AppendNewfile to its file record; the same GUID fills the
        /// hidden grid column, so every grid lookup goes through this key. The worker thread reads
        /// and writes it too, which is why selection changes and closing are blocked while the
        /// worker is busy.
        /// </summary>
        private Dictionary<string, cFileInfo> fileInfos;
        /// <summary>
        /// The single conversion worker; its IsBusy flag guards against a second run, against
        /// closing the form and against changing the grid selection during a run.
        /// </summary>
        private BackgroundWorker _bwConvertFiles;

        /// <summary>
        /// Vytvoří instanci konverzního dialogu.
        /// </summary>
        /// <param name="conversionType">Typ konverze.</param>
        public ConversionDialog(eConversionType conversionType)
        {
            // The login is captured once here and used later to load the user's certificates and
            // credentials from the database in RunConversion and SaveConvertedDocumentToStore.
            LoggedUserLogin = Global.LoggedUser.GetLogin();
            _conversionType = conversionType;
            Init();
        }
        /// <summary>
        /// Vytvoří instanci konverzního dialogu.
        /// </summary>
        /// <param name="conversionType">Typ konverze.</param>
        /// <param name="filePath">Cesta k načítanému souboru.</param>
        public ConversionDialog(eConversionType conversionType, string filePath)
        {
            LoggedUserLogin = Global.LoggedUser.GetLogin();
            loadDefaultFolder = false;
            _conversionType = conversionType;
            Init();
            // Must come after Init, because Init creates fileInfos and the grid that this call
            // fills.
            AddFileToConversion(filePath);
        }
        /// <summary>
        /// One settings dialog is kept for the dialog's lifetime, so values entered in it persist
        /// between openings; its GetInfo() is read for the applicant flag, the default input label,
        /// the conversion type inside DoWork and the ConversionInfo passed to the worker.
        /// </summary>
        MoreDetailsDialog globalSettingsDlg;
        /// <summary>
        /// Set by MarkNonVerifiedFiles when at least one file failed signature verification; read
        /// in RunWorkerCompleted and cleared there, or in ConvertSelectedFiles when no file passes
        /// verification.
        /// </summary>
        private bool nonVerifiedFilesExist;
        private string LoggedUserLogin;
        /// <summary>
        /// InitializeGlobalSettingsDialog must run before InitializeFileDialog, because the latter
        /// reads globalSettingsDlg through GetConversionForApplicant.
        /// </summary>
        private void Init()
        {
            InitializeComponent();
            fileInfos = new Dictionary<string, cFileInfo>();
            InitializeGlobalSettingsDialog();
            InitializeFileDialog();
            InitializeBackgroundWorker();
            if (ConversionType == eConversionType.EL)
            {
                this.Text = "Konverze z elektronické do listinné podoby";
                btnScanFile.Visible = false;
            }
            else
            {
                this.Text = "Konverze z listinné do elektronické podoby";
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the literal; any other Typ_konverze value yields
        /// false.
        /// </summary>
        private bool GetConversionForApplicant()
        {
            return globalSettingsDlg.GetInfo().Dolozka.Typ_konverze == "na žádost";
        }
        private void InitializeFileDialog()
        {
            fileDetail.ConversionType = _conversionType;
            fileDetail.SetConversionForApplicant(GetConversionForApplicant());
            fileDetail.SetVisibleItems();
        }
        /// <summary>
        /// Only EL gets an EL settings dialog; every other conversion type gets the LE one.
        /// </summary>
        private void InitializeGlobalSettingsDialog()
        {
            if (_conversionType == eConversionType.EL)
                globalSettingsDlg = new MoreDetailsDialog(eConversionType.EL);
            else
                globalSettingsDlg = new MoreDetailsDialog(eConversionType.LE);
        }
        /// <summary>
        /// Progress is not sent through the worker's ReportProgress; DoWork calls UpdateStatus,
        /// which marshals to the UI thread itself.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            _bwConvertFiles = new BackgroundWorker();
            _bwConvertFiles.WorkerSupportsCancellation = true;
            _bwConvertFiles.DoWork += new DoWorkEventHandler(_bwConvertFiles_DoWork);
            _bwConvertFiles.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bwConvertFiles_RunWorkerCompleted);
        }
        /// <summary>
        /// DoWork's percentages are sized for this 0–100 range: 10 at start, 20 after login, then
        /// up to four increments per file.
        /// </summary>
        private void InitProgressBar()
        {
            pbConversion.Minimum = 0;
            pbConversion.Maximum = 100;
            pbConversion.Step = 1;
        }
        /// <summary>
        /// DoEvents lets the freshly shown form paint before the folder scan, which opens each PDF
        /// to count pages.
        /// </summary>
        private void ConversionDialog_Shown(object sender, EventArgs e)
        {
            if (loadDefaultFolder)
            {
                Application.DoEvents();
                LoadDefaultFolder();
            }
        }
        #region Button handling
        /// <summary>
        /// false means only the selected grid rows are converted.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            ConvertSelectedFiles(false);
        }
        /// <summary>
        /// true means every grid row in Ready or Error state is converted, regardless of selection.
        /// </summary>
        private void btnStartConversionAll_Click(object sender, EventArgs e)
        {
            ConvertSelectedFiles(true);
        }
        /// <summary>
        /// Multiple PDFs can be picked; after they are added, ShowFile refreshes the detail panel
        /// for whatever row is selected.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenDlg = new OpenFileDialog();
            OpenDlg.Filter = "pdf soubory (*.pdf)|*.pdf";
            OpenDlg.Multiselect = true;
            if (OpenDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadFilesToGrid(OpenDlg.FileNames);
                ShowFile();
            }
        }
        /// <summary>
        /// Only the first selected row is handled, even when several are selected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!IsFileSelected())
                return;
            string guid = GetSelectedFileGuid();
            if (fileInfos.ContainsKey(guid))
            {
                // registerGuid is set as soon as authentication succeeds in DoWork, so from then
                // on a file can no longer be removed, even if later conversion steps failed.
                if (String.IsNullOrEmpty(fileInfos[guid].registerGuid))
                {
                    fileInfos.Remove(guid);
                    GridDataBind();
                    ClearForm();
                }
                else
                {
                    SystemDialogs.ShowError("Tento soubor je již zkonvertován a nelze ho odstranit");
                }
            }
        }
        private void btnGlobalSettings_Click(object sender, EventArgs e)
        {
            globalSettingsDlg.ShowDialog();
        }
        /// <summary>
        /// The scan dialog is disposed by the using block; its output file is added like any other
        /// file, with a rebind but without refreshing the detail panel.
        /// </summary>
        private void btnScanFile_Click(object sender, EventArgs e)
        {
            using (ScanningDialog scanDlg = new ScanningDialog())
            {
                if (scanDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.LoadFileToGrid(scanDlg.FullFilePath);
                    this.GridDataBind();
                }
            }
        }

        private void showFileBtn_Click(object sender, EventArgs e)
        {
            this.ShowOriginalFile();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs, because DoWork still uses fileInfos and
            // invokes onto this form.
            if (_bwConvertFiles.IsBusy)
            {
                SystemDialogs.ShowError("Právě probíhá konverze, počkejte než se dokončí");
                e.Cancel = true;
            }
        }

        #endregion
        #region BackgroundWorker handling
        /// <summary>
        /// Runs on the worker thread. e.Result starts true and is set to false by any per-file
        /// failure, so the completion handler can tell a full success from a partial one; missing
        /// arguments end the run with true. An exception thrown here, for example from XML parsing,
        /// ends the run and arrives as e.Error in RunWorkerCompleted.
        /// </summary>
        private void _bwConvertFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = true;
            cBackgroundWorkFilesArgs Args = e.Argument as cBackgroundWorkFilesArgs;
            if (Args == null)
                return;
            // The first report has no RowGuid, so UpdateStatus only moves the bar.
            int progress = 10;
            UpdateReport repRequest = new UpdateReport();
            repRequest.Message = "Probíhá výpočet podpisu";
            repRequest.ProgressPercentage = progress;
            this.UpdateStatus(repRequest);
            int prodToInc = 0;
            int numOfFiles = Args.GuidsToConvert.Count;
            // Each file gets up to four steps of 20/n percent, truncated: with 1 file that is 20,
            // reaching 20+80=100; with 3 files it is 6, reaching 20+3·24=92; with more than 20
            // files it is 0 and the bar stays at 20. ConvertSelectedFiles never starts a run with
            // an empty list.
            prodToInc = (int)(20 / (double)numOfFiles);
            
            // One Konverze session serves the whole batch; if preparing its login fails, no file
            // is touched and the run ends with false.
            Konverze currentConversion = new Konverze(Args.ConnectionPoint, Args.Login, Args.Password, Args.CommercialCert, _conversionType);
            cReport crep = currentConversion.PrepareLoginXML();
            if (crep.IsOk)
            {
                progress += 10;
                // Files are processed one after another; a GUID that is no longer in fileInfos is
                // skipped without a report.
                foreach (string guid in Args.GuidsToConvert)
                {
                    if (fileInfos.ContainsKey(guid))
                    {
                        cFileInfo file = fileInfos[guid];
                        progress += prodToInc;
                        // repRequest is reused for every report; setting RowGuid makes
                        // UpdateStatus recolour that file's row.
                        repRequest.RowGuid = guid;
                        repRequest.FileState = eFileState.Processing;
                        repRequest.ProgressPercentage = progress;   
                        repRequest.Message = "Zasílání požadavku na autentizaci";
                        this.UpdateStatus(repRequest);
                        // Each file is authenticated separately; the returned GUID becomes
                        // registerGuid, which names the stored file and blocks deletion of the
                        // row.
                        crep = currentConversion.SendAuthentificationRequest();
                        if (crep.IsOk)
                        {
                            file.registerGuid = crep.GUID;
                            progress += prodToInc;
                            repRequest.Message = "Probíhá konverze dokumentu " + file.FileName;
                            repRequest.ProgressPercentage = progress;
                            this.UpdateStatus(repRequest);
                            // The register number comes from the database before anything is
                            // stored, and is written into both the clause and the evidence record.
                            file.registerNumber = DatabaseOperation.GetNextIdFromDb().ToString();
                            // Args.ConversionInfo is one object shared by all files in the batch;
                            // each iteration overwrites the file-specific fields and replaces
                            // DetailSouboru. Fields that are not set here, such as Ochrane_prvky
                            // in EL mode, keep their earlier value.
                            Args.ConversionInfo.DetailSouboru = new AutorizovanaKonverze.Global.Service.FileDetails();
                            Args.ConversionInfo.DetailSouboru.FileName = file.FileName;
                            Args.ConversionInfo.DetailSouboru.PageCount = file.PagesCount.ToString();
                            Args.ConversionInfo.Dolozka.pocet_listu = file.SheetsCount.ToString();
                            Args.ConversionInfo.Dolozka.Poradove_cislo = file.registerNumber;
                            Args.ConversionInfo.Dolozka.Datum_vyhotoveni_overovaci_dolozky = file.ConversionDate;
                            Args.ConversionInfo.Dolozka.Typ_konverze = globalSettingsDlg.GetInfo().Dolozka.Typ_konverze;
                            Args.ConversionInfo.Evidence.Poradove_cislo = file.registerNumber;
                            Args.ConversionInfo.Evidence.Oznaceni_vstupu = file.InputLabel;
                            Args.ConversionInfo.Evidence.Datum_sepsani = file.SignitureDate;
                            Args.ConversionInfo.Evidence.Datum_provedeni_konverze = file.ConversionDate;
                            if (_conversionType == eConversionType.LE)
                            {
                                Args.ConversionInfo.Dolozka.Ochrane_prvky = file.GetMarks();
                                Args.ConversionInfo.Dolozka.Overovaci_dolozka = "Ověřovací doložka konverze do dokumentu obsaženého v datové zprávě";
                            }
                            else
                            {
                                Args.ConversionInfo.Dolozka.Overovaci_dolozka = "Ověřovací doložka konverze do dokumentu obsaženého v listinné podobě";
                            }
                            // The stored PDF is built from this preview text, because registration
                            // happens only after SaveConvertedDocumentToStore; file.Dolozka is
                            // replaced by the registered text afterwards.
                            file.Dolozka = currentConversion.PreviewDolozka(Args.ConversionInfo);
                            string sError;
                            //Save signed and dolozka added file
                            if (!SaveConvertedDocumentToStore(file, out sError, currentConversion))
                            {
                                // cFileInfo is a reference type (its members are assigned through
                                // the dictionary indexer elsewhere), so these changes are already
                                // visible in fileInfos even though continue skips the reassignment
                                // at the end of the loop.
                                file.State = eFileState.Error;
                                file.sState = "Chyba";
                                file.ErrorMessage = sError;
                                repRequest.FileState = eFileState.Error;
                                this.UpdateStatus(repRequest);
                                e.Result = false;
                                continue;
                            }
                            // QualifiedCert is null in EL mode, as set in RunConversion.
                            crep = currentConversion.RegisterConversion(Args.ConversionInfo, Args.QualifiedCert);
                            if (crep.IsOk)
                            {
                                #region Aktualizace doložky (doplnění poř.čísla)
                                XmlDocument dolDoc = new XmlDocument();
                                dolDoc.LoadXml(crep.XML);
                                // SelectSingleNode returns null if the node is missing, and
                                // reading InnerText then throws; that ends the whole run with
                                // e.Error.
                                file.Dolozka = dolDoc.SelectSingleNode("//root/dolozka/overeni").InnerText;
                                #endregion
                                // These two status steps add 2·prodToInc, completing the four
                                // increments of a successful file.
                                progress += prodToInc;
                                repRequest.Message = "Probíhá ukládání dokumentu do úložiště";
                                repRequest.ProgressPercentage = progress;
                                this.UpdateStatus(repRequest);
                                progress += prodToInc;
                                repRequest.Message = "Probíhá ukládání konverze do databáze";
                                repRequest.ProgressPercentage = progress;
                                this.UpdateStatus(repRequest);
                                string serror = null;
                                XmlDocument xmlRegistrResult = new XmlDocument();
                                xmlRegistrResult.LoadXml(crep.XML);
                                // Full clause element, its printable text and the evidence
                                // element, all passed to the database together with the file
                                // record.
                                string Dolozka = xmlRegistrResult.SelectSingleNode("//root/dolozka").OuterXml;
                                string DolozkaPrint = xmlRegistrResult.SelectSingleNode("//root/dolozka/overeni").InnerText;
                                string Evidence = xmlRegistrResult.SelectSingleNode("//root/evidence_provedenych_konverzi").OuterXml;

                                if (!DatabaseOperation.SaveConversion(_conversionType, Args.ConversionInfo, this.LoggedUserLogin, file, Dolozka, DolozkaPrint, Evidence, out serror))
                                {
                                    // The database save failed, so the encrypted store file is
                                    // removed by the same registerGuid-based name that
                                    // SaveConvertedDocumentToStore wrote.
                                    DeleteFileFromStore(file.registerGuid);
                                    file.State = eFileState.Error;
                                    file.sState = "Chyba";
                                    file.ErrorMessage = serror;
                                    repRequest.FileState = eFileState.Error;
                                    this.UpdateStatus(repRequest);
                                    e.Result = false;
                                    continue;
                                }
                                file.State = eFileState.Processed;
                                file.sState = "Konvertováno";
                                repRequest.FileState = eFileState.Processed;
                                this.UpdateStatus(repRequest);
                            }
                            else
                            {
                                // Registration failed after the file was already stored, so its
                                // encrypted copy is removed.
                                DeleteFileFromStore(file.registerGuid);
                                file.State = eFileState.Error;
                                file.sState = "Chyba";
                                file.ErrorMessage = crep.ErrorMessage;
                                progress += prodToInc;
                                repRequest.FileState = eFileState.Error;
                                repRequest.ProgressPercentage = progress;
                                this.UpdateStatus(repRequest);
                                e.Result = false;
                            }
                        }
                        else
                        {
                            file.State = eFileState.Error;
                            file.sState = "Chyba";
                            file.ErrorMessage = crep.ErrorMessage;
                            repRequest.FileState = eFileState.Error;
                            this.UpdateStatus(repRequest);
                            e.Result = false;
                        }
                        fileInfos[guid] = file;
                    }
                }
            }
            else
            {
                // Login preparation failed; every file keeps its previous state.
                e.Result = false;
            }
        }
        /// <summary>
        /// Runs on the UI thread. e.Result is read only when the run was neither cancelled nor
        /// failed, because BackgroundWorker throws on reading Result in those cases. The note about
        /// unverified files appears only when every converted file succeeded.
        /// </summary>
        private void _bwConvertFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableForm();
            pbConversion.Value = 0;
            pbConversion.Text = "[Formatted]";
            ShowFile();
            if (e.Cancelled)
            {
                SystemDialogs.ShowInfo("Konverze přerušena");
            }
            else if (e.Error != null)
            {
                SystemDialogs.ShowError("Při konverzi došlo k chybě: " + e.Error.Message);
            }
            else
            {
                if ((bool)e.Result)
                {
                    if (nonVerifiedFilesExist)
                    {
                        SystemDialogs.ShowInfo("Konverze proběhla v pořádku, některé soubory však nebyly zkonvertovány, "+
                            "protože se nepodařilo ověřit jejich elektronický podpis.");
                    }
                    else
                    {
                        SystemDialogs.ShowInfo("Konverze proběhla v pořádku");
                    }
                }
                else
                {
                    SystemDialogs.ShowError("Konverze některých souborů se nezdařila");
                }
                // Ověřovací dialog se zobrazí při výstupní konverzi vždy, popud je zde:
                // Konverze se netýká souborů, kterým se nepodařilo ověřit podpis
                if (this.IsFileVerificationRequired && this.nonVerifiedFilesExist)
                {
                    ShowFileVerificationResult();
                }
            }
            // Příznak o neověřených podpisech nastavujeme pouze při každém spuštění konverze, 
            // teď stačí tuto proměnnou vyresetovat.
            nonVerifiedFilesExist = false;
        }
        #endregion
        #region File handling
        /// <summary>
        /// Appends every path first and rebinds the grid once at the end.
        /// </summary>
        private void LoadFilesToGrid(string[] filePaths)
        {
            foreach (string filePath in filePaths)
            {
                LoadFileToGrid(filePath);
            }
            this.GridDataBind();
        }

        private void LoadFileToGrid(string filePath)
        {
            // FileInfo yields the bare name for display and the absolute path that is used for
            // duplicate checks and for reading the file.
            FileInfo info = new FileInfo(filePath);
            AppendNewfile(info.Name, info.FullName);
        }
        #endregion
        #region Events
        private void gridFiles_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            ShowFile();
        }
        #region DragDrop
        protected void DragEnter(object sender, DragEventArgs e)
        {
            // The drop is offered as a copy only when at least one dropped path ends in .pdf;
            // RemoveNonPdfsFromFileList returns null otherwise.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                FileList = RemoveNonPdfsFromFileList(FileList);
                if (FileList != null)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        /// <summary>
        /// DragDrop is raised only after DragEnter allowed the drop, so the filtered list here
        /// holds at least one PDF.
        /// </summary>
        protected void DragDrop(object sender, DragEventArgs e)
        {
            string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            FileList = RemoveNonPdfsFromFileList(FileList);
            LoadFilesToGrid(FileList);
        }
        #endregion
        /// <summary>
        /// Runs while the old selection is still active, so LoadFileDetailInformation writes the
        /// detail panel's edits back into the file being left. With more than one new row selected,
        /// the panel and the show-file button are disabled, because they work on one file only.
        /// </summary>
        private void gridFiles_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            if (_bwConvertFiles.IsBusy)
            {
                e.Cancel = true;
                return;
            }
            if ((e.NewSelections.Rows.Count > 1))
            {
                fileDetail.Disable();
                showFileBtn.Enabled = false;
            }
            else
            {
                fileDetail.Enable();
                showFileBtn.Enabled = true;
            }
            LoadFileDetailInformation();
        }
        /// <summary>
        /// Linear search over the grid rows; returns -1 when no row carries the GUID.
        /// </summary>
        private int GetGridIndexByGuid(string guid)
        {
            for (int i = 0; i < gridFiles.Rows.Count; i++)
            {
                string key = gridFiles.Rows[i].Cells["GUID"].Value.ToString();
                if (guid.Equals(key))
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// The grid is bound to a new list snapshot of the dictionary values; records added to or
        /// removed from fileInfos appear only after the next call.
        /// </summary>
        private void GridDataBind()
        {
            List<cFileInfo> DataList = new List<cFileInfo>(fileInfos.Values);
            gridFiles.DataSource = DataList;
            gridFiles.DataBind();
        }
        #endregion
        #region Generic information
        private bool IsFileSelected()
        {
            if (gridFiles.Selected.Rows.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Checks the GUID against every selected row, so the context menu opens only over a row
        /// that is part of the selection.
        /// </summary>
        private bool IsFileSelected(string guid)
        {
            for (int i = 0; i < gridFiles.Selected.Rows.Count; i++)
            {
                if (gridFiles.Selected.Rows[i].Cells["GUID"].Value.ToString() == guid)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first selected row only; callers that work on one file rely on this.
        /// </summary>
        private string GetSelectedFileGuid()
        {
            if (!IsFileSelected())
                return null;
            string guid = gridFiles.Selected.Rows[0].Cells["GUID"].Value.ToString();
            return guid;
        }

        private string GetSelectedFilePath()
        {
            if (!IsFileSelected())
                return null;
            string guid = GetSelectedFileGuid();
            if (fileInfos.ContainsKey(guid))
            {
                return fileInfos[guid].FullPath;
            }
            return null;
        }
        #endregion
        #region ContextMenu
        private void gridFiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ShowContextMenu(gridFiles, conversionDialogContextMenu, e.Location);
            }
        }
        /// <summary>
        /// Hit-tests the click point; clicks on headers or empty grid space find no row and show
        /// nothing.
        /// </summary>
        void ShowContextMenu(UltraGrid grid, ContextMenuStrip contextMenu, Point Location)
        {
            Infragistics.Win.UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(Location);
            UltraGridRow row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
            if (row == null)
                return;

            string guid = row.Cells["GUID"].Text;
            if (!String.IsNullOrEmpty(guid))
            {
                if (IsFileSelected(guid))
                {
                    contextMenu.Show(grid, Location);
                }
            }
        }
        #endregion
        #region ContextMenuStrip clicks
        private void konvertovatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertSelectedFiles(false);
        }
        private void zobrazitSouborToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowOriginalFile();
        }
        #endregion
        #region Default formatting
        /// <summary>
        /// Only EL uses the EL folder; every other type reads the LE folder setting.
        /// </summary>
        private string GetDefaultFolderPath()
        {
            string deafultPath;
            if (_conversionType == eConversionType.EL)
            {
                deafultPath = AutorizovanaKonverze.Database.DatabaseOperation.GetDefaultFolderEL();
            }
            else
            {
                deafultPath = AutorizovanaKonverze.Database.DatabaseOperation.GetDefaultFolderLE();
            }
            return deafultPath;
        }
        /// <summary>
        /// Metoda pro automatické načtení souborů z výchozího adresáře definovaného pro konverzi.
        /// </summary>
        public void LoadDefaultFolder()
        {
            // A null or empty configured path is silently ignored; any exception from listing the
            // directory becomes an info message. Only the folder itself is searched, not its
            // subfolders.
            string[] filesInDefaultFolder;
            string path = GetDefaultFolderPath();
            if (string.IsNullOrEmpty(path))
                return;
            try
            {
                filesInDefaultFolder = System.IO.Directory.GetFiles(path, "*.pdf");
            }
            catch (Exception)
            {
                SystemDialogs.ShowInfo("Nelze načíst výchozí složku pro dokumenty ke konverzi (" + path + ").");
                return;
            }
            LoadFilesToGrid(filesInDefaultFolder);
        }
        private string GetLastOU()
        {
            return DatabaseOperation.GetLastUsedOU();
        }
        private void FillFileInfoFromGlobalSettings(ref cFileInfo info)
        {
            // Each new file starts with the input label currently set in the global settings.
            info.InputLabel = globalSettingsDlg.GetInfo().Evidence.Oznaceni_vstupu;
        }
        #endregion
        protected void AppendNewfile(string FileName, string Fullpath)
        {
            // Duplicates are rejected by an exact, case-sensitive comparison of the full path.
            if (!this.ValidateSameFileAppend(Fullpath))
            {
                SystemDialogs.ShowError("Soubor " + FileName + " je již přítomen.\n\n" + Fullpath);
                return;
            }
            cFileInfo psFileInfo = new cFileInfo();
            psFileInfo.FileName = FileName;
            psFileInfo.FullPath = Fullpath;
            psFileInfo.State = eFileState.Ready;
            psFileInfo.sState = "Připraveno";
            psFileInfo.GUID = Guid.NewGuid().ToString();
            psFileInfo.PagesCount = AutorizovanaKonverze.Global.Utils.PdfOperations.GetNumberOfPages(Fullpath);
            // Two pages per sheet, rounded up: 5 pages give 3 sheets, 4 pages give 2.
            psFileInfo.SheetsCount = (int)Math.Ceiling(psFileInfo.PagesCount / 2f);
            psFileInfo.OU = GetLastOU();
            psFileInfo.SignitureDate = null;
            // Set when the file is listed, not when it is converted; DoWork uses this value as the
            // conversion date in both the clause and the evidence record.
            psFileInfo.ConversionDate = DateTime.Now;
            FillFileInfoFromGlobalSettings(ref psFileInfo);
            // A page count of 0 is treated as an unreadable file, and the record is dropped after
            // it has been fully built.
            if (psFileInfo.PagesCount == 0)
            {
                SystemDialogs.ShowError("Soubor " + psFileInfo.FileName + " nelze načíst.");
                return;
            }
            fileInfos.Add(psFileInfo.GUID, psFileInfo);
        }

        private delegate void UpdateStatusDelegate(UpdateReport rep);
        private void UpdateStatus(UpdateReport rep)
        {
            // Invoke is synchronous, so the worker waits until the bar and the row are updated;
            // the method calls itself again on the UI thread.
            if (this.InvokeRequired)
            {
                UpdateStatusDelegate upd_st_del = new UpdateStatusDelegate(this.UpdateStatus);
                this.Invoke(upd_st_del, new object[] { rep });
                return;
            }
            pbConversion.Value = rep.ProgressPercentage;
            pbConversion.Text = rep.Message + " ([Formatted])";
            if (!String.IsNullOrEmpty(rep.RowGuid))
            {
                int rowIndex = GetGridIndexByGuid(rep.RowGuid);
                if (rowIndex != -1)
                {
                    // The row's state text and colour are written straight into the grid; Ready
                    // and any other state leave the row unchanged.
                    switch (rep.FileState)
                    {
                        case eFileState.Processed:
                            gridFiles.Rows[rowIndex].Cells["sState"].Value = "Konvertováno";
                            gridFiles.Rows[rowIndex].Appearance.BackColor = Color.LightGreen;
                            break;
                        case eFileState.Processing:
                            gridFiles.Rows[rowIndex].Cells["sState"].Value = "Zpracovává se";
                            gridFiles.Rows[rowIndex].Appearance.BackColor = Color.Yellow;
                            break;
                        case eFileState.Error:
                            gridFiles.Rows[rowIndex].Cells["sState"].Value = "Chyba";
                            gridFiles.Rows[rowIndex].Appearance.BackColor = Color.LightPink;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        private void MarkNonVerifiedFiles(List<string> nonVerifiedGuids)
        {
            // Only a non-empty list sets the flag; an empty list leaves any earlier value
            // untouched.
            if (nonVerifiedGuids.Count > 0)
            {
                nonVerifiedFilesExist = true;
            }
            foreach (string guid in nonVerifiedGuids)
            {
                // Error state keeps these files eligible for a later conversion, since
                // GetValidSelectedGuids accepts both Ready and Error.
                fileInfos[guid].State = eFileState.Error;
                fileInfos[guid].ErrorMessage = "Elektronický podpis souboru se nepodařilo ověřit.";
                int rowIndex = GetGridIndexByGuid(guid);
                gridFiles.Rows[rowIndex].Cells["sState"].Value = "Chyba";
                gridFiles.Rows[rowIndex].Appearance.BackColor = Color.LightPink;
            }
        }

        #region GUI Interaction
        private void ShowFile()
        {
            // Fills the detail panel from the record of the first selected row.
            if (!IsFileSelected())
                return;
            string guid = GetSelectedFileGuid();
            if (fileInfos.ContainsKey(guid))
            {
                fileDetail.FillControl(fileInfos[guid]);
            }
        }
        private void ClearForm()
        {
            fileDetail.ClearControl();
        }
        private void LoadFileDetailInformation()
        {
            if (!IsFileSelected())
                return;
            string guid = GetSelectedFileGuid();
            if (fileInfos.ContainsKey(guid))
            {
                // The object returned by the control replaces the dictionary entry, so whatever
                // the panel holds becomes that file's record.
                fileInfos[guid] = fileDetail.LoadFromControl();
            }
        }
        /// <summary>
        /// Metoda pro přidání souboru ke konverzi
        /// </summary>
        /// <param name="Path"></param>
        public void AddFileToConversion(string Path)
        {
            // Public entry used by the file-path constructor; Refresh repaints at once so the new
            // row appears immediately.
            LoadFileToGrid(Path);
            this.GridDataBind();
            this.Refresh();
        }
        #endregion
        /// <summary>
        /// Odstraní z předaného seznamu souborů soubory jiného formátu než PDF.
        /// </summary>
        /// <param name="fileList">Vstupní seznam.</param>
        /// <returns>Masiv přijatelných souborů.</returns>
        string[] RemoveNonPdfsFromFileList(string[] fileList)
        {
            // Case-insensitive suffix check; returns null, not an empty array, when nothing
            // matches, and callers test for that.
            List<string> Tmp = new List<string>();
            foreach (string file in fileList)
            {
                if (file.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    Tmp.Add(file);
                }
            }
            if (Tmp.Count == 0)
            {
                return null;
            }
            return Tmp.ToArray();
        }
        private void ShowOriginalFile()
        {
            // Opens the source file from its original path, not the converted copy in the store.
            string fullPath = GetSelectedFilePath();
            if (!String.IsNullOrEmpty(fullPath))
            {
                AutorizovanaKonverze.GUI.DocumentUtils.ShowFilePath(fullPath);
            }
        }
        private void ConvertSelectedFiles(bool convertAllFiles)
        {
            if (_bwConvertFiles.IsBusy)
                return;
            // Saves the detail-panel edits first, so validation and conversion see the current
            // values.
            LoadFileDetailInformation();
            List<string> SelectedGuids = GetValidSelectedGuids(convertAllFiles);
            if (SelectedGuids.Count == 0)
            {
                SystemDialogs.ShowError("Vyberte prosím soubor ke konverzi. Tento soubor nesmí být již konvertovaný.");
                return;
            }
            else
            {
                
                
                // Signature verification applies only to EL conversions when
                // IsFileVerificationRequired is set; files that fail are marked as errors and
                // removed from the run.
                if (ValidateInputFiles(SelectedGuids))
                {
                    
                    if (this.IsFileVerificationRequired && _conversionType == eConversionType.EL)
                    {
                        List<string> nonVerifiedGuids = new List<string>();
                        this.VerificateInputFiles(ref SelectedGuids, ref nonVerifiedGuids);
                        MarkNonVerifiedFiles(nonVerifiedGuids);
                        if (SelectedGuids.Count == 0)
                        {
                            SystemDialogs.ShowError("Elektronický podpis vybraných souborů se nepodařilo ověřit. Konverzi nelze spustit.");
                            // No file passed, so no run starts; the flag is cleared here, because
                            // RunWorkerCompleted, which normally resets it, will not be called.
                            nonVerifiedFilesExist = false;
                            ShowFileVerificationResult();
                            return;
                        }
                    }
                    // When some files failed verification the flag stays set, so the completion
                    // handler mentions them and raises the verification-result event.
                    RunConversion(SelectedGuids);
                }
                else
                {
                    SystemDialogs.ShowError("U některého souboru nejsou vyplněny údaje o počtu stran, počtu listů nebo o označení vstupu.");
                }
            }
        }
        /// <summary>
        /// Vyvolání události pro zobrazení informace o výsledku ověřování souborů.
        /// </summary>
        public void ShowFileVerificationResult()
        {
            // Raised only when something is subscribed.
            if (FileVerificationResultRequired != null)
                FileVerificationResultRequired(this, new EventArgs());
        }
        /// <summary>
        /// Metoda pro získání validních souborů k odeslání.
        /// Vrací pouze soubory, které nebyly ještě odesláni.
        /// </summary>
        /// <param name="convertAllFiles">true => vrací všechny platné soubory, false => vrací vybrané platné soubory</param>
        /// <returns></returns>
        private List<string> GetValidSelectedGuids(bool convertAllFiles)
        {
            // Only Ready and Error files qualify, so files already processed or in progress are
            // never sent again; the result follows grid row order.
            List<string> Tmp = new List<string>();
            if (convertAllFiles)
            {
                for (int i = 0; i < gridFiles.Rows.Count; i++)
                {
                    string guid = gridFiles.Rows[i].Cells["GUID"].Value.ToString();
                    if (fileInfos.ContainsKey(guid))
                    {
                        cFileInfo item = fileInfos[guid];
                        if ((item.State == eFileState.Error || item.State == eFileState.Ready))
                        {
                            Tmp.Add(guid);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < gridFiles.Selected.Rows.Count; i++)
                {
                    string guid = gridFiles.Selected.Rows[i].Cells["GUID"].Value.ToString();
                    if (fileInfos.ContainsKey(guid))
                    {
                        cFileInfo item = fileInfos[guid];
                        if ((item.State == eFileState.Error || item.State == eFileState.Ready))
                        {
                            Tmp.Add(guid);
                        }
                    }
                }
            }
            return Tmp;
        }
        private void RunConversion(List<string> guids)
        {
            if (_bwConvertFiles.IsBusy)
            {
                return;
            }
            else
            {
                //Initialize Progress Bar
                InitProgressBar();
                //Disable button
                this.DisableForm();
                // The user's certificates, credentials and the service address are loaded on the
                // UI thread before the worker starts; only LE conversions load the qualified
                // certificate used for signing.
                Uzivatel user = DatabaseOperation.GetUser(LoggedUserLogin);
                cBackgroundWorkFilesArgs args = new cBackgroundWorkFilesArgs();
                args.CommercialCert = AutorizovanaKonverze.Global.Utils.CertUtils.GetX509Certificate(user.KomercniCertifikat.Umisteni, user.KomercniCertifikat.Heslo, user.KomercniCertifikat.Otisk);
                if (_conversionType == eConversionType.LE)
                    args.QualifiedCert = AutorizovanaKonverze.Global.Utils.CertUtils.GetX509Certificate(user.KvalifikovanyCertifikat.Umisteni, user.KvalifikovanyCertifikat.Heslo, user.KvalifikovanyCertifikat.Otisk);
                else
                    args.QualifiedCert = null;
                args.Login = user.CzechpointLogin;
                args.Password = user.CzechpointHeslo;
                args.ConnectionPoint = GetConnectionPointAddress();
                args.GuidsToConvert = guids;
                args.ConversionInfo = globalSettingsDlg.GetInfo();
                //Start conversion
                _bwConvertFiles.RunWorkerAsync(args);
            }
        }
        private string GetConnectionPointAddress()
        {
            return DatabaseOperation.GetCzechpointUrl();
        }
        /// <summary>
        /// Metoda pro nastavení přístupnosti formulářových tlačítek.
        /// </summary>
        private void SetButtons(bool state)
        {
            // Covers only these five buttons; closing is guarded by FormClosing and grid selection
            // by BeforeSelectChange instead.
            btnStartConversionAll.Enabled = state;
            btnAddFile.Enabled = state;
            btnDelete.Enabled = state;
            btnConvert.Enabled = state;
            btnGlobalSettings.Enabled = state;
        }
        private bool ValidateInputFiles(List<string> SelectedGuids)
        {
            // Stops at the first invalid record. A GUID missing from fileInfos shows its own error
            // before returning false, and the caller then shows its general validation message as
            // well.
            foreach (string guid in SelectedGuids)
            {
                if (fileInfos.ContainsKey(guid))
                {
                    if (!fileInfos[guid].IsValid())
                        return false;
                }
                else
                {
                    SystemDialogs.ShowError("Chyba při kontrole vstupních souborů( guid error)");
                    return false;
                }
            }
            return true;
        }

        private bool VerificateInputFiles(ref List<string> verifiedGuids, ref List<string> nonVerifiedGuids)
        {
            // Sestavení informací k ověření PKI podpisu předaných souborů
            FileVerificationEventArgs e = new FileVerificationEventArgs();
            // Doplnění o plné cesty k souborům určeným k ověření
            e.FullFilePaths = new List<string>();
            // The handler of FileVerificationRequired must be attached whenever verification is
            // required, because the event is raised without a null check. The handler is expected
            // to leave in e.FullFilePaths only the paths that passed.
            foreach (string guid in verifiedGuids)
            {
                if (fileInfos.ContainsKey(guid))
                {
                    e.FullFilePaths.Add(fileInfos[guid].FullPath);
                }
                else
                {
                    SystemDialogs.ShowError("Chyba při kontrole vstupních souborů( guid error)");
                    return false;
                }
            }
            // Vyvolání události k ověření podpisů předaných souborů
            this.FileVerificationRequired(e);

            // Vstupní seznam guidů souborů je přepsán seznamem ověřených,
            // seznam nejvěřených slouží k pozdějšímu informování uživatele.
            List<string> finalVerifiedGuids = new List<string>();
            // A GUID counts as verified when its path is still in the list after the event: for
            // files a, b, c with paths A, B, C, a handler that keeps A and C gives verified [a, c]
            // and non-verified [b].
            List<string> finalNonVerifiedGuids = new List<string>();
            foreach (string guid in verifiedGuids)
            {
                bool isVerifiedString = false;
                foreach (string verifiedFilePath in e.FullFilePaths)
                {
                    if (fileInfos[guid].FullPath == verifiedFilePath)
                    {
                        isVerifiedString = true;
                        break;
                    }
                }
                if (isVerifiedString)
                    finalVerifiedGuids.Add(guid);
                else
                    finalNonVerifiedGuids.Add(guid);
            }

            verifiedGuids = finalVerifiedGuids;
            nonVerifiedGuids = finalNonVerifiedGuids;

            return true;
        }

        /// <summary>
        /// Metoda pro zamčení ovládacích prvků a zobrazení progress baru pro periodu zpracování
        /// </summary>
        private void DisableForm()
        {
            SetButtons(false);
            fileDetail.Disable();
        }
        /// <summary>
        /// Metoda pro odemčení ovládacích prvků
        /// </summary>
        private void EnableForm()
        {
            SetButtons(true);
            fileDetail.Enable();
        }
        /// <summary>
        /// Runs on the worker thread. It merges the original PDF with a rendered clause into
        /// &lt;store&gt;/&lt;registerGuid&gt;.pdf, signs the result in LE mode and encrypts it to
        /// &lt;registerGuid&gt;.pdf.dbf. The plain PDF is then deleted, so on success only the
        /// encrypted file stays in the store.
        /// </summary>
        private bool SaveConvertedDocumentToStore(cFileInfo file, out string ErrorMessage, Konverze curentConversion )
        {
            ErrorMessage = null;
            if (file == null)
            {
                ErrorMessage = "Soubor nelze sloučit a podepsat, protože došlo k chybě při jeho čtení.";
                return false;
            }
            //Get padding data
            MemoryStream dolStream = (MemoryStream)DocumentUtils.GetDolozka(file.Dolozka, 50);
            // This name plus .dbf is the one DeleteFileFromStore later removes by registerGuid.
            string saveFile = Paths.GetDocumentStorePath() + file.registerGuid + ".pdf";
            bool savedOK = true;
            bool mergedOK = AutorizovanaKonverze.Global.Utils.PdfOperations.Merge(File.ReadAllBytes(file.FullPath), dolStream.ToArray(), saveFile);
            if (!mergedOK)
            {
                ErrorMessage = "Došlo k chybě při připojování doložky k dokumentu.";
                savedOK = false;
            }
            if (_conversionType == eConversionType.LE)
            {
                //Sign file
                if (savedOK)
                {
                    // The user is loaded again here and the qualified certificate is checked
                    // before signing; the static CurrentConversion has to be set before
                    // AppendSignitureToPDF is called.
                    Uzivatel user = DatabaseOperation.GetUser(LoggedUserLogin);
                    if (AutorizovanaKonverze.Global.Utils.CertUtils.IsCertificateValid(user.KvalifikovanyCertifikat.Umisteni, user.KvalifikovanyCertifikat.Heslo, user.KvalifikovanyCertifikat.Otisk))
                    {
                        AutorizovanaKonverze.Global.Utils.PdfSigner.CurrentConversion = curentConversion;
                        bool signedOK = AutorizovanaKonverze.Global.Utils.PdfSigner.AppendSignitureToPDF(AutorizovanaKonverze.Global.Utils.PdfSigner.GetConfig(), saveFile, user.KvalifikovanyCertifikat.Umisteni, user.KvalifikovanyCertifikat.Heslo, user.KvalifikovanyCertifikat.Otisk);
                        if (!signedOK)
                        {
                            ErrorMessage = "Došlo k chybě při podepisování PDF souboru.";
                            savedOK = false;
                        }
                    }
                    else
                    {
                        ErrorMessage = "Došlo k chybě při čtení certifikátu pro podpis.";
                        savedOK = false;
                    }
                }
            }
            //Encrypt file save to store
            try
            {

                string encryptedFile = saveFile + ".dbf";
                if (savedOK)
                {
                    // The readers and writers are used only for their BaseStream; disposing them
                    // closes both files before the plain PDF is deleted.
                    using (StreamReader SourceStreamReader = new StreamReader(saveFile))
                    using (StreamWriter TargetStreamWriter = new StreamWriter(encryptedFile))
                    {
                        AutorizovanaKonverze.Global.Utils.Crypto2.EncryptAndWriteToStreamOneOff(SourceStreamReader.BaseStream, TargetStreamWriter.BaseStream);
                    }
                }

            }
            catch (Exception)
            {
                ErrorMessage = "Došlo k chybě při šifrování PDF souboru.";
                savedOK = false;
            }

            // The unencrypted PDF is deleted only after encryption succeeded. On any failure
            // both the unencrypted and the encrypted file are removed below.
            if (savedOK)
            {
                //Delete temp file
                if (!DeleteTempFile(saveFile))
                {
                    ErrorMessage = "Došlo k chybě při mazání nešifrovaného dokumentu.";
                    savedOK = false;
                }
            }
            if (!savedOK)
            {
                DeleteTempFile(saveFile);
                DeleteTempFile(saveFile + ".dbf");
            }

            return savedOK;
        }

        private bool DeleteTempFile(string FileName)
        {
            // Any exception is turned into false. File.Delete does not throw for a file that does
            // not exist, so cleanup of files that were never written returns true.
            try
            {
                System.IO.File.Delete(FileName);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private void DeleteFileFromStore(string guid)
        {
            DeleteTempFile(Paths.GetDocumentStorePath() + guid + ".pdf.dbf");
        }
        /// <summary>
        /// Linear scan over every record's full path; false means the path is already listed.
        /// </summary>
        private bool ValidateSameFileAppend(string FullPath)
        {
            foreach (KeyValuePair<string, cFileInfo> FileInfo in fileInfos)
            {
                if (FileInfo.Value.FullPath.Equals(FullPath))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
