/*
 * A dialog that creates a new user account or edits an existing one. The caller gets the edited
 * User through the constructor's out parameter, and that object is the one btnOk_Click fills in,
 * so the caller sees the changes once the dialog closes. btnOk_Click runs ValidateData and only
 * writes to the User when every check passes. The m_IsAccountUpdate flag is set in the constructor
 * and chooses between create and edit behaviour in validation, saving and the window title.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using SecurePack.Controls;
using Infragistics.Win;
using SecurePack.Properties;
using SecurePackLibrary;
using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
    public class NewUserForm : SForm
    {
        #region Members
        /// <summary>
        /// Passwords shorter than this are rejected; for example "abcd" (4 characters) fails and
        /// "abcde" passes.
        /// </summary>
        private const int MIN_PASSWORD_LENGTH = 5;
        /// <summary>
        /// On edit, this value is put into both password boxes; if the password box still holds it
        /// on OK, the stored hash is left unchanged.
        /// </summary>
        private const string m_FakePasswdString = "o1lfu_d6DnG56g_qwaj8npd30";
        #endregion

        private System.ComponentModel.IContainer components;

        private TextEditor tbLogin;
        private TextEditor tbPasswordCheck;
        private TextEditor tbUserFullName;
        private TextEditor tbPassword;
        private Infragistics.Win.Misc.UltraPanel pnlButtonsPanel;
        private UltraLabel lblVisualDelimiter;
        private UltraButton2 btnOk;
        private UltraButton2 btnClose;
        private TextEditor tbForgottenPasswordHint;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox pbDialogLogo;

        /// <summary>
        /// The same object the caller received through the out parameter, so every assignment here
        /// is visible to the caller.
        /// </summary>
        private User m_User;
        /// <summary>
        /// True only when the second constructor got a non-null user.
        /// </summary>
        private bool m_IsAccountUpdate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserForm));
            this.tbLogin = new SecurePack.Controls.TextEditor();
            this.tbPasswordCheck = new SecurePack.Controls.TextEditor();
            this.tbUserFullName = new SecurePack.Controls.TextEditor();
            this.tbPassword = new SecurePack.Controls.TextEditor();
            this.btnOk = new UltraButton2();
            this.btnClose = new UltraButton2();
            this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblVisualDelimiter = new Infragistics.Win.Misc.UltraLabel();
            this.tbForgottenPasswordHint = new SecurePack.Controls.TextEditor();
            this.pbDialogLogo = new Infragistics.Win.UltraWinEditors.UltraPictureBox();

            this.pnlButtonsPanel.ClientArea.SuspendLayout();
            this.pnlButtonsPanel.SuspendLayout();
            this.SuspendLayout();

            // 
            // tbLogin
            // 
            this.tbLogin.BackColor = System.Drawing.Color.Transparent;
            this.tbLogin.ControlHeight = 21;
            this.tbLogin.ControlWidth = 400;
            this.tbLogin.LabelText = "Přihlašovací jméno:";
            this.tbLogin.LabelWidth = 210;
            this.tbLogin.Location = new System.Drawing.Point(0, 136);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.PasswordChar = '\0';
            this.tbLogin.Size = new System.Drawing.Size(400, 21);
            this.tbLogin.TabIndex = 2;

            // 
            // tbPasswordCheck
            // 
            this.tbPasswordCheck.BackColor = System.Drawing.Color.Transparent;
            this.tbPasswordCheck.ControlHeight = 21;
            this.tbPasswordCheck.ControlWidth = 350;
            this.tbPasswordCheck.LabelText = "Ověření hesla:";
            this.tbPasswordCheck.LabelWidth = 210;
            this.tbPasswordCheck.Location = new System.Drawing.Point(0, 190);
            this.tbPasswordCheck.Name = "tbPasswordCheck";
            this.tbPasswordCheck.PasswordChar = '●';
            this.tbPasswordCheck.Size = new System.Drawing.Size(350, 21);
            this.tbPasswordCheck.TabIndex = 4;

            // 
            // tbUserFullName
            // 
            this.tbUserFullName.BackColor = System.Drawing.Color.Transparent;
            this.tbUserFullName.ControlHeight = 21;
            this.tbUserFullName.ControlWidth = 500;
            this.tbUserFullName.LabelText = "Jméno uživatele:";
            this.tbUserFullName.LabelWidth = 210;
            this.tbUserFullName.Location = new System.Drawing.Point(0, 109);
            this.tbUserFullName.Name = "tbUserFullName";
            this.tbUserFullName.PasswordChar = '\0';
            this.tbUserFullName.Size = new System.Drawing.Size(500, 21);
            this.tbUserFullName.TabIndex = 1;

            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = System.Drawing.Color.Transparent;
            this.tbPassword.ControlHeight = 21;
            this.tbPassword.ControlWidth = 350;
            this.tbPassword.LabelText = "Heslo:";
            this.tbPassword.LabelWidth = 210;
            this.tbPassword.Location = new System.Drawing.Point(0, 163);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '●';
            this.tbPassword.Size = new System.Drawing.Size(350, 21);
            this.tbPassword.TabIndex = 3;

            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(367, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Potvrdit";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
             
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(473, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Zrušit";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            // 
            // pnlButtonsPanel
            // 
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.lblVisualDelimiter);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnClose);
            this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnOk);
            this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 258);
            this.pnlButtonsPanel.Name = "pnlButtonsPanel";
            this.pnlButtonsPanel.Size = new System.Drawing.Size(585, 50);
            this.pnlButtonsPanel.TabIndex = 10;

            // 
            // lblVisualDelimiter
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(141, 178, 227);
            this.lblVisualDelimiter.Appearance = appearance2;
            this.lblVisualDelimiter.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVisualDelimiter.Location = new System.Drawing.Point(0, 0);
            this.lblVisualDelimiter.Name = "lblVisualDelimiter";
            this.lblVisualDelimiter.Size = new System.Drawing.Size(585, 1);
            this.lblVisualDelimiter.TabIndex = 7;

            // 
            // tbForgottenPasswordHint
            // 
            this.tbForgottenPasswordHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbForgottenPasswordHint.BackColor = System.Drawing.Color.Transparent;
            this.tbForgottenPasswordHint.ControlHeight = 21;
            this.tbForgottenPasswordHint.ControlWidth = 573;
            this.tbForgottenPasswordHint.LabelText = "Nápověda pro případ zapomenutí hesla:";
            this.tbForgottenPasswordHint.LabelWidth = 210;
            this.tbForgottenPasswordHint.Location = new System.Drawing.Point(0, 230);
            this.tbForgottenPasswordHint.Name = "tbForgottenPasswordHint";
            this.tbForgottenPasswordHint.PasswordChar = '\0';
            this.tbForgottenPasswordHint.Size = new System.Drawing.Size(573, 21);
            this.tbForgottenPasswordHint.TabIndex = 5;

            // 
            // pbDialogLogo
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.pbDialogLogo.Appearance = appearance1;
            this.pbDialogLogo.BackColor = System.Drawing.Color.White;
            this.pbDialogLogo.BorderShadowColor = System.Drawing.Color.Empty;
            this.pbDialogLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbDialogLogo.Image = ((object)(resources.GetObject("pbDialogLogo.Image")));
            this.pbDialogLogo.Location = new System.Drawing.Point(0, 0);
            this.pbDialogLogo.Name = "pbDialogLogo";
            this.pbDialogLogo.Size = new System.Drawing.Size(585, 100);
            this.pbDialogLogo.TabIndex = 11;
               
            // 
            // NewUserForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(585, 308);
            this.Controls.Add(this.pbDialogLogo);
            this.Controls.Add(this.tbForgottenPasswordHint);
            this.Controls.Add(this.pnlButtonsPanel);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbUserFullName);
            this.Controls.Add(this.tbPasswordCheck);
            this.Controls.Add(this.tbLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Založení účtu";
            this.Load += new System.EventHandler(this.NewUserForm_Load);

            this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
            this.pnlButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Create mode: the caller receives a new, empty User that is filled only if OK passes
        /// validation.
        /// </summary>
        public NewUserForm(out User user)
        {
            InitializeComponent();
            this.pbDialogLogo.Image = Properties.Resources.VerisignITLoginLogo;
            m_User = new User();
            user = m_User;
            m_IsAccountUpdate = false;
        }

        public NewUserForm(out User updates_user, User user)
        {
            InitializeComponent();
            this.pbDialogLogo.Image = Properties.Resources.VerisignITLoginLogo;
            // With a null user this behaves like create mode, but the caller still gets a fresh
            // User.
            m_User = user ?? new User();
            updates_user = m_User;

            if (user != null)
            {
                m_IsAccountUpdate = true;
                // The login cannot change on edit, so the uniqueness check in ValidateData is
                // skipped for that mode.
                tbLogin.ReadOnly = true;

                tbLogin.Value = m_User.Login;
                tbUserFullName.Value = m_User.FullName;
                tbForgottenPasswordHint.Value = m_User.ForgottenPasswordHint;
                tbPassword.Value = m_FakePasswdString;
                tbPasswordCheck.Value = m_FakePasswdString;
            }

            btnClose.Focus();
            btnClose.Select();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// On a validation failure nothing is assigned and DialogResult is not set, so the dialog
        /// stays open for correction.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ValidateData())
            {
                if (m_IsAccountUpdate) //pokud se jedná o editaci účtu
                {
                    m_User.FullName = tbUserFullName.Value;
                    m_User.Login = tbLogin.Value;
                    if (tbPassword.Value != m_FakePasswdString) //pokud bylo heslo změněno
                    {
                        // A typed password is stored only as its SHA-1 hash from
                        // Crypto.GetSHA1Hash, never as plain text.
                        m_User.PasswordHash = Crypto.GetSHA1Hash(tbPassword.Value);
                    }
                    m_User.ForgottenPasswordHint = tbForgottenPasswordHint.Value;
                }
                else
                {
                    m_User.FullName = tbUserFullName.Value;
                    m_User.Login = tbLogin.Value;
                    m_User.PasswordHash = Crypto.GetSHA1Hash(tbPassword.Value);                    
                    m_User.ForgottenPasswordHint = tbForgottenPasswordHint.Value;
                    // Creating an account turns off auto-logging for every user in the global
                    // configuration.
                    SMainForm._Instance._ConfigGlobal.Users.ClearUsersAutoLogging();
                }

                // Setting DialogResult closes a modally shown form and gives OK to the caller.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure shows its message and returns false, so
        /// only one error appears per click.
        /// </summary>
        private bool ValidateData()
        {
            if (String.IsNullOrEmpty(tbUserFullName.Value))
            {
                MessageBox.Show("Jméno uživatele musí být zadáno!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (String.IsNullOrEmpty(tbLogin.Value))
            {
                MessageBox.Show("Přihlašovací jméno musí být zadáno!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The login lookup only runs when creating, because an edit keeps its existing login.
            if (!m_IsAccountUpdate && SMainForm._Instance._ConfigGlobal.Users.UserExists(tbLogin.Value)) //pokud neupravujeme existující účet, musí být Login unikátní
            {
                MessageBox.Show("Zadané přihlašovací jméno již existuje!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (string.IsNullOrEmpty(tbPassword.Value))
            {
                MessageBox.Show("Heslo musí být zadáno!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (tbPassword.Value.Length < MIN_PASSWORD_LENGTH)
            {
                MessageBox.Show("Minimální délka hesla je " + MIN_PASSWORD_LENGTH + " znaků!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (string.IsNullOrEmpty(tbPasswordCheck.Value))
            {
                MessageBox.Show("Ověření hesla musí být zadáno!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (String.IsNullOrEmpty(tbPassword.Value) || (tbPassword.Value != tbPasswordCheck.Value))
            {
                MessageBox.Show("Hodnoty polí Heslo a Ověření hesla se neshodují!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The title is set here because m_IsAccountUpdate is only known after the constructor has
        /// run.
        /// </summary>
        private void NewUserForm_Load(object sender, EventArgs e)
        {
            if (m_IsAccountUpdate)
            {
                Text = "Editace účtu";
            }
            else
            {
                Text = "Založení účtu";
            }
        }
    }//end class
}
