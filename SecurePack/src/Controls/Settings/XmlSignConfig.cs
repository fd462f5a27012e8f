/*
 * Shows a choice between signing XML files with their own internal signature or reusing the P7S
 * signature settings, and converts it to and from an XmlSignatureConfig. The choice is built from
 * two single-item option sets that setbuttons keeps mutually exclusive, both when a config is
 * loaded and when either one is clicked.
 */
namespace SecurePack.Controls.Settings
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SecurePack.Logic;

    public class XmlSignConfig : UserControl
    {
        private bool m_ReadOnlyMode;
        private IContainer components;
        private CheckEditor chkInternalSignature;
        private UltraOptionSet rbUseP7sSet;
        private UltraOptionSet rbUseXmlSet;

        public XmlSignConfig()
        {
            this.InitializeComponent();
            this.rbUseXmlSet.DrawFilter = AppUITweaks.HideFocusRect;
            this.rbUseP7sSet.DrawFilter = AppUITweaks.HideFocusRect;
        }

        [Category("_SettingsPanel"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Polozky jen pro cteni"), DefaultValue(false), Localizable(true), Browsable(true)]
        public bool _ReadOnlyMode
        {
            set
            {
                // Setting Enabled on the user control also disables every child control, so true
                // locks both option sets and the check box.
                this.m_ReadOnlyMode = value;
                base.Enabled = !this.m_ReadOnlyMode;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XmlSignatureConfig _XmlSignatureConfig
        {
            get
            {
                // InnerSignature comes only from the XML option set. Its single item is at index
                // 0, so a cleared set (-1) yields false, meaning the P7S settings are used.
                return new XmlSignatureConfig { InnerSignature = this.rbUseXmlSet.CheckedIndex == 0 };
            }
            set
            {
                // The option sets are updated first, then the check box value is copied. The check
                // box stays hidden, so it never affects what the getter returns.
                this.setbuttons(value.InnerSignature);
                this.chkInternalSignature.Value = value.InnerSignature;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.chkInternalSignature = new CheckEditor();
            this.rbUseP7sSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.rbUseXmlSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((ISupportInitialize) this.rbUseP7sSet).BeginInit();
            ((ISupportInitialize) this.rbUseXmlSet).BeginInit();
            base.SuspendLayout();
            this.chkInternalSignature.BackColor = Color.Transparent;
            this.chkInternalSignature.ControlHeight = 0x15;
            this.chkInternalSignature.ControlWidth = 0x11f;
            this.chkInternalSignature.Enabled = false;
            this.chkInternalSignature.LabelText = "Soubory typu XML podepisovat vnitřním podpisem";
            this.chkInternalSignature.Location = new Point(0x1f, 120);
            this.chkInternalSignature.MinimumSize = new Size(0x15, 0x15);
            this.chkInternalSignature.Name = "chkInternalSignature";
            this.chkInternalSignature.Size = new Size(0x11f, 0x15);
            this.chkInternalSignature.TabIndex = 0;
            this.chkInternalSignature.Visible = false;
            appearance.BackColor = Color.Transparent;
            appearance.BackColorDisabled = Color.Transparent;
            appearance.BackColorDisabled2 = Color.Transparent;
            this.rbUseP7sSet.Appearance = appearance;
            this.rbUseP7sSet.BackColor = Color.Transparent;
            this.rbUseP7sSet.BackColorInternal = Color.Transparent;
            this.rbUseP7sSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbUseP7sSet.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            valueListItem.DataValue = "";
            valueListItem.DisplayText = "Pro soubory XML použít nastavení P7S podpisů";
            this.rbUseP7sSet.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem });
            this.rbUseP7sSet.Location = new Point(8, 0x27);
            this.rbUseP7sSet.Name = "rbUseP7sSet";
            this.rbUseP7sSet.Size = new Size(310, 14);
            this.rbUseP7sSet.TabIndex = 11;
            this.rbUseP7sSet.MouseClick += new MouseEventHandler(this.rbUseP7sSet_MouseClick);
            appearance2.BackColor = Color.Transparent;
            appearance2.BackColorDisabled = Color.Transparent;
            appearance2.BackColorDisabled2 = Color.Transparent;
            this.rbUseXmlSet.Appearance = appearance2;
            this.rbUseXmlSet.BackColor = Color.Transparent;
            this.rbUseXmlSet.BackColorInternal = Color.Transparent;
            this.rbUseXmlSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbUseXmlSet.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            valueListItem2.DataValue = "";
            valueListItem2.DisplayText = "Soubory typu XML podepisovat vnitřním podpisem";
            this.rbUseXmlSet.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem2 });
            this.rbUseXmlSet.Location = new Point(8, 6);
            this.rbUseXmlSet.Name = "rbUseXmlSet";
            this.rbUseXmlSet.Size = new Size(330, 14);
            this.rbUseXmlSet.TabIndex = 10;
            this.rbUseXmlSet.MouseClick += new MouseEventHandler(this.rbUseXmlSet_MouseClick);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.rbUseP7sSet);
            base.Controls.Add(this.rbUseXmlSet);
            base.Controls.Add(this.chkInternalSignature);
            base.Name = "XmlSignConfig";
            base.Size = new Size(450, 0xba);
            ((ISupportInitialize) this.rbUseP7sSet).EndInit();
            ((ISupportInitialize) this.rbUseXmlSet).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The two option sets are separate controls and do not clear each other, so each click
        /// handler resets both through setbuttons.
        /// </summary>
        private void rbUseP7sSet_MouseClick(object sender, MouseEventArgs e)
        {
            this.setbuttons(false);
        }

        private void rbUseXmlSet_MouseClick(object sender, MouseEventArgs e)
        {
            this.setbuttons(true);
        }

        /// <summary>
        /// CheckedIndex 0 selects a set's only item and -1 clears it. For example,
        /// setbuttons(false) clears the XML set, selects the P7S set and disables the check box.
        /// </summary>
        private void setbuttons(bool bXmlSet)
        {
            this.rbUseXmlSet.CheckedIndex = bXmlSet ? 0 : -1;
            this.rbUseP7sSet.CheckedIndex = bXmlSet ? -1 : 0;
            this.chkInternalSignature.Enabled = bXmlSet;
        }
    }
}
