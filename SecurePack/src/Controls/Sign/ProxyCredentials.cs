/*
 * Lets the user pick proxy authentication as Windows, none, or a custom name and password. A field
 * tracks the option set's checked index, and the two editors are enabled only for the custom
 * choice. _Credentials reads or writes the whole choice as a ProxySettings, and ValidateForm
 * checks that both custom fields are filled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SecurePack.Logic;

namespace SecurePack.Controls.Sign
{
    public partial class ProxyCredentials : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Mirrors the checked option; HandleValueChange and the _Credentials setter write it,
        /// while the getter and ValidateForm read it.
        /// </summary>
        private AuthType type;

        public ProxyCredentials()
        {
            InitializeComponent();
            optCustomProxyAuth.DrawFilter = AppUITweaks.HideFocusRect;
            // Run once here so the field and the editors' enabled state match the designer's
            // initial checked index 0 before any user change.
            HandleValueChange();
        }

        private void optCustomProxyAuth_ValueChanged(object sender, EventArgs e)
        {
            HandleValueChange();
        }

        private void HandleValueChange()
        {
            // Index order follows the designer's item order: 0 windows, 1 none, 2 custom.
            // Reordering those items requires changing both this switch and the setter.
            switch (optCustomProxyAuth.CheckedIndex)
            {
                case 0:
                    type = AuthType.windows;
                    tbCustomName.Enabled = false;
                    tbCustomPass.Enabled = false;
                    break;
                case 1:
                    type = AuthType.none;
                    tbCustomName.Enabled = false;
                    tbCustomPass.Enabled = false;
                    break;
                case 2:
                    type = AuthType.custom;
                    tbCustomName.Enabled = true;
                    tbCustomPass.Enabled = true;
                    break;
                default:
                    throw new NotImplementedException("Unknown option.");
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProxySettings _Credentials
        {
            get
            {
                ProxySettings c = new ProxySettings();

                c.AuthType = type;

                // Name and password are copied only for custom, so text left in disabled editors
                // is never returned for windows or none.
                if (type == AuthType.custom)
                {
                    c.Name = tbCustomName.Value;
                    c.Password = tbCustomPass.Value;
                }

                return c;
            }
            set
            {
                type = value.AuthType;
                // For windows and none, the editors keep whatever text they already had; only the
                // custom case loads name and password from the value.
                switch (type)
                {
                    case AuthType.windows:
                        optCustomProxyAuth.CheckedIndex = 0;
                        tbCustomName.Enabled = false;
                        tbCustomPass.Enabled = false;
                        break;
                    case AuthType.none:
                        optCustomProxyAuth.CheckedIndex = 1;
                        tbCustomName.Enabled = false;
                        tbCustomPass.Enabled = false;
                        break;
                    case AuthType.custom:
                        optCustomProxyAuth.CheckedIndex = 2;
                        tbCustomName.Text = value.Name;
                        tbCustomPass.Text = value.Password;
                        tbCustomName.Enabled = true;
                        tbCustomPass.Enabled = true;
                        break;
                    default:
                        throw new Exception("UnknownOptionException");
                }
            }
        }

        public bool ValidateForm()
        {
            // Only the custom type is checked, and the name is checked before the password. The
            // first empty field shows a warning and returns false.
            if (type == AuthType.custom)
            {
                if (string.IsNullOrEmpty(tbCustomName.Value))
                {
                    MessageBox.Show("Není zadáno jméno.", "Nastavení proxy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (string.IsNullOrEmpty(tbCustomPass.Value))
                {
                    MessageBox.Show("Není zadáno heslo.", "Nastavení proxy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }
    }
}
