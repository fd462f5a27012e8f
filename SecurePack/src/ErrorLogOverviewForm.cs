/*
 * Shows the error log in a read-only text box and lets the user reload, copy, save, e-mail or
 * delete it. LoadFromFile is the single reader and fills m_ErrorLog. Copying and saving use that
 * cached text, while e-mail and delete work on the file itself, yet each of them refuses to run
 * when the cached text is empty. A 250 ms timer started when the form loads triggers one more read
 * after the form is shown. A toggle hides or shows the row of action buttons and resizes the text
 * box to fill or free that space.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using SecurePack.Controls;
using SecurePack.Logic;
using SecurePackCommon;
using SecurePackCommon.Logging;

namespace SecurePack
{
    public partial class ErrorLogOverviewForm : SForm
    {
        /// <summary>
        /// Text as last read from the log file; empty when the file was missing or the read failed.
        /// </summary>
        private string m_ErrorLog;
        /// <summary>
        /// True while LoadFromFile runs; the timer reloads only when it is false.
        /// </summary>
        private bool m_LoadingData;
        /// <summary>
        /// Counts timer ticks so the timer can stop after ten.
        /// </summary>
        private int m_TimerRound;

        public ErrorLogOverviewForm()
        {
            InitializeComponent();

            chkSwitch.DrawFilter = AppUITweaks.HideFocusRect;
            // The designer leaves the toggle checked; unchecking it here raises CheckedChanged,
            // which hides the action buttons and makes the text box 36 pixels taller.
            chkSwitch.Checked = false;

            // This first read happens before the form has a window, so a failure here is only
            // logged and does not close the form.
            LoadFromFile();
        }

        private void ErrorLogOverviewForm_Load(object sender, EventArgs e)
        {
            // The first tick, 250 ms later, reads the log again once the form exists.
            timer1.Enabled = true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            SaveToFile();
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_ErrorLog))
            {
                MessageBox.Show("Protokol chyb je prázdný!", "Protokol chyb", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            // Copies the cached text, which can be older than the file if entries were written
            // since the last reload.
            Clipboard.SetText(m_ErrorLog, TextDataFormat.Text);
        }

        private void btnSendViaEmail_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_ErrorLog))
            {
                MessageBox.Show("Protokol chyb je prázdný!", "Protokol chyb", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            // The file path, not the cached text, is attached, so the mail carries whatever the
            // file holds when it is sent.
            var fileName = Paths.UserConfigErrorLogFileName;

            SendToDefaultEmailClient(AppInfo.Email, "Protokol chyb",
                                     "Dobrý den, v příloze zasíláme protokol chyb aplikace MeldeVik...\n\n", fileName);
        }

        private void LoadFromFile()
        {
            m_LoadingData = true;
            ultraTextEditor1.AlwaysInEditMode = true;
            ultraTextEditor1.Multiline = true;
            ultraTextEditor1.ReadOnly = true;
            ultraTextEditor1.Scrollbars = ScrollBars.Both;
            ultraTextEditor1.TabStop = false;
            ultraTextEditor1.WordWrap = false;
            ultraTextEditor1.Focus();

            try
            {
                // Clearing first means a missing file leaves an empty log, which the action
                // handlers treat as nothing to act on.
                m_ErrorLog = string.Empty;
                ultraTextEditor1.Text = string.Empty;

                var filename = Paths.UserConfigErrorLogFileName;
                // FileShare.ReadWrite lets the file be opened even while another handle has it
                // open for writing.
                using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Encoding.Default decodes with the system's default code page.
                    using (var sr = new StreamReader(fs, Encoding.Default))
                    {
                        var sb = new StringBuilder();
                        // Reading line by line and appending with AppendLine turns every line
                        // ending into Environment.NewLine and adds one after the last line.
                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            sb.AppendLine(line);
                        }
                        m_ErrorLog = sb.ToString();
                        ultraTextEditor1.Text = m_ErrorLog;
                        // Moving the caret to the end and scrolling brings the end of the log into
                        // view.
                        ultraTextEditor1.SelectionStart = ultraTextEditor1.TextLength;
                        ultraTextEditor1.ScrollToCaret();
                        ultraTextEditor1.Focus();
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is the normal empty state; the finally block still clears
                // m_LoadingData.
                return;
            }
            catch (Exception exc)
            {
                SecurePackCommon.Logging.Log.Error(exc, true);
                // Any other read failure is logged and, once the form has a window, the form closes.
                if (IsHandleCreated)
                    Close();
            }
            finally
            {
                m_LoadingData = false;
            }
        }

        private void SaveToFile()
        {
            if (string.IsNullOrEmpty(m_ErrorLog))
            {
                MessageBox.Show("Protokol chyb je prázdný!", "Protokol chyb", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            try
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = ".log";
                    dialog.RestoreDirectory = true;
                    dialog.Title = "Uložení protokolu chyb";
                    dialog.CheckPathExists = true;
                    dialog.AutoUpgradeEnabled = true;
                    // Together with DefaultExt this gives "MeldeVik_Error.log".
                    dialog.FileName = string.Format("{0}_{1}", "MeldeVik", "Error");
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // File.WriteAllText writes UTF-8, not the code page the log was read with.
                        File.WriteAllText(dialog.FileName, m_ErrorLog);
                        MessageBox.Show("Soubor byl úspěšně uložen.", "Protokol chyb", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exc)
            {
                SecurePackCommon.Logging.Log.Error(exc, true);
            }
        }

        private void SendToDefaultEmailClient(string address, string subject, string body, string attach)
        {
            if (string.IsNullOrEmpty(m_ErrorLog))
            {
                MessageBox.Show("Protokol chyb je prázdný!", "Protokol chyb", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Subject, body, recipient and file path are passed to MapiMailMessage; any
                // failure in building or showing the message is logged.
                var mm = new MapiMailMessage(subject, body);
                mm.Recipients.Add(address);
                mm.Files.Add(attach);
                mm.ShowDialog();
            }
            catch (Exception exc)
            {
                SecurePackCommon.Logging.Log.Error(exc, true);
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            LoadFromFile();
        }

        private void chkSwitch_CheckedChanged(object sender, EventArgs e)
        {
            HandlePanel(chkSwitch.Checked);
        }

        private void HandlePanel(bool isChecked)
        {
            // Checked shows the buttons and shrinks the text box by 36 pixels; unchecked does the
            // reverse. From the designer height of 218, the box is 254 after the constructor
            // unchecks the toggle and 218 again once checked, so its bottom at 12 + 218 = 230
            // clears the button row at 236. CheckedChanged fires only on a change, so the steps
            // alternate and the height does not drift.
            if (isChecked == true)
            {
                chkSwitch.Text = "-";
                ultraTextEditor1.Height = ultraTextEditor1.Height - 36;

                btnDeleteErrorLog.Visible = true;
                btnSendViaEmail.Visible = true;
                btnSaveToFile.Visible = true;
                btnCopyToClipboard.Visible = true;
                btnReload.Visible = true;
                return;
            }
            chkSwitch.Text = "+";

            btnDeleteErrorLog.Visible = false;
            btnSendViaEmail.Visible = false;
            btnSaveToFile.Visible = false;
            btnCopyToClipboard.Visible = false;
            btnReload.Visible = false;
            ultraTextEditor1.Height = ultraTextEditor1.Height + 36;
        }

        private void btnDeleteErrorLog_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_ErrorLog))
            {
                MessageBox.Show("Protokol chyb je prázdný!", "Protokol chyb", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            // If the file is already gone, reloading just clears the stale text.
            if (File.Exists(Paths.UserConfigErrorLogFileName) == false)
            {
                LoadFromFile();
                return;
            }

            // MessageBoxDefaultButton.Button2 makes No the default answer.
            if (MessageBox.Show("Opravdu chcete protokol chyb smazat?", "Protokol chyb", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The logger is shut down so it does not hold the file during the delete, and
                // started again afterwards whether or not the delete succeeded.
                Log.ShutDownLogger();
                try
                {
                    File.Delete(Paths.UserConfigErrorLogFileName);

                    // Reloading now meets the missing file and leaves the view empty.
                    LoadFromFile();

                    MessageBox.Show("Protokol chyb byl úspěšně smazán.", "Protokol chyb", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show("Vymazání protokolu chyb se nezdařilo!", "Protokol chyb", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
                Log.StartUpLogger();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            m_TimerRound++;

            // LoadFromFile runs synchronously on the UI thread, so the flag is normally false here
            // and the first tick reloads and stops the timer.
            if (m_LoadingData == false)
            {
                timer1.Enabled = false;
                LoadFromFile();
                return;
            }

            // Otherwise the timer gives up after ten ticks, about 2.5 seconds.
            if (m_TimerRound >= 10)
            {
                timer1.Enabled = false;
            }
        }
    }
}
