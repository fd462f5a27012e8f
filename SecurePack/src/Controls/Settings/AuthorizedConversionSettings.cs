/*
 * A settings tab that wraps one ConversionGlobalSettings control filling its whole area, and
 * passes read-only mode, loading and saving on to that control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AutorizovanaKonverze.GUI.Controls;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Karta nastavení autorizované konverze: obecná nastavení konverze (ConversionGlobalSettings).
    /// </summary>
    public class AuthorizedConversionSettings : UserControl
    {
        private ConversionGlobalSettings conversionGlobalSettings1;

        public AuthorizedConversionSettings()
        {
            this.conversionGlobalSettings1 = new ConversionGlobalSettings();
            this.conversionGlobalSettings1.Dock = DockStyle.Fill;
            this.Controls.Add(this.conversionGlobalSettings1);
            this.Name = "AuthorizedConversionSettings";
            this.Size = new System.Drawing.Size(758, 476);
        }

        [Browsable(true), DefaultValue(false), Category("_SettingsPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            // Read-only mode disables the inner control as a whole rather than each field; the
            // property is write-only.
            set { conversionGlobalSettings1.Enabled = !value; }
        }

        public void LoadSettings()
        {
            conversionGlobalSettings1.LoadSettings();
        }

        public void SaveSettings()
        {
            // Saving goes to the inner control's SaveChanges, which pairs with its LoadSettings
            // call.
            conversionGlobalSettings1.SaveChanges();
        }
    }
}
