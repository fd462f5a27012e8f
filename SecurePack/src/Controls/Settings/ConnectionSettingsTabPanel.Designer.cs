using System.ComponentModel;
namespace SecurePack.Controls.Settings
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;

    /// <summary>
    /// Summary description for ConnectionSettingsTabPanel.
    /// </summary>
    public class ConnectionSettingsTabPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraPanel pnlContentPanel;
        private SecurePack.Controls.Sign.ProxyConfig proxyConfig1;

        public ConnectionSettingsTabPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            pnlContentPanel = new Infragistics.Win.Misc.UltraPanel();
            proxyConfig1 = new SecurePack.Controls.Sign.ProxyConfig();
            pnlContentPanel.ClientArea.SuspendLayout();
            pnlContentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // ultraLabel1
            // 
            appearance7.TextVAlignAsString = "Bottom";
            ultraLabel1.Appearance = appearance7;
            ultraLabel1.Location = new System.Drawing.Point(14, 12);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(139, 23);
            ultraLabel1.TabIndex = 8;
            ultraLabel1.Text = "Nastavení připojení:";
            // 
            // pnlContentPanel
            // 
            pnlContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BorderColor = System.Drawing.Color.SteelBlue;
            pnlContentPanel.Appearance = appearance4;
            pnlContentPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlContentPanel.ClientArea
            // 
            pnlContentPanel.ClientArea.Controls.Add(proxyConfig1);
            pnlContentPanel.Location = new System.Drawing.Point(14, 41);
            pnlContentPanel.Name = "pnlContentPanel";
            pnlContentPanel.Size = new System.Drawing.Size(672, 273);
            pnlContentPanel.TabIndex = 7;
            // 
            // proxyConfig1
            // 
            proxyConfig1.Location = new System.Drawing.Point(13, 11);
            proxyConfig1.Name = "proxyConfig1";
            proxyConfig1.Size = new System.Drawing.Size(638, 246);
            proxyConfig1.TabIndex = 0;
            // 
            // ConnectionSettingsTabPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(ultraLabel1);
            Controls.Add(pnlContentPanel);
            Name = "ConnectionSettingsTabPanel";
            Size = new System.Drawing.Size(700, 329);
            pnlContentPanel.ClientArea.ResumeLayout(false);
            pnlContentPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        #region Promenne
        /// <summary>
        /// Readonly rezim panelu
        /// </summary>
        private bool m_ReadOnlyMode;
        #endregion

        #region Vlastnosti
        /// <summary>
        /// Vlastnost nastavujici readonly mod 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Category("_SettingsPanel")]
        [Browsable(true)]
        [Description("Polozky jen pro cteni")]
        [DefaultValue(false)]
        public bool _ReadOnlyMode
        {
            set
            {
                m_ReadOnlyMode = value;
                SetReadOnlyMode(m_ReadOnlyMode);
            }
        }
        #endregion

        #region Metody
        /// <summary>
        /// Metoda ktera nastavuje controly na panelu pro jeho readonly
        /// </summary>
        /// <param name="readOnly">readonly nastaveni</param>
        private void SetReadOnlyMode(bool readOnly)
        {
            this.pnlContentPanel.Enabled = !readOnly;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConnectionConfig _ProxyConfiguration
        {
            set
            {
                this.proxyConfig1._ProxyConfiguration = value;
            }
            get
            {
                return this.proxyConfig1._ProxyConfiguration;
            }
        }
        #endregion

       
    }
}
