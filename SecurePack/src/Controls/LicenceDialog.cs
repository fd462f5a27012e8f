/*
 * Lets the user choose between a trial licence and a full licence and load a licence file, then
 * stores the choice in the global configuration of the running SMainForm. The constructor fills
 * the combo, then selects the type saved in the configuration, if any. Selection changes keep
 * m_LicenceType and the detail button in step. OK saves the choice and closes the dialog unless
 * the trial has run out. While m_ExitOnClose is set, closing the dialog in any other way also
 * exits the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace SecurePack.Controls
{
	public class LicenceDialog : SForm
	{
		private const string m_LicenceTrial = "Trial";
		private const string m_LicenceFull = "Profi";

		/// <summary>
		/// Holds the plain trial caption until FillCombo replaces it with one that shows the
		/// remaining days.
		/// </summary>
		private string m_LicenceFullWithDaysRemaining = m_LicenceTrial;

		private LicenceType m_LicenceType;

		private int m_TrialExpireInDaysCount;
		private bool m_ExitOnClose;

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraLabel lblText;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private UltraButton2 btnLoadLicenceFromFile;
		private UltraButton2 btnShowLicenceDetail;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox pbDialogLogo;
		private UltraButton2 btnOk;
		private ComboEditor cboLicence;

		public LicenceDialog(bool exitOnClose)
		{
			InitializeComponent();

			m_ExitOnClose = exitOnClose;
			
			FillCombo();

			// Selects the first item by default, and then the configured type replaces it when one
			// is stored.
			cboLicence.Value = 0;

			if (SMainForm._Instance != null &&
				SMainForm._Instance._ConfigGlobal.LicenceType != null)
			{
				cboLicence.Value = (int)SMainForm._Instance._ConfigGlobal.LicenceType;
			}
		}

		/// <summary>
		/// Picks the grammatical form of the caption for the count: 1 has its own form, 2 to 4
		/// share one, and 0 and 5 or more share another.
		/// </summary>
		private string GetTrialDaysRemaining(int trialExpireInDaysCount)
		{
			if (trialExpireInDaysCount == 0)
			{
				return "Trial (zbývá: 0 dní)";
			}
			else if (trialExpireInDaysCount == 1)
			{
				return "Trial (zbývá: 1 den)";
			}
			else if (trialExpireInDaysCount == 2 || trialExpireInDaysCount == 3 || trialExpireInDaysCount == 4)
			{
				return "Trial (zbývá: " + trialExpireInDaysCount + " dny)";
			}
			else
			{
				return "Trial (zbývá: " + trialExpireInDaysCount + " dní)";
			}
		}

		private void FillCombo()
		{
			// Without a main form the combo gets no items.
			if (SMainForm._Instance == null)
			{
				return;
			}

			// Whole days until the trial ends, clamped to 0..30. For example, an expiration 45
			// days ahead shows 30, and one 3 days past shows 0.
			m_TrialExpireInDaysCount = (int)(Licence.GetTrialExpirationDate() - DateTime.Today).TotalDays;
			if (m_TrialExpireInDaysCount < 0)
			{
				m_TrialExpireInDaysCount = 0;
			}
			if (m_TrialExpireInDaysCount > 30)
			{
				m_TrialExpireInDaysCount = 30;
			}
			m_LicenceFullWithDaysRemaining = GetTrialDaysRemaining(m_TrialExpireInDaysCount);

			Licence fullLicence = Licence.LoadFullLicence();
			// The full-licence item is offered only when a stored full licence can be loaded.
			if (fullLicence != null)
			{
				cboLicence._SetCustomDataSource(new List<int>() { 0, 1 },
						new List<string>
						{
							m_LicenceFullWithDaysRemaining, m_LicenceFull
						},
						false);

				cboLicence.Value = 1;
			}
			else
			{
				cboLicence._SetCustomDataSource(new List<int>() { 0 },
						new List<string>
						{
							m_LicenceFullWithDaysRemaining
						},
						false);
			}
		}

		private void btnLoadLicenceFromFile_Click(object sender, EventArgs e)
		{
			switch (openFileDialog1.ShowDialog())
			{
				case DialogResult.OK:
					break;
				default:
					return;
			}

			// A missing licence and a file that fails to parse get different error messages.
			Licence lic = null;
			try
			{
				lic = Licence.LoadFullLicence(openFileDialog1.FileName);
				if(lic == null)
				{
					MessageBox.Show("Nepodařilo se nalézt licenční soubor.",
						"Licence", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
			}
			catch(Exception excp)
			{
				MessageBox.Show("Zvolený soubor neobsahuje platnou licenci pro tuto aplikaci.",
					"Licence", MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return;
			}

			if (lic == null)
			{
				return;
			}
			
			// The combo is refilled only after the licence is saved, so that the full-licence item
			// appears.
			if (Licence.SaveFullLicence(openFileDialog1.FileName))
			{
				FillCombo();

				using (LicenceInfoDialog dlgLicInfo = new LicenceInfoDialog(lic))
				{
					dlgLicInfo.ShowDialog();
				}
			}
			else
			{
				MessageBox.Show("Licenci se nepodařilo uložit.",
					"Licence", MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void btnShowLicenceDetail_Click(object sender, EventArgs e)
		{
			using (LicenceInfoDialog dlgLicInfo = new LicenceInfoDialog(Licence.LoadFullLicence()))
			{
				dlgLicInfo.ShowDialog();
			}
		}

		private void LicenceDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_ExitOnClose)
				Application.Exit();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (m_LicenceType == LicenceType.Trial)
			{
				// Writes the current trial expiration back, so that it is persisted once the trial
				// is confirmed.
				Licence.SetTrialExpirationDate(Licence.GetTrialExpirationDate());
			}

			SMainForm._Instance._ConfigGlobal.LicenceType = m_LicenceType;
			SMainForm._Instance._ConfigGlobal.Save();

			// An expired trial leaves DialogResult unset, so the dialog stays open.
			if (m_LicenceType == LicenceType.Trial && m_TrialExpireInDaysCount == 0)
			{
				MessageBox.Show(this, "Platnost zkušební licence vypršela!", "Licence",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// Clears the flag so that FormClosing and FormClosed do not exit the application
				// after a successful confirmation.
				m_ExitOnClose = false;
				DialogResult = DialogResult.OK;
			}
		}

		private void cboLicence_SelectionChanged(object sender, EventArgs e)
		{
			m_LicenceType = (LicenceType)cboLicence.Value;
			// Licence details can only be shown for the full licence.
			btnShowLicenceDetail.Enabled = m_LicenceType == LicenceType.Profi;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LicenceType _SelectedLicenceType
		{
			get { return m_LicenceType; }
		}

		private void LicenceDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a cancelled close, such as the window's close box, exits the application here.
			if (DialogResult == DialogResult.Cancel)
			{
				if(m_ExitOnClose)
					Application.Exit();
			}
		}

		private void LicenceDialog_Load(object sender, EventArgs e)
		{
			this.BringToFront();
			this.Activate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceDialog));
			this.btnLoadLicenceFromFile = new UltraButton2();
			this.btnShowLicenceDetail = new UltraButton2();
			this.lblText = new Infragistics.Win.Misc.UltraLabel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.pbDialogLogo = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.btnOk = new UltraButton2();
			this.cboLicence = new ComboEditor();
			this.SuspendLayout();
			// 
			// btnLoadLicenceFromFile
			// 
			this.btnLoadLicenceFromFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnLoadLicenceFromFile.Location = new System.Drawing.Point(12, 212);
			this.btnLoadLicenceFromFile.Name = "btnLoadLicenceFromFile";
			this.btnLoadLicenceFromFile.ShowFocusRect = false;
			this.btnLoadLicenceFromFile.ShowOutline = false;
			this.btnLoadLicenceFromFile.Size = new System.Drawing.Size(150, 30);
			this.btnLoadLicenceFromFile.TabIndex = 2;
			this.btnLoadLicenceFromFile.Text = "Načíst licenci ze souboru";
			this.btnLoadLicenceFromFile.Click += new System.EventHandler(this.btnLoadLicenceFromFile_Click);
			// 
			// btnShowLicenceDetail
			// 
			this.btnShowLicenceDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnShowLicenceDetail.Location = new System.Drawing.Point(168, 212);
			this.btnShowLicenceDetail.Name = "btnShowLicenceDetail";
			this.btnShowLicenceDetail.ShowFocusRect = false;
			this.btnShowLicenceDetail.ShowOutline = false;
			this.btnShowLicenceDetail.Size = new System.Drawing.Size(150, 30);
			this.btnShowLicenceDetail.TabIndex = 3;
			this.btnShowLicenceDetail.Text = "Informace o licenci";
			this.btnShowLicenceDetail.Click += new System.EventHandler(this.btnShowLicenceDetail_Click);
			// 
			// lblText
			// 
			this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.ForeColor = System.Drawing.Color.SteelBlue;
			appearance1.TextHAlignAsString = "Left";
			appearance1.TextVAlignAsString = "Middle";
			this.lblText.Appearance = appearance1;
			this.lblText.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
			this.lblText.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblText.Location = new System.Drawing.Point(12, 106);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(470, 54);
			this.lblText.TabIndex = 1;
			this.lblText.Text = "Zkušební licenci (verze Trial) lze používat pouze po omezenou dobu 30 dní. Komerční licence (verze Profi) není funkčně časově omezna.";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "lic";
			this.openFileDialog1.Filter = "Licence *.lic|*.lic|Všechny subory *.*|*.*";
			this.openFileDialog1.RestoreDirectory = true;
			// 
			// pbDialogLogo
			// 
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.pbDialogLogo.Appearance = appearance2;
			this.pbDialogLogo.BackColor = System.Drawing.Color.White;
			this.pbDialogLogo.BorderShadowColor = System.Drawing.Color.Empty;
			this.pbDialogLogo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pbDialogLogo.Image = resources.GetObject("pbDialogLogo.Image");
			this.pbDialogLogo.Location = new System.Drawing.Point(0, 0);
			this.pbDialogLogo.Name = "pbDialogLogo";
			this.pbDialogLogo.Size = new System.Drawing.Size(494, 100);
			this.pbDialogLogo.TabIndex = 11;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(392, 212);
			this.btnOk.Name = "btnOk";
			this.btnOk.ShowFocusRect = false;
			this.btnOk.ShowOutline = false;
			this.btnOk.Size = new System.Drawing.Size(90, 30);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cboLicence
			// 
			this.cboLicence.AlignmentRight = false;
			this.cboLicence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboLicence.BackColor = System.Drawing.Color.Transparent;
			this.cboLicence.ControlHeight = 21;
			this.cboLicence.ControlWidth = 306;
			this.cboLicence.HorizontalOrientation = true;
			this.cboLicence.LabelText = "Licence:";
			this.cboLicence.LabelWidth = 50;
			this.cboLicence.Location = new System.Drawing.Point(12, 166);
			this.cboLicence.Name = "cboLicence";
			this.cboLicence.Size = new System.Drawing.Size(306, 21);
			this.cboLicence.TabIndex = 1;
			this.cboLicence.SelectionChanged += new System.EventHandler<System.EventArgs>(this.cboLicence_SelectionChanged);
			// 
			// LicenceDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(494, 254);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.cboLicence);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnShowLicenceDetail);
			this.Controls.Add(this.btnLoadLicenceFromFile);
			this.Controls.Add(this.pbDialogLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenceDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Licence";
			this.Load += new System.EventHandler(this.LicenceDialog_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LicenceDialog_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LicenceDialog_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
