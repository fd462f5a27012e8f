/*
 * Hosts the signing wizard panel with Back, Next, Sign and Cancel buttons. Their states are
 * derived from the panel's current tab and the m_Running flag. Sign starts signing on the panel,
 * and the panel's ActionCompleted event ends the running state, closing the form on success. While
 * signing runs, closing is refused. When opened with file names, a timer polls the main form's
 * shell file list and reloads the panel's files until signing starts; the list is cleared when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
    /// <summary>
    /// Dialogové okno s průvodcem podepisováním souborů (obal WizardNewSignPanel).
    /// </summary>
    public class WizardNewSignForm : SForm
    {
        private System.ComponentModel.IContainer components;

        private WizardNewSignPanel wizardNewSignPanel1;
        private UltraPanel pnlButtonsPanel;
        private UltraButton2 btnBack;
        private UltraButton2 btnNext;
        private UltraButton2 btnOk;
        private UltraButton2 btnCancel;
        private Timer ShellFilesTimer;
        /// <summary>
        /// The ShellFilesList count seen at the last check; the timer reloads files only when the
        /// count differs from it.
        /// </summary>
        private int lastShellFiles;
        /// <summary>
        /// True from a successful Sign call until ActionCompleted. It disables the buttons and
        /// blocks closing.
        /// </summary>
        private bool m_Running;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardNewSignPanel1 = new SecurePack.Controls.WizardNewSignPanel();
            this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
            this.btnBack = new SecurePack.Controls.UltraButton2();
            this.btnNext = new SecurePack.Controls.UltraButton2();
            this.btnOk = new SecurePack.Controls.UltraButton2();
            this.btnCancel = new SecurePack.Controls.UltraButton2();
            this.ShellFilesTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlButtonsPanel.ClientArea.SuspendLayout();
            this.pnlButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardNewSignPanel1
            // 
            this.wizardNewSignPanel1.BackColor = System.Drawing.Color.Transparent;
            this.wizardNewSignPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardNewSignPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.wizardNewSignPanel1.Location = new System.Drawing.Point(0, 0);
            this.wizardNewSignPanel1.Name = "wizardNewSignPanel1";
            this.wizardNewSignPanel1.Size = new System.Drawing.Size(796, 580);
            this.wizardNewSignPanel1.TabIndex = 0;
            // 
            // pnlButtonsPanel
            // 
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnBack);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnNext);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnOk);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnCancel);
            this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 580);
            this.pnlButtonsPanel.Name = "pnlButtonsPanel";
            this.pnlButtonsPanel.Size = new System.Drawing.Size(796, 50);
            this.pnlButtonsPanel.TabIndex = 1;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnBack.Location = new System.Drawing.Point(406, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 30);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnNext.Location = new System.Drawing.Point(502, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 30);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnOk.Location = new System.Drawing.Point(598, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Podepsat!";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbar;
            this.btnCancel.Location = new System.Drawing.Point(694, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ShellFilesTimer
            // 
            this.ShellFilesTimer.Interval = 750;
            this.ShellFilesTimer.Tick += new System.EventHandler(this.ShellFilesTimer_Tick);
            // 
            // WizardNewSignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 630);
            this.Controls.Add(this.wizardNewSignPanel1);
            this.Controls.Add(this.pnlButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "WizardNewSignForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Průvodce podepisováním souborů";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardNewSignForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardNewSignForm_FormClosing);
            this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
            this.pnlButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Průvodce s předvybranými soubory (z příkazové řádky, z přetažení).
        /// </summary>
        public WizardNewSignForm(List<string> filenames)
            : this()
        {
            this.wizardNewSignPanel1._Filenames = filenames.ToArray();
            // Starts from the current count, so the first tick does not reload the files just
            // passed in. Without a main form instance it starts at 0.
            lastShellFiles = SMainForm._Instance != null ? SMainForm._Instance.ShellFilesList.Count : 0;
            // The timer is enabled only in this constructor, so a wizard built with no files never
            // polls.
            ShellFilesTimer.Enabled = true;
        }

        public WizardNewSignForm()
        {
            InitializeComponent();
            // The panel is moved to its first tab before button states are computed, so they match
            // it.
            wizardNewSignPanel1._NavigateToFirst();
            wizardNewSignPanel1.ActionCompleted += new EventHandler<ActionEventArgs>(ActionCompleted);
            HandleButtonStates();
        }

        /// <summary>
        /// Nastavení podpisu použité při posledním spuštění podepisování.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SignatureConfig _SignatureConfig
        {
            get { return wizardNewSignPanel1._SignatureConfig; }
        }

        private void HandleButtonStates()
        {
            // For example, on the last tab while not running: Back is enabled, Next is hidden, and
            // Sign is shown and enabled. While running, Back, Sign and Cancel are disabled.
            bool first = wizardNewSignPanel1._FirstTabActive;
            bool last = wizardNewSignPanel1._LastTabActive;
            btnBack.Enabled = !first && !m_Running;
            btnNext.Visible = !last;
            btnOk.Visible = last;
            btnOk.Enabled = !m_Running;
            btnCancel.Enabled = !m_Running;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            wizardNewSignPanel1._NavigateToPreviousTab();
            HandleButtonStates();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A false result is reported as "no file selected"; the tab and button states stay as
            // they were.
            if (!wizardNewSignPanel1._NavigateToNextTab())
            {
                MessageBox.Show("Není vybrán žádný soubor k podepsání!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            HandleButtonStates();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Soubory z příkazové řádky se během podepisování už nepřebírají.
            ShellFilesTimer.Enabled = false;

            // A non-empty message means signing did not start. m_Running stays false, but the
            // timer remains off.
            string message = wizardNewSignPanel1.Sign();
            if (!String.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_Running = true;
            // Hiding the control box removes the title-bar close button while signing runs.
            this.ControlBox = false;
            HandleButtonStates();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ActionCompleted(object sender, ActionEventArgs e)
        {
            m_Running = false;
            this.ControlBox = true;
            // On failure the form stays open and the buttons are enabled again, so the user can
            // retry.
            if (e.Result)
            {
                // m_Running is already false and the result is OK, so the FormClosing handler
                // neither blocks nor asks.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                HandleButtonStates();
            }
        }

        private void WizardNewSignForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_Running)
            {
                // Podepisování běží na pozadí, okno se zavře až po jeho dokončení.
                e.Cancel = true;
                return;
            }

            // The Cancel button, and closing a modal WinForms dialog through its close box, both
            // arrive here with Cancel. Unless the user confirms, the close is cancelled and the
            // result is reset to None so the dialog stays open.
            if (this.DialogResult == DialogResult.Cancel)
            {
                if (MessageBox.Show("Přejete si zrušit operaci podepisování a ukončit tohoto průvodce?", "Podepisování souborů",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        private void ShellFilesTimer_Tick(object sender, EventArgs e)
        {
            // Soubory předané další instancí programu se přidávají do seznamu průvodce.
            if (lastShellFiles != SMainForm._Instance.ShellFilesList.Count)
            {
                // Only the count is compared, and the whole shared list then replaces the panel's
                // file names.
                lastShellFiles = SMainForm._Instance.ShellFilesList.Count;
                wizardNewSignPanel1._Filenames = SMainForm._Instance.ShellFilesList.ToArray();
            }
        }

        private void WizardNewSignForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, so the shared list is empty for whatever uses it next.
            SMainForm._Instance.ShellFilesList.Clear();
        }
    }
}
