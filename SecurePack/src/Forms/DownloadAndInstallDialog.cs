/*
 * Downloads the installer named by Version.Link and starts it. On Load the link is checked and an
 * asynchronous WebClient download into the temp folder begins. Progress events drive the progress
 * bar. On completion the downloaded file is started and the result set to OK; errors show a
 * message and set Cancel. Closing the form cancels a running download, and the client is disposed
 * with the form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using SecurePack.Controls;

namespace SecurePack.Forms
{
    /// <summary>
    /// Stáhne instalátor nové verze (Version.Link) a spustí ho. Výsledek OK znamená, že instalace
    /// byla spuštěna a aplikace se má ukončit.
    /// </summary>
    public class DownloadAndInstallDialog : SForm
    {
        private readonly SecurePack.Version m_Version;
        private readonly WebClient m_Client = new WebClient();
        /// <summary>
        /// Set in the Load handler and read by the completion handler to start the installer.
        /// </summary>
        private string m_TargetFile;

        private System.Windows.Forms.Label lblAction;
        private ProgressBar progressBar1;
        private UltraButton2 btnCancel;

        public DownloadAndInstallDialog(SecurePack.Version version)
        {
            m_Version = version;
            InitializeComponent();
            m_Client.DownloadProgressChanged += Client_DownloadProgressChanged;
            m_Client.DownloadFileCompleted += Client_DownloadFileCompleted;
            Load += DownloadAndInstallDialog_Load;
            FormClosing += DownloadAndInstallDialog_FormClosing;
        }

        private void InitializeComponent()
        {
            this.lblAction = new System.Windows.Forms.Label();
            this.progressBar1 = new ProgressBar();
            this.btnCancel = new UltraButton2();
            this.SuspendLayout();
            this.lblAction.Location = new Point(12, 15);
            this.lblAction.Size = new Size(396, 36);
            this.lblAction.AutoEllipsis = true;
            this.progressBar1.Location = new Point(12, 56);
            this.progressBar1.Size = new Size(396, 23);
            this.btnCancel.Location = new Point(318, 92);
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(420, 134);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Aktualizace aplikace";
            this.ResumeLayout(false);
        }

        private void DownloadAndInstallDialog_Load(object sender, EventArgs e)
        {
            Uri uri;
            // An empty, relative or unparsable link fails here, and the dialog closes with Cancel
            // before any download starts.
            if (string.IsNullOrEmpty(m_Version.Link) || !Uri.TryCreate(m_Version.Link, UriKind.Absolute, out uri))
            {
                MessageBox.Show(this, "Odkaz na instalaci nové verze není platný.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }

            // LocalPath excludes any query, so a URI whose path is "/files/setup2.exe" gives
            // "setup2.exe". A path ending in "/" gives an empty name, and "setup.exe" is used
            // instead.
            string fileName = Path.GetFileName(uri.LocalPath);
            if (string.IsNullOrEmpty(fileName))
                fileName = "setup.exe";
            m_TargetFile = Path.Combine(Path.GetTempPath(), fileName);
            lblAction.Text = "Stahuji verzi " + m_Version.CurrentVersion + "...";
            m_Client.DownloadFileAsync(uri, m_TargetFile);
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Clamped to 0–100, the progress bar's default range; a value outside that range would
            // make the setter throw.
            progressBar1.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled download comes from CancelAsync in the FormClosing handler, and the form
            // is already closing then, so nothing more is done.
            if (e.Cancelled)
                return;

            if (e.Error != null)
            {
                SecurePackCommon.Logging.Log.Error(e.Error);
                MessageBox.Show(this, "Stažení nové verze se nezdařilo: " + e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                return;
            }

            try
            {
                lblAction.Text = "Spouštím instalaci...";
                // If starting fails, the downloaded file is left in the temp folder and its path
                // is shown in the error message.
                Process.Start(m_TargetFile);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SecurePackCommon.Logging.Log.Error(ex);
                MessageBox.Show(this, "Instalaci nelze spustit: " + ex.Message + "\r\nSoubor: " + m_TargetFile, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void DownloadAndInstallDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during the download, whether by Cancel or the close box, stops the transfer.
            // The completion handler then sees Cancelled and returns.
            if (m_Client.IsBusy)
                m_Client.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            // The client was created with the form and its handlers attached in the constructor,
            // so it is disposed together with the form.
            if (disposing)
                m_Client.Dispose();
            base.Dispose(disposing);
        }
    }
}
