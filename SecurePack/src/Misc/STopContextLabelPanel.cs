/*
 * A WinForms user control that shows a bold caption, an optional smaller sub-caption and an
 * optional button in one bordered strip with a gradient fill. InitializeComponent builds the
 * layout, and the constructor then applies colours from Infragistics' Office2007ColorTable. The
 * underscore-prefixed designer properties read and write straight through to the child labels,
 * button and button panel, so the controls themselves hold the state. A click on the inner button
 * is raised again as ExtraButtonClicked.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using SecurePack.Controls;
using Color = System.Drawing.Color;

#endregion

namespace SecurePack.Misc
{
	public class STopContextLabelPanel : UserControl
	{
		#region C
		private IContainer components;
		private UltraLabel lblLabelText;
		private UltraLabel lblExtraLabelText;
		private UltraPanel pnlContentPanel;
		private UltraPanel pnlButtonPanel;
		private UltraButton btnMyButton;
		#endregion
		
		#region D
		/// <summary>
		/// Releases the designer container only on explicit disposal, then lets the base class
		/// dispose the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region I

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.lblLabelText = new Infragistics.Win.Misc.UltraLabel();
			this.lblExtraLabelText = new Infragistics.Win.Misc.UltraLabel();
			this.pnlContentPanel = new Infragistics.Win.Misc.UltraPanel();
			this.pnlButtonPanel = new Infragistics.Win.Misc.UltraPanel();
			this.btnMyButton = new SecurePack.Controls.UltraButton2();
			this.pnlContentPanel.ClientArea.SuspendLayout();
			this.pnlContentPanel.SuspendLayout();
			this.pnlButtonPanel.ClientArea.SuspendLayout();
			this.pnlButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblLabelText
			// 
			appearance1.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			appearance1.TextVAlignAsString = "Middle";
			this.lblLabelText.Appearance = appearance1;
			this.lblLabelText.AutoSize = true;
			this.lblLabelText.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblLabelText.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblLabelText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLabelText.Location = new System.Drawing.Point(0, 0);
			this.lblLabelText.Name = "lblLabelText";
			this.lblLabelText.Padding = new System.Drawing.Size(7, 0);
			this.lblLabelText.Size = new System.Drawing.Size(54, 34);
			this.lblLabelText.TabIndex = 0;
			this.lblLabelText.Text = "Text";
			// 
			// lblExtraLabelText
			// 
			appearance2.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			appearance2.TextVAlignAsString = "Middle";
			this.lblExtraLabelText.Appearance = appearance2;
			this.lblExtraLabelText.AutoSize = true;
			this.lblExtraLabelText.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
			this.lblExtraLabelText.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblExtraLabelText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblExtraLabelText.Location = new System.Drawing.Point(54, 0);
			this.lblExtraLabelText.Name = "lblExtraLabelText";
			this.lblExtraLabelText.Size = new System.Drawing.Size(0, 34);
			this.lblExtraLabelText.TabIndex = 1;
			// 
			// pnlContentPanel
			// 
			this.pnlContentPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			// 
			// pnlContentPanel.ClientArea
			// 
			this.pnlContentPanel.ClientArea.Controls.Add(this.pnlButtonPanel);
			this.pnlContentPanel.ClientArea.Controls.Add(this.lblExtraLabelText);
			this.pnlContentPanel.ClientArea.Controls.Add(this.lblLabelText);
			this.pnlContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContentPanel.Location = new System.Drawing.Point(0, 0);
			this.pnlContentPanel.Name = "pnlContentPanel";
			this.pnlContentPanel.Size = new System.Drawing.Size(372, 36);
			this.pnlContentPanel.TabIndex = 2;
			// 
			// pnlButtonPanel
			// 
			this.pnlButtonPanel.AutoSize = true;
			// 
			// pnlButtonPanel.ClientArea
			// 
			this.pnlButtonPanel.ClientArea.Controls.Add(this.btnMyButton);
			this.pnlButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlButtonPanel.Location = new System.Drawing.Point(54, 0);
			this.pnlButtonPanel.Name = "pnlButtonPanel";
			this.pnlButtonPanel.Size = new System.Drawing.Size(143, 34);
			this.pnlButtonPanel.TabIndex = 3;
			this.pnlButtonPanel.Visible = false;
			// 
			// btnMyButton
			// 
			this.btnMyButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnMyButton.Location = new System.Drawing.Point(6, 7);
			this.btnMyButton.Name = "btnMyButton";
			this.btnMyButton.Size = new System.Drawing.Size(134, 22);
			this.btnMyButton.TabIndex = 2;
			this.btnMyButton.Click += new System.EventHandler(this.btnMyButton_Click);
			// 
			// STopContextLabelPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlContentPanel);
			this.Name = "STopContextLabelPanel";
			this.Size = new System.Drawing.Size(372, 36);
			this.pnlContentPanel.ClientArea.ResumeLayout(false);
			this.pnlContentPanel.ClientArea.PerformLayout();
			this.pnlContentPanel.ResumeLayout(false);
			this.pnlButtonPanel.ClientArea.ResumeLayout(false);
			this.pnlButtonPanel.ResumeLayout(false);
			this.pnlButtonPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        #region E
        public event EventHandler<EventArgs> ExtraButtonClicked;
        /// <summary>
        /// The event is raised with this control as sender, not the inner button, so subscribers
        /// never see the child button.
        /// </summary>
        protected virtual void OnExtraButtonClicked(object sender, EventArgs e)
        {
            // Copying the delegate to a local first keeps the null check and the call on the same
            // instance if a handler is removed in between.
            EventHandler<EventArgs> handler = ExtraButtonClicked;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region F

        private Color m_SubLabelColor = Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
        private bool m_SubTextVisible = true;

        #endregion
        
		#region C

		public STopContextLabelPanel()
		{
			// Colours are set after InitializeComponent because the appearances it creates would
			// otherwise replace them.
			InitializeComponent();
			//? Barvy
			pnlContentPanel.Appearance.BackColor = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight;
			pnlContentPanel.Appearance.BackColor2 = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark;
			pnlContentPanel.Appearance.BackGradientStyle = GradientStyle.GlassTop50;
			pnlContentPanel.Appearance.BorderColor = Office2007ColorTable.Colors.OutlookNavPaneBorder;

            // Both labels start with the same dark blue; _SubLabelColor can later change only the
            // sub-caption.
            lblLabelText.Appearance.ForeColor = Color.FromArgb(8, 55, 114);
            lblExtraLabelText.Appearance.ForeColor = Color.FromArgb(8, 55, 114);

			// The button panel repeats the content panel's gradient so its docked slot blends into
			// the strip.
			pnlButtonPanel.Appearance.BackColor = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight;
			pnlButtonPanel.Appearance.BackColor2 = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark;
			pnlButtonPanel.Appearance.BackGradientStyle = GradientStyle.GlassTop50;

            //? Text do labelu pro subtext pri navrhu z designeru
            if (DesignMode == true)
                lblExtraLabelText.Text = "sub-text";
		}
		#endregion

		#region P
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Text panelu")]
        [Category("_RTopContextLabelPanel")]
        [DefaultValue("")]
        [Browsable(true)]
        public string _LabelText
		{
			get
			{
				return lblLabelText.Text;
			}
			set { lblLabelText.Text = value; }
		}
		
		[DefaultValue(11)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("Velikost fontu")]
		[Category("_RTopContextLabelPanel")]
		public float _FontSize {
			// The size goes through the label's Appearance font data, not its Font property set to
			// 12 pt in InitializeComponent.
			get { return lblLabelText.Appearance.FontData.SizeInPoints;}
			set { lblLabelText.Appearance.FontData.SizeInPoints = value;}
		}

        [Browsable(true)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Doplnujci text panelu")]
        [Category("_RTopContextLabelPanel")]
        public string _LabelSubText
        {
            get
            {
                return lblExtraLabelText.Text;
            }
            set { lblExtraLabelText.Text = value; }
        }

        [Description("Velikost fontu doplnujiciho labelu")]
        [DefaultValue(10)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("_RTopContextLabelPanel")]
        public float _SubLabelFontSize
        {
            get
            {
                return lblExtraLabelText.Appearance.FontData.SizeInPoints;
            }
            set { lblExtraLabelText.Appearance.FontData.SizeInPoints = value; }
        }

        [Category("_RTopContextLabelPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Barva textu doplnujiciho labelu")]
        public Color _SubLabelColor
        {
            get { return lblExtraLabelText.Appearance.ForeColor; }
            set { lblExtraLabelText.Appearance.ForeColor = value; }
        }

        [Description("Text tlacitka")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("_RTopContextLabelPanel")]
        public string _ButtonText
        {
            get
            {
                return btnMyButton.Text;
            }
            set { btnMyButton.Text = value; }
        }

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Ukazat tlacitko")]
        [Category("_RTopContextLabelPanel")]
        public bool _ButtonVisible
        {
            get
            {
                // The getter re-reads the panel's Visible, so it returns false while this control
                // or a parent is hidden, even after the property was set to true.
                m_ButtonVisible = pnlButtonPanel.Visible;
                return m_ButtonVisible;
            }
            set
            {
                m_ButtonVisible = value;
                // Hiding the whole button panel rather than the button removes its docked slot
                // from the layout, so nothing is left to the right of the sub-caption.
                pnlButtonPanel.Visible = m_ButtonVisible;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Ukazat doplnujici text")]
        [Category("_RTopContextLabelPanel")]
        [DefaultValue(true)]
        public bool _SubTextVisible
        {
            get
            {
                // As with _ButtonVisible, the value comes from the label's current Visible, so the
                // field only mirrors it.
                m_SubTextVisible = lblExtraLabelText.Visible;
                return m_SubTextVisible;
            }
            set
            {
                m_SubTextVisible = value;
                lblExtraLabelText.Visible = m_SubTextVisible;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Velikost tlacitka")]
        [Category("_RTopContextLabelPanel")]
        [DefaultValue(false)]
        public Size _ButtonSize
        {
            get
            {
                return btnMyButton.Size;
            }
            // The button panel is AutoSize, so changing the button's width also widens or narrows
            // its docked slot.
            set { btnMyButton.Size = value; }
        }

		#endregion

        #region M

        private bool m_ButtonVisible;

        /// <summary>
        /// Passes the click to OnExtraButtonClicked, which replaces the sender with this control.
        /// </summary>
        private void btnMyButton_Click(object sender, EventArgs e)
        {
            OnExtraButtonClicked(sender, e);
        }
        #endregion
	}
}
