/*
 * Drives the application's main window. The constructor runs startup in a fixed order: logging,
 * splash screen, library and database setup, global config, licence, login, per-user config,
 * controls, then grid loads and saved window geometry. Load publishes the form over .NET Remoting
 * IPC, releases a named semaphore and acts on command-line arguments. File requests from the
 * command line, from other processes through ProcessMessage, or from drag-and-drop are stored in
 * m_Args or m_DragAndDropFilenames, and one-shot timers pick them up to open the signing or
 * verification wizard. WizardAllowed (backed by AllowDrop) and the WizzardIsRunning and
 * ConversionIsRunning flags keep wizards, drops and authorized-conversion dialogs apart. Explorer
 * bar groups pick the visible ribbon tabs and main tab, and ribbon clicks are dispatched by tool
 * key to Action methods that reload grids from DBOperations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DBLibrary;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using SecurePack.Misc;
using SecurePackCommon.Logging;
using SecurePackLibrary;
using System.Linq;
using System.Threading;
using SecurePackLibrary.Signing;
using SecurePackLibrary.Verification;
using SBUtils;
using SecurePack.Splash;
using SecurePack.Logic;

namespace SecurePack.MainForms
{
    public partial class MainForm : SMainForm
    {
        /// <summary>
        /// Clamp range for the explorer bar width that SaveMainSplitterDistance stores: a drag to
        /// 450 is saved and applied as 400, and a drag to 150 as 200.
        /// </summary>
        private const int m_MainSplitterMinDistanceAllowed = 200;
        private const int m_MainSplitterMaxDistanceAllowed = 400;

        /// <summary>
        /// Which wizard ApplicationArgsTimer_Tick should open. RunSigninngWizard and
        /// RunVerificationWizard set it, and the tick overwrites it from m_Args[2] when that is "S"
        /// or "V".
        /// </summary>
        private ActionType m_ActionType;
        /// <summary>
        /// Pending request in command-line layout: [0] is ignored, [1] is the file path and [2] is
        /// the action code. It starts as the process arguments and is later rewritten to { "",
        /// path, "S" or "V" } by the Run*Wizard methods.
        /// </summary>
        private string[] m_Args;

        /// <summary>
        /// Wizard kind that the argument timer should start. None makes the tick do nothing.
        /// </summary>
        private enum ActionType
        {
            None,
            Sign,
            Verification
        }

        public MainForm()
        {
            Log.SetUserLogFilename(Paths.UserConfigErrorLogFileName);
            ShowSplashScreen();

            // Runs before the login, grid loads and certificate lookups further down.
            SecurePackLibrary.Utils.InitializeSB();
            Localization.InfragisticsAssemblyLocalization.LocalizeAllResourceStrings();

            // Later steps such as Login, LoadUserConfig and SetLoggedUser read and write the
            // logged-in user and configs through _Instance, so it has to point at this form first.
            _Instance = this;

            CheckDatabaseFile();
            // Databáze autorizované konverze (Konverze.sdf): založí ji a převede na aktuální verzi.
            AutorizovanaKonverze.Database.Init.InitApplication();

            SplashScreen.SetStatus("Přihlášení uživatele...");
            // Global config must be loaded first, because Login looks up the auto-login user and
            // the user list in _ConfigGlobal.Users.
            LoadGlobalConfig();
            LoadLicence();
            // If the login dialog is not confirmed, Login ends the process with
            // Environment.Exit(0), so none of the lines below run.
            Login();
            // Passes the chosen login to the authorized-conversion module, which keeps its own
            // notion of the current user.
            AutorizovanaKonverze.Global.LoggedUser.SetLoggedUser(_Instance._LoggedUser.Login);

            // Per-user config depends on the user chosen by Login. Its UserGuid then becomes the
            // log context.
            LoadUserConfig();
            Log.SetUserLogFilename(Paths.UserConfigErrorLogFileName); //set file for logging of this user
            Log.SetUserContext(_Instance._LoggedUser.UserGuid);

            SplashScreen.SetStatus("Inicializace komponent...");

            // The designer controls exist only from here on. Every later line that touches a
            // control, grid or timer depends on this call.
            InitializeComponent();

            // Replaces the placeholder captions set by the designer on the tray icon and ribbon.
            SecurePackNotifyIcon.BalloonTipTitle = "VerisignIT";
            SecurePackNotifyIcon.Text = "VerisignIT";
            MainToolbarsManager.Ribbon.Caption = "VerisignIT";

            SplashScreen.SetStatus("Načítání nastavení...");

            // With three entries this is exe, file, action. MainForm_Load checks for exactly that
            // length.
            m_Args = Environment.GetCommandLineArgs();

            // Storage and CRL paths must be set before the grid reloads below query the database
            // and validate certificates.
            DBOperations.FileStoreDirectoryName = Paths.GlobalStorageDir;
            CertValidation.CRLpath = Paths.CRLStorageDir;

            // Qualified certificates downloaded by the library are stored for the logged-in user,
            // and exceptions it reports through this static event are logged.
            CertIQ.QualifiedCertsDownload += QualifiedCertsDownload;
            EncapsulatingException.ExceptionAppeared += EncapsulatingExceptionAppeared;

            // Turns on AllowDrop, which is the same switch that lets remote and drag-and-drop
            // requests start a wizard.
            WizardAllowed = true;

            TweakUI();
            // A null key selects Groups[0], which is groupSign by the designer's AddRange order.
            ActivateExplorerGroup(null);
            LoadMainSplitterDistance();
            SetWindowTitle();
            // A null config makes the query use the user's saved signature settings.
            ReloadSignaturesGrid(null);
            // A null territory code loads every non-qualified CA certificate with no country
            // filter.
            ReloadCustomCertificatesGrid(null);
            ReloadVerificationsGrid();
            ReloadCertificatesGrid();
            ReloadAuthorizedConversionGrids();

            //poslouchat 
            AutorizovanaKonverze.GUI.DialogManager.ConversionDialogClosed += DialogManager_ConversionDialogClosed;
            // The conversion module raises these events to have files verified by this
            // application's wizard, and to show a result dialog.
            AutorizovanaKonverze.GUI.DialogManager.FileVerificationRequired += DialogManager_FileVerificationRequired;
            AutorizovanaKonverze.GUI.DialogManager.FileVerificationResultRequired += DialogManager_FileVerificationResultRequired;
            
            // Makes the conversion module ask for verification, which
            // DialogManager_FileVerificationRequired answers.
            AutorizovanaKonverze.GUI.DialogManager.IsFileVerificationRequired = true;


            // Runs before the size step, while WindowState still has its designer value. Saved X/Y
            // are applied unless both are 0.
            SetLastMainFormWindowLocation();
            // May switch to Maximized, either from the StartMaximized setting or from the state
            // saved at the last close.
            SetLastMainFormWindowSize();

            Paths.CreateUserConfigErrorLogFile();
        }

        /// <summary>
        /// Reloads both conversion books, electronic-to-paper and paper-to-electronic. It runs at
        /// startup and whenever a conversion dialog closes.
        /// </summary>
        private void ReloadAuthorizedConversionGrids()
        {
            conversionBookEL.LoadData();
            conversionBookLE.LoadData();
        }

        /// <summary>
        /// Opens a named system semaphore and releases one count. It is called in Load after the
        /// IPC channel is up, and again when the user closes the window.
        /// </summary>
        private void ReleaseCriticalSection()
        {    
            try
            {
                Semaphore s = Semaphore.OpenExisting("sem1_47B6495A-74E7-4589-8FD6-4AD02CE23F14");
                // Release also throws when the count is already at its maximum. That case falls
                // into the same empty catch as a missing semaphore.
                s.Release();
            }
            catch (Exception)
            {
                //assume that semaphore was not found
            }
        }

        /// <summary>
        /// Handler for the library's static exception event. It only logs the wrapped exception.
        /// </summary>
        private void EncapsulatingExceptionAppeared(object sender, EncapsulatingExceptionEventArgs e)
        {
            Log.Error(e.Ex);
        }

        /// <summary>
        /// Adds each downloaded certificate as a qualified CA certificate under the current login.
        /// The event data is read as-is, with no filtering here.
        /// </summary>
        private void QualifiedCertsDownload(QualifiedCertsDownloadEventArgs e)
        {
            foreach (var cert in e.Certs)
            {
                DBOperations.AddCACert(_Instance._LoggedUser.Login, true, cert);
            }
        }

        /// <summary>
        /// First step of IPC establishment
        /// </summary>
        private void RegisterIpcChannel()
        {
            // Any failure is logged and swallowed, so the window keeps running without being
            // reachable by other processes.
            try
            {
                // The same string is the IPC port (named pipe) name and the URI under which this
                // form is published.
                const string uri = "VerisignITChannel";
                var properties = new System.Collections.Hashtable();
                properties["portName"] = uri;
                // The IPC channel lets only this Windows account connect.
                properties["authorizedGroup"] = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                var serverProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
                // Low filter level limits remoting deserialization to the basic set of types.
                serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                var ipcServerChannel = new System.Runtime.Remoting.Channels.Ipc.IpcServerChannel(properties, serverProvider);
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(ipcServerChannel, false);
                // Publishes this form instance. Remote calls arrive on remoting threads, which is
                // why ActivateInstance and ProcessMessage check InvokeRequired.
                System.Runtime.Remoting.RemotingServices.Marshal(this, uri);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// The object published over IPC lives as long as the window; without this the remoting
        /// lease ends after 5 idle minutes and a later second instance can no longer reach it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Delegate for ActivateInstance function
        /// </summary>
        public delegate void RemoteActivationDelegate();

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The channel is registered before the semaphore is released, so the form is already
            // published when the semaphore count goes up.
            RegisterIpcChannel();
            ReleaseCriticalSection();
            CloseSplashScreen();
            // Exactly three arguments mean exe, path, action. For example, { exe, "a.pdf", "S" }
            // becomes ProcessMessage("S", "a.pdf").
            if (m_Args.Length == 3)
            {
                ProcessMessage(m_Args[2], m_Args[1]);
            }
            // Enabled regardless of the arguments. The first tick after 500 ms acts only if m_Args
            // has more than two entries and names "S" or "V".
            ApplicationArgsTimer.Enabled = true;
            // One-shot check after 1000 ms, once the window is shown, for the first-run settings
            // prompt.
            InitialConfigTimer.Enabled = true;
        }

        //called by remote application
        //could be executed in different thread
        public delegate void RemoteFunctionDelegate(string filename);
        private void RunSigninngWizard(string filename)
        {
            // Synchronous Invoke moves the call to the UI thread and blocks the caller until the
            // body has run. The body only queues work, so the block is short.
            if (this.InvokeRequired)
            {
                Invoke(new RemoteFunctionDelegate(RunSigninngWizard), new object[] { filename });
                return;
            }
            // Duplicate paths are rejected by comparing upper-cased strings. A file already in
            // ShellFilesList starts nothing and is not added again.
            if (ShellFilesList.Find(s => s.ToUpper() == filename.ToUpper()) == null)
            {
                ShellFilesList.Add(filename);

                // WizardAllowed is false while a wizard dialog is open, so a request arriving then
                // is dropped. Its path still stays in ShellFilesList.
                if (WizardAllowed)
                {
                    m_ActionType = ActionType.Sign;
                    // Rather than opening the modal wizard here, the request is written in
                    // argument layout for ApplicationArgsTimer_Tick, so this call returns before
                    // any dialog opens.
                    m_Args = new[] { string.Empty, filename, "S" };
                    ApplicationArgsTimer.Enabled = true;
                }
                else
                {
                    //do nothing
                    m_ActionType = ActionType.None;
                }
            }
        }

        //called by remote application
        //could be executed in different thread
        private void RunVerificationWizard(string filename)
        {
            // Same flow as RunSigninngWizard, with "V" in m_Args[2] so the timer opens the
            // verification wizard.
            if (this.InvokeRequired)
            {
                Invoke(new RemoteFunctionDelegate(RunVerificationWizard), new object[] { filename });
                return;
            }
            if (ShellFilesList.Find(s => s.ToUpper() == filename.ToUpper()) == null)
            {
                ShellFilesList.Add(filename);

                if (WizardAllowed)
                {
                    m_Args = new[] { string.Empty, filename, "V" };
                    m_ActionType = ActionType.Verification;
                    ApplicationArgsTimer.Enabled = true;
                }
                else
                {
                    //do nothing
                    m_ActionType = ActionType.None;
                }
            }
        }

        //called by remote application
        //could be executed in different thread
        public void ActivateInstance()
        {
            // Remote callers reach this on a non-UI thread. The synchronous Invoke re-enters on
            // the UI thread.
            if (this.InvokeRequired)
            {
                Invoke(new RemoteActivationDelegate(ActivateInstance));
                return;
            }
            // A minimized window is restored first, so Activate brings up a visible window.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
        }

        /// <summary>
        /// Backed by AllowDrop, so one switch both rejects drops onto the form and makes Run*Wizard
        /// drop incoming requests.
        /// </summary>
        private bool WizardAllowed
        {
            get { return AllowDrop; }
            set { AllowDrop = value; }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt goes through the confirmation path. Only CloseReason.UserClosing
            // is acted on there.
            ActionExitApplication(true, e);
        }

        private void ShowSplashScreen()
        {
            // The wait cursor covers the long constructor work until CloseSplashScreen resets it.
            Cursor = Cursors.WaitCursor;
            if (SplashScreen._SplashForm != null)
            {
                // The owner is set only when the splash form already exists at this point.
                SplashScreen._SplashForm.Owner = this;
            }
            SplashScreen.ShowSplashScreen();
            // Pumps pending messages so the splash can paint before the constructor blocks the UI
            // thread with loading.
            Application.DoEvents();
        }

        private void CloseSplashScreen()
        {
            SplashScreen.CloseForm();
            Cursor = Cursors.Default;
            // Brings the main window forward after the splash, which may have held focus, is
            // closed.
            Activate();
        }

        /// <summary>
        /// Builds the title as the fixed application name plus " - FullName [Login]". For example,
        /// FullName "A B" with login "ab" gives "... - A B [ab]". The ribbon caption is set to
        /// match.
        /// </summary>
        private void SetWindowTitle()
        {
            _Instance.Text = "VerisignIT";
            if (_LoggedUser != null)
            {
                _Instance.Text += " - " + _LoggedUser.FullName + " [" + _LoggedUser.Login + "]";
            }
            MainToolbarsManager.Ribbon.Caption = _Instance.Text;
        }

        private void SaveMainSplitterDistance()
        {
            // The explorer bar's width is used as the splitter distance, since the bar is docked
            // left next to the splitter.
            var distance = MainExplorerBar.Width;
            // Nothing is clamped or saved while the splitter is collapsed, so the last expanded
            // width is kept.
            if (!MainSplitter.Collapsed)
            {
                if (distance < m_MainSplitterMinDistanceAllowed) { distance = m_MainSplitterMinDistanceAllowed; }
                if (distance > m_MainSplitterMaxDistanceAllowed) { distance = m_MainSplitterMaxDistanceAllowed; }
                // Writes the clamped value back, so the bar snaps into the 200–400 range right
                // after the drag.
                MainExplorerBar.Width = distance;

                _Instance._ConfigUser.MainFormSplitterDistance = distance;
                _Instance._ConfigUser.Save();
            }
        }

        private void LoadMainSplitterDistance()
        {
            // The stored value is applied without clamping. It is within range whenever it was
            // written by SaveMainSplitterDistance.
            MainExplorerBar.Width = _Instance._ConfigUser.MainFormSplitterDistance;
        }

        private void MainSplitter_MouseUp(object sender, MouseEventArgs e)
        {
            SaveMainSplitterDistance();
        }

        private void MainToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Cases match the ButtonTool keys created in InitializeComponent. A key with no case
            // shows the not-implemented message.
            switch (e.Tool.Key)
            {
                case "toolErrorActionShowLog":
                    ActionShowErrorLog();
                    break;
                case "toolAbout":
                    ActionShowAboutDialog();
                    break;
                case "toolHelp":
                    ActionShowHelp();
                    break;
                case "toolExit":
                    ActionExitApplication(true);
                    break;
                case "toolSettingsActionEditSettings":
                    ActionShowSettingsEditForm();
                    break;
                case "toolSignActionSign":
                    ActionSign();
                    break;
                case "toolSignExport":
                    ActionSignExport();
                    break;
                case "toolVerificationActionStartVerification":
                    ActionVerify();
                    break;
                case "toolPdfActionStartConversion":
                    ActionConvert();
                    break;
                case "toolCaManagerActionUpdate":
                    ActionUpdateCertificateOverview();
                    break;
                case "toolCertManagerActionOpenDetailCA":
                    ActionOpenCertDetailCA();
                    break;
                case "toolCertManagerActionAddCertCA":
                    ActionAddCertCA();
                    break;
                case "toolCertManagerActionRemoveCertCA":
                    ActionRemoveCertCA();
                    break;
                case "toolCertManagerActionOpenDetailQCA":
                    ActionOpenCertDetailQCA();
                    break;
                case "toolAccountActionEdit":
                    ActionAccountEdit();
                    break;
                case "toolAccountActionAdd":
                    ActionAccountAdd();
                    break;
                case "toolLicence":
                    ActionLicence();
                    break;
                case "toolActualize":
                    ActionActualize();
                    break;
                case "newELConversion":
                    // New conversions from the ribbon go straight to the dialog. Unlike
                    // ProcessMessage, they neither check nor set WizzardIsRunning or
                    // ConversionIsRunning.
                    AutorizovanaKonverze.GUI.DialogManager.ShowConversionDialog(AutorizovanaKonverze.Global.eConversionType.EL);
                    break;
                case "newLEConversion":
                    AutorizovanaKonverze.GUI.DialogManager.ShowConversionDialog(AutorizovanaKonverze.Global.eConversionType.LE);
                    break;
                case "ShowAuthorizedConversionDetail":
                    ShowShowAuthorizedConversionDetail();
                    break;
                case "Scan":
                    ScanFile();
                    break;
                default:
                    MessageBox.Show("Funkce není implementována!");
                    break;
            }
        }

        private void ActionSignExport()
        {
            // The form raises ExportIncludedFiles with the user's choices, and the handler below
            // writes the files through the signing panel.
            var form = new Controls.Sign.SignExportForm();
            form.ExportIncludedFiles += signExportForm_ExportIncludedFiles;
            form.ShowDialog();
        }

        private void signExportForm_ExportIncludedFiles(object sender, Controls.Sign.SignExportForm.SignExportEventArgs e)
        {
            // The finally block restores the cursor even if SaveIncludedFiles throws. The
            // exception itself still propagates.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                signPanel1.SaveIncludedFiles(e.SelectedPath, e.IncludeOriginalFiles, e.IncludeSignedFiles,
                    e.IncludeSignatureFiles, e.IncludeTimestampFiles);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void ActionActualize()
        {
            var form = new SecurePack.Controls.CheckForNewVersionDialog();
            // OK closes the main window. Cancel and any other result leave the application
            // running.
            switch (form.ShowDialog())
            {
                case DialogResult.Cancel:
                    break;
                case DialogResult.OK:
                    Close();
                    break;
                default: break;
            }
        }

        private void ActionAccountEdit()
        {
            User userTemplate;
            // NewUserForm fills userTemplate through the out parameter. Passing _LoggedUser opens
            // it in edit mode for that account.
            using (var form = new Controls.NewUserForm(out userTemplate, _LoggedUser))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _Instance._ConfigGlobal.Users.UpdateUser(userTemplate);
                    // The conversion database is synchronised even when Save returns false. The
                    // success message below is the only thing that depends on the result.
                    bool result = _Instance._ConfigGlobal.Save();
                    AutorizovanaKonverze.Database.DatabaseOperation.SynchroniseUser(userTemplate.Login, userTemplate.FullName);

                    // Re-reads the user by login so the title shows the edited full name.
                    _Instance._LoggedUser = _Instance._ConfigGlobal.Users.GetUser(userTemplate.Login);
                    SetWindowTitle();                    

                    if (result)
                    {
                        MessageBox.Show("Uživatelský účet '" + userTemplate.Login + "' byl úspěšně aktualizován.",
                                        "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        private void ActionAccountAdd()
        {
            User userTemplate;
            // Unlike editing, adding an account leaves _LoggedUser and the window title unchanged.
            using (var form = new Controls.NewUserForm(out userTemplate))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _Instance._ConfigGlobal.Users.AddUser(userTemplate);
                    bool result = _Instance._ConfigGlobal.Save();
                    AutorizovanaKonverze.Database.DatabaseOperation.SynchroniseUser(userTemplate.Login, userTemplate.FullName);

                    if (result)
                    {
                        MessageBox.Show("Nový uživatelský účet '" + userTemplate.Login + "' byl úspěšně založen.",
                                       "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        private void ActionAddCertCA()
        {
            // These CA actions only forward to the panel that owns the grid and its selection.
            customCertManagementPanel1._ActionAddCertificate();
        }

        private void ActionRemoveCertCA()
        {
            customCertManagementPanel1._ActionRemoveCertificate();
        }

        private void ActionOpenCertDetailCA()
        {
            customCertManagementPanel1._ActionOpenCertDetail();
        }

        private void ActionOpenCertDetailQCA()
        {
            certManagementPanel1._ActionOpenCertDetail();
        }

        private void ActionSign()
        {
            // Null means the wizard opens with no files preselected.
            ActionSign(null);
        }

        private void ActionSign(List<string> filenames)
        {
            // Blocks drag-and-drop and remote requests while the modal wizard is open. Both flags
            // are reset after the dialog closes.
            WizardAllowed = false;
            if (filenames == null)
            {
                using (var frm = new Controls.WizardNewSignForm())
                {
                    var result = frm.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        // The wizard's own signature config is used for the reload rather than the
                        // saved user settings.
                        ReloadSignaturesGrid(frm._SignatureConfig);

                        var panelInfo = certManagementNavigatorPanel1._NavigatorPanelInfo;
                        // The QCA grid is also reloaded after a signing, keeping whatever
                        // territory filter the navigator currently shows.
                        ReloadCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
                    }
                    WizardAllowed = true;
                    // Clears the flag set by ProcessMessage, so "EL" and "LE" requests are
                    // accepted again.
                    WizzardIsRunning = false;
                }
            }
            else
            {
                using (var frm = new Controls.WizardNewSignForm(filenames))
                {
                    var result = frm.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        ReloadSignaturesGrid(frm._SignatureConfig);

                        var panelInfo = certManagementNavigatorPanel1._NavigatorPanelInfo;
                        ReloadCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
                    }
                    WizardAllowed = true;
                    WizzardIsRunning = false;
                }
            }
        }

        private void ActionConvert()
        {
            pdfConversionPanel1._Convert();
        }

        private void ActionLicence()
        {
            using (var frm = new Controls.LicenceDialog(false))
            {
                // Load is called with false here, unlike the startup call that passes true.
                Licence.beforeLogin = false;
                switch (frm.ShowDialog())
                {
                    case DialogResult.OK:
                        Licence.Load(false);
                        SetWindowTitle();
                        break;
                    case DialogResult.Cancel:
                        break;
                }
            }
        }

        private void ActionUpdateCertificateOverview()
        {
            var panelInfo = certManagementNavigatorPanel1._NavigatorPanelInfo;
            // The territory code is passed only when custom territory filtering is on. Null shows
            // all qualified certificates.
            ReloadCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
        }

        private void ReloadVerificationsGrid()
        {
            // The total shown in the navigator counts every verification, and the grid may show a
            // date-filtered subset of them.
            var verifications = GetVerificationDataFromDB();
            verificationNavigatorPanel1._VerificationActionsTotal = verifications.Count;

            var panelInfo = verificationNavigatorPanel1._NavigatorPanelInfo;
            // Rows are kept when their verification date lies between DateFrom and DateTo.
            if (panelInfo.UseCustomDateTimeRange)
            {
                verificationPanel1._MultipleVerificationData = verifications.Where(
                   x => x.VerificationTime.Date >= panelInfo.DateFrom && x.VerificationTime.Date <= panelInfo.DateTo)
                   .ToList();
            }
            else
            {
                verificationPanel1._MultipleVerificationData = verifications;
            }
        }

        /// <summary>
        /// A null config loads with the user's saved signature settings. A non-null one is swapped
        /// in for this query only.
        /// </summary>
        private void ReloadSignaturesGrid(SignatureConfig? signatureConfig)
        {
            var configUser = _Instance._ConfigUser;
            MultipleSigning[] mss;

            if (signatureConfig == null)
            {
                mss = DBOperations.SelectMultipleSigning(configUser.UserGuid, null, null,
                                                         configUser.Config.Misc.TimeConfig,
                                                         configUser.Config.Signature.XmlSignatureConfig,
                                                         configUser.Config.Signature.ZfoSignature,
                                                         configUser.Config.Signature.CommonSignatureConfig,
                                                         configUser.Config.Signature.FileSignature,
                                                         configUser.Config.Signature.PDFSignature,
                                                         configUser.Config.Signature.Timestamp,
                                                         configUser.Config.Conversion,
                                                         string.Empty);
            }
            else
            {
                var backupSigConfig = configUser.Config.Signature;
                configUser.Config.Signature = (SignatureConfig)signatureConfig;
                // The signer certificate is looked up in the store by the config's thumbprint,
                // once as a TElX509 certificate and once as an X509 certificate, and both are
                // passed to the query.
                mss = DBOperations.SelectMultipleSigning(
                    configUser.UserGuid,
                    CertUtils.GetTElX509StoreCertificate(CertSource.store, configUser.Config.Signature.SignerCertificate.CurrentCertThumbprint),
                    CertUtils.GetX509StoreCertificate(CertSource.store, configUser.Config.Signature.SignerCertificate.CurrentCertThumbprint),
                    configUser.Config.Misc.TimeConfig,
                    configUser.Config.Signature.XmlSignatureConfig,
                    configUser.Config.Signature.ZfoSignature,
                    configUser.Config.Signature.CommonSignatureConfig,
                    configUser.Config.Signature.FileSignature,
                    configUser.Config.Signature.PDFSignature,
                    configUser.Config.Signature.Timestamp,
                    configUser.Config.Conversion,
                    string.Empty);
                configUser.Config.Signature = backupSigConfig;
            }

            // A null result clears the grid and sets the total to 0 instead of failing.
            if (mss == null)
            {
                signNavigatorPanel1._SignActionsTotal = 0;
                signPanel1._MultipleSigningData = new List<MultipleSigning>();
                return;
            }

            // The total counts all signings, and the grid gets the date-filtered list when a
            // custom range is active.
            signNavigatorPanel1._SignActionsTotal = mss.Length;

            var panelInfo = signNavigatorPanel1._NavigatorPanelInfo;
            if (panelInfo.UseCustomDateTimeRange)
            {
                signPanel1._MultipleSigningData = mss.Where(
                    x => x.SigningTime.Date >= panelInfo.DateFrom && x.SigningTime.Date <= panelInfo.DateTo)
                    .ToList();
            }
            else
            {
                signPanel1._MultipleSigningData = mss.ToList();
            }
        }

        private void ReloadCertificatesGrid()
        {
            ReloadCertificatesGrid(null);
        }

        private void ReloadCertificatesGrid(string territoryCode)
        {
            // Qualified certificates only. The non-qualified ones go to the custom CA grid through
            // ReloadCustomCertificatesGrid.
            var certificates = DBOperations.SelectCACerts(_Instance._LoggedUser.Login, qualified: true).ToList();

            certManagementNavigatorPanel1._CertificatesCountTotal = certificates.Count;

            // Null or empty shows everything. Otherwise countries are compared lower-cased, so the
            // codes "cz" and "CZ" match.
            if (string.IsNullOrEmpty(territoryCode))
            {
                certManagementPanel1._Certificates = certificates;
            }
            else
            {
                certManagementPanel1._Certificates = certificates.Where(x => x.SubjectName.Country.ToLower() == territoryCode.ToLower()).ToList();
            }
        }

        private void ReloadCustomCertificatesGrid(string territoryCode)
        {
            // Same as ReloadCertificatesGrid, but for non-qualified certificates and the custom CA
            // panels.
            var certificates = DBOperations.SelectCACerts(_Instance._LoggedUser.Login, qualified: false).ToList();

            customCertManagementNavigatorPanel1._CertificatesCountTotal = certificates.Count;

            if (string.IsNullOrEmpty(territoryCode))
            {
                customCertManagementPanel1._Certificates = certificates;
            }
            else
            {
                customCertManagementPanel1._Certificates = certificates.Where(x => x.SubjectName.Country.ToLower() == territoryCode.ToLower()).ToList();
            }
        }

        private void ActionVerify()
        {
            ActionVerify(null);
        }

        private void ActionVerify(List<string> filenames)
        {
            // Same guard as ActionSign: no drops or remote wizard requests while this dialog is
            // open.
            WizardAllowed = false;

            // Given files are passed to the wizard, and null opens it empty.
            using (var frm = filenames != null ? new Controls.WizardNewVerificationForm(filenames) : new Controls.WizardNewVerificationForm())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // After a confirmed verification, the verification grid is refreshed with the
                    // same date filter as ReloadVerificationsGrid.
                    var verifications = GetVerificationDataFromDB();
                    verificationNavigatorPanel1._VerificationActionsTotal = verifications.Count();

                    var panelInfo = verificationNavigatorPanel1._NavigatorPanelInfo;
                    if (panelInfo.UseCustomDateTimeRange)
                    {
                        verificationPanel1._MultipleVerificationData = verifications.Where(
                            x => x.VerificationTime.Date >= panelInfo.DateFrom && x.VerificationTime.Date <= panelInfo.DateTo)
                            .ToList();
                    }
                    else
                    {
                        verificationPanel1._MultipleVerificationData = verifications;
                    }

                    var panelInfo2 = certManagementNavigatorPanel1._NavigatorPanelInfo;
                    // The QCA grid is reloaded too, keeping the navigator's territory filter.
                    ReloadCertificatesGrid(panelInfo2.UseCustomTerritoryFiltering ? panelInfo2.TerritoryCode : null);
                }
                WizardAllowed = true;
                // Reset after the dialog whatever its result, re-enabling drops and "EL"/"LE"
                // requests.
                WizzardIsRunning = false;
            }
        }

        private void ActionShowAboutDialog()
        {
            using (var form = new AboutDialogForm())
            {
                form.ShowDialog();
            }
        }

        private void ActionShowErrorLog()
        {
            using (var form = new ErrorLogOverviewForm())
            {
                form.ShowDialog();
            }
        }

        private void ActionShowSettingsEditForm()
        {
            using (var form = new Controls.SettingsEditForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // On OK both panels reload, since the PDF navigator depends on the settings.
                    settingsPanel1._LoadSettings();
                    conversionToPdfNavigatorPanel1._LoadSettings();
                }
                else
                {
                    // On cancel only the settings panel reloads.
                    settingsPanel1._LoadSettings();
                }
            }
        }

        private void ActivateExplorerGroup(string key)
        {
            // Null picks the first group. An unknown key leaves the active group unchanged.
            if (key == null)
            {
                MainExplorerBar.ActiveGroup = MainExplorerBar.Groups[0];
            }
            else
            {
                foreach (var group in MainExplorerBar.Groups)
                {
                    if (group.Key == key)
                    {
                        MainExplorerBar.ActiveGroup = group;
                        break;
                    }
                }
            }
        }

        private void ExplorerGroupActivated(string key)
        {
            // Each group shows only the Common ribbon tab and its own tab, selects its own tab,
            // and switches the main tab control to the matching page.
            switch (key)
            {
                case "groupVerification":
                    HandleRibbonTabs("ribbonTabVerification", "ribbonTabCommon", "ribbonTabVerification");
                    HandleMainTabControlTabs(MainTabControl, "tabVerification", true);
                    break;
                case "groupSign":
                    HandleRibbonTabs("ribbonTabSign", "ribbonTabCommon", "ribbonTabSign");
                    HandleMainTabControlTabs(MainTabControl, "tabSign", true);
                    break;
                case "groupSettings":
                    HandleRibbonTabs("ribbonTabSettings", "ribbonTabCommon", "ribbonTabSettings");
                    HandleMainTabControlTabs(MainTabControl, "tabSettings", true);
                    break;
                case "groupPdf":
                    HandleRibbonTabs("ribbonTabPdf", "ribbonTabCommon", "ribbonTabPdf");
                    HandleMainTabControlTabs(MainTabControl, "tabPdf", true);
                    break;
                case "groupCaManager":
                    HandleRibbonTabs("ribbonTabCaManager", "ribbonTabCommon", "ribbonTabCaManager");
                    HandleMainTabControlTabs(MainTabControl, "tabCaManager", true);
                    break;
                case "groupCustomCaManager":
                    HandleRibbonTabs("ribbonTabCustomCaManager", "ribbonTabCommon", "ribbonTabCustomCaManager");
                    HandleMainTabControlTabs(MainTabControl, "tabCustomCaManager", true);
                    break;
                case "groupAuthorizedConversion":
                    HandleRibbonTabs("ribbonTabAuthorizedConversion", "ribbonTabCommon", "ribbonTabAuthorizedConversion");
                    HandleMainTabControlTabs(MainTabControl, "tabAuthorizedConversion", true);
                    break;
                default:
                    // A group key without a case here throws, so a new explorer group needs a
                    // matching case.
                    throw new Exception("UnknownExplorerBarGroupException");
            }
        }

        private void HandleMainTabControlTabs(UltraTabControl control, string key, bool activate)
        {
            // Every caller passes activate = true, so the tab is also made active and selected
            // again.
            control.Tabs[key].Selected = true;
            if (activate)
            {
                control.Tabs[key].Active = true;
                control.Tabs[key].Selected = true;
            }
        }

        private void HandleRibbonTabs(string selectTabKey, params string[] visibleTabKeys)
        {
            // The update block is ended in finally, so the ribbon is not left in update mode if a
            // key lookup throws.
            MainToolbarsManager.BeginUpdate();
            try
            {
                foreach (var tab in MainToolbarsManager.Ribbon.Tabs)
                {
                    // A tab is visible exactly when its key is in visibleTabKeys. For example,
                    // ("ribbonTabSign", "ribbonTabCommon", "ribbonTabSign") leaves two tabs
                    // visible.
                    if (visibleTabKeys.Contains(tab.Key))
                    {
                        tab.Visible = true;
                    }
                    else
                    {
                        tab.Visible = false;
                    }
                }
                MainToolbarsManager.Ribbon.SelectedTab = MainToolbarsManager.Ribbon.Tabs[selectTabKey];
                // Makes the selected tab visible even if the caller did not list it among the
                // visible keys.
                if (!MainToolbarsManager.Ribbon.SelectedTab.Visible)
                {
                    MainToolbarsManager.Ribbon.SelectedTab.Visible = true;
                }
            }
            finally
            {
                MainToolbarsManager.EndUpdate(true);
            }
        }

        private void MainExplorerBar_ActiveGroupChanged(object sender, GroupEventArgs e)
        {
            // Every group switch in the explorer bar goes through ExplorerGroupActivated.
            ExplorerGroupActivated(e.Group.Key);
        }

        private void ActionExitApplication(bool confirm)
        {
            // No keeps the application running. Yes, or confirm = false, calls Application.Exit
            // directly.
            if (confirm)
            {
                if (MessageBox.Show(
                        "Přejete si ukončit aplikaci?",
                        "Ukončení aplikace",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1)
                    == DialogResult.No
                )
                {
                    return;
                }
            }
            Application.Exit();
        }

        private void ActionExitApplication(bool confirm, FormClosingEventArgs e)
        {
            // Only UserClosing (title bar, Alt+F4, Close from code) asks, releases the semaphore
            // and saves window geometry. Other reasons close with none of these steps.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (confirm)
                {
                    if (MessageBox.Show(
                            "Přejete si ukončit aplikaci?",
                            "Ukončení aplikace",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1)
                        == DialogResult.No
                    )
                    {
                        // Cancelling the FormClosing event keeps the window open.
                        e.Cancel = true;
                        return;
                    }
                }
                ReleaseCriticalSection();

                // Location is saved before size. Both calls persist _ConfigUser.
                SaveMainFormWindowLocation();
                SaveMainFormWindowSize();

                Application.Exit();
            }
        }

        private void ActionShowHelp()
        {
            // The manual is expected next to the executable. Process.Start opens it with the
            // shell's associated viewer.
            string helpFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Manual.pdf");
            if (!File.Exists(helpFileName))
            {
                MessageBox.Show(
                    "Nápověda není k dispozici! Soubor s nápovědou nebyl nalezen!",
                    "Nápověda", MessageBoxButtons.OK, MessageBoxIcon.Error
                );
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start(helpFileName);
                }
                catch
                {
                    MessageBox.Show(
                        "Nápověda není k dispozici! Soubor s nápovědou se nepodařilo otevřít!",
                        "Nápověda", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                }
            }
        }

        private void Login()
        {
            // An auto-login user stored by GUID skips the dialog, provided that GUID still
            // resolves to a user.
            var guid = _Instance._ConfigGlobal.Users.GetAutoLoggingUser();
            User user = null;
            if (guid != null)
            {
                user = _Instance._ConfigGlobal.Users.FindUserByGuid(guid);
            }
            if (user == null)
            {
                using (var form = new Controls.LoginDialog())
                {
                    form.ShowHelpRequest += LoginDialogShowHelpRequest;
                    var result = form.ShowDialog();
                    // The help handler is detached again once the dialog has closed.
                    form.ShowHelpRequest -= LoginDialogShowHelpRequest;
                    if (result != DialogResult.OK)
                    {
                        // Anything but OK ends the process immediately, from inside the
                        // constructor.
                        Environment.Exit(0);
                    }
                    else
                    {
                        user = form.UserToLog;
                    }
                }
            }
            _Instance._LoggedUser = user;
        }

		private void LoginDialogShowHelpRequest(object sender, EventArgs e)
		{
			// Help requested from the login dialog opens the same manual as the ribbon button.
			ActionShowHelp();
		}

        private void TweakUI()
        {
            // Reapplies the tab style that the designer also sets.
            MainTabControl.Style = UltraTabControlStyle.VisualStudio2012Document;
            
            // Installs an Infragistics creation filter, which changes the explorer bar's UI
            // elements as they are created.
            MainExplorerBar.CreationFilter = new DisabledQuickCustomizeButtonCreationFilter();
        }

        private void SetLastMainFormWindowSize()
        {
            // StartMaximized overrides any saved size. This method also restores the window from
            // the tray menu and on double-click.
            if (_Instance._ConfigUser.Config.Misc.StartMaximized)
            {
                WindowState = FormWindowState.Maximized;
                return;
            }
            WindowState = FormWindowState.Normal;
            // A saved size of 0×0 means nothing was saved, so the designer size stays.
            if (_Instance._ConfigUser.MainFormWindowWidth == 0 && _Instance._ConfigUser.MainFormWindowHeight == 0)
            {
                return;
            }
            Size = new System.Drawing.Size(_Instance._ConfigUser.MainFormWindowWidth, _Instance._ConfigUser.MainFormWindowHeight);
            // Maximizes over the saved normal size, so un-maximizing returns to that size.
            if (_Instance._ConfigUser.MainFormWindowMaximized)
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        private void SetLastMainFormWindowLocation()
        {
            // A maximized window only needs centring. Saved X/Y are used only for a normal window.
            if (WindowState == FormWindowState.Maximized)
            {
                StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            // A position of (0, 0) means nothing was saved. The form is then centred.
            if (_Instance._ConfigUser.MainFormWindowPositionX == 0 && _Instance._ConfigUser.MainFormWindowPositionY == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(_Instance._ConfigUser.MainFormWindowPositionX, _Instance._ConfigUser.MainFormWindowPositionY);
        }

        private void SaveMainFormWindowSize()
        {
            // The size is stored only in Normal state, so closing while maximized keeps the last
            // normal size for the next start.
            if (WindowState == FormWindowState.Normal)
            {
                _Instance._ConfigUser.MainFormWindowWidth = Width;
                _Instance._ConfigUser.MainFormWindowHeight = Height;
            }
            _Instance._ConfigUser.MainFormWindowMaximized = (WindowState == FormWindowState.Maximized);
            _Instance._ConfigUser.Save();
        }

        private void SaveMainFormWindowLocation()
        {
            _Instance._ConfigUser.MainFormWindowPositionX = Location.X;
            // A negative Y is stored as 0, so the title bar reappears on screen. For example, Y =
            // -8 is saved as 0, while a negative X is kept.
            _Instance._ConfigUser.MainFormWindowPositionY = Location.Y >= 0 ? Location.Y : 0;
            _Instance._ConfigUser.Save();
        }

        private void itemMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void itemRestore_Click(object sender, EventArgs e)
        {
            // Restoring goes through the saved-size logic instead of just setting Normal, so it
            // may also maximize.
            SetLastMainFormWindowSize();
        }

        private void itemExit_Click(object sender, EventArgs e)
        {
            ActionExitApplication(true);
        }

        private void NotifyIconMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Exit is always shown. Restore is shown only when the window is minimized, and
            // Minimize only when it is normal or maximized.
            itemRestore.Visible = false;
            itemMinimize.Visible = false;
            itemExit.Visible = true;
            if (WindowState == FormWindowState.Minimized)
            {
                itemRestore.Visible = true;
            }
            if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
            {
                itemMinimize.Visible = true;
            }
        }

        private void SecurePackNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Double-click only restores. A window that is already open is left as it is.
            if (WindowState == FormWindowState.Minimized)
            {
                SetLastMainFormWindowSize();
            }
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted. Anything else shows the no-drop cursor and never
            // reaches DragDrop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Filled in DragDrop and consumed by DragAndDropTimer_Tick, which acts only when
        /// m_DragAndDropOk is true.
        /// </summary>
        private List<string> m_DragAndDropFilenames;
        private bool m_DragAndDropOk;
        /// <summary>
        /// WizzardIsRunning blocks "EL"/"LE" requests in ProcessMessage, and ConversionIsRunning
        /// blocks "S"/"V".
        /// </summary>
        private bool WizzardIsRunning;
        private bool ConversionIsRunning;

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            m_DragAndDropFilenames = new List<string>();

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files != null && files.Length > 0)
                {
                    foreach (var file in files)
                    {
                        // A folder is expanded one level only, since Directory.GetFiles lists its
                        // files without subfolders.
                        if (Directory.Exists(file))
                        {
                            var filesInDirectory = Directory.GetFiles(file).ToList();
                            foreach (var s in filesInDirectory)
                            {
                                // Shortcut files are replaced by their targets. A folder holding
                                // a.pdf and b.lnk yields a.pdf plus b's target.
                                if (FileUtils2.IsLink(s))
                                {
                                    m_DragAndDropFilenames.Add(FileUtils2.GetShortcutTarget(s));
                                }
                                else
                                {
                                    m_DragAndDropFilenames.Add(s);
                                }
                            }
                        }
                        else
                        {
                            if (FileUtils2.IsLink(file))
                            {
                                m_DragAndDropFilenames.Add(FileUtils2.GetShortcutTarget(file));
                            }
                            else
                            {
                                m_DragAndDropFilenames.Add(file);
                            }
                        }
                    }
                    m_DragAndDropOk = true;
                }
                else
                {
                    // An empty drop leaves no file list, and the timer tick then does nothing.
                    m_DragAndDropOk = false;
                    m_DragAndDropFilenames = null;
                }
            }

            // The wizard starts on the next timer tick instead of here, so the drop event returns
            // before a modal dialog opens.
            DragAndDropTimer.Enabled = true;
        }

        private void DragAndDropTimer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it one-shot per drop.
            DragAndDropTimer.Enabled = false;

            if (m_DragAndDropOk)
            {
                _Instance.ShellFilesList.AddRange(m_DragAndDropFilenames);

                // Dropping while the verification group is selected starts verification. Any other
                // group starts signing.
                if (MainExplorerBar.SelectedGroup.Key == "groupVerification")
                {
                    ActionVerify(m_DragAndDropFilenames);
                }
                else
                {
                    ActionSign(m_DragAndDropFilenames);
                }
            }
        }

        private List<MultipleSigning> GetSignatureDataFromDB()
        {
            var configUser = _Instance._ConfigUser;
            // Same query as the null branch of ReloadSignaturesGrid, built from the user's saved
            // settings.
            var mss = DBOperations.SelectMultipleSigning(configUser.UserGuid, null, null,
                                                         configUser.Config.Misc.TimeConfig,
                                                         configUser.Config.Signature.XmlSignatureConfig,
                                                         configUser.Config.Signature.ZfoSignature,
                                                         configUser.Config.Signature.CommonSignatureConfig,
                                                         configUser.Config.Signature.FileSignature,
                                                         configUser.Config.Signature.PDFSignature,
                                                         configUser.Config.Signature.Timestamp,
                                                         configUser.Config.Conversion,
                                                         "");

            return mss.ToList();
        }

        private void signPanel1_GridItemCounterValueChanged(object sender, Controls.CustomGridEventArgs e)
        {
            // Null counts are ignored, so the navigator keeps its previous "visible items" value.
            if (e.VisibleItemsCount != null)
            {
                signNavigatorPanel1._SignActionsActualView = (int)e.VisibleItemsCount;
            }
        }

        private void signNavigatorPanel1_NavigatorPanelInfoUpdated(object sender, EventArgs e)
        {
            // Navigator changes reload from the database but leave the total counter unchanged.
            var signatures = GetSignatureDataFromDB();

            var panelInfo = signNavigatorPanel1._NavigatorPanelInfo;
            if (panelInfo.UseCustomDateTimeRange)
            {
                // The upper bound is DateTo at 23:59:59, so a signing at any time on the DateTo
                // day passes, because its .Date is midnight of that day.
                signPanel1._MultipleSigningData = signatures.Where(
                   x =>
                   x.SigningTime.Date >= panelInfo.DateFrom.Date && x.SigningTime.Date <= panelInfo.DateTo.Date.AddHours(23).AddMinutes(59).AddSeconds(59))
                   .ToList();
            }
            else
            {
                signPanel1._MultipleSigningData = signatures;
            }
        }

        private void verificationNavigatorPanel1_NavigatorPanelInfoUpdated(object sender, EventArgs e)
        {
            var verifications = GetVerificationDataFromDB();

            var panelInfo = verificationNavigatorPanel1._NavigatorPanelInfo;
            if (panelInfo.UseCustomDateTimeRange)
            {
                // Same inclusive day range as the signing navigator, applied to verification
                // times.
                verificationPanel1._MultipleVerificationData = verifications.Where(
                   x =>
                   x.VerificationTime.Date >= panelInfo.DateFrom.Date && x.VerificationTime.Date <= panelInfo.DateTo.Date.AddHours(23).AddMinutes(59).AddSeconds(59))
                   .ToList();
            }
            else
            {
                verificationPanel1._MultipleVerificationData = verifications;
            }
        }

        private List<MultipleVerification> GetVerificationDataFromDB()
        {
            var configUser = _Instance._ConfigUser;
            // Verifications are selected by user GUID, using the user's time settings.
            var mvs = DBOperations.SelectMultipleVerifications(configUser.UserGuid, configUser.Config.Misc.TimeConfig);

            return mvs.ToList();
        }

        private void verificationPanel1_GridItemCounterValueChanged(object sender, Controls.CustomGridEventArgs e)
        {
            if (e.VisibleItemsCount != null)
            {
                verificationNavigatorPanel1._VerificationActionsActualView = (int)e.VisibleItemsCount;
            }
        }

        private void certManagementPanel1_GridItemCounterValueChanged(object sender, Controls.CustomGridEventArgs e)
        {
            if (e.VisibleItemsCount != null)
            {
                certManagementNavigatorPanel1._CertificatesCountActualView = (int)e.VisibleItemsCount;
            }
        }

        private void customCertManagementPanel1_GridItemCounterValueChanged(object sender, Controls.CustomGridEventArgs e)
        {
            if (e.VisibleItemsCount != null)
            {
                customCertManagementNavigatorPanel1._CertificatesCountActualView = (int)e.VisibleItemsCount;
            }
        }

        private void certManagementNavigatorPanel1_NavigatorPanelInfoUpdated(object sender, EventArgs e)
        {
            var panelInfo = certManagementNavigatorPanel1._NavigatorPanelInfo;
            // Any navigator change reloads the QCA grid from the database with the current
            // territory filter.
            ReloadCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
        }

        private void customCertManagementNavigatorPanel1_NavigatorPanelInfoUpdated(object sender, EventArgs e)
        {
            var panelInfo = customCertManagementNavigatorPanel1._NavigatorPanelInfo;
            ReloadCustomCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
        }

        private void customCertManagementPanel1_DataChangedByUser(object sender, EventArgs e)
        {
            var panelInfo = customCertManagementNavigatorPanel1._NavigatorPanelInfo;
            // After the user adds or removes a CA certificate, the custom grid is reloaded with
            // its current filter.
            ReloadCustomCertificatesGrid(panelInfo.UseCustomTerritoryFiltering ? panelInfo.TerritoryCode : null);
        }

        private void conversionToPdfNavigatorPanel1_NavigatorPanelInfoUpdated(object sender, EventArgs e)
        {
            // The conversion type chosen in the navigator is copied to the panel that performs the
            // conversion.
            pdfConversionPanel1._PDFConversionType = conversionToPdfNavigatorPanel1._PDFConversionType;
        }

        private void ApplicationArgsTimer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes each enable produce exactly one run.
            ApplicationArgsTimer.Enabled = false;

            // m_Args is not cleared after use. Each enable acts on whatever m_Args holds at that
            // moment.
            if ((m_Args != null) && (m_Args.Length > 2))
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                Activate();

                // Codes other than "S" and "V" leave m_ActionType unchanged. For example, startup
                // arguments with "EL" keep None, so no wizard opens.
                if (m_Args[2] == "S") { m_ActionType = ActionType.Sign; }
                if (m_Args[2] == "V") { m_ActionType = ActionType.Verification; }

                if (m_ActionType == ActionType.Sign)
                {
                    ActionSign(new List<string> { m_Args[1] });
                }
                else if (m_ActionType == ActionType.Verification)
                {
                    ActionVerify(new List<string> { m_Args[1] });
                }
            }
        }

        private void certManagementPanel1_GridDataUpdateRequested(object sender, EventArgs e)
        {
            // The panel's update request runs the same filtered reload as the ribbon's update
            // button.
            ActionUpdateCertificateOverview();
        }

        private void signPanel1_StartExportActionRequired(object sender, EventArgs e)
        {
            MessageBox.Show("Funkce není implementována!");
        }

        private void signPanel1_StartPrintActionRequired(object sender, EventArgs e)
        {
            MessageBox.Show("Funkce není implementována!");
        }

        /// <summary>
        /// The panel's request opens the same signing wizard as the ribbon button, with no files
        /// preselected.
        /// </summary>
        private void signPanel1_StartSignWizardActionRequired(object sender, EventArgs e)
        {
            ActionSign();
        }

        private void verificationPanel1_StartExportActionRequired(object sender, EventArgs e)
        {
            MessageBox.Show("Funkce není implementována!");
        }

        private void verificationPanel1_StartPrintActionRequired(object sender, EventArgs e)
        {
            MessageBox.Show("Funkce není implementována!");
        }

        private void verificationPanel1_StartVerificationWizardActionRequired(object sender, EventArgs e)
        {
            ActionVerify();
        }

        private void InitialConfigTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the welcome prompt is checked once per start.
            InitialConfigTimer.Enabled = false;

            // Asks only until the user config records that the initial settings were saved.
            if (!_Instance._ConfigUser.InitialConfigSavedByUser)
            {
                var resAsk = MessageBox.Show("Vítejte v aplikaci VerisignIT!\n\n" + 
                    "Dříve než začnete s aplikací pracovat, doporučujeme provést nastavení několika základních parametrů...\n\n" +
                    "Přejete si nyní otevřít dialog s nastavením a nakonfigurovat aplikaci?",
                    "Nastavení aplikace VerisignIT", MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (resAsk == System.Windows.Forms.DialogResult.Yes)
                {
                    ActionShowSettingsEditForm();
                }
            }
        }

        /// <summary>
        /// Zkontroluje stav licence.
        /// </summary>
        private void LoadLicence()
        {
            // Startup passes true, while ActionLicence reloads with false after the licence
            // dialog.
            Licence.Load(true);
        }

        private void ScanFile()
        {
            using (var scanDlg = new AutorizovanaKonverze.GUI.ScanningDialog())
            {
                if (scanDlg.ShowDialog() == DialogResult.OK)
                {
                    // A scanned file is routed as an "LE" request, so it is refused while a wizard
                    // runs and otherwise sets ConversionIsRunning.
                    ProcessMessage("LE", scanDlg.FullFilePath);
                }
            }
        }

        private void ShowShowAuthorizedConversionDetail() 
        {
            // Detail follows the selected sub-tab. Any key other than "EL" opens the LE book's
            // selection.
            if (tabControlAuthorizedConversion.SelectedTab.Key == "EL")
                ShowDetail_EL();
            else
                ShowDetail_LE();
        }

        private void ShowDetail_EL()
        {
            var currID = conversionBookEL.GetSelectedConversionID();
            // A selected ID of 0 means no conversion is selected, and an info message is shown
            // instead of the detail.
            if (currID != 0)
            {
                using (var dlg = new AutorizovanaKonverze.GUI.ConversionDetailDlg(currID))
                {
                    dlg.ShowDialog();
                }
            }
            else
            {
                AutorizovanaKonverze.GUI.SystemDialogs.ShowInfo("Není vybrána žádná konverze");
            }
        }

        private void ShowDetail_LE()
        {
            var currID = conversionBookLE.GetSelectedConversionID();
            // Same as ShowDetail_EL, for the paper-to-electronic book.
            if (currID != 0)
            {
                using (var dlg = new AutorizovanaKonverze.GUI.ConversionDetailDlg(currID))
                {
                    dlg.ShowDialog();
                }
            }
            else
            {
                AutorizovanaKonverze.GUI.SystemDialogs.ShowInfo("Není vybrána žádná konverze");
            }
        }

        private void DialogManager_ConversionDialogClosed(object sender, EventArgs e)
        {
            // Re-enables "S"/"V" requests in ProcessMessage, then shows any new conversions in
            // both books.
            ConversionIsRunning = false;
            ReloadAuthorizedConversionGrids();
        }

        private void DialogManager_FileVerificationRequired(AutorizovanaKonverze.Global.FileVerificationEventArgs args)
        {
            List<string> fileOK = new List<string>();

            using (var frm = new Controls.WizardNewVerificationForm(args.FullFilePaths))
            {
                // ProceedToNextStep(false) is called on the wizard before it is shown, with the
                // conversion's files already loaded.
                frm.ProceedToNextStep(false);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var res = frm.GetResults();

                    foreach (var FullPath in args.FullFilePaths)
                    {
                        // Each requested path is matched to a result by exact GetFilePath
                        // equality. A path with no matching result is left out of fileOK.
                        var verif = res.FilesVerifications.Where(a => a.GetFilePath() == FullPath).FirstOrDefault();

                        if (verif != null)
                        {
                            //kontrola platnosti
                            bool Platne = true;
                            // A result with no general verifications keeps Platne true, so that
                            // file is counted as valid.
                            int count = verif.GeneralVerifications.Count;
                            if (count != 0)
                            {
                                foreach (var gv in verif.GeneralVerifications)
                                {
                                    // Any nonzero VerificationResult marks the file invalid. Of
                                    // three files where one has a result of 2, only the other two
                                    // are kept.
                                    if (gv.VerificationResult != 0)
                                        Platne = false;
                                }
                            }

                            if (Platne)
                                fileOK.Add(FullPath);
                        }
                    }
                }

                // A cancelled verification leaves fileOK empty, so no file counts as verified.
                args.FullFilePaths = fileOK;
            }
        }

        private void DialogManager_FileVerificationResultRequired(object sender, EventArgs e)
        {
            // A fresh wizard form is used only to show the result dialog.
            using (var frm = new Controls.WizardNewVerificationForm())
            {
                frm.ShowResultDialog(true);
            }
        }

        /// <summary>
        /// handle, when job of main form is required by other process, which wants to sign, create conversion, ...
        /// </summary> 
        /// <param name="ActionType">wanted action</param>
        /// <param name="filePath">filepath</param>
        public void ProcessMessage(string ActionType, string filePath)
        {
            //provest volani na stejnem vlakne, ve kterem bezi main form
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so a remote
                // caller never waits for a dialog.
                ProcessMessageDelegate dlg = new ProcessMessageDelegate(ProcessMessage);
                this.BeginInvoke(dlg, new object[] { ActionType, filePath });
            }
            else
            {
                // Set only when a request is refused. It is shown as an error after the switch.
                string message = null;

                // "S" and "V" are refused while a conversion runs, and "EL" and "LE" while a
                // wizard runs. Any other code is ignored silently.
                switch (ActionType)
                {
                    case "S":
                        if (ConversionIsRunning)
                            message = "Právě probíhá konverze, nelze spustit průvodce podepsáním";
                        else
                        {
                            // Set before handing over. It is cleared after the wizard dialog
                            // closes in ActionSign or ActionVerify.
                            this.WizzardIsRunning = true;
                            RunSigninngWizard(filePath);
                        }
                        break;
                    case "V":
                        if (ConversionIsRunning)
                            message = "Právě probíhá konverze, nelze spustit průvodce ověření";
                        else
                        {
                            this.WizzardIsRunning = true;
                            RunVerificationWizard(filePath);
                        }
                        break;
                    case "EL":
                        if (WizzardIsRunning)
                            message = "Právě probíhá průvodce, nelze spustit konverzi";
                        else
                        {
                            // Cleared again by DialogManager_ConversionDialogClosed when the
                            // conversion dialog closes.
                            this.ConversionIsRunning = true;
                            AutorizovanaKonverze.GUI.DialogManager.ShowConversionDialog(AutorizovanaKonverze.Global.eConversionType.EL, filePath);
                        }
                        break;
                    case "LE":
                        if (WizzardIsRunning)
                            message = "Právě probíhá průvodce, nelze spustit konverzi";
                        else
                        {
                            this.ConversionIsRunning = true;
                            AutorizovanaKonverze.GUI.DialogManager.ShowConversionDialog(AutorizovanaKonverze.Global.eConversionType.LE, filePath);
                        }
                        break;
                    default:
                        break;
                }

                if (message != null)
                    AutorizovanaKonverze.GUI.SystemDialogs.ShowError(message);
                
            }
        }

        /// <summary>
        /// Matches ProcessMessage's signature, so BeginInvoke can re-enter it on the UI thread.
        /// </summary>
        private delegate void ProcessMessageDelegate(string ActionType, string filePath);
    }
}
