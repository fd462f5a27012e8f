using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Panel pro konfiguraci nastavení konverze do PDF
    /// </summary>
    public partial class ConversionToPdfTabPanel : UserControl
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ConversionToPdfTabPanel()
        {
            // InitializeComponent must run first; the properties below read and write the
            // designer-created child controls.
            InitializeComponent();
        }

        /// <summary>
        /// Aktuální nastavení konverze
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFConversionType _ConversionType
        {
            get
            {
                // No copy is kept here, so the value always comes from the nested selection panel.
                return pdfConversionTypeSelectionPanel1._ConversionType;
            }
            set
            {
                pdfConversionTypeSelectionPanel1._ConversionType = value;
            }
        }

        /// <summary>
        /// Aktuální nastavení vždy konvertovat do PDF
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ConvertToPdfByDefault
        {
            get
            {
                return chkConvertToPdfByDefault.Value;
            }
            set
            {
                chkConvertToPdfByDefault.Value = value;
            }
        }

        bool m_ReadOnlyMode = false;
        /// <summary>
        /// Pokud bude vlajka nastavena na true --> nastavi vsechny prvky formu na read only (bez moznosti editace)
        /// </summary>
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Description("Polozky jen pro cteni")]
        [Category("_ConversionToPdfTabPanel")]
        [Localizable(true)]
        public bool _ReadOnlyMode
        {
            set
            {
                // The flag is stored, but all effective state lives in the two panels' Enabled
                // flags.
                m_ReadOnlyMode = value;
                SetReadOnlyMode(m_ReadOnlyMode);
            }
        }

        private void SetReadOnlyMode(bool readOnly)
        {
            // Disabling a panel disables the editors inside it; the two labels sit outside the
            // panels and are left as they are.
            pnlContentPanel1.Enabled = !readOnly;
            pnlContentPanel2.Enabled = !readOnly;
        }
    }
}
