/*
 * A panel that chooses how connections are made: system proxy settings, no proxy, or a custom
 * proxy. The custom proxy's URL and credentials are enabled only while that option is checked. The
 * _ProxyConfiguration getter and setter convert between the three radio buttons and a
 * ConnectionConfig. ValidateForm checks the custom fields before a caller accepts the values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SecurePack.Controls.Sign
{
    /// <summary>
    /// Nastavení připojení (ConnectionConfig): systémová proxy, bez proxy, nebo vlastní proxy
    /// s adresou a autentizací (ProxyCredentials).
    /// </summary>
    public class ProxyConfig : UserControl
    {
        private RadioButton rbFromIE;
        private RadioButton rbNoProxy;
        private RadioButton rbCustomProxy;
        private TextEditor tbCustomProxyURL;
        private ProxyCredentials proxyCredentials1;

        public ProxyConfig()
        {
            InitializeComponent();
            HandleControls();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConnectionConfig _ProxyConfiguration
        {
            get
            {
                var config = new ConnectionConfig();
                // Custom proxy is checked first, then no proxy; if no button is checked, the
                // result falls back to fromIE.
                if (rbCustomProxy.Checked)
                    config.ConnectionType = ConnectionType.customProxy;
                else if (rbNoProxy.Checked)
                    config.ConnectionType = ConnectionType.noProxy;
                else
                    config.ConnectionType = ConnectionType.fromIE;
                // The URL and credentials are returned whatever the connection type, so values
                // typed for a custom proxy are kept when another option is chosen.
                config.CustomProxyURL = tbCustomProxyURL.Value;
                config.ProxySettings = proxyCredentials1._Credentials;
                return config;
            }
            set
            {
                rbFromIE.Checked = value.ConnectionType == ConnectionType.fromIE;
                rbNoProxy.Checked = value.ConnectionType == ConnectionType.noProxy;
                rbCustomProxy.Checked = value.ConnectionType == ConnectionType.customProxy;
                tbCustomProxyURL.Value = value.CustomProxyURL;
                proxyCredentials1._Credentials = value.ProxySettings;
                HandleControls();
            }
        }

        /// <summary>
        /// Kontrola zadaných hodnot vlastní proxy.
        /// </summary>
        public bool ValidateForm()
        {
            // The other options need no input, so they always pass.
            if (!rbCustomProxy.Checked)
                return true;
            // An empty URL stops validation with a warning before the credentials are checked.
            if (string.IsNullOrEmpty(tbCustomProxyURL.Value))
            {
                MessageBox.Show("Není zadána adresa proxy serveru.", "Nastavení proxy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return proxyCredentials1.ValidateForm();
        }

        private void HandleControls()
        {
            tbCustomProxyURL.Enabled = proxyCredentials1.Enabled = rbCustomProxy.Checked;
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            HandleControls();
        }

        private RadioButton NewOption(string text, int top)
        {
            var rb = new RadioButton { Text = text, Location = new Point(3, top), Size = new Size(500, 21), BackColor = Color.Transparent };
            rb.CheckedChanged += new EventHandler(this.Option_CheckedChanged);
            return rb;
        }

        /// <summary>
        /// The URL field and credentials are created before rbFromIE is checked, because checking
        /// it raises CheckedChanged and HandleControls then touches both.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.rbFromIE = NewOption("Použít nastavení proxy ze systému", 3);
            this.rbNoProxy = NewOption("Nepoužívat proxy server", 27);
            this.rbCustomProxy = NewOption("Použít vlastní proxy server", 51);
            this.tbCustomProxyURL = new TextEditor
            {
                BackColor = Color.Transparent,
                LabelText = "Adresa proxy:",
                LabelWidth = 100,
                ControlWidth = 450,
                ControlHeight = 21,
                Location = new Point(23, 77)
            };
            this.proxyCredentials1 = new ProxyCredentials { Location = new Point(23, 104) };
            this.rbFromIE.Checked = true;
            this.Controls.Add(this.rbFromIE);
            this.Controls.Add(this.rbNoProxy);
            this.Controls.Add(this.rbCustomProxy);
            this.Controls.Add(this.tbCustomProxyURL);
            this.Controls.Add(this.proxyCredentials1);
            this.BackColor = Color.Transparent;
            this.Name = "ProxyConfig";
            this.Size = new Size(638, 246);
            this.ResumeLayout(false);
        }
    }
}
