/*
 * Builds one row per detached verification, each with a combo box listing a no-assignment entry
 * followed by every verified file's name. On OK the chosen rows' indexes are added to the matching
 * pairs in the event arguments. Cancel leaves the arguments untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SecurePackLibrary.Verification;

namespace SecurePack.Controls.Verification
{
    /// <summary>
    /// Ruční párování oddělených podpisů a časových razítek, ke kterým se nenašel podepsaný soubor.
    /// Uživatel ke každému přiřadí soubor ze seznamu ověřovaných (nebo žádný); výběr se zapíše do
    /// FileGeneralVerificationPairs argumentu události.
    /// </summary>
    public class VerificationManualPairingDialog : SForm
    {
        private readonly MultipleVerification.MultipleVerificationPairingEventArgs m_Args;
        /// <summary>
        /// Filled in the same order as DetachedVerifications, which btnOk_Click relies on to map
        /// combo i back to verification i.
        /// </summary>
        private readonly List<ComboBox> m_Combos = new List<ComboBox>();

        public VerificationManualPairingDialog(MultipleVerification.MultipleVerificationPairingEventArgs e)
        {
            m_Args = e;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            var info = new System.Windows.Forms.Label
            {
                Text = "K následujícím podpisům a časovým razítkům se nepodařilo najít podepsaný soubor. Přiřaďte jim ho:",
                Dock = DockStyle.Top,
                Height = 36,
                Padding = new Padding(8, 8, 8, 0)
            };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 50F));

            var files = new List<string> { "(nepřiřazovat)" };
            foreach (MultipleVerification.FileGeneralVerificationPairs pair in m_Args.FileGeneralVerificationPairs)
                files.Add(pair.fileVerification.FileName);

            for (int i = 0; i < m_Args.DetachedVerifications.Length; i++)
            {
                GeneralVerification detached = m_Args.DetachedVerifications[i];
                var label = new System.Windows.Forms.Label
                {
                    Text = (detached is TmsVerification ? "Časové razítko: " : "Podpis: ") + detached.FileName,
                    AutoEllipsis = true,
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.TopLeft
                };
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
                combo.Items.AddRange(files.ToArray());
                combo.SelectedIndex = 0;
                m_Combos.Add(combo);
                table.Controls.Add(label, 0, i);
                table.Controls.Add(combo, 1, i);
            }

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 46 };
            var btnOk = new UltraButton2 { Text = "OK", Size = new Size(90, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var btnCancel = new UltraButton2 { Text = "Nepárovat", Size = new Size(90, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttons.Size = new Size(600, 46);
            btnOk.Location = new Point(402, 8);
            btnCancel.Location = new Point(498, 8);
            btnOk.Click += new EventHandler(this.btnOk_Click);
            btnCancel.Click += (s, a) => this.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);

            this.ClientSize = new Size(600, 360);
            this.Controls.Add(table);
            this.Controls.Add(info);
            this.Controls.Add(buttons);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Párování oddělených podpisů";
            this.ResumeLayout(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Index v DetachedVerifications se přidá k souboru vybranému v seznamu (0 = žádný).
            for (int i = 0; i < m_Combos.Count; i++)
            {
                // Combo item 0 is the no-assignment entry. For example, SelectedIndex 3 maps to
                // pair 2, and SelectedIndex 0 gives -1, which is skipped.
                int fileIndex = m_Combos[i].SelectedIndex - 1;
                if (fileIndex >= 0)
                    m_Args.FileGeneralVerificationPairs[fileIndex].genVerificationIndexes.Add(i);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
