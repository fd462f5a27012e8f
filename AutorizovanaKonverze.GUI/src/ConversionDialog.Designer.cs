using AutorizovanaKonverze.Global;
namespace AutorizovanaKonverze.GUI
{
    partial class ConversionDialog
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FileName", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GUID");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.FormBase_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.pnFiles = new Infragistics.Win.Misc.UltraPanel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.showFileBtn = new Infragistics.Win.Misc.UltraButton();
            this.btnScanFile = new Infragistics.Win.Misc.UltraButton();
            this.btnAddFile = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnStartConversionAll = new Infragistics.Win.Misc.UltraButton();
            this.btnConvert = new Infragistics.Win.Misc.UltraButton();
            this.pbConversion = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.gridFiles = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.pnFileDetail = new Infragistics.Win.Misc.UltraPanel();
            this.fileDetail = new AutorizovanaKonverze.GUI.Controls.FileDetailCtrl();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.btnGlobalSettings = new Infragistics.Win.Misc.UltraButton();
            this.conversionDialogContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.konvertovatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazitSouborToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FormBase_Fill_Panel.ClientArea.SuspendLayout();
            this.FormBase_Fill_Panel.SuspendLayout();
            this.pnFiles.ClientArea.SuspendLayout();
            this.pnFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            this.pnFileDetail.ClientArea.SuspendLayout();
            this.pnFileDetail.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.conversionDialogContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormBase_Fill_Panel
            // 
            // 
            // FormBase_Fill_Panel.ClientArea
            // 
            this.FormBase_Fill_Panel.ClientArea.Controls.Add(this.pnFiles);
            this.FormBase_Fill_Panel.ClientArea.Controls.Add(this.pnFileDetail);
            this.FormBase_Fill_Panel.ClientArea.Controls.Add(this.ultraPanel1);
            this.FormBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormBase_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.FormBase_Fill_Panel.Name = "FormBase_Fill_Panel";
            this.FormBase_Fill_Panel.Size = new System.Drawing.Size(639, 537);
            this.FormBase_Fill_Panel.TabIndex = 1;
            // 
            // pnFiles
            // 
            // 
            // pnFiles.ClientArea
            // 
            this.pnFiles.ClientArea.Controls.Add(this.btnClose);
            this.pnFiles.ClientArea.Controls.Add(this.showFileBtn);
            this.pnFiles.ClientArea.Controls.Add(this.btnScanFile);
            this.pnFiles.ClientArea.Controls.Add(this.btnAddFile);
            this.pnFiles.ClientArea.Controls.Add(this.btnDelete);
            this.pnFiles.ClientArea.Controls.Add(this.btnStartConversionAll);
            this.pnFiles.ClientArea.Controls.Add(this.btnConvert);
            this.pnFiles.ClientArea.Controls.Add(this.pbConversion);
            this.pnFiles.ClientArea.Controls.Add(this.gridFiles);
            this.pnFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnFiles.Location = new System.Drawing.Point(0, 315);
            this.pnFiles.Name = "pnFiles";
            this.pnFiles.Size = new System.Drawing.Size(639, 222);
            this.pnFiles.TabIndex = 17;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(527, 191);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "Ukončit";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // showFileBtn
            // 
            this.showFileBtn.Location = new System.Drawing.Point(527, 67);
            this.showFileBtn.Name = "showFileBtn";
            this.showFileBtn.Size = new System.Drawing.Size(100, 25);
            this.showFileBtn.TabIndex = 14;
            this.showFileBtn.Text = "Zobrazit soubor";
            this.showFileBtn.Click += new System.EventHandler(this.showFileBtn_Click);
            // 
            // btnScanFile
            // 
            this.btnScanFile.Location = new System.Drawing.Point(527, 160);
            this.btnScanFile.Name = "btnScanFile";
            this.btnScanFile.Size = new System.Drawing.Size(100, 25);
            this.btnScanFile.TabIndex = 13;
            this.btnScanFile.Text = "Scan";
            this.btnScanFile.Click += new System.EventHandler(this.btnScanFile_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(527, 5);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(100, 25);
            this.btnAddFile.TabIndex = 2;
            this.btnAddFile.Text = "Přidat soubor";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(527, 36);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Odebrat soubor";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnStartConversionAll
            // 
            this.btnStartConversionAll.Location = new System.Drawing.Point(527, 129);
            this.btnStartConversionAll.Name = "btnStartConversionAll";
            this.btnStartConversionAll.Size = new System.Drawing.Size(100, 25);
            this.btnStartConversionAll.TabIndex = 5;
            this.btnStartConversionAll.Text = "Konvertovat vše";
            this.btnStartConversionAll.Click += new System.EventHandler(this.btnStartConversionAll_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(527, 98);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(100, 25);
            this.btnConvert.TabIndex = 4;
            this.btnConvert.Text = "Konvertovat";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // pbConversion
            // 
            this.pbConversion.Location = new System.Drawing.Point(10, 191);
            this.pbConversion.Name = "pbConversion";
            this.pbConversion.Size = new System.Drawing.Size(500, 25);
            this.pbConversion.TabIndex = 12;
            this.pbConversion.Text = "[Formatted]";
            // 
            // gridFiles
            // 
            this.gridFiles.AllowDrop = true;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this.gridFiles.DisplayLayout.Appearance = appearance1;
            this.gridFiles.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn7.Header.Caption = "Název souboru";
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.Width = 306;
            ultraGridColumn8.Header.Caption = "Stav";
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Width = 175;
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn9.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.gridFiles.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridFiles.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridFiles.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridFiles.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.Empty;
            this.gridFiles.DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.Empty;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridFiles.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridFiles.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridFiles.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridFiles.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridFiles.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridFiles.DisplayLayout.MaxColScrollRegions = 1;
            this.gridFiles.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridFiles.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            this.gridFiles.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridFiles.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridFiles.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.gridFiles.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridFiles.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridFiles.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.gridFiles.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridFiles.DisplayLayout.Override.CellAppearance = appearance6;
            this.gridFiles.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridFiles.DisplayLayout.Override.CellPadding = 0;
            this.gridFiles.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.None;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.gridFiles.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            this.gridFiles.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.gridFiles.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.gridFiles.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            this.gridFiles.DisplayLayout.Override.RowAppearance = appearance9;
            this.gridFiles.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridFiles.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
            this.gridFiles.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Both;
            this.gridFiles.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridFiles.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridFiles.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.Horizontal;
            this.gridFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridFiles.Location = new System.Drawing.Point(10, 5);
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.Size = new System.Drawing.Size(500, 180);
            this.gridFiles.TabIndex = 7;
            this.gridFiles.Text = "ultraGrid1";
            this.gridFiles.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridFiles_AfterSelectChange);
            this.gridFiles.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridFiles_BeforeSelectChange);
            this.gridFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragDrop);
            this.gridFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.DragEnter);
            this.gridFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridFiles_MouseClick);
            // 
            // pnFileDetail
            // 
            // 
            // pnFileDetail.ClientArea
            // 
            this.pnFileDetail.ClientArea.Controls.Add(this.fileDetail);
            this.pnFileDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFileDetail.Location = new System.Drawing.Point(0, 35);
            this.pnFileDetail.Name = "pnFileDetail";
            this.pnFileDetail.Size = new System.Drawing.Size(639, 280);
            this.pnFileDetail.TabIndex = 16;
            // 
            // fileDetail
            // 
            this.fileDetail.ConversionType = AutorizovanaKonverze.Global.eConversionType.LE;
            this.fileDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileDetail.Location = new System.Drawing.Point(0, 0);
            this.fileDetail.Name = "fileDetail";
            this.fileDetail.Size = new System.Drawing.Size(639, 280);
            this.fileDetail.TabIndex = 15;
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.btnGlobalSettings);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(639, 35);
            this.ultraPanel1.TabIndex = 5;
            // 
            // btnGlobalSettings
            // 
            this.btnGlobalSettings.Location = new System.Drawing.Point(15, 5);
            this.btnGlobalSettings.Name = "btnGlobalSettings";
            this.btnGlobalSettings.Size = new System.Drawing.Size(115, 25);
            this.btnGlobalSettings.TabIndex = 1;
            this.btnGlobalSettings.Text = "Globální nastavení";
            this.btnGlobalSettings.Click += new System.EventHandler(this.btnGlobalSettings_Click);
            // 
            // conversionDialogContextMenu
            // 
            this.conversionDialogContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.konvertovatToolStripMenuItem,
            this.zobrazitSouborToolStripMenuItem});
            this.conversionDialogContextMenu.Name = "conversionDialogContextMenu";
            this.conversionDialogContextMenu.Size = new System.Drawing.Size(158, 70);
            // 
            // konvertovatToolStripMenuItem
            // 
            this.konvertovatToolStripMenuItem.Name = "konvertovatToolStripMenuItem";
            this.konvertovatToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.konvertovatToolStripMenuItem.Text = "Konvertovat";
            this.konvertovatToolStripMenuItem.Click += new System.EventHandler(this.konvertovatToolStripMenuItem_Click);
            // 
            // zobrazitSouborToolStripMenuItem
            // 
            this.zobrazitSouborToolStripMenuItem.Name = "zobrazitSouborToolStripMenuItem";
            this.zobrazitSouborToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.zobrazitSouborToolStripMenuItem.Text = "Zobrazit soubor";
            this.zobrazitSouborToolStripMenuItem.Click += new System.EventHandler(this.zobrazitSouborToolStripMenuItem_Click);
            // 
            // ConversionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 537);
            this.Controls.Add(this.FormBase_Fill_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Konverze z listinné do elektronické podoby";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dialog_FormClosing);
            this.Shown += new System.EventHandler(this.ConversionDialog_Shown);
            this.FormBase_Fill_Panel.ClientArea.ResumeLayout(false);
            this.FormBase_Fill_Panel.ResumeLayout(false);
            this.pnFiles.ClientArea.ResumeLayout(false);
            this.pnFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            this.pnFileDetail.ClientArea.ResumeLayout(false);
            this.pnFileDetail.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.conversionDialogContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel FormBase_Fill_Panel;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.Misc.UltraButton btnAddFile;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridFiles;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar pbConversion;
        private Infragistics.Win.Misc.UltraButton btnStartConversionAll;
        private Infragistics.Win.Misc.UltraButton btnConvert;
        private Controls.FileDetailCtrl fileDetail;

        private Infragistics.Win.Misc.UltraButton btnGlobalSettings;
        private Infragistics.Win.Misc.UltraPanel pnFileDetail;
        private Infragistics.Win.Misc.UltraPanel pnFiles;
        private System.Windows.Forms.ContextMenuStrip conversionDialogContextMenu;
        private System.Windows.Forms.ToolStripMenuItem konvertovatToolStripMenuItem;
        private Infragistics.Win.Misc.UltraButton btnScanFile;
        private Infragistics.Win.Misc.UltraButton showFileBtn;
        private System.Windows.Forms.ToolStripMenuItem zobrazitSouborToolStripMenuItem;
        private Infragistics.Win.Misc.UltraButton btnClose;
    }
}
