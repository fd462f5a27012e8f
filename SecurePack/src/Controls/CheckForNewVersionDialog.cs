/*
 * Checks for a newer application version in the background when the dialog loads, then shows the
 * result in the same window. Load starts the activity indicator and the worker. DoWork calls
 * Version.IsThereNewVersion and stores the found version, any exception and the "newer" flag in
 * fields, which RunWorkerCompleted reads on the UI thread. The canceled flag is set by the Cancel
 * button or by closing the form, and it makes the completion handler skip every UI update. When a
 * newer version is shown, the download button compares the licence expiration with the publish
 * date before opening the download dialog.
 */
namespace SecurePack.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using SecurePack.Forms;
	using Version = SecurePack.Version;
	using Infragistics.Win.Misc;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;

	/// <summary>
	/// Summary description for CheckForNewVersionDialog.
	/// </summary>
	public class CheckForNewVersionDialog : SForm
	{
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraLabel lbAction;
		private Infragistics.Win.Misc.UltraGroupBox gbNewVersion;
		private SecurePack.Controls.Label lbPublishDate;
		private SecurePack.Controls.Label lbAvailableVersion;
		private SecurePack.Controls.Label lbYourVersion;
		private System.ComponentModel.BackgroundWorker bwCheckingNewVersion;
		private Infragistics.Win.Misc.UltraLabel lbNote;
		private UltraButton2 btClose;
		private UltraButton2 btDownloadAndInstall;
		private UltraButton2 btCancel;
		private Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator aiCheckingForUpdates;
		/// <summary>
		/// These three fields are written by DoWork on the worker thread and read only in
		/// RunWorkerCompleted, after that work has finished.
		/// </summary>
		private Version version = null;
		private Exception ex = null;
		private bool isNewerVersion = false;
		/// <summary>
		/// Guards the completion handler so a check that finishes after the user cancelled or
		/// closed the dialog leaves its controls untouched.
		/// </summary>
		private bool canceled = false;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbAction = new Infragistics.Win.Misc.UltraLabel();
			this.gbNewVersion = new Infragistics.Win.Misc.UltraGroupBox();
			this.lbNote = new Infragistics.Win.Misc.UltraLabel();
			this.lbPublishDate = new SecurePack.Controls.Label();
			this.lbAvailableVersion = new SecurePack.Controls.Label();
			this.lbYourVersion = new SecurePack.Controls.Label();
			this.bwCheckingNewVersion = new System.ComponentModel.BackgroundWorker();
			this.btClose = new SecurePack.Controls.UltraButton2();
			this.btDownloadAndInstall = new SecurePack.Controls.UltraButton2();
			this.btCancel = new SecurePack.Controls.UltraButton2();
			this.aiCheckingForUpdates = new Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator();
			((System.ComponentModel.ISupportInitialize)(this.gbNewVersion)).BeginInit();
			this.gbNewVersion.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbAction
			// 
			this.lbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbAction.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.lbAction.Location = new System.Drawing.Point(13, 13);
			this.lbAction.Name = "lbAction";
			this.lbAction.Size = new System.Drawing.Size(494, 17);
			this.lbAction.TabIndex = 0;
			this.lbAction.Text = "lbAction";
			// 
			// gbNewVersion
			// 
			this.gbNewVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbNewVersion.Controls.Add(this.lbNote);
			this.gbNewVersion.Controls.Add(this.lbPublishDate);
			this.gbNewVersion.Controls.Add(this.lbAvailableVersion);
			this.gbNewVersion.Controls.Add(this.lbYourVersion);
			this.gbNewVersion.Location = new System.Drawing.Point(13, 67);
			this.gbNewVersion.Name = "gbNewVersion";
			this.gbNewVersion.Size = new System.Drawing.Size(494, 233);
			this.gbNewVersion.TabIndex = 1;
			this.gbNewVersion.Visible = false;
			// 
			// lbNote
			// 
			this.lbNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbNote.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.lbNote.Location = new System.Drawing.Point(6, 94);
			this.lbNote.Name = "lbNote";
			this.lbNote.Size = new System.Drawing.Size(482, 115);
			this.lbNote.TabIndex = 2;
			this.lbNote.Text = "lbNote";
			// 
			// lbPublishDate
			// 
			this.lbPublishDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbPublishDate.BackColor = System.Drawing.Color.Transparent;
			this.lbPublishDate.ControlHeight = 21;
			this.lbPublishDate.ControlWidth = 482;
			this.lbPublishDate.LabelColor = System.Drawing.Color.Empty;
			this.lbPublishDate.LabelText = "Datum vydání:";
			this.lbPublishDate.LabelWidth = 102;
			this.lbPublishDate.Location = new System.Drawing.Point(6, 58);
			this.lbPublishDate.Name = "lbPublishDate";
			this.lbPublishDate.Size = new System.Drawing.Size(482, 21);
			this.lbPublishDate.TabIndex = 2;
			this.lbPublishDate.Value = "lbPublishDate";
			this.lbPublishDate.ValueColor = System.Drawing.Color.Empty;
			// 
			// lbAvailableVersion
			// 
			this.lbAvailableVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbAvailableVersion.BackColor = System.Drawing.Color.Transparent;
			this.lbAvailableVersion.ControlHeight = 21;
			this.lbAvailableVersion.ControlWidth = 482;
			this.lbAvailableVersion.LabelColor = System.Drawing.Color.Empty;
			this.lbAvailableVersion.LabelText = "Dostupná verze:";
			this.lbAvailableVersion.LabelWidth = 102;
			this.lbAvailableVersion.Location = new System.Drawing.Point(6, 31);
			this.lbAvailableVersion.Name = "lbAvailableVersion";
			this.lbAvailableVersion.Size = new System.Drawing.Size(482, 21);
			this.lbAvailableVersion.TabIndex = 1;
			this.lbAvailableVersion.Value = "lbAvailableVersion";
			this.lbAvailableVersion.ValueColor = System.Drawing.Color.Empty;
			// 
			// lbYourVersion
			// 
			this.lbYourVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbYourVersion.BackColor = System.Drawing.Color.Transparent;
			this.lbYourVersion.ControlHeight = 21;
			this.lbYourVersion.ControlWidth = 482;
			this.lbYourVersion.LabelColor = System.Drawing.Color.Empty;
			this.lbYourVersion.LabelText = "Vaše verze:";
			this.lbYourVersion.LabelWidth = 102;
			this.lbYourVersion.Location = new System.Drawing.Point(6, 4);
			this.lbYourVersion.Name = "lbYourVersion";
			this.lbYourVersion.Size = new System.Drawing.Size(482, 21);
			this.lbYourVersion.TabIndex = 0;
			this.lbYourVersion.Value = "lbYourVersion";
			this.lbYourVersion.ValueColor = System.Drawing.Color.Empty;
			// 
			// bwCheckingNewVersion
			// 
			this.bwCheckingNewVersion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCheckingNewVersion_DoWork);
			this.bwCheckingNewVersion.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwCheckingNewVersion_RunWorkerCompleted);
			// 
			// btClose
			// 
			this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btClose.Location = new System.Drawing.Point(432, 315);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(75, 23);
			this.btClose.TabIndex = 3;
			this.btClose.Text = "Zavřít ";
			this.btClose.Visible = false;
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// btDownloadAndInstall
			// 
			this.btDownloadAndInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btDownloadAndInstall.Location = new System.Drawing.Point(275, 315);
			this.btDownloadAndInstall.Name = "btDownloadAndInstall";
			this.btDownloadAndInstall.Size = new System.Drawing.Size(151, 23);
			this.btDownloadAndInstall.TabIndex = 4;
			this.btDownloadAndInstall.Text = "Stáhnout a nainstalovat";
			this.btDownloadAndInstall.Visible = false;
			this.btDownloadAndInstall.Click += new System.EventHandler(this.btDownloadAndInstall_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.Location = new System.Drawing.Point(432, 315);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 5;
			this.btCancel.Text = "Zrušit";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// aiCheckingForUpdates
			// 
			this.aiCheckingForUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.aiCheckingForUpdates.AnimationSpeed = 30;
			this.aiCheckingForUpdates.CausesValidation = true;
			this.aiCheckingForUpdates.Location = new System.Drawing.Point(13, 37);
			this.aiCheckingForUpdates.Name = "aiCheckingForUpdates";
			this.aiCheckingForUpdates.Size = new System.Drawing.Size(494, 23);
			this.aiCheckingForUpdates.TabIndex = 6;
			this.aiCheckingForUpdates.TabStop = true;
			// 
			// CheckForNewVersionDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(112F, 112F);
			this.ClientSize = new System.Drawing.Size(519, 341);
			this.Controls.Add(this.aiCheckingForUpdates);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btDownloadAndInstall);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.gbNewVersion);
			this.Controls.Add(this.lbAction);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckForNewVersionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Aktualizace aplikace";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckForNewVersionDialog_FormClosing);
			this.Load += new System.EventHandler(this.CheckForNewVersionDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.gbNewVersion)).EndInit();
			this.gbNewVersion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public CheckForNewVersionDialog()
		{
			InitializeComponent();
		}

		// Methods
		private void CheckForNewVersionDialog_Load(object sender, System.EventArgs e)
		{
			this.lbAction.Text = "Zjišťuji dostupnost nové verze aplikace VerisignIT...";
			this.aiCheckingForUpdates.Start();
			this.bwCheckingNewVersion.RunWorkerAsync();
		}

		private void bwCheckingNewVersion_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The results go into fields rather than e.Result, so the completion handler reads
			// them directly.
			isNewerVersion = Version.IsThereNewVersion(out version, out ex);
		}

		private void bwCheckingNewVersion_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (!canceled)
			{
				this.aiCheckingForUpdates.Stop(true);
				this.btCancel.Visible = false;
				this.btClose.Visible = true;
				// A null version counts as a failed check whatever isNewerVersion says. If ex is
				// also null, only the fixed message is shown.
				if (version == null)
				{
					this.lbAction.Text = "Nastal problém při spojení se serverem. " + ((ex != null) ? ex.Message : string.Empty);
				}
				else
				{
					// The indicator is hidden only when a version was returned. On failure it
					// stays visible but stopped.
					this.aiCheckingForUpdates.Visible = false;
					if (isNewerVersion)
					{
						this.lbAction.Text = "Byla nalezena novější verze aplikace:";
						this.lbYourVersion.Value = Version.thisVersion.ToString();
						this.lbAvailableVersion.Value = version.CurrentVersion;
						this.lbPublishDate.Value = version.Date;
						this.lbNote.Text = version.Note;
						this.gbNewVersion.Visible = true;
						this.btDownloadAndInstall.Visible = true;
					}
					else
					{
						this.lbAction.Text = "Nebyly nalezeny žádné nové aktualizace.";
					}
				}
			}
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			canceled = true;
			// Setting DialogResult closes the modal form. canceled is set first, so a worker that
			// completes later does nothing.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void CheckForNewVersionDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			canceled = true;
		}

		private void btDownloadAndInstall_Click(object sender, System.EventArgs e)
		{
			if(version != null)
			{
				DateTime publishDate;
				// If the date cannot be parsed, the licence check is skipped and the download
				// proceeds. For example, a licence that expires one day before the publish date
				// blocks the update.
				if (DateTime.TryParse(version.Date, out publishDate))
				{
					if (Licence.loadedLicence.expirationDate.HasValue && Licence.loadedLicence.expirationDate.Value < publishDate)
					{
						MessageBox.Show(this, "Aktualizovat Vaši aplikaci na novou verzi již bohužel není možné, protože Vaše licence umožňuje stahovat nové verze do: " + Licence.loadedLicence.expirationDate.Value.ToString() + "\r\nPokud máte o novou verzi zájem, obraťte se prosím na dodavatele, děkujeme.", "Licence", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
				}
				// OK from the download dialog closes this dialog with OK. Cancel keeps it open, so
				// the user can try again or close it.
				switch(new DownloadAndInstallDialog(version).ShowDialog())
				{
					case DialogResult.Cancel:
						break;
					case DialogResult.OK:
						this.DialogResult = DialogResult.OK;
						break;
				}
			}
			else
			{
				MessageBox.Show("Verze není dostupná.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
    }
}
