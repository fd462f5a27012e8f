/*
 * A fixed-size window filled by one conversion settings control, which is given a conversion type
 * and loaded from the database when the window is built. When the user closes the window it is
 * hidden rather than closed, so the same instance keeps its settings and can be shown again or
 * read through GetInfo.
 */
using System.Windows.Forms;
using AutorizovanaKonverze.Global.Service;

namespace AutorizovanaKonverze.GUI
{
	/// <summary>
	/// Summary description for MoreDetailsDialog.
	/// </summary>
	public class MoreDetailsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private AutorizovanaKonverze.GUI.Controls.ConversionSettingsCtrl conversionSettings;

		public MoreDetailsDialog(Global.eConversionType type)
		{
			InitializeComponent();

			// This replaces the None type that InitializeComponent assigns, so it has to run after
			// that call.
			conversionSettings.ConversionType = type;
			conversionSettings.LoadFromDb();
		}

		public ConversionInfo GetInfo()
		{
			// This still works after the user has closed the window, because the window was only
			// hidden.
			return conversionSettings.GetConversionInfo();
		}

		private void MoreDetailsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(e.CloseReason == CloseReason.UserClosing)
			{
				// Cancelling keeps the form and its control alive. Any other close reason falls
				// through and closes the form normally.
				e.Cancel = true;
				this.Hide();
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
            this.conversionSettings = new AutorizovanaKonverze.GUI.Controls.ConversionSettingsCtrl();
            this.SuspendLayout();
            // 
            // conversionSettings
            // 
            this.conversionSettings.ConversionType = Global.eConversionType.None;
            this.conversionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionSettings.Location = new System.Drawing.Point(0, 0);
            this.conversionSettings.Name = "conversionSettings";
            this.conversionSettings.Size = new System.Drawing.Size(642, 224);
            this.conversionSettings.TabIndex = 0;
            // 
            // MoreDetailsDialog
            // 
            this.ClientSize = new System.Drawing.Size(642, 224);
            this.Controls.Add(this.conversionSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MoreDetailsDialog";
            this.Text = "Detail";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MoreDetailsDialog_FormClosing);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
