/*
 * A settings panel for the common signature options: a hash algorithm picked from four SHA
 * variants and a checkbox for including the CA certificate chain, both exposed together as a
 * CommonSignatureConfig. The constructor builds the controls, fills the combo with SHA256
 * preselected and runs the warning check once. After that, each SelectionChanged event on the
 * combo runs the same check again. The red warning text and its two icons are visible only while
 * SHA1 is selected. Reading the config maps the combo's int back to the enum through
 * _HashAlgorithm, and the write-only _ReadOnlyMode disables the whole panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using SecurePackCommon;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Panel s nastavením společných vlastností pro všechny typy podpisů
    /// </summary>
    public class CommonSignConfig : UserControl
    {       
        // variables
        private bool m_ReadOnlyMode = false;

        // controls
        private System.ComponentModel.IContainer components = null;
        private CheckEditor chkIncludeCertChain;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox pbWarningIcon1;
        private ComboEditor cboHashAlgorithm;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox pbWarningIcon2;
        private Infragistics.Win.Misc.UltraLabel lblAlgorithmWarning;

        // contructors
        
        /// <summary>
        /// Konstruktor panelu
        /// </summary>
        public CommonSignConfig()
        {
            // The combo must be filled first so the warning matches the SHA256 default and starts
            // hidden.
            InitializeComponent();
            FillCombo();
            CheckSelectedAlgorithm();
        }

        /// <summary>
        /// Uvolnění použitých prostředků
        /// </summary>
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
        /// Both warning icons load their images from this control's resources by name, and the
        /// combo's SelectionChanged handler is wired here, so the warning can follow user choices
        /// only after this has run.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSignConfig));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.chkIncludeCertChain = new CheckEditor();
            this.pbWarningIcon1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.cboHashAlgorithm = new ComboEditor();
            this.pbWarningIcon2 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblAlgorithmWarning = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // chkIncludeCertChain
            // 
            this.chkIncludeCertChain.BackColor = System.Drawing.Color.Transparent;
            this.chkIncludeCertChain.ControlHeight = 21;
            this.chkIncludeCertChain.ControlWidth = 269;
            this.chkIncludeCertChain.LabelText = "Zahrnout do podpisu nadřazené certifikáty CA";
            this.chkIncludeCertChain.Location = new System.Drawing.Point(37, 30);
            this.chkIncludeCertChain.MinimumSize = new System.Drawing.Size(21, 21);
            this.chkIncludeCertChain.Name = "chkIncludeCertChain";
            this.chkIncludeCertChain.Size = new System.Drawing.Size(269, 21);
            this.chkIncludeCertChain.TabIndex = 0;
            // 
            // pbWarningIcon1
            // 
            this.pbWarningIcon1.AutoSize = true;
            this.pbWarningIcon1.BorderShadowColor = System.Drawing.Color.Empty;
            this.pbWarningIcon1.Image = resources.GetObject("pbWarningIcon1.Image");
            this.pbWarningIcon1.Location = new System.Drawing.Point(453, 5);
            this.pbWarningIcon1.Name = "pbWarningIcon1";
            this.pbWarningIcon1.Size = new System.Drawing.Size(16, 16);
            this.pbWarningIcon1.TabIndex = 7;
            // 
            // cboHashAlgorithm
            // 
            this.cboHashAlgorithm.BackColor = System.Drawing.Color.Transparent;
            this.cboHashAlgorithm.ControlHeight = 21;
            this.cboHashAlgorithm.ControlWidth = 444;
            this.cboHashAlgorithm.HorizontalOrientation = true;
            this.cboHashAlgorithm.LabelText = "Hash algoritmus:";
            this.cboHashAlgorithm.LabelWidth = 120;
            this.cboHashAlgorithm.Location = new System.Drawing.Point(3, 3);
            this.cboHashAlgorithm.Name = "cboHashAlgorithm";
            this.cboHashAlgorithm.Size = new System.Drawing.Size(444, 21);
            this.cboHashAlgorithm.TabIndex = 6;
            this.cboHashAlgorithm.SelectionChanged += new System.EventHandler<System.EventArgs>(this.cboHashAlgorithm_SelectionChanged);
            // 
            // pbWarningIcon2
            // 
            this.pbWarningIcon2.AutoSize = true;
            this.pbWarningIcon2.BorderShadowColor = System.Drawing.Color.Empty;
            this.pbWarningIcon2.Image = resources.GetObject("pbWarningIcon2.Image");
            this.pbWarningIcon2.Location = new System.Drawing.Point(37, 70);
            this.pbWarningIcon2.Name = "pbWarningIcon2";
            this.pbWarningIcon2.Size = new System.Drawing.Size(16, 16);
            this.pbWarningIcon2.TabIndex = 9;
            // 
            // lblAlgorithmWarning
            // 
            appearance1.ForeColor = System.Drawing.Color.Red;
            appearance1.TextVAlignAsString = "Middle";
            this.lblAlgorithmWarning.Appearance = appearance1;
            this.lblAlgorithmWarning.Location = new System.Drawing.Point(64, 53);
            this.lblAlgorithmWarning.Name = "lblAlgorithmWarning";
            this.lblAlgorithmWarning.Size = new System.Drawing.Size(405, 57);
            this.lblAlgorithmWarning.TabIndex = 8;
            this.lblAlgorithmWarning.Text = "Vybraný algoritmus již nesplňuje současná bezpečnostní kritéria. Od roku 2010 se jeho použití nedoporučuje. Zvažte proto volbu některé z bezpečnějších variant...";
            // 
            // CommonSignConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbWarningIcon2);
            this.Controls.Add(this.lblAlgorithmWarning);
            this.Controls.Add(this.pbWarningIcon1);
            this.Controls.Add(this.cboHashAlgorithm);
            this.Controls.Add(this.chkIncludeCertChain);
            this.Name = "CommonSignConfig";
            this.Size = new System.Drawing.Size(515, 122);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void FillCombo()
        {
            // Keys are the enum's int values, and the combo Value is that int. Dictionary.Add
            // throws on a duplicate key, so each algorithm appears once.
            Dictionary<int, string> algs = new Dictionary<int, string>();
            algs.Add((int)HashAlgorithm.SHA1, HashAlgorithm.SHA1.ToStringDescription());
            algs.Add((int)HashAlgorithm.SHA256, HashAlgorithm.SHA256.ToStringDescription());
            algs.Add((int)HashAlgorithm.SHA384, HashAlgorithm.SHA384.ToStringDescription());
            algs.Add((int)HashAlgorithm.SHA512, HashAlgorithm.SHA512.ToStringDescription());
            // The dictionary of int keys and display texts becomes the combo's items, so
            // cboHashAlgorithm.Value holds one of these four ints once a choice is made.
            cboHashAlgorithm._SetCustomDataSource(algs, false);
            cboHashAlgorithm.Value = (int)HashAlgorithm.SHA256;
        }

        /// <summary>
        /// Způsob zobrazení položek v panelu nastavení (editovatelné, needitovatelné, nebo skryté)
        /// </summary>
        [Localizable(true)]
        [Description(@"Polozky jen pro cteni")]
        [Category(@"_SettingsPanel")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool _ReadOnlyMode
        {
            // Set-only. Disabling the control disables its children as well; the combo is also
            // disabled explicitly.
            set
            {
                // The flag is only stored here; no other member of this panel reads it.
                m_ReadOnlyMode = value;
                this.Enabled = !m_ReadOnlyMode;
                cboHashAlgorithm.Enabled = !m_ReadOnlyMode;
            }
        }

        /// <summary>
        /// Spojení parametrů panelu do jednoho objektu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommonSignatureConfig _CommonSignatureConfig
        {
            get
            {
                // A new object is built on every get, so changing it does not affect the panel.
                CommonSignatureConfig comConfig = new CommonSignatureConfig();

                comConfig.IncludeCertChain = chkIncludeCertChain.Value;
                // Reading through _HashAlgorithm rather than the raw combo value means an empty
                // selection is reported as SHA256, never as an int outside the enum.
                comConfig.HashAlgorithm = this._HashAlgorithm;

                return comConfig;
            }
            // The values are applied even while the panel is in read-only mode, because this
            // setter does not check m_ReadOnlyMode.
            set
            {
                // value must not be null.
                chkIncludeCertChain.Value = value.IncludeCertChain;

                // The enum is cast to int to match the combo's keys. For example, SHA384 is stored
                // as its int, and _HashAlgorithm maps it back through the SHA384 case.
                cboHashAlgorithm.Value = (int)value.HashAlgorithm;
            }
        }

        /// <summary>
        /// Získání nastaveného hash algoritmu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HashAlgorithm _HashAlgorithm
        {
            get
            {
                // An empty or unknown value falls back to SHA256, the same default FillCombo
                // selects.
                switch (cboHashAlgorithm.Value)
                {
                    case (int)HashAlgorithm.SHA512:
                        return HashAlgorithm.SHA512;
                    case (int)HashAlgorithm.SHA384:
                        return HashAlgorithm.SHA384;
                    case (int)HashAlgorithm.SHA256:
                        return HashAlgorithm.SHA256;
                    case (int)HashAlgorithm.SHA1:
                        return HashAlgorithm.SHA1;
                    default:
                        return HashAlgorithm.SHA256;
                }
            }
        }

        /// <summary>
        /// The constructor calls this once, and each combo selection change calls it again, so the
        /// warning follows the combo's current Value.
        /// </summary>
        private void CheckSelectedAlgorithm()
        {
            // Only SHA1 shows the warning. The label and both icons are always toggled together.
            if (cboHashAlgorithm.Value == (int)HashAlgorithm.SHA1)
                ShowAlgorithmWarning(true);
            else
                ShowAlgorithmWarning(false);
        }

        /// <summary>
        /// A show value of true displays the label and both icons, and false hides all three. Their
        /// positions are fixed in InitializeComponent, so hiding them leaves their area empty.
        /// </summary>
        private void ShowAlgorithmWarning(bool show)
        {
            lblAlgorithmWarning.Visible = show;
            pbWarningIcon1.Visible = show;
            pbWarningIcon2.Visible = show;
        }

        #region EventHandlers

        /// <summary>
        /// Switching from SHA256 to SHA1, for example, makes the red text and both icons appear,
        /// and switching back hides them.
        /// </summary>
        private void cboHashAlgorithm_SelectionChanged(object sender, EventArgs e)
        {
            CheckSelectedAlgorithm();
        }

        #endregion
    }
}
