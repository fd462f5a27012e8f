/*
 * Shows a dialog for picking a certificate and registering it for a user, either from the
 * certificate store or from a file with a password. The constructor fills a grid with store
 * certificates that pass the qualified or non-qualified check. `RecalculateControls` switches the
 * controls between store mode and file mode. The Show and Add buttons then act on either the
 * selected grid row or the file path and password. A successful add calls the matching
 * `DatabaseOperation` method with `userLogin` and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Utils;
using Infragistics.Win.UltraWinGrid;
using Label = Infragistics.Win.Misc.UltraLabel;
using TextBox = Infragistics.Win.UltraWinEditors.UltraTextEditor;
using CheckBox = Infragistics.Win.UltraWinEditors.UltraCheckEditor;
using Button = Infragistics.Win.Misc.UltraButton;

namespace AutorizovanaKonverze.GUI
{
    public class CertificateAdd : SettingsBase
    {
        #region Promenne
        private IContainer components;

        /// <summary>
        /// Rows bound to the grid; filled once by `PopulateCertificatesGrid` and then used as the
        /// `DataSource`.
        /// </summary>
        private List<CertificateInfo> certInfos;
        #endregion

        /// <summary>
        /// Passed unchanged to every `DatabaseOperation` call made by this dialog.
        /// </summary>
        private string userLogin;
        /// <summary>
        /// Mirrors the check box, as set by `RecalculateControls`; the Show and Add handlers branch
        /// on it between the file path and the store path.
        /// </summary>
        private bool certFromFile;
        /// <summary>
        /// Chooses both the check that `IsCertOk` applies and which `DatabaseOperation` method
        /// stores the certificate.
        /// </summary>
        private bool qualified;
        
        #region GUI PART
        #region Controls
        private UltraGrid certificateGrid;
        private Button showCertificateBtn;
        private Button addCertificateBtn;
        private Button cancelBtn;
        private Label certificateFileLbl;
        private TextBox certificateFileTxt;
        private Button chooseFileBtn;
        private Label certificatePasswordLbl;
        private TextBox certificatePasswordTxt;
        private CheckBox certificateFromFileCheckBox;
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// The grid band declares ten columns keyed by the `CertificateInfo` member names, and only
        /// four are visible. The hidden thumbprint column is still read back by
        /// `GetSelectedCertificateThumbprint`. Rows are selected whole and one at a time, and
        /// editing is turned off. The file-mode check box and the Add button both start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("issuedFor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("authority");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("validFrom");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("validTo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("state");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("thumbprint");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("path");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("password");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("userLogin");
            this.cancelBtn = new Infragistics.Win.Misc.UltraButton();
            this.certificateFromFileCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.certificatePasswordTxt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.certificatePasswordLbl = new Infragistics.Win.Misc.UltraLabel();
            this.chooseFileBtn = new Infragistics.Win.Misc.UltraButton();
            this.certificateFileTxt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.certificateFileLbl = new Infragistics.Win.Misc.UltraLabel();
            this.addCertificateBtn = new Infragistics.Win.Misc.UltraButton();
            this.showCertificateBtn = new Infragistics.Win.Misc.UltraButton();
            this.certificateGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.certificateFromFileCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificatePasswordTxt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificateFileTxt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificateGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(390, 319);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Zavřít";
            // 
            // certificateFromFileCheckBox
            // 
            this.certificateFromFileCheckBox.Enabled = false;
            this.certificateFromFileCheckBox.Location = new System.Drawing.Point(13, 219);
            this.certificateFromFileCheckBox.Name = "certificateFromFileCheckBox";
            this.certificateFromFileCheckBox.Size = new System.Drawing.Size(137, 20);
            this.certificateFromFileCheckBox.TabIndex = 10;
            this.certificateFromFileCheckBox.Text = "Certifikát ze souboru";
            this.certificateFromFileCheckBox.CheckedChanged += new System.EventHandler(this.CertificateFromFileCheckBox_CheckedChanged);
            // 
            // certificatePasswordTxt
            // 
            this.certificatePasswordTxt.Location = new System.Drawing.Point(130, 276);
            this.certificatePasswordTxt.Name = "certificatePasswordTxt";
            this.certificatePasswordTxt.PasswordChar = '*';
            this.certificatePasswordTxt.Size = new System.Drawing.Size(156, 21);
            this.certificatePasswordTxt.TabIndex = 9;
            // 
            // certificatePasswordLbl
            // 
            this.certificatePasswordLbl.AutoSize = true;
            this.certificatePasswordLbl.Location = new System.Drawing.Point(26, 280);
            this.certificatePasswordLbl.Name = "certificatePasswordLbl";
            this.certificatePasswordLbl.Size = new System.Drawing.Size(97, 14);
            this.certificatePasswordLbl.TabIndex = 8;
            this.certificatePasswordLbl.Text = "Heslo k certifikátu:";
            // 
            // chooseFileBtn
            // 
            this.chooseFileBtn.Location = new System.Drawing.Point(398, 246);
            this.chooseFileBtn.Name = "chooseFileBtn";
            this.chooseFileBtn.Size = new System.Drawing.Size(75, 23);
            this.chooseFileBtn.TabIndex = 7;
            this.chooseFileBtn.Text = "Procházet";
            this.chooseFileBtn.Click += new System.EventHandler(this.ChooseFileBtn_Click);
            // 
            // certificateFileTxt
            // 
            this.certificateFileTxt.Location = new System.Drawing.Point(130, 247);
            this.certificateFileTxt.Name = "certificateFileTxt";
            this.certificateFileTxt.Size = new System.Drawing.Size(262, 21);
            this.certificateFileTxt.TabIndex = 6;
            // 
            // certificateFileLbl
            // 
            this.certificateFileLbl.AutoSize = true;
            this.certificateFileLbl.Location = new System.Drawing.Point(12, 251);
            this.certificateFileLbl.Name = "certificateFileLbl";
            this.certificateFileLbl.Size = new System.Drawing.Size(111, 14);
            this.certificateFileLbl.TabIndex = 5;
            this.certificateFileLbl.Text = "Certifikát ze souboru:";
            // 
            // addCertificateBtn
            // 
            this.addCertificateBtn.Enabled = false;
            this.addCertificateBtn.Location = new System.Drawing.Point(286, 319);
            this.addCertificateBtn.Name = "addCertificateBtn";
            this.addCertificateBtn.Size = new System.Drawing.Size(97, 23);
            this.addCertificateBtn.TabIndex = 1;
            this.addCertificateBtn.Text = "Přidat certifikát";
            this.addCertificateBtn.Click += new System.EventHandler(this.AddCertificateBtn_Click);
            // 
            // showCertificateBtn
            // 
            this.showCertificateBtn.Location = new System.Drawing.Point(13, 319);
            this.showCertificateBtn.Name = "showCertificateBtn";
            this.showCertificateBtn.Size = new System.Drawing.Size(104, 23);
            this.showCertificateBtn.TabIndex = 3;
            this.showCertificateBtn.Text = "Zobrazit certifikát";
            this.showCertificateBtn.Click += new System.EventHandler(this.ShowCertificateBtn_Click);
            // 
            // certificateGrid
            // 
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.Caption = "Vystaveno pro";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 150;
            ultraGridColumn3.Header.Caption = "Vystavitel";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 150;
            ultraGridColumn4.Header.Caption = "Platnost od";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 80;
            ultraGridColumn5.Header.Caption = "Platnost do";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 80;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn10.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10});
            this.certificateGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.certificateGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.certificateGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.certificateGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.certificateGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.certificateGrid.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            this.certificateGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.certificateGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.certificateGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.certificateGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.certificateGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.certificateGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.certificateGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.certificateGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.certificateGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.certificateGrid.Location = new System.Drawing.Point(12, 12);
            this.certificateGrid.Name = "certificateGrid";
            this.certificateGrid.Size = new System.Drawing.Size(480, 191);
            this.certificateGrid.TabIndex = 0;
            this.certificateGrid.TabStop = false;
            this.certificateGrid.AfterSelectChange += new AfterSelectChangeEventHandler(this.NewCertificateGrid_AfterSelectChange);
            // 
            // CertificateAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(524, 362);
            this.Controls.Add(this.certificateFromFileCheckBox);
            this.Controls.Add(this.certificatePasswordTxt);
            this.Controls.Add(this.certificatePasswordLbl);
            this.Controls.Add(this.chooseFileBtn);
            this.Controls.Add(this.certificateFileTxt);
            this.Controls.Add(this.certificateFileLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.addCertificateBtn);
            this.Controls.Add(this.showCertificateBtn);
            this.Controls.Add(this.certificateGrid);
            this.Name = "CertificateAdd";
            this.Text = "Přidání certifikátu";
            ((System.ComponentModel.ISupportInitialize)(this.certificateFromFileCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificatePasswordTxt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificateFileTxt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.certificateGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
        #region Konstruktor
        /// <summary>
        /// `InitializeComponent` must run before the grid fill and `RecalculateControls`, because
        /// both use controls. `RecalculateControls` then resets `certFromFile` from the check box
        /// state.
        /// </summary>
        public CertificateAdd(string userLogin, bool qualified)
        {
            certInfos = new List<CertificateInfo>();
            this.userLogin = userLogin;
            certFromFile = false;
            this.qualified = qualified;
            InitializeComponent();
            PopulateCertificatesGrid();
            RecalculateControls();
        }
        #endregion

        #region Metody

        /// <summary>
        /// Reads all store certificates from `CertUtils` and adds one `CertificateInfo` per
        /// certificate that passes `IsCertOk`; the `path`, `password` and `userLogin` fields are
        /// left unset.
        /// </summary>
        private void PopulateCertificatesGrid()
        {
            X509Certificate2Collection certificates = CertUtils.GetX509CertificatesFromStore();

            foreach (X509Certificate2 cert in certificates)
            {
                if (IsCertOk(cert))
                {
                    CertificateInfo info = new CertificateInfo();
                    info.issuedFor = Tools.GetIssuedFor(cert.SubjectName);
                    info.authority = Tools.GetIssuerName(cert.IssuerName);
                    info.validFrom = cert.NotBefore;
                    info.validTo = cert.NotAfter;
                    // Every listed row gets the OK state, because failing certificates were
                    // already skipped.
                    info.state = Constants.CertStates.OK;
                    info.thumbprint = cert.Thumbprint;

                    certInfos.Add(info);
                }
            }

            certificateGrid.DataSource = certInfos;
        }

        /// <summary>
        /// Applies exactly one of the two `CertUtils` checks, chosen by `qualified`. For example,
        /// with `qualified` true, a certificate that fails `IsQualifiedOk` returns false and is
        /// never checked against `IsNotQualifiedOk`.
        /// </summary>
        private bool IsCertOk(X509Certificate2 cert)
        {
            if (qualified && !CertUtils.IsQualifiedOk(cert))
            {
                return false;
            }

            if (!qualified && !CertUtils.IsNotQualifiedOk(cert))
            {
                return false;
            }
            return true;
        }

        private bool CertificateSelected()
        {
            return certificateGrid.Selected.Rows.Count > 0;
        }

        /// <summary>
        /// Returns the thumbprint from the first selected row, or null when no row is selected;
        /// `SelectTypeRow` is Single, so there is at most one.
        /// </summary>
        private string GetSelectedCertificateThumbprint()
        {
            if (!CertificateSelected())
            {
                return null;
            }

            return certificateGrid.Selected.Rows[0].Cells[Constants.CertInfoLabels.thumbprint].Value.ToString();
        }

        /// <summary>
        /// Returns null for both a missing value and an empty string, so callers only have to test
        /// for null.
        /// </summary>
        private string GetCertificatePath()
        {
            if (certificateFileTxt.Value == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(certificateFileTxt.Value.ToString()))
            {
                return null;
            }

            return certificateFileTxt.Value.ToString();
        }

        /// <summary>
        /// Returns an empty string instead of null when nothing was typed.
        /// </summary>
        private string GetCertificatePassword()
        {
            if (certificatePasswordTxt.Value == null)
            {
                return string.Empty;
            }

            return certificatePasswordTxt.Value.ToString();
        }
        #endregion

        #region GUI events

        /// <summary>
        /// In file mode it shows the certificate loaded from the path and password, doing nothing
        /// without a path. In store mode it shows the selected row's certificate by thumbprint,
        /// doing nothing without a selection.
        /// </summary>
        private void ShowCertificateBtn_Click(object sender, EventArgs e)
        {
            if (certFromFile)
            {
                string certPath = null;
                certPath = GetCertificatePath();

                if (certPath == null)
                {
                    return;
                }

                string password = GetCertificatePassword();

                if (password == null)
                {
                    password = string.Empty;
                }

                CertUtils.ShowX509CertificateFromFile(certPath, password);
            }
            else
            {
                string thumbprint = null;
                thumbprint = GetSelectedCertificateThumbprint();

                if (thumbprint == null)
                {
                    return;
                }

                CertUtils.ShowX509CertificateFromStore(thumbprint);
            }
        }

        /// <summary>
        /// `error` holds the helper's result, where true means the certificate was stored. Only
        /// then does the dialog close with OK; otherwise it stays open for another attempt.
        /// </summary>
        private void AddCertificateBtn_Click(object sender, EventArgs e)
        {
            bool error = false;

            if (certFromFile)
            {
                error = AddCertificateFromFile();
            }
            else
            {
                error = AddCertificateFromStore();
            }

            if (error)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Store certificates are added with null path and password, because the thumbprint alone
        /// identifies them.
        /// </summary>
        private bool AddCertificateFromStore()
        {
            string thumbprint = null;
            thumbprint = GetSelectedCertificateThumbprint();

            if (thumbprint == null)
            {
                return false;
            }

            if (qualified)
            {
                AddQualifiedCertificate(thumbprint, null, null);
            }
            else
            {
                AddCommercialCertificate(thumbprint, null, null);
            }
            return true;
        }

        /// <summary>
        /// Returns false when no path is given or the file check fails. On a failed check it clears
        /// the password field, and in both cases the dialog stays open.
        /// </summary>
        private bool AddCertificateFromFile()
        {
            if (certificateFileTxt.Value == null)
            {
                return false;
            }

            string password = null;

            if (certificatePasswordTxt.Value == null)
            {
                password = string.Empty;
            }
            else
            {
                password = certificatePasswordTxt.Value.ToString();
            }

            string path = certificateFileTxt.Value.ToString();

            // Placeholder instance, replaced through the `ref` parameter when `CheckCertificate`
            // loads the file.
            X509Certificate2 addedCerificate = new X509Certificate2();
            if (!CheckCertificate(ref addedCerificate, path, password))
            {
                DeletePassword();
                return false;
            }

            if (qualified)
            {
                AddQualifiedCertificate(addedCerificate.Thumbprint, path, password);
            }
            else
            {
                AddCommercialCertificate(addedCerificate.Thumbprint, path, password);
            }
            return true;
        }

        private void AddCommercialCertificate(string thumbprint, string path, string password)
        {
            DatabaseOperation.AddCommercialCertificate(userLogin, thumbprint, path, password);
        }

        private void AddQualifiedCertificate(string thumbprint, string path, string password)
        {
            DatabaseOperation.AddQualifiedCertificate(userLogin, thumbprint, path, password);
        }

        /// <summary>
        /// The error code from `CheckCertificatePath` only chooses which message to show. The
        /// return value comes from loading the file with the password and then applying `IsCertOk`.
        /// A load exception returns false with no extra message, and a loaded certificate that
        /// fails the purpose check shows its own message.
        /// </summary>
        private bool CheckCertificate(ref X509Certificate2 addedCerificate, string path, string password)
        {
            string error = CertUtils.CheckCertificatePath(path, password, null);
            if (error == Constants.CertStates.doesntExistInFile)
            {
                SystemDialogs.ShowError("Zvolený soubor neexistuje");
            }
            else if (error == Constants.CertStates.fileCorrupted)
            {
                SystemDialogs.ShowError("Zvolený soubor není platný certifikát");
            }
            else if (error == Constants.CertStates.passwordDoesntMatch)
            {
                SystemDialogs.ShowError("Zadané heslo není správné");
            }
            else if (error == Constants.CertStates.unknownError)
            {
                SystemDialogs.ShowError("Certifikát je poškozen");
            }

            try
            {
                addedCerificate = new X509Certificate2(path, password);
            }
            catch (Exception)
            {
                return false;
            }

            if (IsCertOk(addedCerificate))
            {
                return true;
            }

            SystemDialogs.ShowError("Zvolený certifikát není platný pro požadovaný účel.");
            return false;
        }

        /// <summary>
        /// Keeps Add and Show enabled only while a grid row is selected.
        /// </summary>
        private void NewCertificateGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (CertificateSelected())
            {
                addCertificateBtn.Enabled = true;
                showCertificateBtn.Enabled = true;
            }
            else
            {
                addCertificateBtn.Enabled = false;
                showCertificateBtn.Enabled = false;
            }
        }

        private void ChooseFileBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Osobní certifikát";
            dlg.Filter = "Soubory certifikátů (*.p12)|*.p12|Všechny soubory (*.*)|*.*";
            // Starts browsing from whatever text is currently in the path box.
            dlg.InitialDirectory = certificateFileTxt.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                certificateFileTxt.Text = dlg.FileName;
            }
        }

        private void CertificateFromFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RecalculateControls();
        }

        /// <summary>
        /// File mode enables the path, password and browse controls and disables the grid; store
        /// mode does the opposite. Add and Show are always enabled in file mode, but in store mode
        /// only with a selected row.
        /// </summary>
        private void RecalculateControls()
        {
            certFromFile = certificateFromFileCheckBox.Checked;

            certificateFileLbl.Enabled = certFromFile;
            certificateFileTxt.Enabled = certFromFile;

            certificatePasswordLbl.Enabled = certFromFile;
            certificatePasswordTxt.Enabled = certFromFile;

            chooseFileBtn.Enabled = certFromFile;
            certificateGrid.Enabled = !certFromFile;

            addCertificateBtn.Enabled = certFromFile || CertificateSelected();
            showCertificateBtn.Enabled = certFromFile || CertificateSelected();
        }

        /// <summary>
        /// Clears both `Value` and `Text`, because the getters read `Value` while the box displays
        /// `Text`.
        /// </summary>
        private void DeletePassword()
        {
            certificatePasswordTxt.Value = null;
            certificatePasswordTxt.Text = string.Empty;
        }

        #endregion
    }
}
