using System.Diagnostics.CodeAnalysis;
using Infragistics.Win;

#pragma warning disable 1591

namespace SecurePack.Controls
{
    partial class CertSelectionGrid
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

        [SuppressMessage("ReSharper", "RedundantNameQualifier", Justification = "Designer")]
        [SuppressMessage("Microsoft.Layout", "RS0035", Justification = "Designer")]
        [SuppressMessage("Microsoft.Layout", "RS0028", Justification = "Designer")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "Designer")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CertInStore", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SubjectName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IssuerName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValidUntil");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ValidFrom");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SelectionType", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Certificate");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.gridCertInStore = new UltraGrid2();
            this.certInStoreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlCounterInfoPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblCounterValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCounterLabel = new Infragistics.Win.Misc.UltraLabel();
            this.itemNewRole = new System.Windows.Forms.ToolStripMenuItem();
            this.itemEditRole = new System.Windows.Forms.ToolStripMenuItem();
            this.itemDeleteRole = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridCertInStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.certInStoreBindingSource)).BeginInit();
            this.pnlCounterInfoPanel.ClientArea.SuspendLayout();
            this.pnlCounterInfoPanel.SuspendLayout();
            this.SuspendLayout();
            this.itemNewRole.Name = "itemNewRole";
            this.itemNewRole.Size = new System.Drawing.Size(32, 19);
            this.itemEditRole.Name = "itemEditRole";
            this.itemEditRole.Size = new System.Drawing.Size(32, 19);
            this.itemDeleteRole.Name = "itemDeleteRole";
            this.itemDeleteRole.Size = new System.Drawing.Size(32, 19);
            appearance1.BackColor = System.Drawing.Color.LightBlue;
            appearance1.BorderColor = System.Drawing.Color.LightBlue;
            this.pnlCounterInfoPanel.Appearance = appearance1;
            this.pnlCounterInfoPanel.BorderStyle = UIElementBorderStyle.Solid;
            this.pnlCounterInfoPanel.ClientArea.Controls.Add(this.lblCounterValue);
            this.pnlCounterInfoPanel.ClientArea.Controls.Add(this.lblCounterLabel);
            this.pnlCounterInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCounterInfoPanel.Location = new System.Drawing.Point(0, 338);
            this.pnlCounterInfoPanel.MinimumSize = new System.Drawing.Size(0, 15);
            this.pnlCounterInfoPanel.Name = "pnlCounterInfoPanel";
            this.pnlCounterInfoPanel.Size = new System.Drawing.Size(505, 15);
            this.pnlCounterInfoPanel.TabIndex = 7;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblCounterValue.Appearance = appearance2;
            this.lblCounterValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCounterValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounterValue.Location = new System.Drawing.Point(83, 0);
            this.lblCounterValue.Name = "lblCounterValue";
            this.lblCounterValue.Size = new System.Drawing.Size(109, 13);
            this.lblCounterValue.TabIndex = 1;
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.lblCounterLabel.Appearance = appearance3;
            this.lblCounterLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCounterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounterLabel.Location = new System.Drawing.Point(0, 0);
            this.lblCounterLabel.Name = "lblCounterLabel";
            this.lblCounterLabel.Size = new System.Drawing.Size(83, 13);
            this.lblCounterLabel.TabIndex = 0;
            this.lblCounterLabel.Text = "Počet položek:";
            this.gridCertInStore._AllowContextMenu = false;
            this.gridCertInStore._AllowFiltering = DefaultableBoolean.False;
            this.gridCertInStore._ShowGroupPanel = false;
            this.gridCertInStore._ShowRowSelectors = DefaultableBoolean.False;
            this.gridCertInStore.DataSource = this.certInStoreBindingSource;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridCertInStore.DisplayLayout.Appearance = appearance4;
            this.gridCertInStore.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.Caption = "Vystaveno pro";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 168;
            ultraGridColumn2.Header.Caption = "Vystavitel";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 147;
            ultraGridColumn3.Header.Caption = "Platnost do";
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn3.Width = 94;
            ultraGridColumn4.Header.Caption = "Platnost od";
            ultraGridColumn4.Header.VisiblePosition = 2;
            ultraGridColumn4.Width = 94;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 95;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn6.Width = 108;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            this.gridCertInStore.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridCertInStore.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.gridCertInStore.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.Empty;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCertInStore.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCertInStore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.gridCertInStore.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            this.gridCertInStore.DisplayLayout.GroupByBox.Hidden = true;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCertInStore.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.gridCertInStore.DisplayLayout.MaxBandDepth = 1;
            this.gridCertInStore.DisplayLayout.MaxColScrollRegions = 1;
            this.gridCertInStore.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.ForeColor = System.Drawing.Color.Black;
            this.gridCertInStore.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            this.gridCertInStore.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridCertInStore.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.gridCertInStore.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
            this.gridCertInStore.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridCertInStore.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridCertInStore.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            this.gridCertInStore.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
            this.gridCertInStore.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            this.gridCertInStore.DisplayLayout.Override.BorderStyleRowSelector = UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.gridCertInStore.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.LightGray;
            appearance10.TextTrimming = TextTrimming.Word;
            this.gridCertInStore.DisplayLayout.Override.CellAppearance = appearance10;
            this.gridCertInStore.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridCertInStore.DisplayLayout.Override.CellPadding = 0;
            this.gridCertInStore.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            this.gridCertInStore.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.gridCertInStore.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = GradientAlignment.Element;
            appearance11.BackGradientStyle = GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCertInStore.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            this.gridCertInStore.DisplayLayout.Override.GroupBySummaryDisplayStyle = Infragistics.Win.UltraWinGrid.GroupBySummaryDisplayStyle.Text;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BackColor2 = System.Drawing.Color.LightGray;
            appearance12.BackGradientStyle = GradientStyle.Vertical;
            appearance12.FontData.Name = "Tahoma";
            appearance12.FontData.SizeInPoints = 10F;
            appearance12.TextHAlignAsString = "Center";
            this.gridCertInStore.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.gridCertInStore.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridCertInStore.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            this.gridCertInStore.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            appearance13.BackColor2 = System.Drawing.Color.SkyBlue;
            appearance13.BackGradientStyle = GradientStyle.Vertical;
            this.gridCertInStore.DisplayLayout.Override.HotTrackHeaderAppearance = appearance13;
            appearance14.AlphaLevel = ((short)(50));
            appearance14.BackColor = System.Drawing.Color.SpringGreen;
            appearance14.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance14.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            this.gridCertInStore.DisplayLayout.Override.HotTrackRowAppearance = appearance14; 
            this.gridCertInStore.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted; 
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.Color.LightGray;
            appearance15.TextTrimming = TextTrimming.Word;
            this.gridCertInStore.DisplayLayout.Override.RowAppearance = appearance15;
            this.gridCertInStore.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            appearance16.BackColor = System.Drawing.Color.White;
            appearance16.BackColor2 = System.Drawing.Color.LightGray;
            appearance16.BackGradientStyle = GradientStyle.Vertical;
            this.gridCertInStore.DisplayLayout.Override.RowSelectorAppearance = appearance16;
            appearance17.BackColor = System.Drawing.Color.White;
            appearance17.BackColor2 = System.Drawing.Color.LightGray;
            appearance17.BackGradientStyle = GradientStyle.Vertical;
            this.gridCertInStore.DisplayLayout.Override.RowSelectorHeaderAppearance = appearance17;
            this.gridCertInStore.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.gridCertInStore.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.ListIndex;
            this.gridCertInStore.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.gridCertInStore.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            this.gridCertInStore.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridCertInStore.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            appearance18.BorderColor = System.Drawing.Color.Black;
            appearance18.BorderColor3DBase = System.Drawing.Color.Black;
            appearance18.ForeColor = System.Drawing.Color.Black;
            appearance18.ForegroundAlpha = Infragistics.Win.Alpha.Opaque;
            this.gridCertInStore.DisplayLayout.Override.SelectedRowAppearance = appearance18;
            this.gridCertInStore.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridCertInStore.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridCertInStore.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridCertInStore.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            this.gridCertInStore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.gridCertInStore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridCertInStore.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.gridCertInStore.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridCertInStore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridCertInStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCertInStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gridCertInStore.Location = new System.Drawing.Point(0, 0);
            this.gridCertInStore.Name = "ultraGrid1";
            this.gridCertInStore.Size = new System.Drawing.Size(505, 338);
            this.gridCertInStore.TabIndex = 8;
            this.gridCertInStore.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            this.gridCertInStore.InitializeRow += this.ultraGrid1_InitializeRow;
            this.gridCertInStore.GridItemCounterValueChanged += new System.EventHandler<CustomGridEventArgs>(this.ultraGrid1_GridItemCounterValueChanged);
            this.gridCertInStore.GridDispose += new System.EventHandler<System.EventArgs>(this.ultraGrid1_GridDispose);
            this.gridCertInStore.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridCertInStore_AfterSelectChange);

            this.certInStoreBindingSource.DataSource = typeof(CertInStore);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridCertInStore);
            this.Controls.Add(this.pnlCounterInfoPanel);
            this.Name = "CertSelectionGrid";
            this.Size = new System.Drawing.Size(505, 353);
            ((System.ComponentModel.ISupportInitialize)(this.gridCertInStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.certInStoreBindingSource)).EndInit();
            this.pnlCounterInfoPanel.ClientArea.ResumeLayout(false);
            this.pnlCounterInfoPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private UltraGrid2 gridCertInStore;
        private Infragistics.Win.Misc.UltraPanel pnlCounterInfoPanel;
        private Infragistics.Win.Misc.UltraLabel lblCounterValue;
        private Infragistics.Win.Misc.UltraLabel lblCounterLabel;
        private System.Windows.Forms.ToolStripMenuItem itemNewRole;
        private System.Windows.Forms.ToolStripMenuItem itemDeleteRole;
        private System.Windows.Forms.ToolStripMenuItem itemEditRole;
        private System.Windows.Forms.BindingSource certInStoreBindingSource;
    }
}
#pragma warning restore 1591
