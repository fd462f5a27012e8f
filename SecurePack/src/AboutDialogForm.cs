using System;
using System.Windows.Forms;
using System.Diagnostics;
using SecurePackCommon;
using Infragistics.Win.UltraWinToolbars;
using SecurePack.Controls;
using SecurePack.Logic;

namespace SecurePack
{
    public partial class AboutDialogForm : SForm
    {
        private const string aboutUrl = "http://www.vendor.example/verisignit";

        public AboutDialogForm()
        {
            this.InitializeComponent();

            this.lblEmail.Value = AppInfo.Email;
            

            this.lblVersion.Text = "VerisignIT - verze " + SecurePackCommon.AssemblyInfo._ApplicationVersionWithReleaseDate;
            this.lblUrl.Text = AboutDialogForm.aboutUrl;
            
            this.lblCopyRight.Text = "Copyright © 2010 Vendor, s.r.o.";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lblUrl_Click(object sender, EventArgs e)
        {
            // Process.Start with an address string hands it to the shell's default handler; the
            // label shows the same constant, so what is displayed matches what opens.
            Process.Start(AboutDialogForm.aboutUrl);
        }
    }
}
