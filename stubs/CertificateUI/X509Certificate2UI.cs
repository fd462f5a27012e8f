// Stand-in for the Windows certificate dialog (cryptui.dll behind X509Certificate2UI), which Mono does
// not implement: its DisplayCertificate throws NotImplementedException. Compiled into the parts that show
// a certificate's detail (002, 008, 009), this class is used there in place of the framework's one: a
// plain read-only window with the certificate's fields and an OK button.
using System.Drawing;
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    internal static class X509Certificate2UI
    {
        public static void DisplayCertificate(X509Certificate2 certificate)
        {
            DisplayCertificate(certificate, IntPtr.Zero);
        }

        public static void DisplayCertificate(X509Certificate2 certificate, IntPtr hwndParent)
        {
            using (var form = new Form { Text = "Certifikát", ClientSize = new Size(560, 420), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = certificate.ToString(true) });
                form.Controls.Add(ok);
                form.AcceptButton = form.CancelButton = ok;
                form.ShowDialog(hwndParent == IntPtr.Zero ? null : Control.FromHandle(hwndParent));
            }
        }
    }
}
