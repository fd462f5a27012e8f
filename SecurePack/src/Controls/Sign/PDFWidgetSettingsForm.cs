/*
 * Dialog that edits where a visible PDF signature widget is placed and returns the choice as a
 * PDFWidgetSettings value. The caller assigns WidgetConfiguration before showing the form, which
 * loads each field into the controls, and reads it back after OK sets DialogResult. Two
 * single-item option sets act as one radio pair: each ValueChanged handler enables its own group
 * box and clears the other set, so at most one mode is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SecurePack.Controls.Sign
{
    /// <summary>
    /// Formulář pro zadání nastavení viditelného podpisu
    /// </summary>
	public class PDFWidgetSettingsForm : SForm
	{
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet rbUseWidgetCoordinates;
		private Infragistics.Win.Misc.UltraGroupBox gbUseCoordinates;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet rbUseWidgetPagePosition;
		private Infragistics.Win.Misc.UltraGroupBox gbUsePagePosition;
		private CheckEditor chkSigWidgetOnFirstPage;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor neCoordY;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor neCoordX;
		private CheckEditor cheLeftNotRight;
		private CheckEditor cheUpperNotLower;
		private UltraButton2 btnOK;
		private UltraButton2 btnCancel;

        public PDFWidgetSettingsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Načtení nebo uložení nastavení formáře
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFWidgetSettings WidgetConfiguration
        {
            get
            {
                // Coordinate mode is reported only when its option has a checked item. If neither
                // option is checked, UseCoordinatesNotPagePos comes back false, the same as
                // page-position mode.
                return new PDFWidgetSettings()
                {
                    WidgetOnFirstPageNotLastPage = chkSigWidgetOnFirstPage.Value,
                    UseCoordinatesNotPagePos = rbUseWidgetCoordinates.CheckedIndex >= 0,
                    CoorX = (int)neCoordX.Value,
                    CoorY = (int)neCoordY.Value,
                    UpperPagePosNotLower = cheUpperNotLower.Value,
                    LeftPagePosNotRight = cheLeftNotRight.Value
                };
            }
            set
            {
                chkSigWidgetOnFirstPage.Value = value.WidgetOnFirstPageNotLastPage;
                // Checking one option raises its ValueChanged handler, which clears the other set
                // and enables the matching group box, so the setter needs no explicit unchecking.
                if (value.UseCoordinatesNotPagePos)
                    rbUseWidgetCoordinates.CheckedIndex = 0;
                else
                    rbUseWidgetPagePosition.CheckedIndex = 0;
                neCoordX.Value = value.CoorX;
                neCoordY.Value = value.CoorY;
                cheUpperNotLower.Value = value.UpperPagePosNotLower;
                cheLeftNotRight.Value = value.LeftPagePosNotRight;
            }
        }

        private void rbUseWidgetCoordinates_ValueChanged(object sender, EventArgs e)
        {
            // CheckedIndex is 0 when the single item is selected and -1 when none is.
            if (rbUseWidgetCoordinates.CheckedIndex >= 0)
            {
                gbUseCoordinates.Enabled = true;
                // Clearing the other set raises its ValueChanged. That handler sees -1, disables
                // its group box and does not touch this set again, so the two handlers do not
                // loop.
                rbUseWidgetPagePosition.CheckedIndex = -1;
            }
            else
            {
                gbUseCoordinates.Enabled = false;
            }
        }

        private void rbUseWidgetPagePosition_ValueChanged(object sender, EventArgs e)
        {
            if (rbUseWidgetPagePosition.CheckedIndex >= 0)
            {
                gbUsePagePosition.Enabled = true;
                rbUseWidgetCoordinates.CheckedIndex = -1;
            }
            else
            {
                gbUsePagePosition.Enabled = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller can
            // then read WidgetConfiguration.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The caller should ignore WidgetConfiguration when the result is Cancel, because the
            // controls may hold unsaved edits.
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components. They are disposed only on an
            // explicit Dispose call, before the base form releases its controls.
            if (disposing && (components != null)) {
                components.Dispose();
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
            Infragistics.Win.Appearance resAppearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem lstiUseWidgetCoordinates = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance resAppearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem lstiUseWidgetPagePosition = new Infragistics.Win.ValueListItem();
            this.rbUseWidgetCoordinates = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.gbUseCoordinates = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.neCoordY = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.neCoordX = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.rbUseWidgetPagePosition = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.gbUsePagePosition = new Infragistics.Win.Misc.UltraGroupBox();
            this.cheLeftNotRight = new SecurePack.Controls.CheckEditor();
            this.cheUpperNotLower = new SecurePack.Controls.CheckEditor();
            this.chkSigWidgetOnFirstPage = new SecurePack.Controls.CheckEditor();
            this.btnOK = new SecurePack.Controls.UltraButton2();
            this.btnCancel = new SecurePack.Controls.UltraButton2();
            ((System.ComponentModel.ISupportInitialize)(this.rbUseWidgetCoordinates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbUseCoordinates)).BeginInit();
            this.gbUseCoordinates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neCoordY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.neCoordX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbUseWidgetPagePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbUsePagePosition)).BeginInit();
            this.gbUsePagePosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbUseWidgetCoordinates
            // 
            resAppearance1.BackColor = System.Drawing.Color.Transparent;
            resAppearance1.BackColorDisabled = System.Drawing.Color.Transparent;
            resAppearance1.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.rbUseWidgetCoordinates.Appearance = resAppearance1;
            this.rbUseWidgetCoordinates.BackColor = System.Drawing.Color.Transparent;
            this.rbUseWidgetCoordinates.BackColorInternal = System.Drawing.Color.Transparent;
            this.rbUseWidgetCoordinates.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbUseWidgetCoordinates.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            lstiUseWidgetCoordinates.DataValue = "";
            lstiUseWidgetCoordinates.DisplayText = "Použít souřadnice";
            this.rbUseWidgetCoordinates.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            lstiUseWidgetCoordinates});
            this.rbUseWidgetCoordinates.Location = new System.Drawing.Point(12, 46);
            this.rbUseWidgetCoordinates.Name = "rbUseWidgetCoordinates";
            this.rbUseWidgetCoordinates.Size = new System.Drawing.Size(118, 14);
            this.rbUseWidgetCoordinates.TabIndex = 8;
            this.rbUseWidgetCoordinates.ValueChanged += new System.EventHandler(this.rbUseWidgetCoordinates_ValueChanged);
            // 
            // gbUseCoordinates
            // 
            this.gbUseCoordinates.Controls.Add(this.ultraLabel2);
            this.gbUseCoordinates.Controls.Add(this.neCoordY);
            this.gbUseCoordinates.Controls.Add(this.ultraLabel1);
            this.gbUseCoordinates.Controls.Add(this.neCoordX);
            this.gbUseCoordinates.Enabled = false;
            this.gbUseCoordinates.Location = new System.Drawing.Point(12, 55);
            this.gbUseCoordinates.Name = "gbUseCoordinates";
            this.gbUseCoordinates.Size = new System.Drawing.Size(389, 58);
            this.gbUseCoordinates.TabIndex = 10;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(6, 34);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(19, 17);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "y:";
            // 
            // neCoordY
            // 
            this.neCoordY.Location = new System.Drawing.Point(31, 30);
            this.neCoordY.MaskInput = "{LOC}nn,nnn,nnn";
            this.neCoordY.MinValue = 0;
            this.neCoordY.Name = "neCoordY";
            this.neCoordY.PromptChar = ' ';
            this.neCoordY.Size = new System.Drawing.Size(49, 21);
            this.neCoordY.TabIndex = 2;
            this.neCoordY.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(6, 11);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(19, 17);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "x:";
            // 
            // neCoordX
            // 
            this.neCoordX.Location = new System.Drawing.Point(31, 7);
            this.neCoordX.MaskInput = "{LOC}nn,nnn,nnn";
            this.neCoordX.MinValue = 0;
            this.neCoordX.Name = "neCoordX";
            this.neCoordX.PromptChar = ' ';
            this.neCoordX.Size = new System.Drawing.Size(49, 21);
            this.neCoordX.TabIndex = 0;
            this.neCoordX.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // rbUseWidgetPagePosition
            // 
            resAppearance3.BackColor = System.Drawing.Color.Transparent;
            resAppearance3.BackColorDisabled = System.Drawing.Color.Transparent;
            resAppearance3.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.rbUseWidgetPagePosition.Appearance = resAppearance3;
            this.rbUseWidgetPagePosition.BackColor = System.Drawing.Color.Transparent;
            this.rbUseWidgetPagePosition.BackColorInternal = System.Drawing.Color.Transparent;
            this.rbUseWidgetPagePosition.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbUseWidgetPagePosition.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            lstiUseWidgetPagePosition.DataValue = "";
            lstiUseWidgetPagePosition.DisplayText = "Použít umístění na stránce";
            this.rbUseWidgetPagePosition.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            lstiUseWidgetPagePosition});
            this.rbUseWidgetPagePosition.Location = new System.Drawing.Point(12, 125);
            this.rbUseWidgetPagePosition.Name = "rbUseWidgetPagePosition";
            this.rbUseWidgetPagePosition.Size = new System.Drawing.Size(157, 14);
            this.rbUseWidgetPagePosition.TabIndex = 11;
            this.rbUseWidgetPagePosition.ValueChanged += new System.EventHandler(this.rbUseWidgetPagePosition_ValueChanged);
            // 
            // gbUsePagePosition
            // 
            this.gbUsePagePosition.Controls.Add(this.cheLeftNotRight);
            this.gbUsePagePosition.Controls.Add(this.cheUpperNotLower);
            this.gbUsePagePosition.Enabled = false;
            this.gbUsePagePosition.Location = new System.Drawing.Point(12, 134);
            this.gbUsePagePosition.Name = "gbUsePagePosition";
            this.gbUsePagePosition.Size = new System.Drawing.Size(389, 64);
            this.gbUsePagePosition.TabIndex = 12;
            // 
            // cheLeftNotRight
            // 
            this.cheLeftNotRight.BackColor = System.Drawing.Color.Transparent;
            this.cheLeftNotRight.ControlHeight = 21;
            this.cheLeftNotRight.ControlWidth = 199;
            this.cheLeftNotRight.LabelText = "Levý okraj (jinak pravý)";
            this.cheLeftNotRight.Location = new System.Drawing.Point(6, 38);
            this.cheLeftNotRight.MinimumSize = new System.Drawing.Size(21, 21);
            this.cheLeftNotRight.Name = "cheLeftNotRight";
            this.cheLeftNotRight.Size = new System.Drawing.Size(199, 21);
            this.cheLeftNotRight.TabIndex = 1;
            // 
            // cheUpperNotLower
            // 
            this.cheUpperNotLower.BackColor = System.Drawing.Color.Transparent;
            this.cheUpperNotLower.ControlHeight = 21;
            this.cheUpperNotLower.ControlWidth = 199;
            this.cheUpperNotLower.LabelText = "Horní okraj (jinak dolní)";
            this.cheUpperNotLower.Location = new System.Drawing.Point(6, 11);
            this.cheUpperNotLower.MinimumSize = new System.Drawing.Size(21, 21);
            this.cheUpperNotLower.Name = "cheUpperNotLower";
            this.cheUpperNotLower.Size = new System.Drawing.Size(199, 21);
            this.cheUpperNotLower.TabIndex = 0;
            // 
            // chkSigWidgetOnFirstPage
            // 
            this.chkSigWidgetOnFirstPage.BackColor = System.Drawing.Color.Transparent;
            this.chkSigWidgetOnFirstPage.ControlHeight = 21;
            this.chkSigWidgetOnFirstPage.ControlWidth = 389;
            this.chkSigWidgetOnFirstPage.LabelText = "Viditelný podpis na první straně (jinak na poslední)";
            this.chkSigWidgetOnFirstPage.Location = new System.Drawing.Point(12, 12);
            this.chkSigWidgetOnFirstPage.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkSigWidgetOnFirstPage.Name = "chkSigWidgetOnFirstPage";
            this.chkSigWidgetOnFirstPage.Size = new System.Drawing.Size(389, 21);
            this.chkSigWidgetOnFirstPage.TabIndex = 13;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(122, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(203, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PDFWidgetSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(112F, 112F);
            this.ClientSize = new System.Drawing.Size(410, 233);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSigWidgetOnFirstPage);
            this.Controls.Add(this.rbUseWidgetPagePosition);
            this.Controls.Add(this.gbUsePagePosition);
            this.Controls.Add(this.rbUseWidgetCoordinates);
            this.Controls.Add(this.gbUseCoordinates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFWidgetSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení viditelného podpisu";
            ((System.ComponentModel.ISupportInitialize)(this.rbUseWidgetCoordinates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbUseCoordinates)).EndInit();
            this.gbUseCoordinates.ResumeLayout(false);
            this.gbUseCoordinates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neCoordY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.neCoordX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbUseWidgetPagePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbUsePagePosition)).EndInit();
            this.gbUsePagePosition.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
