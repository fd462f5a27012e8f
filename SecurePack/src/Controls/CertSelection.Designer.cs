using SecurePackLibrary;
namespace SecurePack.Controls
{
    partial class CertSelection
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.optCertFromStore = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.btnBrowse = new SecurePack.Controls.UltraButton2();
            this.optCertFromFile = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.pnlCertFromFileControls = new Infragistics.Win.Misc.UltraPanel();
            this.tbCertFilePath = new SecurePack.Controls.TextEditor();
            this.tbCertFilePassword = new SecurePack.Controls.TextEditor();
            this.pnlCertFromStoreControls = new Infragistics.Win.Misc.UltraPanel();
            this.certSelectionGrid1 = new SecurePack.Controls.CertSelectionGrid();
            this.ultraPrintDocument1 = new Infragistics.Win.Printing.UltraPrintDocument(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.optCertFromStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optCertFromFile)).BeginInit();
            this.pnlCertFromFileControls.ClientArea.SuspendLayout();
            this.pnlCertFromFileControls.SuspendLayout();
            this.pnlCertFromStoreControls.ClientArea.SuspendLayout();
            this.pnlCertFromStoreControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Certifikáty s privátním klíčem|*.pfx; *.p12";
            this.openFileDialog1.RestoreDirectory = true;
            this.openFileDialog1.SupportMultiDottedExtensions = true;
            this.openFileDialog1.Title = "Vyberte soubor s certifikátem";
            // 
            // optCertFromStore
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance1.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.optCertFromStore.Appearance = appearance1;
            this.optCertFromStore.BackColor = System.Drawing.Color.Transparent;
            this.optCertFromStore.BackColorInternal = System.Drawing.Color.Transparent;
            this.optCertFromStore.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optCertFromStore.Dock = System.Windows.Forms.DockStyle.Top;
            this.optCertFromStore.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            valueListItem2.DataValue = "";
            valueListItem2.DisplayText = "Vybrat certifikát z úložiště";
            this.optCertFromStore.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem2});
            this.optCertFromStore.ItemSpacingVertical = 10;
            this.optCertFromStore.Location = new System.Drawing.Point(0, 0);
            this.optCertFromStore.Name = "optCertFromStore";
            this.optCertFromStore.Size = new System.Drawing.Size(561, 25);
            this.optCertFromStore.TabIndex = 0;
            this.optCertFromStore.ValueChanged += new System.EventHandler(this.optCertFromStore_ValueChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(394, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(90, 30);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "Procházet...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // optCertFromFile
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance2.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.optCertFromFile.Appearance = appearance2;
            this.optCertFromFile.BackColor = System.Drawing.Color.Transparent;
            this.optCertFromFile.BackColorInternal = System.Drawing.Color.Transparent;
            this.optCertFromFile.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optCertFromFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.optCertFromFile.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            valueListItem1.DataValue = "";
            valueListItem1.DisplayText = "Vybrat certifikát uložený v souboru";
            this.optCertFromFile.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1});
            this.optCertFromFile.ItemSpacingVertical = 10;
            this.optCertFromFile.Location = new System.Drawing.Point(0, 256);
            this.optCertFromFile.Name = "optCertFromFile";
            this.optCertFromFile.Size = new System.Drawing.Size(561, 25);
            this.optCertFromFile.TabIndex = 6;
            this.optCertFromFile.ValueChanged += new System.EventHandler(this.optCertFromFile_ValueChanged);
            // 
            // pnlCertFromFileControls
            // 
            this.pnlCertFromFileControls.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.pnlCertFromFileControls.ClientArea.Controls.Add(this.tbCertFilePath);
            this.pnlCertFromFileControls.ClientArea.Controls.Add(this.tbCertFilePassword);
            this.pnlCertFromFileControls.ClientArea.Controls.Add(this.btnBrowse);
            this.pnlCertFromFileControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCertFromFileControls.Location = new System.Drawing.Point(0, 281);
            this.pnlCertFromFileControls.Name = "pnlCertFromFileControls";
            this.pnlCertFromFileControls.Size = new System.Drawing.Size(561, 64);
            this.pnlCertFromFileControls.TabIndex = 7;
            // 
            // tbCertFilePath
            // 
            this.tbCertFilePath.BackColor = System.Drawing.Color.Transparent;
            this.tbCertFilePath.ControlHeight = 21;
            this.tbCertFilePath.ControlWidth = 385;
            this.tbCertFilePath.LabelText = "Soubor:";
            this.tbCertFilePath.LabelWidth = 50;
            this.tbCertFilePath.Location = new System.Drawing.Point(3, 9);
            this.tbCertFilePath.Name = "tbCertFilePath";
            this.tbCertFilePath.PasswordChar = '\0';
            this.tbCertFilePath.Size = new System.Drawing.Size(385, 21);
            this.tbCertFilePath.TabIndex = 3;
            // 
            // tbCertFilePassword
            // 
            this.tbCertFilePassword.BackColor = System.Drawing.Color.Transparent;
            this.tbCertFilePassword.ControlHeight = 21;
            this.tbCertFilePassword.ControlWidth = 244;
            this.tbCertFilePassword.LabelText = "Heslo:";
            this.tbCertFilePassword.LabelWidth = 50;
            this.tbCertFilePassword.Location = new System.Drawing.Point(3, 36);
            this.tbCertFilePassword.Name = "tbCertFilePassword";
            this.tbCertFilePassword.PasswordChar = '*';
            this.tbCertFilePassword.Size = new System.Drawing.Size(244, 21);
            this.tbCertFilePassword.TabIndex = 4;
            // 
            // pnlCertFromStoreControls
            // 
            this.pnlCertFromStoreControls.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.pnlCertFromStoreControls.ClientArea.Controls.Add(this.certSelectionGrid1);
            this.pnlCertFromStoreControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCertFromStoreControls.Location = new System.Drawing.Point(0, 25);
            this.pnlCertFromStoreControls.Name = "pnlCertFromStoreControls";
            this.pnlCertFromStoreControls.Size = new System.Drawing.Size(561, 231);
            this.pnlCertFromStoreControls.TabIndex = 8;
            // 
            // certSelectionGrid1
            // 
            this.certSelectionGrid1._AllowContextMenu = false;
            this.certSelectionGrid1._AllowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.certSelectionGrid1._AllowMultiselect = false;
            this.certSelectionGrid1._AlwaysSelectRowAfterInitMode = SecurePack.Controls.UltraGrid2.RowSelectionMode.none;
            this.certSelectionGrid1._ShowGroupPanel = false;
            this.certSelectionGrid1._ShowRowCountInfo = false;
            this.certSelectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certSelectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.certSelectionGrid1.Name = "certSelectionGrid1";
            this.certSelectionGrid1.Size = new System.Drawing.Size(561, 231);
            this.certSelectionGrid1.TabIndex = 2;
            this.certSelectionGrid1.GridRowDoubleClick += new System.EventHandler<System.EventArgs>(this.certSelectionGrid1_GridRowDoubleClick);
            this.certSelectionGrid1.GridSelectionChanged += new System.EventHandler<CustomGridEventArgs>(this.certSelectionGrid1_GridSelectionChanged);
            // 
            // CertSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCertFromFileControls);
            this.Controls.Add(this.optCertFromFile);
            this.Controls.Add(this.pnlCertFromStoreControls);
            this.Controls.Add(this.optCertFromStore);
            this.Name = "CertSelection";
            this.Size = new System.Drawing.Size(561, 350);
            ((System.ComponentModel.ISupportInitialize)(this.optCertFromStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optCertFromFile)).EndInit();
            this.pnlCertFromFileControls.ClientArea.ResumeLayout(false);
            this.pnlCertFromFileControls.ResumeLayout(false);
            this.pnlCertFromStoreControls.ClientArea.ResumeLayout(false);
            this.pnlCertFromStoreControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraOptionSet optCertFromStore;
        private Controls.CertSelectionGrid certSelectionGrid1;
        private Controls.TextEditor tbCertFilePath;
        private Controls.TextEditor tbCertFilePassword;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optCertFromFile;
        private Infragistics.Win.Misc.UltraPanel pnlCertFromFileControls;
        private Infragistics.Win.Misc.UltraPanel pnlCertFromStoreControls;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Infragistics.Win.Printing.UltraPrintDocument ultraPrintDocument1;
        private SecurePack.Controls.UltraButton2 btnBrowse;
    }
}
