/*
 * A two-step wizard panel that collects files to check for signatures and then verifies them on a
 * background thread. On the first tab the user builds a file list and enters a description. Verify
 * reads the user config, the logged user and the time settings through SMainForm._Instance, then
 * hands a MultipleVerification to the BackgroundWorker. DoWork verifies against CA certificates
 * from DBOperations and stores a verification-book record. Progress reaches the second tab's panel
 * only through ReportProgress. RunWorkerCompleted keeps the result and raises ActionCompleted,
 * while outer code moves between tabs with the _Navigate methods and follows FilesCountChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using DBLibrary;
using SecurePack.Controls.Verification;
using SecurePackCommon;
using SecurePackLibrary;
using SecurePackLibrary.Verification;
using SecurePackCommon.Logging;

namespace SecurePack.Controls
{
    /// <summary>
    /// The file list lives in listView1: _Filenames replaces it and _Count reads it. The run's
    /// outcome lives in m_MultipleVerificationResult, and silent decides whether completion prompts
    /// appear.
    /// </summary>
    public class WizardNewVerificationPanel : UserControl
    {
        public WizardNewVerificationPanel()
        {
            InitializeComponent();

            // This is subscribed before the early return, so file-count forwarding works even when
            // no main form instance exists.
            listView1.ListViewFilesCountChanged += ListViewFilesCountChanged;
            // Without a main form instance, the last directory, wizard tab style and progress
            // panel visibility are left at their designer defaults.
            if (SMainForm._Instance == null) return;

            listView1._LastDirectory = SMainForm._Instance._ConfigUser.ModuleVerificationWizardLastDirectory;

            ultraTabControl1.Style = UltraTabControlStyle.Wizard;

            verificationProgressPanel1.Visible = true;
        }

        /// <summary>
        /// Re-raises the list view's count event with this panel as sender and passes the original
        /// event args through.
        /// </summary>
        private void ListViewFilesCountChanged(object sender, ListView.ListViewFilesCountEventArgs e)
        {
            OnFilesCountChanged(this, e);
        }


        /// <summary>
        /// This is assigned only in RunWorkerCompleted after a normal finish and is exposed through
        /// _MultipleVerificationResult.
        /// </summary>
        MultipleVerification m_MultipleVerificationResult = null;

        #region public properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] _Filenames
        {
            set
            {
                List<string> files = new List<string>();
                // A null value clears the selected files instead of throwing.
                if(value != null) files.AddRange(value);
                // A new list is built from the array, so the list view does not hold the caller's
                // array.
                listView1._SelectedFiles = files;
            }
        }

        /// <summary>
        /// The return value reports only whether the run could start. The verification outcome
        /// arrives later through ActionCompleted and _MultipleVerificationResult.
        /// </summary>
        public string Verify()
        {
            // The last directory is saved to the user config on every call, even when the worker
            // is busy.
            SMainForm._Instance._ConfigUser.ModuleVerificationWizardLastDirectory = listView1._LastDirectory;
            SMainForm._Instance._ConfigUser.Save();

            verificationProgressPanel1.Visible = true;
            // overeni kazde polozky v SelectedFiles
            List<string> signedFilenames = listView1._SelectedFiles;

            // Built before the busy check. If a run is already in progress, this object is dropped
            // and never verified.
            MultipleVerification multipleVerification = new MultipleVerification(SMainForm._Instance._LoggedUser.UserGuid, tbDescription.Value, listView1._SelectedFiles.ToArray<string>(), SMainForm._Instance._ConfigUser.Config.Misc.TimeConfig);

            // Returns a message while a run is in progress. An empty string means the run has
            // started.
            if (backgroundWorker1.IsBusy == false)
            {
                // The wait cursor stays until RunWorkerCompleted resets it, on every completion
                // path.
                Cursor = Cursors.WaitCursor;

                // The pairing handler is attached only when the run actually starts.
                multipleVerification.UnpairedFilesAppeared += UnpairedFilesAppeared;
                
                // The object is passed as the worker argument and read back from e.Argument in
                // DoWork.
                backgroundWorker1.RunWorkerAsync(multipleVerification);
            }
            else return "Operace probíhá!";

            return string.Empty;
        }

        /// <summary>
        /// Matches the UnpairedFilesAppeared signature so the method can pass itself to Invoke.
        /// </summary>
        public delegate void VerificationDelegate(object sender, MultipleVerification.MultipleVerificationPairingEventArgs e);

        /// <summary>
        /// Raised from the worker thread when the verifier finds files it cannot pair. Invoke
        /// re-enters this method on the UI thread to show the pairing dialog, and the worker stays
        /// blocked until that call returns.
        /// </summary>
        private void UnpairedFilesAppeared(object sender, MultipleVerification.MultipleVerificationPairingEventArgs e)
        {
            // The dialog is built on whichever thread raised the event. On the worker path it is
            // disposed unshown, and the UI-thread re-entry builds and shows its own.
            using (VerificationManualPairingDialog dialog = new VerificationManualPairingDialog(e))
            {
                // This is true when the event comes from the worker. Invoke is synchronous, so the
                // worker waits until the modal dialog on the UI thread closes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new VerificationDelegate(this.UnpairedFilesAppeared), new object[] { sender, e });
                }
                else
                {
                    dialog.ShowDialog(this);
                }
            }
        }

        // vraci pocet souboru v ListView Navigatoru
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _Count
        {
            get
            {
                // This is the same count that _NavigateToNextTab checks before it allows moving
                // forward.
                return listView1._SelectedFiles.Count;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _LastTabActive
        {
            get
            {
                // Tabs.All yields objects, so the last one is cast to UltraTab before its Index is
                // compared. With the two tabs here, this is true on index 1.
                return ultraTabControl1.SelectedTab.Index == ((UltraTab)ultraTabControl1.Tabs.All.Last<object>()).Index;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _FirstTabActive
        {
            get
            {
                // With the tab order set in InitializeComponent, this is true on the
                // file-selection tab, index 0.
                return ultraTabControl1.SelectedTab.Index == ((UltraTab)ultraTabControl1.Tabs.All.First<object>()).Index;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _SelectedTabIndex
        {
            get
            {
                // The next and previous navigation helpers add or subtract one from this index.
                return ultraTabControl1.SelectedTab.Index;
            }
        }

        /// <summary>
        /// Goes back to file selection. It returns false only if the tab control has no tabs.
        /// </summary>
        public bool _NavigateToFirst()
        {
            bool output = _NavigateToTabOnIndex(0);

            return output;
        }
        /// <summary>
        /// Accepts only 0 to Tabs.Count - 1. With the two tabs here, 0 is file selection and 1 is
        /// verification. Out of range returns false and leaves the selection unchanged.
        /// </summary>
        public bool _NavigateToTabOnIndex(int index)
        {
            bool output = false;

            if (index < 0) return output;
            if (index > ultraTabControl1.Tabs.Count - 1) return output;

            // The loop selects the first tab whose Index equals the requested value. Output
            // becomes true only when such a tab is found.
            foreach (Infragistics.Win.UltraWinTabControl.UltraTab tab in ultraTabControl1.Tabs)
            {
                if (tab.Index == index)
                {
                    tab.Selected = true;
                    tab.Active = true;

                    output = true;
                    break;
                }
            }

            return output;
        }

        public bool _NavigateToNextTab()
        {
            // Advancing is refused while no files are selected.
            if (listView1._SelectedFiles.Count == 0) return false;
            // From the verification tab (index 1) this asks for index 2, which fails the range
            // check and returns false.
            bool output = _NavigateToTabOnIndex(_SelectedTabIndex + 1);
            
            return output;
        }

        public bool _NavigateToPreviousTab()
        {
            // From the first tab this asks for index -1, which returns false.
            bool output = _NavigateToTabOnIndex(_SelectedTabIndex - 1);

            return output;
        }


        /// <summary>
        /// This is raised once per run from RunWorkerCompleted: with false after a worker error,
        /// and with true after a cancellation or a normal finish.
        /// </summary>
        public event EventHandler<ActionEventArgs> ActionCompleted;

        /// <summary>
        /// Handlers are invoked synchronously on the caller's thread. In this file that is always
        /// the UI thread, via RunWorkerCompleted.
        /// </summary>
        protected void OnActionCompleted(object sender, ActionEventArgs e)
        {
            if (ActionCompleted != null) ActionCompleted(sender, e);
        }

        public event EventHandler<ListView.ListViewFilesCountEventArgs> FilesCountChanged;

        /// <summary>
        /// Declared virtual, so a subclass can intercept the forwarded count change.
        /// </summary>
        protected virtual void OnFilesCountChanged(object sender, ListView.ListViewFilesCountEventArgs e)
        {
            if (FilesCountChanged != null) FilesCountChanged(sender, e);
        }

        #endregion

        /// <summary>
        /// Adding documents, including any picker, is handled entirely by the list view.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            listView1._ActionAddDocuments();
        }

        /// <summary>
        /// Clears every entry. The count change then comes back through ListViewFilesCountChanged.
        /// </summary>
        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            listView1._ActionDeleteAll();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            // Removes only the entries selected in the list view.
            listView1._ActionDelete();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Application.DoEvents();

            
            MultipleVerification multipleVerification = (MultipleVerification) e.Argument;

            // These handlers are attached here, so they run on the worker thread. Progress goes to
            // the UI only through ReportProgress.
            multipleVerification.ProgressChanged += MultipleVerificationProgressChanged;
            multipleVerification.NTPTimeNotAvailable += multipleVerification_NTPTimeNotAvailable;
            
            try
            {
                // The CA certificate set is loaded for the logged-in user's login on every run,
                // inside the try block, so an EncapsulatingException from the load is also logged.
                bool success = multipleVerification.Verify(DBOperations.SelectCACerts(SMainForm._Instance._LoggedUser.Login, false));

                if (success)
                {
                    // The log-book record is written if at least one file verification exists, if
                    // silent is set, or if the user confirms saving a record with no signed files.
                    if (multipleVerification.FilesVerifications.Count > 0 || silent
                        || MessageBox.Show("Žádný z vybraných souborů není podepsaný. Uložit přesto záznam do ověřovací knihy?", "Ověřování podpisů", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Both status messages use 100 percent, so the bar stays full while the
                        // record is stored.
                        backgroundWorker1.ReportProgress(100, "Vytváření záznamu do ověřovací knihy...");
                        // The whole verification object, with its per-file results, is stored
                        // between the two 100 percent status reports.
                        DBOperations.InsertMultipleVerification(multipleVerification);
                        backgroundWorker1.ReportProgress(100, "Hotovo!");
                    }
                }

            }
            catch (EncapsulatingException ex)
            {
                // Only EncapsulatingException is handled here. Any other exception leaves DoWork
                // and arrives in RunWorkerCompleted as e.Error, without a result.
                Log.Error(ex.Message, ex, true);
            }

            // Set even when Verify returned false or an exception was caught and logged, so the
            // completion handler still gets the verification object.
            e.Result = multipleVerification;
        }

        /// <summary>
        /// This runs on the worker thread, so verification waits until the user answers the message
        /// box.
        /// </summary>
        void multipleVerification_NTPTimeNotAvailable(object sender, BooleanQuestionEventArgs e)
        {
            // OK sets Answer to true and verification continues with local time. Cancel sets it to
            // false.
            e.Answer = MessageBox.Show("Nepodařilo se získat NTP čas ze serveru, bude použit lokální čas. Pokračovat?", "Certifikáty CA", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// For example, Percent 40 with a file path makes the panel show that path with the bar at
        /// 40.
        /// </summary>
        private void MultipleVerificationProgressChanged(object sender, MultipleVerification.MultipleVerificationProgressEventArgs e)
        {
            backgroundWorker1.ReportProgress(e.Percent, e.FilePath);
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the panel's properties can be set
        /// directly.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is either the file path from MultipleVerification or one of the log-book
            // status texts.
            verificationProgressPanel1._Action = (string)e.UserState;
            verificationProgressPanel1._ProgressValue = e.ProgressPercentage;
        }

        /// <summary>
        /// This runs on the UI thread after DoWork returns or throws. Each branch resets the cursor
        /// and raises ActionCompleted exactly once.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first, so an error or cancellation leaves _MultipleVerificationResult null.
            m_MultipleVerificationResult = null;
            Cursor = Cursors.Default;

            // Here e.Result is not read. It is unavailable when DoWork threw, and the result stays
            // null.
            if (e.Error != null)
            {
                Log.Error(e.Error);
                MessageBox.Show("Při ověřování nastala chyba: " + e.Error.ToString(), "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);

                OnActionCompleted(this, new ActionEventArgs(false, string.Empty));
                return;
            }
            // Cancellation is reported as a successful action, just like normal completion. Only
            // e.Error reports failure.
            if (e.Cancelled)
            {
                MessageBox.Show("Operace zrušena uživatelem!", "Průvodce ověřováním podpisů", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                OnActionCompleted(this, new ActionEventArgs(true, string.Empty));
                return;
            }

            // DoWork always sets this object, even after a false Verify or a logged
            // EncapsulatingException. Callers get it whether or not a record was stored.
            m_MultipleVerificationResult = (MultipleVerification)e.Result;
            // The completion message is shown only outside silent mode, while ActionCompleted is
            // raised in both modes.
            if (silent==false)
            {
                MessageBox.Show("Ověřování dokončeno!", "Průvodce ověřováním podpisů", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            OnActionCompleted(this, new ActionEventArgs(true, string.Empty));
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MultipleVerification _MultipleVerificationResult { get { return m_MultipleVerificationResult; } }

        /// <summary>
        /// When true, the empty-result question and the completion message are skipped, and the
        /// record is always saved after a successful Verify.
        /// </summary>
        public bool silent;
        
        #region IContainer
        private IContainer components;

        /// <summary>
        /// Disposes the component container when disposing is true and the container exists, then
        /// lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Ovladaci prvky

        /// <summary>
        /// Configured in InitializeComponent with progress reporting enabled and its three handlers
        /// wired.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private UltraPanel pnlHeaderPanel1;
        private UltraLabel lblHeaderText1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraButton2 btnAdd;
        private UltraButton2 btnDeleteAll;
        private UltraButton2 btnDeleteSelected;
        private UltraTabControl2 ultraTabControl1;
        private ListView listView1;
        private VerificationProgressPanel verificationProgressPanel1;
        private TextEditor tbDescription;

        #region InitializeComponent
        /// <summary>
        /// Builds the file-selection tab, holding the header, list view, three buttons and
        /// description box, and the verification tab, filled by the progress panel. Both are added
        /// in that order, which fixes tab indexes 0 and 1 for the navigation methods. Layout is
        /// suspended around the setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tbDescription = new SecurePack.Controls.TextEditor();
            this.btnDeleteAll = new SecurePack.Controls.UltraButton2();
            this.btnDeleteSelected = new SecurePack.Controls.UltraButton2();
            this.btnAdd = new SecurePack.Controls.UltraButton2();
            this.listView1 = new SecurePack.Controls.ListView();
            this.pnlHeaderPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.lblHeaderText1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.verificationProgressPanel1 = new SecurePack.Controls.VerificationProgressPanel();
            this.ultraTabControl1 = new SecurePack.Controls.UltraTabControl2();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlHeaderPanel1.ClientArea.SuspendLayout();
            this.pnlHeaderPanel1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.tbDescription);
            this.ultraTabPageControl1.Controls.Add(this.btnDeleteAll);
            this.ultraTabPageControl1.Controls.Add(this.btnDeleteSelected);
            this.ultraTabPageControl1.Controls.Add(this.btnAdd);
            this.ultraTabPageControl1.Controls.Add(this.listView1);
            this.ultraTabPageControl1.Controls.Add(this.pnlHeaderPanel1);
            this.ultraTabPageControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 22);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(775, 524);
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbDescription.BackColor = System.Drawing.Color.Transparent;
            this.tbDescription.ControlWidth = 673;
            this.tbDescription.HorizontalOrientation = false;
            this.tbDescription.LabelText = "Popis ověřovací akce:";
            this.tbDescription.LabelWidth = 120;
            this.tbDescription.Location = new System.Drawing.Point(3, 478);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.PasswordChar = '\0';
            this.tbDescription.Size = new System.Drawing.Size(673, 43);
            this.tbDescription.TabIndex = 15;
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteAll.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnDeleteAll.Location = new System.Drawing.Point(682, 170);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(90, 30);
            this.btnDeleteAll.TabIndex = 14;
            this.btnDeleteAll.Text = "Odebrat vše";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteSelected.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnDeleteSelected.Location = new System.Drawing.Point(682, 134);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(90, 30);
            this.btnDeleteSelected.TabIndex = 13;
            this.btnDeleteSelected.Text = "Odebrat";
            this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnAdd.Location = new System.Drawing.Point(682, 76);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 30);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.Text = "Přidat";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Location = new System.Drawing.Point(3, 76);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(673, 396);
            this.listView1.TabIndex = 11;
            this.listView1.UseGlobalShellList = true;
            // 
            // pnlHeaderPanel1
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.pnlHeaderPanel1.Appearance = appearance1;
            this.pnlHeaderPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // 
            // pnlHeaderPanel1.ClientArea
            // 
            this.pnlHeaderPanel1.ClientArea.Controls.Add(this.lblHeaderText1);
            this.pnlHeaderPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderPanel1.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderPanel1.Name = "pnlHeaderPanel1";
            this.pnlHeaderPanel1.Size = new System.Drawing.Size(775, 70);
            this.pnlHeaderPanel1.TabIndex = 10;
            // 
            // lblHeaderText1
            // 
            this.lblHeaderText1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblHeaderText1.Appearance = appearance2;
            this.lblHeaderText1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeaderText1.Location = new System.Drawing.Point(14, 3);
            this.lblHeaderText1.Name = "lblHeaderText1";
            this.lblHeaderText1.Size = new System.Drawing.Size(758, 64);
            this.lblHeaderText1.TabIndex = 0;
            this.lblHeaderText1.Text = "Zadejte soubory k ověření, včetně jejich podpisů a externích časových razítek...";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.verificationProgressPanel1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(775, 524);
            // 
            // verificationProgressPanel1
            // 
            this.verificationProgressPanel1.BackColor = System.Drawing.Color.Transparent;
            this.verificationProgressPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verificationProgressPanel1.Location = new System.Drawing.Point(0, 0);
            this.verificationProgressPanel1.MinimumSize = new System.Drawing.Size(250, 100);
            this.verificationProgressPanel1.Name = "verificationProgressPanel1";
            this.verificationProgressPanel1.Size = new System.Drawing.Size(775, 524);
            this.verificationProgressPanel1.TabIndex = 12;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(777, 547);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Výběr souborů";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Ověření";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(775, 524);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // WizardNewVerificationPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "WizardNewVerificationPanel";
            this.Size = new System.Drawing.Size(777, 547);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.pnlHeaderPanel1.ClientArea.ResumeLayout(false);
            this.pnlHeaderPanel1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
