/*
 * Checks a typed login and password against the users held in the main form's global
 * configuration. The password is verified by comparing its SHA1 hash with the stored hash. On Load
 * the dialog fills the login combo from that collection; if the collection is empty, it starts a
 * one-second timer whose tick opens the new-account wizard. A successful wizard adds and saves the
 * user, refills the combo and preselects the new login. A successful login stores the user in
 * UserToLog and sets DialogResult to OK; any other close asks whether to quit the application.
 */
using System;
using System.Windows.Forms;
using SecurePackLibrary;

namespace SecurePack.Controls
{
    public partial class LoginDialog : SForm
    {
        /// <summary>
        /// Stays null until Login succeeds; exposed read-only through UserToLog.
        /// </summary>
        private User userToLog;

        public event EventHandler<EventArgs> ShowHelpRequest;

        protected virtual void OnShowHelpRequest(object sender, EventArgs e)
        {
            // The delegate is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = ShowHelpRequest;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public LoginDialog()
        {
            InitializeComponent();
            pbDialogLogo.Image = Properties.Resources.VerisignITLoginLogo;
        }

        public User UserToLog
        {
            get { return userToLog; }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // DialogResult is set only on success; on failure Login has already shown its message
            // and the dialog stays open.
            if (Login())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void LoginDialog_Load(object sender, EventArgs e)
        {
            BringToFront();
            Activate();

            FillCombo();
            cboLogin.SetInputFocus();

            // With no accounts, the wizard is started from the timer tick about one second later
            // (Interval 1000), not from inside Load.
            if (SMainForm._Instance._ConfigGlobal.Users.UserCollection.Count == 0)
            {
                NewAccountWizardTimer.Enabled = true;
            }
        }

        private void FillCombo()
        {
            int i = 0;
            User[] users = SMainForm._Instance._ConfigGlobal.Users.UserCollection.ToArray();
            // Cleared first because FillCombo runs again after the wizard adds a user, and
            // Dictionary.Add throws on a duplicate key.
            m_Accounts.Clear();
            foreach (User user in users)
            {
                // Keys are positions in the collection order, so logins "a" and "b" become {0:
                // "a", 1: "b"}.
                m_Accounts.Add(i, user.Login);
                i++;
            }

            cboLogin._SetCustomDataSource(m_Accounts, false);
        }

        private System.Collections.Generic.Dictionary<int, string> m_Accounts = new System.Collections.Generic.Dictionary<int,string>();

        private bool Login()
        {
            User user = null;
            bool loginOk = false;

            // Checks run in this order: name, then password, then lookup. Each failure shows a
            // message and returns false without setting userToLog.
            if (string.IsNullOrEmpty(cboLogin.Value_text))
            {
                MessageBox.Show(this, "Zadejte uživatelské jméno.", "Přihlášení", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (string.IsNullOrEmpty(tbPassword.Value))
            {
                MessageBox.Show(this, "Zadejte heslo.", "Přihlášení", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            user = SMainForm._Instance._ConfigGlobal.Users.FindUserByLogin(cboLogin.Value_text);
            // An unknown login and a wrong password both end up in the same message below.
            loginOk = (user != null
                    && user.PasswordHash == Crypto.GetSHA1Hash(tbPassword.Value));

            if (!loginOk)
            {
                MessageBox.Show(this, "Heslo není správné. Zadejte prosím správné heslo.", "Přihlášení", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            userToLog = user;

            // Auto-login is recorded and the configuration saved only after the credentials have
            // matched.
            if (chkAutoLogging.Checked)
            {
                SMainForm._Instance._ConfigGlobal.Users.SetUsersAutoLogging(user);
                SMainForm._Instance._ConfigGlobal.Save();
            }

            return true;
        }

        private void pbxHelp_Click(object sender, EventArgs e)
        {
            OnShowHelpRequest(this, new EventArgs());
        }

        private void LoginDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing after a successful login passes silently; otherwise answering No cancels the
            // close and Yes lets it proceed.
            if (DialogResult != DialogResult.OK)
            {
                DialogResult quitDialogResult = MessageBox.Show("Nebylo provedeno přihlášení, aplikace bude nyní ukončena.\nPřejete si ukončit aplikaci?", "Ukončení aplikace", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (quitDialogResult == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void lblForgottenPassword_Click(object sender, EventArgs e)
        {
            ShowHintForUserPassword();
        }

        private void ShowHintForUserPassword()
        {
            if (string.IsNullOrEmpty(cboLogin.Value_text))
            {
                MessageBox.Show("Zadejte přihlašovací jméno!", "Nápověda k zapomenutému heslu", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            User user = SMainForm._Instance._ConfigGlobal.Users.FindUserByLogin(cboLogin.Value_text);
            if (user == null)
            {
                MessageBox.Show("Uživatelský účet '" + cboLogin.Value_text + "' nebyl nalezen!", "Nápověda k zapomenutému heslu", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            MessageBox.Show("Vaše nápověda pro případ zapomenutí hesla:\n\n" + user.ForgottenPasswordHint, "Nápověda k zapomenutému heslu", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void NewAccountWizardTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick runs once and does not fire again while the wizard is
            // open.
            NewAccountWizardTimer.Enabled = false;
            LaunchNewAccountWizard();
        }

        private void LaunchNewAccountWizard()
        {
            User user;
            // The user object comes out of the constructor's out parameter but is stored only if
            // the wizard returns OK.
            using (NewUserForm newUserForm = new NewUserForm(out user))
            {
                if (newUserForm.ShowDialog() == DialogResult.OK)
                {
                    SMainForm._Instance._ConfigGlobal.Users.AddUser(user);
                    SMainForm._Instance._ConfigGlobal.Save();
                    AutorizovanaKonverze.Database.DatabaseOperation.SynchroniseUser(user.Login, user.FullName);
                    FillCombo();
                    cboLogin.SetInputFocus();
                    cboLogin.Value_text = user.Login;
                    tbPassword.SetInputFocus();
                }
                else
                {
                    // Cancelling the wizard ends the whole process with exit code 0, since this
                    // path runs only when no accounts exist.
                    Environment.Exit(0);
                }
            }
        }
    }
}
