/*
 * Runs the signature-verification wizard in a dialog that frames a wizard panel with OK, Cancel
 * and a show-result checkbox. OK and the checkbox stay disabled until the panel reports at least
 * one file. Pressing OK validates the panel, shrinks the form to a centred 400x200 box, hides the
 * buttons and advances the panel. The panel's ActionCompleted event then either closes with OK or
 * restores the saved layout and first step. Meanwhile a 750 ms timer can replace the panel's files
 * with the main form's shared shell file list, which is cleared when the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using static SecurePack.Controls.ListView;

namespace SecurePack.Controls
{
    /// <summary>
    /// Dialogové okno s wizardem pro ověřování podpisů
    /// </summary>
    public class WizardNewVerificationForm : SForm
    {
        private System.ComponentModel.IContainer components;

        private WizardNewVerificationPanel wizardNewVerificationPanel1;
        private UltraPanel pnlButtonsPanel;
        private CheckEditor chkShowResultWindow;
        private UltraButton2 btnCancel;
        private UltraButton2 btnOk;
        private Timer ShellFilesTimer;
        /// <summary>
        /// Size and location captured in Load, before OK shrinks and moves the form; restored when
        /// an action fails.
        /// </summary>
        private Size _formSize;
        private Point _formLocation;
        private int TimerTicks;
        /// <summary>
        /// Count of the shared shell file list at the last tick that changed it; starts at 0, so an
        /// empty list never triggers a refresh.
        /// </summary>
        private int lastShellFiles;



        /// <summary>
        /// Metoda provádějící uvolnění paměti zabrané daty formuláře
        /// </summary>
        /// <param name="disposing">Nastaveno na true pokud se maji uvolnit i spravovane zdroje</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Metoda vytvářející okno dialogu a nastavující vzhled a chování prvků v něm.
        /// Obsah této metody není možno měnit v editoru kódu. Lze ji rozbalit pomocí workspace pane manager.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardNewVerificationPanel1 = new SecurePack.Controls.WizardNewVerificationPanel();
            this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
            this.chkShowResultWindow = new SecurePack.Controls.CheckEditor();
            this.btnCancel = new SecurePack.Controls.UltraButton2();
            this.btnOk = new SecurePack.Controls.UltraButton2();
            this.ShellFilesTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlButtonsPanel.ClientArea.SuspendLayout();
            this.pnlButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardNewVerificationPanel1
            // 
            this.wizardNewVerificationPanel1.BackColor = System.Drawing.Color.Transparent;
            this.wizardNewVerificationPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardNewVerificationPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.wizardNewVerificationPanel1.Location = new System.Drawing.Point(0, 0);
            this.wizardNewVerificationPanel1.Name = "wizardNewVerificationPanel1";
            this.wizardNewVerificationPanel1.Size = new System.Drawing.Size(771, 474);
            this.wizardNewVerificationPanel1.TabIndex = 0;
            // 
            // pnlButtonsPanel
            // 
            // 
            // pnlButtonsPanel.ClientArea
            // 
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.chkShowResultWindow);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnCancel);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnOk);
            this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 474);
            this.pnlButtonsPanel.Name = "pnlButtonsPanel";
            this.pnlButtonsPanel.Size = new System.Drawing.Size(771, 50);
            this.pnlButtonsPanel.TabIndex = 1;
            // 
            // chkShowResultWindow
            // 
            this.chkShowResultWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowResultWindow.BackColor = System.Drawing.Color.Transparent;
            this.chkShowResultWindow.ControlHeight = 21;
            this.chkShowResultWindow.ControlWidth = 158;
            this.chkShowResultWindow.LabelText = "Výsledek ověření do okna";
            this.chkShowResultWindow.Location = new System.Drawing.Point(409, 13);
            this.chkShowResultWindow.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkShowResultWindow.Name = "chkShowResultWindow";
            this.chkShowResultWindow.Size = new System.Drawing.Size(158, 21);
            this.chkShowResultWindow.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnCancel.Location = new System.Drawing.Point(669, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnOk.Location = new System.Drawing.Point(573, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ověřit!";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ShellFilesTimer
            // 
            this.ShellFilesTimer.Interval = 750;
            this.ShellFilesTimer.Tick += new System.EventHandler(this.ShellFilesTimer_Tick);
            // 
            // WizardNewVerificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 524);
            this.Controls.Add(this.wizardNewVerificationPanel1);
            this.Controls.Add(this.pnlButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "WizardNewVerificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Průvodce ověřováním podpisů";
            this.Load += new System.EventHandler(this.WizardNewVerificationForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardNewVerificationForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardNewVerificationForm_FormClosing);
            this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
            this.pnlButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Konstruktor třídy <see cref="WizardNewVerificationForm"/> přijmající seznam souborů k ověření
        /// </summary>
        /// <param name="filenames">Seznam cest k souborům k ověření</param>
        public WizardNewVerificationForm(List<string> filenames)
            : this()
        {
            // The chained parameterless constructor has already put the panel on its first step;
            // the timer then keeps the files in step with the shared shell list.
            this.wizardNewVerificationPanel1._Filenames = filenames.ToArray();
            ShellFilesTimer.Enabled = true;
        }

        /// <summary>
        /// Konstruktor třídy <see cref="WizardNewVerificationForm"/>
        /// </summary>
        public WizardNewVerificationForm()
        {
            InitializeComponent();
            wizardNewVerificationPanel1._NavigateToFirst();

            // Verification cannot start until FilesCountChanged reports a count above zero.
            HandleButtonStates(false);

            chkShowResultWindow.Value = false;

            wizardNewVerificationPanel1.FilesCountChanged += new EventHandler<ListViewFilesCountEventArgs>(FilesCountChanged);
            wizardNewVerificationPanel1.ActionCompleted += new EventHandler<ActionEventArgs>(ActionCompleted);
        }

        /// <summary>
        /// Událost počtu souborů v seznamu se změnila
        /// </summary>
        private void FilesCountChanged(object sender, ListViewFilesCountEventArgs e)
        {
            this.HandleButtonStates(e.Count > 0);
        }

        /// <summary>
        /// Metoda zpracovávající událost kliku na tlačítko "Cancel" 
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Metoda nastavuje jednotlivým tlačítkům a <see cref="CheckEditor"/>rům ovládací prvky jejich "enable" vlastnosti na hodnotu parametru metody
        /// </summary>
        /// <param name="verifyEnabled">Hodnota která bude nastavena všem tlačítkům a <see cref="CheckEditor"/>rům</param>
        /// <remarks>Tato metoda slouží pro usnadnění nastavení vlastnosti "enabled" jednotlivým prvkům dialogu</remarks>
        private void HandleButtonStates(bool verifyEnabled)
        {
            this.chkShowResultWindow.Enabled = verifyEnabled;

            this.btnOk.Enabled = verifyEnabled;
        }

        /// <summary>
        /// Metoda zpracovávající událost kliku na tlačítko "VERIFY!"
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Stopping the timer keeps the shell list from replacing the panel's files once
            // verification begins; nothing here turns it back on, even if validation fails.
            ShellFilesTimer.Enabled = false;

            //Zjisti jestli jsou vsechny nastaveni spravne
            string message = wizardNewVerificationPanel1.Verify();
            // A non-empty message from Verify means the settings are invalid, so the form is left
            // unchanged for the user to correct them.
            if (!String.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            System.Drawing.Rectangle screenBounds = Screen.FromControl(this).Bounds;
            // Removes the close box and hides the buttons while the action runs.
            this.ControlBox = false;
            this.Size = new Size(400, 200);
            // Centres on the screen bounds: on a 1920x1080 screen the 400x200 box lands at (760,
            // 440).
            this.Location = new Point(screenBounds.Width / 2 - this.Size.Width / 2, screenBounds.Height / 2 - this.Size.Height / 2);
            this.chkShowResultWindow.Visible = this.btnOk.Visible = this.btnCancel.Visible = false;

            this.wizardNewVerificationPanel1._NavigateToNextTab();

            this.Refresh();
        }

        /// <summary>
        /// Metoda zpracovávající událost ukončení pracovní plochy průvodce
        /// </summary>
        private void ActionCompleted(object sender, ActionEventArgs e)
        {
            if (e.Result)
            {
                // On success the optional results window is shown modally before closing;
                // DialogResult OK skips the cancel prompt in FormClosing.
                if (chkShowResultWindow.Value)
                    this.ShowResultDialog();

                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // On failure the layout saved in Load is restored and the wizard returns to its
                // first step so the user can try again.
                this.chkShowResultWindow.Visible = this.btnOk.Visible = this.btnCancel.Visible = true;
                this.ControlBox = true;
                this.Location = this._formLocation;
                this.Size = this._formSize;
                wizardNewVerificationPanel1._NavigateToFirst();

                this.Refresh();
            }
        }

        /// <summary>
        /// Metoda starající se o zobrazení dialogu s výsledkem verifikace
        /// </summary>
        public void ShowResultDialog(bool lastResult = false)
        {
            using (SecurePack.Controls.Verification.VerificationResultsForm vrf = new SecurePack.Controls.Verification.VerificationResultsForm())
            {
                // With lastResult the newest stored multiple verification for the current user is
                // loaded through the database layer; otherwise the panel's own result is shown.
                // The using block disposes the results form once its modal loop ends.
                if (lastResult)
                {
                    ConfigUser cu = SMainForm._Instance._ConfigUser;
                    SecurePackLibrary.Verification.MultipleVerification mv = DBLibrary.DBOperations.GetLastMultipleVerification(cu.UserGuid, cu.Config.Misc.TimeConfig);
                    vrf._MultipleVerificationResult = mv;
                }
                else
                    vrf._MultipleVerificationResult = this.wizardNewVerificationPanel1._MultipleVerificationResult;
                vrf.ShowDialog(this);
            }
        }

        /// <summary>
        /// Metoda zpracovávající událost pokusu o zavření dialogového okna
        /// </summary>
        private void WizardNewVerificationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close while DialogResult is Cancel, the Cancel button included, asks for
            // confirmation with No as default; declining cancels the close and resets DialogResult
            // to None so a later close asks again.
            if (this.DialogResult == DialogResult.Cancel)
            {
                if (MessageBox.Show("Přejete si zrušit operaci ověřování a ukončit tohoto průvodce?", "Ověřování podpisů",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) !=
                    DialogResult.Yes)
                {
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Metoda zpracovávající událost načtení dialogu
        /// </summary>
        private void WizardNewVerificationForm_Load(object sender, EventArgs e)
        {
            // Saved for the failure path of ActionCompleted, which restores them after OK has
            // shrunk and moved the form.
            this._formSize = this.Size;
            this._formLocation = this.Location;
        }

        /// <summary>
        /// Metoda zpracovávající událost ticicnutí hodin timeru pro kontrolu počtu ShellFiles
        /// </summary>
        private void ShellFilesTimer_Tick(object sender, EventArgs e)
        {
            TimerTicks++;
            // Only a change in count is detected. If the constructor got 2 files and the shared
            // list holds 2, the first tick still reassigns because lastShellFiles starts at 0, but
            // a later swap to 2 different files is not picked up.
            if (lastShellFiles != SMainForm._Instance.ShellFilesList.Count)
            {
                lastShellFiles = SMainForm._Instance.ShellFilesList.Count;
                wizardNewVerificationPanel1._Filenames = SMainForm._Instance.ShellFilesList.ToArray();
            }
        }

        /// <summary>
        /// Metoda zpracovávající událost uzavření dialogu
        /// </summary>
        private void WizardNewVerificationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the shared list here keeps the next wizard from starting with files
            // gathered for this one.
            SMainForm._Instance.ShellFilesList.Clear();
        }

        /// <summary>
        /// Metoda umožňující rychlou akci - automatický přechod na další krok průvodce
        /// </summary>
        /// <param name="showResult">Parametr určující, že bude nastaveno zobrazení výsledku do hlavního okna</param>
        public void ProceedToNextStep(bool showResult)
        {
            // Sets the checkbox and the panel's silent flag, then runs the OK handler directly.
            // That handler ignores its arguments, so null is passed, and the button's Enabled
            // state is not checked.
            this.chkShowResultWindow.Value = showResult;
            this.wizardNewVerificationPanel1.silent = true;
            this.btnOk_Click(this, null);
        }

        /// <summary>
        /// Returns whatever result the panel currently holds, the same one ShowResultDialog shows
        /// by default.
        /// </summary>
        public SecurePackLibrary.Verification.MultipleVerification GetResults()
        {
            return wizardNewVerificationPanel1._MultipleVerificationResult;
        }
    }
}
