/*
 * Wraps the settings panel in a dialog: the panel loads current values on construction, and Save
 * closes the dialog with OK.
 */
using System;
using System.Windows.Forms;

namespace SecurePack.Controls
{
    public partial class SettingsEditForm : SForm
    {
        public SettingsEditForm()
        {
            InitializeComponent();
            settingsPanel1._LoadSettings();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // When saving fails, the dialog stays open with no DialogResult, so the user can
            // correct the input.
            if (settingsPanel1._SaveSettings())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
