/*
 * A settings panel with a checkbox that turns on a custom storage folder, plus a path field and
 * browse button that are enabled only while the checkbox is ticked. The checkbox and path values
 * are exposed as properties. Read-only mode disables the whole content panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SecurePack.Controls.Settings
{
    /// <summary>
    /// Nastavení úložiště podepsaných souborů (vlastní cesta místo výchozí).
    /// </summary>
    public class StorageTabPanel : UserControl
    {
        private CheckEditor chkUseCustomStoragePath;
        private TextEditor tbCustomStoragePath;
        private UltraButton2 btnBrowse;
        private Panel pnlContentPanel;

        public StorageTabPanel()
        {
            InitializeComponent();
            // Brings the path field and button into line with the checkbox's starting value.
            HandleControls();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _UseCustomStoragePath
        {
            get { return chkUseCustomStoragePath.Value; }
            // The enabled state is refreshed right after the value is set.
            set { chkUseCustomStoragePath.Value = value; HandleControls(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _CustomStoragePath
        {
            get { return tbCustomStoragePath.Value; }
            set { tbCustomStoragePath.Value = value; }
        }

        [Browsable(true), DefaultValue(false), Category("_SettingsPanel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool _ReadOnlyMode
        {
            set { pnlContentPanel.Enabled = !value; }
        }

        private void HandleControls()
        {
            // The field and the button always share one enabled state, taken from the checkbox.
            tbCustomStoragePath.Enabled = btnBrowse.Enabled = chkUseCustomStoragePath.Value;
        }

        private void chkUseCustomStoragePath_CheckStateChanged(object sender, EventArgs e)
        {
            HandleControls();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current path, and the field changes only when the user
                // confirms with OK.
                dialog.SelectedPath = tbCustomStoragePath.Value;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbCustomStoragePath.Value = dialog.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.chkUseCustomStoragePath = new CheckEditor();
            this.tbCustomStoragePath = new TextEditor();
            this.btnBrowse = new UltraButton2();
            this.pnlContentPanel = new Panel();
            this.SuspendLayout();
            this.chkUseCustomStoragePath.BackColor = Color.Transparent;
            this.chkUseCustomStoragePath.ControlHeight = 21;
            this.chkUseCustomStoragePath.ControlWidth = 400;
            this.chkUseCustomStoragePath.LabelText = "Ukládat soubory do vlastní složky";
            this.chkUseCustomStoragePath.LabelWidth = 380;
            this.chkUseCustomStoragePath.Location = new Point(13, 11);
            this.chkUseCustomStoragePath.CheckStateChanged += new EventHandler<EventArgs>(this.chkUseCustomStoragePath_CheckStateChanged);
            this.tbCustomStoragePath.BackColor = Color.Transparent;
            this.tbCustomStoragePath.ControlHeight = 21;
            this.tbCustomStoragePath.ControlWidth = 500;
            this.tbCustomStoragePath.LabelText = "Složka:";
            this.tbCustomStoragePath.LabelWidth = 80;
            this.tbCustomStoragePath.Location = new Point(13, 40);
            this.btnBrowse.Location = new Point(520, 36);
            this.btnBrowse.Size = new Size(90, 28);
            this.btnBrowse.Text = "Procházet...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.pnlContentPanel.BackColor = Color.White;
            this.pnlContentPanel.BorderStyle = BorderStyle.FixedSingle;
            this.pnlContentPanel.Location = new Point(14, 41);
            this.pnlContentPanel.Size = new Size(672, 80);
            this.pnlContentPanel.Controls.Add(this.chkUseCustomStoragePath);
            this.pnlContentPanel.Controls.Add(this.tbCustomStoragePath);
            this.pnlContentPanel.Controls.Add(this.btnBrowse);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlContentPanel);
            this.Name = "StorageTabPanel";
            this.Size = new Size(700, 329);
            this.ResumeLayout(false);
        }
    }
}
