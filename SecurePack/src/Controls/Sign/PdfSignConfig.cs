/*
 * Lets the user choose how PDF files are signed: either with PDF settings (signature type, reason,
 * save flag and the signature box) or with the P7S settings. The two single-item option sets act
 * as one radio pair through setbuttons. The _PDFSignConfiguration setter loads a
 * PDFSignatureConfig into the controls, and its getter builds a new one from their current state.
 * The widget settings pass through unchanged unless the widget dialog returns OK. The signature
 * type combo is filled in the constructor, and its selection decides whether the signature box
 * button is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using SecureBlackbox.PDF;
using SecurePack.Logic;

namespace SecurePack.Controls.Sign
{
    public partial class PdfSignConfig : UserControl
    {
        private bool m_ReadOnlyMode;
        private string m_CertOwnerName;
        /// <summary>
        /// Starts null and is set only by the configuration setter or by an OK from the widget
        /// dialog; the getter returns it as it stands.
        /// </summary>
        private PDFWidgetSettings widgetConfiguration;

        /// <summary>
        /// Cisteni pameti Disposem
        /// </summary>
        /// <param name="disposing">flag</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PdfSignConfig()
        {
            InitializeComponent();
            rbUseP7sSet.DrawFilter = AppUITweaks.HideFocusRect;
            rbUsePdfSet.DrawFilter = AppUITweaks.HideFocusRect;

            //napujim polozky comba
            FillCombo();
        }

        /// <summary>
        /// Keys are the enum's numeric values, so the combo's Value maps straight to
        /// PDFSignatureType in both the getter and the setter.
        /// </summary>
        private void FillCombo()
        {
            Dictionary<int, string> combodata = new Dictionary<int, string>();

            //naplneni comboboxu
            combodata.Add(((int)PDFSignatureType.Invisible), PDFSignatureType.Invisible.ToStringDescription());
            combodata.Add(((int)PDFSignatureType.Visible), PDFSignatureType.Visible.ToStringDescription());
            combodata.Add(((int)PDFSignatureType.MDP), PDFSignatureType.MDP.ToStringDescription());

            //nastaveni datasourcu
            cboSignatureType._SetCustomDataSource(combodata, false);
        }

        /// <summary>
        /// Nastaveni pouze pro cteni
        /// </summary>
        [Description("Polozky jen pro cteni")]
        [Localizable(true)]
        [Category("_SettingsPanel")]
        [DefaultValue(false)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            set
            {
                m_ReadOnlyMode = value;
                // Setting Enabled on the whole control disables every child, including both option
                // sets and the widget button.
                Enabled = !m_ReadOnlyMode;
            }
        }

        /// <summary>
        /// Typ podpisu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFSignatureType PDFSignatureType
        {
            get
            {
                // Maps the stored int back to the enum: for example, a Value equal to
                // (int)PDFSignatureType.MDP returns MDP.
                switch (cboSignatureType.Value)
                {
                    case (int)PDFSignatureType.Invisible:
                        return PDFSignatureType.Invisible;
                    case (int)PDFSignatureType.Visible:
                        return PDFSignatureType.Visible;
                    case (int)PDFSignatureType.MDP:
                        return PDFSignatureType.MDP;
                    default:
                        // Falls back to Invisible when the combo holds no value or one not added
                        // by FillCombo.
                        return PDFSignatureType.Invisible;
                }
            }
        }

        /// <summary>
        /// Duvod podpisu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SignReason
        {
            get
            {
                return tbSignatureReason.Value;
            }
        }


        /// <summary>
        /// Vraci konfiguraci
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFSignatureConfig _PDFSignConfiguration
        {
            get
            {
                // Each read builds a new object. InnerSignature is true only when the PDF option's
                // single item is checked (index 0), and it is false when neither option is
                // checked.
                return new PDFSignatureConfig()
                {
                    PDFSignatureType = PDFSignatureType,
                    SignatureReason = tbSignatureReason.Value,
                    InnerSignature = (rbUsePdfSet.CheckedIndex == 0),
                    SaveSignedPDF = chkSaveSignedPDF.Value,
                    WidgetSettings = widgetConfiguration
                };
            }
            set
            {
                // Selects the combo item whose key is this enum value, which matches the keys that
                // FillCombo adds.
                cboSignatureType.Value = (int)value.PDFSignatureType;
                // A null or empty reason is replaced with a default phrase, so a freshly loaded
                // form never shows an empty reason.
                tbSignatureReason.Value = string.IsNullOrEmpty(value.SignatureReason) ? "Jsem autorem tohoto dokumentu" : value.SignatureReason;

                setbuttons(value.InnerSignature);
                
                chkSaveSignedPDF.Value = value.SaveSignedPDF;

                widgetConfiguration = value.WidgetSettings;
            }
        }

        private void rbUsePdfSet_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps exactly one option set checked. For example, setbuttons(false) checks the P7S
        /// item, clears the PDF item and disables the combo, the reason box and the save box. It
        /// leaves the widget button to cboSignatureType_SelectionChanged.
        /// </summary>
        private void setbuttons(bool bPdfSet)
        {
            
            rbUseP7sSet.CheckedIndex = bPdfSet ? -1 : 0;
            rbUsePdfSet.CheckedIndex = bPdfSet ? 0 : -1;
            
            cboSignatureType.Enabled = bPdfSet;
            tbSignatureReason.Enabled = bPdfSet;
            chkSaveSignedPDF.Enabled = bPdfSet;
        }


        /// <summary>
        /// Clicking either option set routes through setbuttons with its own side, so the pair
        /// stays mutually exclusive.
        /// </summary>
        private void rbUsePdfSet_MouseClick(object sender, MouseEventArgs e)
        {
            setbuttons(true);
        }

        private void rbUseP7sSet_MouseClick(object sender, MouseEventArgs e)
        {
            setbuttons(false);
        }

        private void cboSignatureType_SelectionChanged(object sender, EventArgs e)
        {
            // Relies on the numeric order of PDFSignatureType. Only types whose value is above
            // Invisible enable the signature box button. Reordering or adding combo items does not
            // change this test.
            btnShowPDFWidgetSettings.Enabled = (cboSignatureType.Value > (int)PDFSignatureType.Invisible);
        }

        private void btnShowPDFWidgetSettings_Click(object sender, EventArgs e)
        {
            // The dialog receives the current settings and is disposed at the end of the block,
            // after the result has been read back.
            using (PDFWidgetSettingsForm formWidgetSetting = new PDFWidgetSettingsForm())
            {
                formWidgetSetting.WidgetConfiguration = widgetConfiguration;

                // Any result other than OK leaves widgetConfiguration as it was.
                if (formWidgetSetting.ShowDialog() == DialogResult.OK)
                {
                    widgetConfiguration = formWidgetSetting.WidgetConfiguration;
                }
            }
        }
    }
}
