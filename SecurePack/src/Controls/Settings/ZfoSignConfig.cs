/*
 * Edits the single setting for FO/ZFO files, whether they are signed with an internal signature,
 * through one check box. The ZfoSignatureConfig property copies the check box value into a new
 * config when read and back into the check box when assigned.
 */
namespace SecurePack.Controls.Settings
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SecurePack.Logic;

    public class ZfoSignConfig : UserControl
    {
        private IContainer components;
        private CheckEditor chkInternalSignature;
        private bool m_ReadOnlyMode;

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
            this.chkInternalSignature = new CheckEditor();
            base.SuspendLayout();
            this.chkInternalSignature.BackColor = Color.Transparent;
            this.chkInternalSignature.ControlHeight = 0x15;
            this.chkInternalSignature.ControlWidth = 0x13d;
            this.chkInternalSignature.LabelText = "Soubory typu FO/ZFO podepisovat vnitřním podpisem";
            this.chkInternalSignature.Location = new Point(0x25, 30);
            this.chkInternalSignature.MinimumSize = new Size(0x15, 0x15);
            this.chkInternalSignature.Name = "chkInternalSignature";
            this.chkInternalSignature.Size = new Size(0x13d, 0x15);
            this.chkInternalSignature.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.chkInternalSignature);
            base.Name = "ZfoSignConfig";
            base.Size = new Size(450, 0x55);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run before either property is used, because both of them
        /// dereference chkInternalSignature.
        /// </summary>
        public ZfoSignConfig()
        {
            this.InitializeComponent();
        }

        [Category("_SettingsPanel"), Browsable(true), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Polozky jen pro cteni"), Localizable(true)]
        public bool _ReadOnlyMode
        {
            set
            {
                this.m_ReadOnlyMode = value;
                // Disabling the user control also disables the check box it contains, so a
                // read-only panel cannot change the setting.
                base.Enabled = !this.m_ReadOnlyMode;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ZfoSignatureConfig _ZfoSignatureConfig
        {
            get
            {
                // Each read creates a new config object, so later edits to the check box do not
                // reach a config that was returned earlier.
                return new ZfoSignatureConfig { InnerSignature = this.chkInternalSignature.Value };
            }
            set
            {
                this.chkInternalSignature.Value = value.InnerSignature;
            }
        }
    }
}
