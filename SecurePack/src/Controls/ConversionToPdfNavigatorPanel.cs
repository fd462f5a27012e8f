using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace SecurePack.Controls
{
    /// <summary>
    /// Panel zobrazuje aktualni data v navigator panelu
    /// </summary>
    public partial class ConversionToPdfNavigatorPanel : UserControl
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ConversionToPdfNavigatorPanel()
        {
            InitializeComponent();
            // Clears the designer placeholder value so only the label text shows.
            lblConversionTypeLabel.Value = string.Empty;

            // With no main form registered (for example in the designer), the selection panel
            // keeps its own initial value.
            if (SMainForm._Instance == null)
                return;

            // No handler can be attached inside the constructor, so listeners learn this value
            // from the Load notification.
            pdfConversionTypeSelectionPanel1._ConversionType = SMainForm._Instance._ConfigUser.Config.Conversion;

        }

        PDFConversionType m_PDFConversionType;

        /// <summary>
        /// Aktuální typ konverze
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFConversionType _PDFConversionType
        {
            get
            {
                // The field is only a copy of the last read; the nested panel holds the real
                // value.
                m_PDFConversionType = pdfConversionTypeSelectionPanel1._ConversionType;

                return m_PDFConversionType;
            }
            set
            {
                m_PDFConversionType = value;
                pdfConversionTypeSelectionPanel1._ConversionType = m_PDFConversionType;
                // Listeners are notified on every assignment, even when the value did not change.
                OnNavigatorPanelInfoUpdated();
            }
        }

        #region ::Events::

        /// <summary>
        /// Informace v panelu byla update nebo se pravě načetla informace z konfigurace
        /// </summary>
        public event EventHandler NavigatorPanelInfoUpdated;
        /// <summary>
        /// Informace v panelu byla update nebo se pravě načetla informace z konfigurace
        /// </summary>
        protected virtual void OnNavigatorPanelInfoUpdated()
        {
            // No notification is raised while the control is hosted in the designer.
            if (NavigatorPanelInfoUpdated != null && !DesignMode)
                NavigatorPanelInfoUpdated(this, EventArgs.Empty);
        }

        #endregion

        private void pdfConversionTypeSelectionPanel1_ConversionTypeChanged(object sender, EventArgs e)
        {
            OnNavigatorPanelInfoUpdated();
        }

        /// <summary>
        /// Načti nastavení navigátorů
        /// </summary>
        public void _LoadSettings()
        {
            // Without a main form this does nothing and raises no event.
            if(SMainForm._Instance != null)
            {
                pdfConversionTypeSelectionPanel1._ConversionType = SMainForm._Instance._ConfigUser.Config.Conversion;
                OnNavigatorPanelInfoUpdated();
            }
                
        }

        private void ConversionToPdfNavigatorPanel_Load(object sender, EventArgs e)
        {
            // First notification, so listeners pick up the value set in the constructor.
            OnNavigatorPanelInfoUpdated();
        }

    }
}
