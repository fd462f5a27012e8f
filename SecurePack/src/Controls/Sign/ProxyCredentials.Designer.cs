namespace SecurePack.Controls.Sign
{
    partial class ProxyCredentials
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.optCustomProxyAuth = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.tbCustomPass = new TextEditor();
            this.tbCustomName = new TextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.optCustomProxyAuth)).BeginInit();
            this.SuspendLayout();
            // 
            // optCustomProxyAuth
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance1.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.optCustomProxyAuth.Appearance = appearance1;
            this.optCustomProxyAuth.BackColor = System.Drawing.Color.Transparent;
            this.optCustomProxyAuth.BackColorInternal = System.Drawing.Color.Transparent;
            this.optCustomProxyAuth.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optCustomProxyAuth.CheckedIndex = 0;
            this.optCustomProxyAuth.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = "rbWinAuth";
            valueListItem1.DisplayText = "Autentizovat nastavením z Windows (použít uživatelské jméno a heslo)";
            valueListItem2.DataValue = "rbNoAuth";
            valueListItem2.DisplayText = "Nepoužívat autentizaci";
            valueListItem3.DataValue = "rbCustomAuth";
            valueListItem3.DisplayText = "Používat vlastní autentifikaci";
            this.optCustomProxyAuth.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.optCustomProxyAuth.ItemSpacingVertical = 10;
            this.optCustomProxyAuth.Location = new System.Drawing.Point(3, 3);
            this.optCustomProxyAuth.Name = "optCustomProxyAuth";
            this.optCustomProxyAuth.Size = new System.Drawing.Size(375, 71);
            this.optCustomProxyAuth.TabIndex = 0;
            this.optCustomProxyAuth.Text = "Autentizovat nastavením z Windows (použít uživatelské jméno a heslo)";
            this.optCustomProxyAuth.ValueChanged += new System.EventHandler(this.optCustomProxyAuth_ValueChanged);
            // 
            // tbCustomPass
            // 
            this.tbCustomPass.BackColor = System.Drawing.Color.Transparent;
            this.tbCustomPass.ControlHeight = 21;
            this.tbCustomPass.ControlWidth = 281;
            this.tbCustomPass.Enabled = false;
            this.tbCustomPass.LabelText = "Heslo:";
            this.tbCustomPass.Location = new System.Drawing.Point(3, 107);
            this.tbCustomPass.Name = "tbCustomPass";
            this.tbCustomPass.PasswordChar = '*';
            this.tbCustomPass.Size = new System.Drawing.Size(281, 21);
            this.tbCustomPass.TabIndex = 2;
            // 
            // tbCustomName
            // 
            this.tbCustomName.BackColor = System.Drawing.Color.Transparent;
            this.tbCustomName.ControlHeight = 21;
            this.tbCustomName.ControlWidth = 281;
            this.tbCustomName.Enabled = false;
            this.tbCustomName.LabelText = "Jméno:";
            this.tbCustomName.Location = new System.Drawing.Point(3, 80);
            this.tbCustomName.Name = "tbCustomName";
            this.tbCustomName.PasswordChar = '\0';
            this.tbCustomName.Size = new System.Drawing.Size(281, 21);
            this.tbCustomName.TabIndex = 1;
            // 
            // ProxyCredentials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbCustomPass);
            this.Controls.Add(this.tbCustomName);
            this.Controls.Add(this.optCustomProxyAuth);
            this.Name = "ProxyCredentials";
            this.Size = new System.Drawing.Size(381, 134);
            ((System.ComponentModel.ISupportInitialize)(this.optCustomProxyAuth)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraOptionSet optCustomProxyAuth;
        private TextEditor tbCustomName;
        private TextEditor tbCustomPass;



    }
}
