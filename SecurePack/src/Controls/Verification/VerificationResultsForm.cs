/*
 * Shows the outcome of one verification in a resizable modal window, with a close button. The
 * result is handed in through the _MultipleVerificationResult setter, which passes it to the
 * embedded VerificationPanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using SecurePackLibrary.Verification;
using Infragistics.Win.Printing;
using Infragistics.Win;

namespace SecurePack.Controls.Verification
{
	public class VerificationResultsForm : SForm
	{
		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraPanel pnlButtonsPanel;
		private Infragistics.Win.Misc.UltraLabel lblVisualDelimiter;
		private UltraButton2 btnOk;
		private VerificationPanel verificationPanel1;

		public VerificationResultsForm()
		{
			InitializeComponent();

			verificationPanel1._AllowContextMenuGlobalItems = false;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MultipleVerification _MultipleVerificationResult
		{
			set
			{
				// null clears the panel. Any other result is wrapped in a one-element list,
				// because the panel takes a list.
				if (value == null)
				{
					verificationPanel1._MultipleVerificationData = null;
				}
				else
				{
					List<MultipleVerification> lst = new List<MultipleVerification>();
					lst.Add(value);
					verificationPanel1._MultipleVerificationData = lst;
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Sets OK before closing, so the caller of ShowDialog gets OK instead of Cancel.
			DialogResult = DialogResult.OK;

			this.Close();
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
			this.pnlButtonsPanel = new Infragistics.Win.Misc.UltraPanel();
			this.lblVisualDelimiter = new Infragistics.Win.Misc.UltraLabel();
			this.btnOk = new UltraButton2();
			this.verificationPanel1 = new VerificationPanel();
			this.pnlButtonsPanel.ClientArea.SuspendLayout();
			this.pnlButtonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlButtonsPanel
			// 
			this.pnlButtonsPanel.ClientArea.Controls.Add(this.lblVisualDelimiter);
			this.pnlButtonsPanel.ClientArea.Controls.Add(this.btnOk);
			this.pnlButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtonsPanel.Location = new System.Drawing.Point(0, 614);
			this.pnlButtonsPanel.Name = "pnlButtonsPanel";
			this.pnlButtonsPanel.Size = new System.Drawing.Size(884, 50);
			this.pnlButtonsPanel.TabIndex = 1;
			// 
			// lblVisualDelimiter
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(178)))), ((int)(((byte)(227)))));
			this.lblVisualDelimiter.Appearance = appearance1;
			this.lblVisualDelimiter.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblVisualDelimiter.Location = new System.Drawing.Point(0, 0);
			this.lblVisualDelimiter.Name = "lblVisualDelimiter";
			this.lblVisualDelimiter.Size = new System.Drawing.Size(884, 1);
			this.lblVisualDelimiter.TabIndex = 7;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(782, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.ShowFocusRect = false;
			this.btnOk.Size = new System.Drawing.Size(90, 30);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Zavřít";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// verificationPanel1
			// 
			this.verificationPanel1._AllowContextMenuGlobalItems = false;
			this.verificationPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.verificationPanel1.Location = new System.Drawing.Point(0, 0);
			this.verificationPanel1.Name = "verificationPanel1";
			this.verificationPanel1.Size = new System.Drawing.Size(884, 614);
			this.verificationPanel1.TabIndex = 2;
			// 
			// VerificationResultsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 664);
			this.Controls.Add(this.verificationPanel1);
			this.Controls.Add(this.pnlButtonsPanel);
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "VerificationResultsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Výsledek ověření";
			this.pnlButtonsPanel.ClientArea.ResumeLayout(false);
			this.pnlButtonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
