namespace AutorizovanaKonverze.GUI.Controls
{
    partial class ConversionBook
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
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn idKonverze = new Infragistics.Win.UltraWinGrid.UltraGridColumn("idKonverze");
            Infragistics.Win.UltraWinGrid.UltraGridColumn poradoveCislo = new Infragistics.Win.UltraWinGrid.UltraGridColumn("poradoveCislo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn organizacniJednotka = new Infragistics.Win.UltraWinGrid.UltraGridColumn("organizacniJednotka");
            Infragistics.Win.UltraWinGrid.UltraGridColumn datumKonverze = new Infragistics.Win.UltraWinGrid.UltraGridColumn("datumKonverze");
            Infragistics.Win.UltraWinGrid.UltraGridColumn vstupniDokument = new Infragistics.Win.UltraWinGrid.UltraGridColumn("vstupniDokument");
            Infragistics.Win.UltraWinGrid.UltraGridColumn datumSepsani = new Infragistics.Win.UltraWinGrid.UltraGridColumn("datumSepsani");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uzivatel = new Infragistics.Win.UltraWinGrid.UltraGridColumn("uzivatel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn poznamka = new Infragistics.Win.UltraWinGrid.UltraGridColumn("poznamka");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.bookOfConversionsELContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.novaKonverze_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazitDetail_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smazat_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.zobrazitSoubor_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conversionBookGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.bookOfConversionsELContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.conversionBookGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // bookOfConversionsLEContextMenu
            // 
            this.bookOfConversionsELContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.novaKonverze_ToolStripMenuItem,
            this.zobrazitDetail_ToolStripMenuItem,
            this.smazat_ToolStripMenuItem,
            this.toolStripSeparator1,
            this.zobrazitSoubor_ToolStripMenuItem});
            this.bookOfConversionsELContextMenu.Name = "bookOfConversionsLEContextMenu";
            this.bookOfConversionsELContextMenu.Size = new System.Drawing.Size(168, 98);
            // 
            // novaKonverze_ToolStripMenuItem
            // 
            this.novaKonverze_ToolStripMenuItem.Name = "novaKonverze_ToolStripMenuItem";
            this.novaKonverze_ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.novaKonverze_ToolStripMenuItem.Text = "Nová konverze EL";
            this.novaKonverze_ToolStripMenuItem.Click += new System.EventHandler(this.novaKonverze_ToolStripMenuItem_Click);
            // 
            // zobrazitDetail_ToolStripMenuItem
            // 
            this.zobrazitDetail_ToolStripMenuItem.Name = "zobrazitDetail_ToolStripMenuItem";
            this.zobrazitDetail_ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.zobrazitDetail_ToolStripMenuItem.Text = "Zobrazit detail";
            this.zobrazitDetail_ToolStripMenuItem.Click += new System.EventHandler(this.zobrazitDetail_ToolStripMenuItem_Click);
            // 
            // smazat_ToolStripMenuItem
            // 
            this.smazat_ToolStripMenuItem.Name = "smazat_ToolStripMenuItem";
            this.smazat_ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.smazat_ToolStripMenuItem.Text = "Smazat";
            this.smazat_ToolStripMenuItem.Click += new System.EventHandler(this.smazat_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // zobrazitSoubor_ToolStripMenuItem
            // 
            this.zobrazitSoubor_ToolStripMenuItem.Name = "zobrazitSoubor_ToolStripMenuItem";
            this.zobrazitSoubor_ToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.zobrazitSoubor_ToolStripMenuItem.Text = "Zobrazit soubor";
            this.zobrazitSoubor_ToolStripMenuItem.Click += new System.EventHandler(this.zobrazitSoubor_ToolStripMenuItem_Click);
            // 
            // conversionBookGrid
            // 

            this.conversionBookGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.conversionBookGrid.DataMember = null;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.conversionBookGrid.DisplayLayout.Appearance = appearance1;
            this.conversionBookGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            idKonverze.Header.VisiblePosition = 0;
            idKonverze.Hidden = true;
            poradoveCislo.Header.Caption = "Pořadové číslo";
            poradoveCislo.Header.VisiblePosition = 1;
            poradoveCislo.Width = 96;
            organizacniJednotka.Header.Caption = "Žadatel";
            organizacniJednotka.Header.VisiblePosition = 2;
            organizacniJednotka.Width = 162;
            datumKonverze.Header.Caption = "Datum konverze";
            datumKonverze.Header.VisiblePosition = 3;
            datumKonverze.Width = 95;
            vstupniDokument.Header.Caption = "Vstupní dokument";
            vstupniDokument.Header.VisiblePosition = 4;
            vstupniDokument.Width = 108;
            datumSepsani.Header.Caption = "Datum sepsání";
            datumSepsani.Header.VisiblePosition = 5;
            uzivatel.Header.Caption = "Uživatel";
            uzivatel.Header.VisiblePosition = 6;
            uzivatel.Width = 94;
            poznamka.Header.Caption = "Poznámka";
            poznamka.Header.VisiblePosition = 7;
            poznamka.Width = 96;
            ultraGridBand1.Columns.AddRange(new object[] {
            idKonverze,
            poradoveCislo,
            organizacniJednotka,
            datumKonverze,
            vstupniDokument,
            datumSepsani,
            uzivatel,
            poznamka});
            this.conversionBookGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.conversionBookGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.conversionBookGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.conversionBookGrid.DisplayLayout.CellHottrackInvalidationStyle = Infragistics.Win.UltraWinGrid.CellHottrackInvalidationStyle.OneCell;
            this.conversionBookGrid.DisplayLayout.DefaultSelectedForeColor = System.Drawing.Color.Empty;
            this.conversionBookGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.conversionBookGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.conversionBookGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.conversionBookGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.conversionBookGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.conversionBookGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.conversionBookGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.conversionBookGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.conversionBookGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            this.conversionBookGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.conversionBookGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.conversionBookGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.conversionBookGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.conversionBookGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.conversionBookGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.conversionBookGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.conversionBookGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.conversionBookGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.conversionBookGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.conversionBookGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.conversionBookGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.conversionBookGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.conversionBookGrid.DisplayLayout.Override.CellPadding = 0;
            this.conversionBookGrid.DisplayLayout.Override.ColumnHeaderTextOrientation = new Infragistics.Win.TextOrientationInfo(0, Infragistics.Win.TextFlowDirection.Horizontal);
            this.conversionBookGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.conversionBookGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.conversionBookGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.conversionBookGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.conversionBookGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.conversionBookGrid.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            this.conversionBookGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.conversionBookGrid.DisplayLayout.Override.HotTrackRowCellAppearance = appearance10;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.conversionBookGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.conversionBookGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.conversionBookGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.conversionBookGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.conversionBookGrid.DisplayLayout.UseFixedHeaders = true;
            this.conversionBookGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.conversionBookGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;

            this.conversionBookGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionBookGrid.Location = new System.Drawing.Point(0, 0);
            this.conversionBookGrid.Name = "conversionBookGrid";
            this.conversionBookGrid.Size = new System.Drawing.Size(755, 197);
            this.conversionBookGrid.TabIndex = 3;
            this.conversionBookGrid.Text = "ultraGrid1";
            this.conversionBookGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ConversionBookGrid_DoubleClickRow);
            this.conversionBookGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ConversionBookGrid_MouseClick);
            // 
            // ConversionBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conversionBookGrid);
            this.Name = "ConversionBook";
            this.Size = new System.Drawing.Size(755, 197);
            this.Load += new System.EventHandler(this.ConversionBook_Load);
            this.bookOfConversionsELContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.conversionBookGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip bookOfConversionsELContextMenu;
        private System.Windows.Forms.ToolStripMenuItem novaKonverze_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zobrazitDetail_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smazat_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem zobrazitSoubor_ToolStripMenuItem;
        private Infragistics.Win.UltraWinGrid.UltraGrid conversionBookGrid;
    }
}
