/*
 * Stacks an overview grid above a signature-verification detail view, with a splitter between
 * them, and keeps the detail view's height as a percentage of the panel height. That percentage is
 * applied at construction, updated when the user releases the splitter, and re-applied on every
 * resize. Verification data is handed to the grid. When the grid's selection changes, the selected
 * rows are turned into one flat list of signature and timestamp verifications for the detail view.
 * The grid's counter, wizard, print and export events are raised again as this panel's own events,
 * with the panel as sender.
 */
#region Using directives

using SecurePackLibrary.Verification;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

#endregion

namespace SecurePack.Controls.Verification
{
    public partial class VerificationPanel : UserControl
    {
        /// <summary>
        /// Vyvolano v pripade, ze se zmeni pocet rozpocitanych prvku
        /// </summary>
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate being invoked; the incoming sender is ignored
            // and the panel is passed instead.
            EventHandler<CustomGridEventArgs> handler = GridItemCounterValueChanged;
            if (handler != null) handler(this, e);
        }


        /// <summary>
        /// Vyvolano v pripade, kdy prijde pozadavek na spusteni pruvodce overenim
        /// </summary>
        public event EventHandler StartVerificationWizardActionRequired;
        protected virtual void OnStartVerificationWizardActionRequired()
        {
            EventHandler handler = StartVerificationWizardActionRequired;
            // The event arguments passed are null, so subscribers of this and the print and export
            // events must not read from them.
            if (handler != null) handler(this, null);
        }


        /// <summary>
        /// Vyvolano v pripade, kdy prijde pozadavek na spusteni tisku
        /// </summary>
        public event EventHandler StartPrintActionRequired;
        protected virtual void OnStartPrintActionRequired()
        {
            EventHandler handler = StartPrintActionRequired;
            if (handler != null) handler(this, null);
        }


        /// <summary>
        /// Vyvolano v pripade, kdy prijde pozadavek na spusteni exportu
        /// </summary>
        public event EventHandler StartExportActionRequired;
        protected virtual void OnStartExportActionRequired()
        {
            EventHandler handler = StartExportActionRequired;
            if (handler != null) handler(this, null);
        }




        public VerificationPanel()
        {
            InitializeComponent();

            // At this point Height is still the designer's 387, so the detail view starts at 193
            // pixels.
            SetSplitterPosition(50);
        }


        /// <summary>
        /// Nastavi data do vrchni tabulky
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleVerification> _MultipleVerificationData
        {
            set
            {
                // The property has no getter; it only forwards the list to the grid.
                verificationOverviewGrid1._Data = value;
            }
        }

        /// <summary>
        /// This is the share of the panel height given to the detail view. The splitter mouse-up
        /// writes it and each resize reads it.
        /// </summary>
        private int m_BottomPartSizePercentage = 50;
        private void SetSplitterPosition(int bottomPartSizePercentage)
        {
            // An out-of-range value falls back to 50 rather than being clamped. For example, 5
            // becomes 50, not 10.
            if (bottomPartSizePercentage < 10 || bottomPartSizePercentage > 90)
            {
                bottomPartSizePercentage = 50;
            }

            // For example, a Height of 387 at 50 percent gives 19350 / 100 = 193.
            signatureVerificationDetail1.Height = Height * bottomPartSizePercentage / 100;
        }


        private void ultraSplitter1_MouseUp(object sender, MouseEventArgs e)
        {
            // Below 100, the proportion is not recorded.
            if (Height < 100) { return; }
            // For example, a detail Height of 226 in a panel of 387 gives 22600 / 387 = 58 percent.
            m_BottomPartSizePercentage = signatureVerificationDetail1.Height * 100 / Height;
            // The stored value is clamped to 10–90 and the height is applied again. For example,
            // dragging the detail view to 20 pixels in a 387-pixel panel gives 2000 / 387 = 5,
            // which is clamped to 10, so the height becomes 38.
            if (m_BottomPartSizePercentage < 10 || m_BottomPartSizePercentage > 90)
            {
                if (m_BottomPartSizePercentage < 10) { m_BottomPartSizePercentage = 10; }
                if (m_BottomPartSizePercentage > 90) { m_BottomPartSizePercentage = 90; }
                signatureVerificationDetail1.Height = Height * m_BottomPartSizePercentage / 100;
            }
        }


        /// <summary>
        /// Re-applying the stored percentage keeps the split proportional when the panel is
        /// resized.
        /// </summary>
        private void VerificationPanel_SizeChanged(object sender, EventArgs e)
        {
            SetSplitterPosition(m_BottomPartSizePercentage);
        }


        /// <summary>
        /// Povoleni polozek globalniho menu zobrazeneho v context menu
        /// - akce zobrazeny v context menu pisi do hlavniho menu
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        [Description("Povolit zobrazeni globalnich polozek v context menu")]
        [DefaultValue(true)]
        [Category("_VerificationPanel")]
        public bool _AllowContextMenuGlobalItems
        {
            set
            {
                // The DefaultValue attribute only informs the designer; the actual value lives in
                // the grid.
                verificationOverviewGrid1._AllowContextMenuGlobalItems = value;
            }
            get
            {
                return verificationOverviewGrid1._AllowContextMenuGlobalItems;
            }
        }


        private void verificationOverviewGrid1_GridSelectionChanged(object sender, CustomGridEventArgs e)
        {
            List<object> active_rows_data = verificationOverviewGrid1._Selection;

            // v hlavni tabulce nejsou radky
            if (active_rows_data == null)
            {
                // A null selection clears the detail view.
                signatureVerificationDetail1._VerificationData = null;
                return;
            }

            // je vybrany nesparovany prvek
            if (verificationOverviewGrid1._UnpairedItemSelected)
            {
                // An unpaired selection also clears it, even when other rows are selected.
                signatureVerificationDetail1._VerificationData = null;
                return;
            }


            List<GeneralVerification> data_to_display = new List<GeneralVerification>();

            Type type_of_object;
            foreach (object item in active_rows_data)
            {
                // The types are compared exactly, so subclasses and any other row types add
                // nothing to the list.
                type_of_object = item.GetType();
                // soubor
                if (type_of_object == typeof(FileVerification))
                {
                    // For a file row, all of its signature results come first, followed by its
                    // timestamp results.
                    foreach (SigVerification signaturesVerification in ((FileVerification)item).SignaturesVerifications)
                    {
                        data_to_display.Add(signaturesVerification);
                    }

                    foreach (TmsVerification timestampsVerification in ((FileVerification)item).TimestampsVerifications)
                    {
                        data_to_display.Add(timestampsVerification);
                    }
                }
                // podpis
                else if (type_of_object == typeof(SigVerification))
                {
                    data_to_display.Add((SigVerification)item);
                }
                // casova znacka
                else if (type_of_object == typeof(TmsVerification))
                {
                    data_to_display.Add((TmsVerification)item);
                }
            }

            // If no selected row matched, the detail view receives an empty list, not null.
            signatureVerificationDetail1._VerificationData = data_to_display;
        }


        private void verificationOverviewGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            // The grid's event arguments are passed on unchanged, with this panel as sender.
            OnGridItemCounterValueChanged(this, e);
        }

        private void verificationOverviewGrid1_StartExportActionRequired(object sender, EventArgs e)
        {
            OnStartExportActionRequired();
        }

        private void verificationOverviewGrid1_StartPrintActionRequired(object sender, EventArgs e)
        {
            OnStartPrintActionRequired();
        }

        private void verificationOverviewGrid1_StartVerificationWizardActionRequired(object sender, EventArgs e)
        {
            OnStartVerificationWizardActionRequired();
        }
    }
}
