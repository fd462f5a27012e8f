/*
 * Offers three PDF converters as radio buttons, enabling each one only when its installation check
 * returns true. _ConversionType maps the checked button to a PDFConversionType and, when set,
 * checks buttons from code. While it does so, m_Setting suppresses ConversionTypeChanged. A choice
 * made by the user raises that event once, from the newly checked button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SecurePackLibrary;

namespace SecurePack.Controls.PDF
{
    /// <summary>
    /// Volba konvertoru do PDF. Konvertory, které na počítači nejsou, nelze vybrat.
    /// </summary>
    public class PDFConversionTypeSelectionPanel : UserControl
    {
        private RadioButton rbPDFCreator;
        private RadioButton rbMSOffice;
        private RadioButton rbOpenOffice;
        /// <summary>
        /// True only while the _ConversionType setter runs, so changes made from code do not raise
        /// ConversionTypeChanged.
        /// </summary>
        private bool m_Setting;

        public PDFConversionTypeSelectionPanel()
        {
            this.SuspendLayout();
            // The installation checks run once, when the panel is built; the buttons are spaced 23
            // px apart (tops 0, 23, 46).
            this.rbPDFCreator = NewOption("PDFCreator", 0, SafeCheck(ConversionToPdfLogic._IsInstalledPDFCreator));
            this.rbMSOffice = NewOption("Microsoft Office (Word, Excel)", 23, SafeCheck(ConversionToPdfLogic._IsInstalledWordAndExcel));
            this.rbOpenOffice = NewOption("OpenOffice.org", 46, SafeCheck(ConversionToPdfLogic._IsInstalledOpenOffice));
            this.Controls.Add(this.rbPDFCreator);
            this.Controls.Add(this.rbMSOffice);
            this.Controls.Add(this.rbOpenOffice);
            this.BackColor = Color.Transparent;
            this.Name = "PDFConversionTypeSelectionPanel";
            this.Size = new Size(277, 70);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Změna vybraného konvertoru uživatelem.
        /// </summary>
        public event EventHandler<EventArgs> ConversionTypeChanged;

        /// <summary>
        /// Vybraný konvertor; None, když žádný vybrán není.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PDFConversionType _ConversionType
        {
            get
            {
                if (rbPDFCreator.Checked) return PDFConversionType.PDFCreator;
                // The Microsoft Office button stands for PDFConversionType.MSOffice2007.
                if (rbMSOffice.Checked) return PDFConversionType.MSOffice2007;
                if (rbOpenOffice.Checked) return PDFConversionType.OpenOffice;
                // None is also returned after the setter was given a type that has no button here.
                return PDFConversionType.None;
            }
            set
            {
                m_Setting = true;
                // Each button is assigned separately, so setting None unchecks all three. A
                // disabled button can still be checked from code.
                rbPDFCreator.Checked = value == PDFConversionType.PDFCreator;
                rbMSOffice.Checked = value == PDFConversionType.MSOffice2007;
                rbOpenOffice.Checked = value == PDFConversionType.OpenOffice;
                m_Setting = false;
            }
        }

        /// <summary>
        /// Any exception thrown by the check counts as not installed, so a failing check only
        /// disables its option.
        /// </summary>
        private static bool SafeCheck(Func<bool> isInstalled)
        {
            try
            {
                return isInstalled();
            }
            catch (Exception)
            {
                return false;
            }
        }

        private RadioButton NewOption(string text, int top, bool enabled)
        {
            // A disabled option keeps its name and gets a suffix marking it as unavailable.
            var rb = new RadioButton
            {
                Text = enabled ? text : text + " (není k dispozici)",
                Enabled = enabled,
                Location = new Point(3, top),
                Size = new Size(270, 21),
                BackColor = Color.Transparent
            };
            // All three buttons share one handler, which tells them apart by sender.
            rb.CheckedChanged += new EventHandler(this.Option_CheckedChanged);
            return rb;
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            // Jen jedno oznámení na změnu: od nově vybrané volby, ne při nastavení z kódu.
            if (m_Setting || !((RadioButton)sender).Checked)
                return;
            // The event is not raised in design mode.
            if (ConversionTypeChanged != null && !DesignMode)
                ConversionTypeChanged(this, EventArgs.Empty);
        }
    }
}
