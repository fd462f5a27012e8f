/*
 * Runs a two-tab wizard that signs a batch of files. The first tab collects the files in the list
 * view together with a description, a PDF conversion option and a "no record" option; the second
 * tab shows the signature settings, which are swapped for a progress panel once signing starts.
 * Sign checks the chosen certificate, builds a MultipleSigning from the settings and form values,
 * and hands it to backgroundWorker1. DoWork subscribes the signer's events: progress goes through
 * ReportProgress to the progress panel, questions are answered with OK/Cancel boxes, and CA
 * certificate requests are served in phases tracked in _CACertPhase. Completion shows a result box
 * and raises ActionCompleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using SecurePackCommon;
using SBCustomCertStorage;
using System.ComponentModel;
using SBX509;
using SBPKCS7;
using System.Security.Cryptography.X509Certificates;
using DBLibrary;
using SecurePackLibrary;
using SecurePackLibrary.Signing;
using Infragistics.Win;
using SBXAdES;
using SBConstants;
using SBXMLEnc;
using Microsoft.Win32;
using Infragistics.Win.UltraWinListView;
using SecurePackCommon.Logging;

namespace SecurePack.Controls
{
    /// <summary>
    /// Panel průvodce novým podepisováním.
    /// </summary>
    public class WizardNewSignPanel : UserControl
    {
        /// <summary>
        /// The declaration order is the order in which certificate sources are offered, because the
        /// request handler moves to the next phase by adding one to the integer value. Reordering
        /// the members changes that sequence.
        /// </summary>
        private enum CACertPhase
        {
            WinStore,
            CCA,
            QCA,
            DownloadQCA
        }

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private ListView listView1;
        private Infragistics.Win.Misc.UltraPanel pnlHeaderPanel1;
        private Infragistics.Win.Misc.UltraPanel pnlHeaderPanel2;
        private Infragistics.Win.Misc.UltraLabel lblHeaderText1;
        private Infragistics.Win.Misc.UltraLabel lblHeaderText2;
        private SecurePack.Controls.Settings.SignatureSettingsTabPanel signatureSettings;
        private TextEditor tbDescription;
        private CheckEditor chkConvertToPDF;
        private CheckEditor chkSignActionWithNoDbRecord;
        private SignProgressPanel signProgressPanel1;
        private UltraTabControl2 ultraTabControl1;
        private UltraButton2 btnDeleteAll;
        private UltraButton2 btnDeleteSelected;
        private UltraButton2 btnAdd;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Starts as WinStore, the default zero value. The request handler advances it, and DoWork
        /// resets it after SignAndTimestamp returns.
        /// </summary>
        private CACertPhase _CACertPhase;
        /// <summary>
        /// Set only by the Load handler. Until then the conversion checkbox handler turns the box
        /// off without showing a message.
        /// </summary>
        private bool m_IsLoaded = false;

        /// <summary>
        /// Stays null until Sign gets past its certificate checks.
        /// </summary>
        private SignatureConfig m_SignatureConfig;

        /// <summary>
        /// Událost vyvolaná po dokončení podepisovací akce.
        /// </summary>
        public event EventHandler<ActionEventArgs> ActionCompleted;

        /// <summary>
        /// Raises ActionCompleted only when it has subscribers. The completion handler is the only
        /// caller shown here.
        /// </summary>
        protected void OnActionCompleted(object sender, ActionEventArgs e)
        {
            if (ActionCompleted != null)
                ActionCompleted(sender, e);
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base control dispose
        /// itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tab pages. The settings panel and the progress panel both fill the second
        /// page, and their Visible flags decide which one shows. It also wires the worker's DoWork,
        /// ProgressChanged and RunWorkerCompleted handlers and the click and check-state handlers.
        /// Layout stays suspended until every control is configured.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ultraTabControl1 = new UltraTabControl2();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkSignActionWithNoDbRecord = new CheckEditor();
            this.chkConvertToPDF = new CheckEditor();
            this.tbDescription = new TextEditor();
            this.pnlHeaderPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.lblHeaderText1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDeleteAll = new UltraButton2();
            this.btnDeleteSelected = new UltraButton2();
            this.btnAdd = new UltraButton2();
            this.listView1 = new ListView();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.signatureSettings = new SecurePack.Controls.Settings.SignatureSettingsTabPanel();
            this.pnlHeaderPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.lblHeaderText2 = new Infragistics.Win.Misc.UltraLabel();
            this.signProgressPanel1 = new SignProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlHeaderPanel1.ClientArea.SuspendLayout();
            this.pnlHeaderPanel1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.pnlHeaderPanel2.ClientArea.SuspendLayout();
            this.pnlHeaderPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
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
            this.ultraTabControl1.Size = new System.Drawing.Size(790, 570);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Výběr souborů";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Podepsání";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(788, 547);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.chkSignActionWithNoDbRecord);
            this.ultraTabPageControl1.Controls.Add(this.chkConvertToPDF);
            this.ultraTabPageControl1.Controls.Add(this.tbDescription);
            this.ultraTabPageControl1.Controls.Add(this.pnlHeaderPanel1);
            this.ultraTabPageControl1.Controls.Add(this.btnDeleteAll);
            this.ultraTabPageControl1.Controls.Add(this.btnDeleteSelected);
            this.ultraTabPageControl1.Controls.Add(this.btnAdd);
            this.ultraTabPageControl1.Controls.Add(this.listView1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 22);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(788, 547);
            // 
            // chkSignActionWithNoDbRecord
            // 
            this.chkSignActionWithNoDbRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSignActionWithNoDbRecord.BackColor = System.Drawing.Color.Transparent;
            this.chkSignActionWithNoDbRecord.ControlHeight = 21;
            this.chkSignActionWithNoDbRecord.ControlWidth = 268;
            this.chkSignActionWithNoDbRecord.LabelText = "Neukládat záznam o akci do podpisové knihy";
            this.chkSignActionWithNoDbRecord.Location = new System.Drawing.Point(3, 468);
            this.chkSignActionWithNoDbRecord.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkSignActionWithNoDbRecord.Name = "chkSignActionWithNoDbRecord";
            this.chkSignActionWithNoDbRecord.Size = new System.Drawing.Size(268, 21);
            this.chkSignActionWithNoDbRecord.TabIndex = 12;
            this.chkSignActionWithNoDbRecord.CheckStateChanged += new System.EventHandler<System.EventArgs>(this.chkSignActionWithNoDbRecord_CheckStateChanged);
            // 
            // chkConvertToPDF
            // 
            this.chkConvertToPDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkConvertToPDF.BackColor = System.Drawing.Color.Transparent;
            this.chkConvertToPDF.ControlHeight = 21;
            this.chkConvertToPDF.ControlWidth = 330;
            this.chkConvertToPDF.LabelText = "Konvertovat podporované typy souborů do formátu PDF";
            this.chkConvertToPDF.Location = new System.Drawing.Point(3, 441);
            this.chkConvertToPDF.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkConvertToPDF.Name = "chkConvertToPDF";
            this.chkConvertToPDF.Size = new System.Drawing.Size(330, 21);
            this.chkConvertToPDF.TabIndex = 11;
            this.chkConvertToPDF.CheckStateChanged += new System.EventHandler<System.EventArgs>(this.chkConvertToPDF_CheckStateChanged);
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.BackColor = System.Drawing.Color.Transparent;
            this.tbDescription.ControlWidth = 686;
            this.tbDescription.HorizontalOrientation = false;
            this.tbDescription.LabelText = "Popis podpisové akce:";
            this.tbDescription.LabelWidth = 120;
            this.tbDescription.Location = new System.Drawing.Point(3, 495);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.PasswordChar = '\0';
            this.tbDescription.Size = new System.Drawing.Size(686, 43);
            this.tbDescription.TabIndex = 10;
            // 
            // pnlHeaderPanel1
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.pnlHeaderPanel1.Appearance = appearance1;
            this.pnlHeaderPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.pnlHeaderPanel1.ClientArea.Controls.Add(this.lblHeaderText1);
            this.pnlHeaderPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderPanel1.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderPanel1.Name = "pnlHeaderPanel1";
            this.pnlHeaderPanel1.Size = new System.Drawing.Size(788, 70);
            this.pnlHeaderPanel1.TabIndex = 9;
            // 
            // lblHeaderText1
            // 
            this.lblHeaderText1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblHeaderText1.Appearance = appearance2;
            this.lblHeaderText1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeaderText1.Location = new System.Drawing.Point(14, 3);
            this.lblHeaderText1.Name = "lblHeaderText1";
            this.lblHeaderText1.Size = new System.Drawing.Size(771, 64);
            this.lblHeaderText1.TabIndex = 0;
            this.lblHeaderText1.Text = "Výběr souborů k podepsání...";
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteAll.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(20));
            this.btnDeleteAll.Location = new System.Drawing.Point(695, 170);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(90, 30);
            this.btnDeleteAll.TabIndex = 8;
            this.btnDeleteAll.Text = "Odebrat vše";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteSelected.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(20));
            this.btnDeleteSelected.Location = new System.Drawing.Point(695, 134);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(90, 30);
            this.btnDeleteSelected.TabIndex = 7;
            this.btnDeleteSelected.Text = "Odebrat";
            this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(20));
            this.btnAdd.Location = new System.Drawing.Point(695, 76);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 30);
            this.btnAdd.TabIndex = 6;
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
            this.listView1.Size = new System.Drawing.Size(686, 359);
            this.listView1.TabIndex = 3;
            this.listView1.UseGlobalShellList = true;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.signatureSettings);
            this.ultraTabPageControl2.Controls.Add(this.pnlHeaderPanel2);
            this.ultraTabPageControl2.Controls.Add(this.signProgressPanel1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(788, 547);
            // 
            // signatureSettings
            // 
            this.signatureSettings.BackColor = System.Drawing.Color.Transparent;
            this.signatureSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signatureSettings.Location = new System.Drawing.Point(0, 70);
            this.signatureSettings.Name = "signatureSettings";
            this.signatureSettings.Size = new System.Drawing.Size(788, 477);
            this.signatureSettings.TabIndex = 11;
            // 
            // pnlHeaderPanel2
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.pnlHeaderPanel2.Appearance = appearance3;
            this.pnlHeaderPanel2.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.pnlHeaderPanel2.ClientArea.Controls.Add(this.lblHeaderText2);
            this.pnlHeaderPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderPanel2.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderPanel2.Name = "pnlHeaderPanel2";
            this.pnlHeaderPanel2.Size = new System.Drawing.Size(788, 70);
            this.pnlHeaderPanel2.TabIndex = 10;
            // 
            // lblHeaderText2
            // 
            this.lblHeaderText2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblHeaderText2.Appearance = appearance4;
            this.lblHeaderText2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeaderText2.Location = new System.Drawing.Point(14, 3);
            this.lblHeaderText2.Name = "lblHeaderText2";
            this.lblHeaderText2.Size = new System.Drawing.Size(771, 64);
            this.lblHeaderText2.TabIndex = 1;
            this.lblHeaderText2.Text = "Nastavení parametrů podpisu...";
            // 
            // signProgressPanel1
            // 
            this.signProgressPanel1.BackColor = System.Drawing.Color.Transparent;
            this.signProgressPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signProgressPanel1.Location = new System.Drawing.Point(0, 0);
            this.signProgressPanel1.MinimumSize = new System.Drawing.Size(250, 100);
            this.signProgressPanel1.Name = "signProgressPanel1";
            this.signProgressPanel1.Size = new System.Drawing.Size(788, 547);
            this.signProgressPanel1.TabIndex = 12;
            // 
            // WizardNewSignPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "WizardNewSignPanel";
            this.Size = new System.Drawing.Size(790, 570);
            this.Load += new System.EventHandler(this.WizardNewSignPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.pnlHeaderPanel1.ClientArea.ResumeLayout(false);
            this.pnlHeaderPanel1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.pnlHeaderPanel2.ClientArea.ResumeLayout(false);
            this.pnlHeaderPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Prepares the panel from the main form's user configuration when it exists, and otherwise
        /// leaves the designer defaults in place.
        /// </summary>
        public WizardNewSignPanel()
        {
            // Runs before any control is created.
            Utils.InitializeSB();

            // Must run before any line below, because every control field is null until it has
            // been called.
            InitializeComponent();

            // Set from the designer value. The CheckStateChanged handler keeps it in step with
            // later changes.
            this.listView1._ShowPDFColumn = this.chkConvertToPDF.Value;

            // Without a main form instance the constructor stops here. Tab style, last directory,
            // signature config and panel visibility then keep their designer values.
            if (SMainForm._Instance == null)
                return;

            this.ultraTabControl1.Style = UltraTabControlStyle.ExcelFunctionPane;

            // Without a user configuration only the tab style has been applied, and the remaining
            // setup is skipped.
            if (SMainForm._Instance._ConfigUser == null)
                return; 

            // nahrát cestu aktuálního adresáře
            this.listView1._LastDirectory = SMainForm._Instance._ConfigUser.ModuleSignWizardLastDirectory;

            // Gives the settings panel the user's configured signature settings as its starting
            // value. Sign later reads the config back from the panel.
            this.signatureSettings._SignConfig = SMainForm._Instance._ConfigUser.Config.Signature;

            // Sets up the pre-signing view: settings and header shown, progress hidden. Sign
            // reverses this, and only the error path of RunWorkerCompleted restores it.
            this.signProgressPanel1.Visible = false;
            this.signatureSettings.Visible = true;
            this.pnlHeaderPanel2.Visible = true;

            // An unavailable convertor forces conversion off, whatever the default in the
            // configuration says.
            if (!IsConvertorAvailable(SMainForm._Instance._ConfigUser.Config.Conversion))
            {
                this.chkConvertToPDF.Value = false;
            }
            else
            {
                // With an available convertor the checkbox follows the configured default. A true
                // value also turns on the list's PDF column through the check-state handler.
                this.chkConvertToPDF.Value = SMainForm._Instance._ConfigUser.Config.ConvertToPdfByDefault;
            }
        }

        /// <summary>
        /// Maps the configured conversion type to the matching installation check. For example,
        /// OpenOffice leads to _IsInstalledOpenOffice. Used by the constructor and by the checkbox
        /// handler.
        /// </summary>
        private bool IsConvertorAvailable(PDFConversionType convertor)
        {
            switch (convertor)
            {
                case PDFConversionType.PDFCreator:
                    return ConversionToPdfLogic._IsInstalledPDFCreator();
                case PDFConversionType.MSOffice2007:
                    return ConversionToPdfLogic._IsInstalledWordAndExcel();
                case PDFConversionType.OpenOffice:
                    return ConversionToPdfLogic._IsInstalledOpenOffice();
                // None and any other value count as unavailable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the size of the list view's _SelectedFiles, the same collection that Sign passes
        /// to MultipleSigning and that _NavigateToNextTab checks for emptiness.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _Count
        {
            get
            {
                return this.listView1._SelectedFiles.Count;
            }
        }

        /// <summary>
        /// Write-only. Replaces the list view's files with a new list filled from the array, so
        /// later changes to the caller's array do not reach the list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] _Filenames
        {
            set
            {
                List<string> files = new List<string>();
                // Null gives an empty file list.
                if (value != null)
                    files.AddRange(value);

                this.listView1._SelectedFiles = files;
            }
        }

        /// <summary>
        /// Reads and writes the config held by the settings panel, which is the object Sign reads
        /// when it starts.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public SignatureConfig _SignatureConfigOverride
        {
            get
            {
                return signatureSettings._SignConfig;
            }
            set
            {
                signatureSettings._SignConfig = value;
            }
        }

        /// <summary>
        /// With the two tabs built here, this is true while the "Podepsání" tab (index 1) is
        /// selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _LastTabActive
        {
            get
            {
                // True when the selected tab has the index of the last tab in the control.
                return this.ultraTabControl1.SelectedTab.Index == ((UltraTab)ultraTabControl1.Tabs.All.Last()).Index;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _FirstTabActive
        {
            get
            {
                return this.ultraTabControl1.SelectedTab.Index == ((UltraTab)ultraTabControl1.Tabs.All.First()).Index;
            }
        }

        /// <summary>
        /// The base that _NavigateToNextTab and _NavigateToPreviousTab add one to or subtract one
        /// from.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _SelectedTabIndex
        {
            get
            {
                return this.ultraTabControl1.SelectedTab.Index;
            }
        }

        /// <summary>
        /// Naviguje na první záložku v panelu Tab.
        /// </summary>
        /// <returns>Indikátor, zda se podařilo na záložku přejít.</returns>
        public bool _NavigateToFirst()
        {
            bool result = _NavigateToTabOnIndex(0);
            return result;
        }

        /// <summary>
        /// Checks the range first, then searches the tabs for a matching Index and selects and
        /// activates that tab. With two tabs, index 2 fails the upper check because 2 &gt; 1.
        /// </summary>
        public bool _NavigateToTabOnIndex(int index)
        {
            bool result = false;

            // An index outside the tab range returns false and leaves the selection unchanged.
            if (index < 0)
                return result;

            if (index > ultraTabControl1.Tabs.Count - 1)
                return result;

            foreach (UltraTab tab in ultraTabControl1.Tabs)
            {
                if (tab.Index == index)
                {
                    // Both Selected and Active are set, so the tab becomes both the shown page and
                    // the active tab.
                    tab.Selected = true;
                    tab.Active = true;
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Navigace na záložku o jednu dál.
        /// </summary>
        /// <returns>Informace o tom, zda se podařilo na záložku přejít.</returns>
        public bool _NavigateToNextTab()
        {
            // Moving forward is refused while no file is selected.
            if (this.listView1._SelectedFiles.Count == 0)
                return false;

            // From tab 0 this asks for index 1. From the last tab (1) it asks for 2, which the
            // range check rejects, so the method returns false.
            bool result = _NavigateToTabOnIndex(_SelectedTabIndex + 1);

            return result;
        }

        /// <summary>
        /// Navigace na záložku o jednu zpet.
        /// </summary>
        /// <returns>Informace o tom, zda se podařilo na záložku přejít.</returns>
        public bool _NavigateToPreviousTab()
        {
            // There is no file check going backwards. From tab 0 the request for -1 is rejected by
            // the range check.
            bool result = _NavigateToTabOnIndex(_SelectedTabIndex - 1);

            return result;
        }

        /// <summary>
        /// Provádí podepisovací akci a případně vytváří záznam do podpisové knihy.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            // The argument layout is fixed by Sign: [0] is the MultipleSigning and [1] is the "no
            // signature book record" flag. Both places must change together.
            object[] param = (object[])e.Argument;
            // Relies on the argument being the two-element array built in Sign.
            MultipleSigning multipleSigning = (MultipleSigning)param[0];

            // The handlers are attached before SignAndTimestamp so that requests raised while it
            // runs reach this panel. Sign creates a new MultipleSigning for every run, so they are
            // never attached twice to the same instance.
            multipleSigning.ProgressChanged += MultipleSigningProgressChanged;
            multipleSigning.CertChainNotComplete += CertChainNotCompleteHandler;
            multipleSigning.NTPTimeNotAvailable += multipleSigning_NTPTimeNotAvailable;
            multipleSigning.CACertsRequestAppeared += CACertsRequestAppearedHandler;

            try
            {
                // The event handlers attached above are called while this runs, including the CA
                // phase handler that moves _CACertPhase forward.
                bool result = multipleSigning.SignAndTimestamp();
                // Resets the CA phase so the next signing run starts with the Windows stores
                // again.
                _CACertPhase = CACertPhase.WinStore;
                // The signature book record is written only when signing succeeded and the user
                // did not tick "no record".
                if (result && !(bool)param[1])
                {
                    backgroundWorker1.ReportProgress(100, "Vytváření záznamu do podpisové knihy...");
                    // Both reports use 100 percent, so the bar stays full and only the action text
                    // changes.
                    DBOperations.InsertMultipleSigning(multipleSigning);
                    backgroundWorker1.ReportProgress(100, "Hotovo!");
                }
            }
            catch (EncapsulatingException ex)
            {
                // Only EncapsulatingException is caught here; any other exception leaves DoWork
                // and arrives in RunWorkerCompleted as e.Error. An exception thrown by
                // SignAndTimestamp also skips the phase reset and the record above.
                Log.Error(ex.Message, ex, true);
            }

            // The result is set even after a caught exception, so the completion handler still
            // gets the instance and reads IsOverallOK from it.
            e.Result = multipleSigning;
        }

        /// <summary>
        /// Answers the signer's question whether to go on with local time. The answer is true only
        /// when the user presses OK.
        /// </summary>
        private void multipleSigning_NTPTimeNotAvailable(object sender, SecurePackLibrary.BooleanQuestionEventArgs e)
        {
            DialogResult answer = System.Windows.Forms.MessageBox.Show("Nepodařilo se získat NTP čas ze serveru, bude použit lokální čas. Pokračovat?", "Certifikáty CA", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);

            // Cancel or closing the box counts as "do not continue".
            if (answer == System.Windows.Forms.DialogResult.OK)
                e.Answer = true;
            else
                e.Answer = false;
        }

        /// <summary>
        /// Same pattern for an incomplete certificate chain: OK answers true, and anything else
        /// answers false, which tells the signer not to go on.
        /// </summary>
        private void CertChainNotCompleteHandler(object sender, SecurePackLibrary.BooleanQuestionEventArgs e)
        {
            DialogResult answer = System.Windows.Forms.MessageBox.Show("Nepodařilo se sestavit celý chain certifikátů. Pokračovat?", "Certifikáty CA", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);

            if (answer == System.Windows.Forms.DialogResult.OK)
                e.Answer = true;
            else
                e.Answer = false;
        }

        /// <summary>
        /// Answers the signer's requests for CA certificates one source at a time: first the
        /// current user's Windows stores, then the two database sets, then a download by the
        /// signer's country.
        /// </summary>
        private void CACertsRequestAppearedHandler(object sender, SecurePackLibrary.Signing.MultipleSigning.CACertsRequestEventArgs e)
        {
            switch (_CACertPhase)
            {
                case CACertPhase.WinStore:
                    // The candidate store names, checked in this order against the current user's
                    // available stores.
                    string[] certStores = new string[]{"root", "ca", "trustedpublisher", "authroot"};
                    // zjištění dostupných Windows úložišť certifikátů
                    SBStringList.TElStringList storesList = new SBStringList.TElStringList();
                    // Fills storesList with the names of the stores that are available to the
                    // current user.
                    SBWinCertStorage.TElWinCertStorage.GetAvailableStores(storesList,
                        SBWinCertStorage.TSBStorageAccessType.atStoreCurrentUser);
                    // Stores are added in the order of certStores. A name that the current user
                    // does not have is skipped, and each name is added at most once because of the
                    // break.
                    foreach (string storeName in certStores)
                    {
                        foreach (string item in storesList)
                        {
                            // Available store names are lowered before comparing, so the lowercase
                            // literals above must stay lowercase.
                            if (item.ToLower() == storeName)
                            {
                                // Windows store certificates are added with false as the second
                                // argument. The database and download phases pass true.
                                e.AddCertsToStorage(CertUtils.GetTElX509StoreCertificates(item, false), false);
                                break;
                            }
                        }
                    }
                    break;
                case CACertPhase.CCA:
                case CACertPhase.QCA:
                    // The flag passed is true only in the QCA phase. CCA and QCA share this call
                    // and differ only by that flag.
                    e.AddCertsToStorage(DBOperations.SelectCACerts(SMainForm._Instance._LoggedUser.Login, ((_CACertPhase == CACertPhase.QCA))), true);
                    break;
                case CACertPhase.DownloadQCA:
                    // The signer is the certificate currently chosen in the settings panel, found
                    // again below by its thumbprint.
                    SignerCertConfig signerConfig = this.signatureSettings._SignConfig.SignerCertificate;
                    try
                    {
                        // Zjistime země vydání aktuálního certifikátu.
                        EUTerritoryCode countryCode = (EUTerritoryCode)Enum.Parse(typeof(EUTerritoryCode), CertUtils.GetTElX509StoreCertificate(CertSource.store, signerConfig.CurrentCertThumbprint).SubjectName.Country);
                        // Stažení certifikátů od poskytovatelů pro danou zemi
                        e.AddCertsToStorage(SecurePackLibrary.CertIQ.GetCACertificates(countryCode), true);
                    }
                    catch (SecurePackLibrary.CertIQException ex)
                    {
                        // v případě, že z důvodu chyby nelze certifikáty stáhnout, je přesunut opět směrem ke stahování z úložiště
                        this._CACertPhase = CACertPhase.WinStore;
                        // Rethrowing leaves the handler before the increment at its end, so the
                        // phase stays WinStore as set on the line above.
                        throw ex;
                    }
                    catch (ArgumentException)
                    {
                        // výjimku system.argumentexception v tomto případě lze ignorovat - pouze indikuje to, že se nepodařilo zjistit
                        // svázanou zemi s certifikátem
                    }
                    break;
                default:
                    // Reached only after DownloadQCA. The return skips the increment below, so the
                    // following request begins again with the Windows stores.
                    this._CACertPhase = CACertPhase.WinStore;
                    return;
            }

            // Each request moves one phase on: WinStore, CCA, QCA, DownloadQCA. After DownloadQCA
            // the value falls outside the enum, so the next request hits the default branch, adds
            // nothing and starts over at WinStore.
            _CACertPhase = (CACertPhase)((int)_CACertPhase + 1);
        }

        /// <summary>
        /// Zpracovává reakci na asynchronní událost pro update progress baru. Nastavuje její procenta a popis.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The state is always a string here: status text from DoWork or a file path from
            // MultipleSigningProgressChanged.
            signProgressPanel1._Action = (string)e.UserState;
            signProgressPanel1._ProgressValue = e.ProgressPercentage;
        }

        /// <summary>
        /// Zpracovava reakci na dokončení asynchronní podepisovací akce (chyba, zrušení nebo výsledek podepisování)
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Undoes the wait cursor that Sign set before starting the worker.
            Cursor = Cursors.Default;

            // Only the error path switches back to the settings view and reports failure. The
            // cancel and success paths leave the progress panel shown.
            if (e.Error != null)
            {
                Log.Error(e.Error);
                System.Windows.Forms.MessageBox.Show("Při podepisování nastala chyba: " + e.Error.ToString(), "Chyba",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);

                signProgressPanel1.Visible = false;
                signatureSettings.Visible = true;
                this.pnlHeaderPanel2.Visible = true;
                // The only place that reports false in ActionEventArgs. The cancel and success
                // paths pass true.
                this.OnActionCompleted(this, new ActionEventArgs(false, string.Empty));
            }
            else if (e.Cancelled)
            {
                System.Windows.Forms.MessageBox.Show("Operace zrušena uživatelem!", "Průvodce podepisováním souborů", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.OnActionCompleted(this, new ActionEventArgs(true, string.Empty));
            }
            else
            {
                // The MultipleSigning that DoWork stored in e.Result, also after it caught an
                // EncapsulatingException.
                MultipleSigning multipleSigning = (MultipleSigning)e.Result;
                string message = "Průvodce podepisováním souborů";
                // IsOverallOK only chooses between the information box and the warning box. Both
                // outcomes raise ActionCompleted with true.
                if (multipleSigning.IsOverallOK)
                {
                    System.Windows.Forms.MessageBox.Show("Podepisování dokončeno!", message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Ne vše se podařilo úspěšně podepsat. Podrobnosti najdete v podpisové knize.", message,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                this.OnActionCompleted(this, new ActionEventArgs(true, string.Empty));
            }
        }

        /// <summary>
        /// Raised by MultipleSigning during SignAndTimestamp. ReportProgress passes the call on to
        /// backgroundWorker1_ProgressChanged.
        /// </summary>
        private void MultipleSigningProgressChanged(object sender, SecurePackLibrary.Signing.MultipleSigningProgressEventArgs e)
        {
            // The file path goes out as the user state and is shown as the current action text.
            backgroundWorker1.ReportProgress(e.Percent, e.FilePath);
        }

        /// <summary>
        /// Naplní data pro "MultipleSigning" instanci s parametry uloženými ve formuláři a spustí podepisování.
        /// </summary>
        /// <returns>Chybová zpráva, nebo prázdný řetězec při úspěšném spuštění.</returns>
        public string Sign()
        {
            // The last directory is saved first, so it is kept even when the checks below stop the
            // signing.
            SMainForm._Instance._ConfigUser.ModuleSignWizardLastDirectory = this.listView1._LastDirectory;
            // Writes the user configuration, with the new last directory, to storage.
            SMainForm._Instance._ConfigUser.Save();

            // Used further down only for the conversion type.
            ConfigUser configUser = SMainForm._Instance._ConfigUser;

            SignatureConfig signatureConfig = this.signatureSettings._SignConfig;

            // With no thumbprint selected, nothing is looked up and the wizard stays on the
            // settings view.
            if (String.IsNullOrEmpty(signatureConfig.SignerCertificate.CurrentCertThumbprint))
                return "Není vybrán certifikát pro podpis!";

            // Looked up only for the validity check. The signing certificate itself is fetched
            // again further down.
            TElX509Certificate selectedCertificateGui = CertUtils.GetTElX509StoreCertificate(CertSource.store, signatureConfig.SignerCertificate.CurrentCertThumbprint);

            // An expired or not yet valid certificate is logged with its details, and signing does
            // not start.
            if (!CertUtils.IsCertTimeValid(selectedCertificateGui))
            {
                Log.Info(String.Format("Časová platnost certifikátu vypršela! "
                    + "CommonName: {0} ValidFrom: {1} ValidTo: {2} Thumbprint: {3}",
                    selectedCertificateGui.SubjectName.CommonName, selectedCertificateGui.ValidFrom, selectedCertificateGui.ValidTo, SecurePackLibrary.Cert.GetCertThumbprint(selectedCertificateGui)), false);
                return "Časová platnost certifikátu vypršela!";
            }

            // The return value is ignored, so the steps below run whether or not the tab changed.
            this._NavigateToNextTab();
            signProgressPanel1.Visible = true;
            signatureSettings.Visible = false;
            this.pnlHeaderPanel2.Visible = false;

            // Keeps the configuration of this run for the _SignatureConfig property.
            this.m_SignatureConfig = signatureConfig;

            // The same thumbprint gives both the TElX509Certificate and, through
            // GetX509StoreCertificate, the X509 form. The constructor below receives both.
            TElX509Certificate selectedCertificate = CertUtils.GetTElX509StoreCertificate(CertSource.store, signatureConfig.SignerCertificate.CurrentCertThumbprint);
            // Combines the form values (description, convert flag, file list) with the logged
            // user, both certificate forms, the time config, the format-specific signature
            // settings and the conversion type. The description is passed even when the textbox is
            // disabled.
            MultipleSigning multipleSigning = new MultipleSigning(
                    selectedCertificate.SubjectName.CommonName,
                    SMainForm._Instance._LoggedUser.UserGuid,
                    tbDescription.Value,
                    this.chkConvertToPDF.Value,
                    listView1._SelectedFiles.ToArray(),
                    selectedCertificate,
                    CertUtils.GetX509StoreCertificate(CertSource.store, signatureConfig.SignerCertificate.CurrentCertThumbprint),
                    SMainForm._Instance._ConfigUser.Config.Misc.TimeConfig,
                    signatureConfig.XmlSignatureConfig,
                    signatureConfig.ZfoSignature,
                    signatureConfig.CommonSignatureConfig,
                    signatureConfig.FileSignature,
                    signatureConfig.PDFSignature,
                    signatureConfig.Timestamp,
                    configUser.Config.Conversion
                    );

            // Checked only after the view has been switched and the MultipleSigning built. A busy
            // worker returns the message and does not start a second run.
            if (backgroundWorker1.IsBusy != true)
            {
                this.Cursor = Cursors.WaitCursor;
                // The array order must match the indices read in backgroundWorker1_DoWork.
                backgroundWorker1.RunWorkerAsync(new object[] {multipleSigning, this.chkSignActionWithNoDbRecord.Value });
            }
            else
                return "Operace probíhá!";

            // An empty string means the run has started. Its outcome arrives later through
            // ActionCompleted.
            return string.Empty;
        }

        /// <summary>
        /// Adding, removing and clearing files are all delegated to the list view's own actions.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.listView1._ActionAddDocuments();
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            this.listView1._ActionDeleteAll();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            this.listView1._ActionDelete();
        }

        private void chkConvertToPDF_CheckStateChanged(object sender, EventArgs e)
        {
            // Before a main form exists no syncing is done. The constructor has already set
            // _ShowPDFColumn directly.
            if (SMainForm._Instance == null)
                return;

            this.listView1._ShowPDFColumn = this.chkConvertToPDF.Value;

            if (chkConvertToPDF.Value && !IsConvertorAvailable(SMainForm._Instance._ConfigUser.Config.Conversion))
            {
                // Message boxes appear only after Load, so the value set in the constructor never
                // shows a dialog. The checkbox is still turned off in both cases.
                if (m_IsLoaded)
                {
                    // A type of None gets the "no convertor selected" message; any other
                    // unavailable type gets "convertor not available".
                    if (SMainForm._Instance._ConfigUser.Config.Conversion == PDFConversionType.None)
                    {
                        System.Windows.Forms.MessageBox.Show("Není vybrán PDF konvertor.", "Konverze PDF",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PDF konvertor není k dispozici.", "Konverze PDF",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    }
                }
                // Setting false raises this handler again. The condition above is then false, so
                // it does not loop.
                chkConvertToPDF.Value = false;
            }
        }

        /// <summary>
        /// Returns the config of the last run that got past the certificate checks in Sign, and
        /// null before any such run.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SignatureConfig _SignatureConfig
        {
            get { return this.m_SignatureConfig; }
        }

        private void chkSignActionWithNoDbRecord_CheckStateChanged(object sender, EventArgs e)
        {
            // The description is entered only for a signature book record, so it is disabled when
            // no record will be written.
            this.tbDescription.Enabled = !this.chkSignActionWithNoDbRecord.Value;
        }

        /// <summary>
        /// Marks the point after which the conversion handler may show message boxes.
        /// </summary>
        private void WizardNewSignPanel_Load(object sender, EventArgs e)
        {
            m_IsLoaded = true;
        }
    }
}
