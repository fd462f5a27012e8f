/*
 * Shows read-only details of a licence in a fixed-size dialog. InitializeComponent builds a logo,
 * a bordered panel of five caption/value labels and an OK button. The constructor then overwrites
 * the label values from the given licence. Each label starts with a placeholder value, which stays
 * when no licence is given, and OK closes the dialog with a Cancel result.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;


namespace SecurePack.Controls
{
    /// <summary>
    /// Dialog zobrazující informace o licenci
    /// </summary>
    public class LicenceInfoDialog : SForm
    {
        private System.ComponentModel.IContainer components;

        private Label lblExpirationDate;
        private Label lblOwner;
        private UltraPanel pnlInfoPanel;
        private Label lblName;
        private Label lblIssuer;
        private Label lblReleaseDate;
        private UltraButton2 btnClose;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox pbDialogLogo;

        /// <summary>
        /// Konstruktor třídy <see cref="LicenceInfoDialog"/>
        /// </summary>
        /// <param name="licence">Licence, o které se budou zobrazovat informace</param>
        public LicenceInfoDialog(Licence licence)
        {
            InitializeComponent();

            // With a null licence no label is changed, so all five keep their placeholder text,
            // and the error box appears while the dialog is still being constructed, before it is
            // shown.
            if (licence != null)
            {
                // Empty or null text fields display "-"; a non-empty name is shown after a fixed
                // prefix.
                lblName.Value = !string.IsNullOrEmpty(licence.name) ? "VerisignIT " + licence.name : "-";
                // A missing expiration date shows a fixed text instead of a dash; a present date
                // shows "do " followed by the date in the current culture's short format.
                lblExpirationDate.Value = licence.expirationDate.HasValue ? "do " + licence.expirationDate.Value.ToShortDateString() : "neomezeně";
                lblOwner.Value = !string.IsNullOrEmpty(licence.owner) ? licence.owner : "-";
                lblIssuer.Value = !string.IsNullOrEmpty(licence.issuer) ? licence.issuer : "-";
                lblReleaseDate.Value = licence.issueDate.HasValue ? licence.issueDate.Value.ToShortDateString() : "-";
            }
            else
                MessageBox.Show("Licenční soubor neobsahuje platnou licenci aplikace.", "Licence", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Metoda zpracovávající událost kliku na tlačítko "Zavřít"
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Metoda provádějící uvolnění paměti zabrané daty formuláře
        /// </summary>
        /// <param name="disposing">Nastaveno na true pokud se maji uvolnit i spravovane zdroje</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Metoda vytvářející okno dialogu a nastavující vzhled a chování prvků v něm.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceInfoDialog));
            this.btnClose = new SecurePack.Controls.UltraButton2();
            this.lblName = new SecurePack.Controls.Label();
            this.lblExpirationDate = new SecurePack.Controls.Label();
            this.lblOwner = new SecurePack.Controls.Label();
            this.pnlInfoPanel = new Infragistics.Win.Misc.UltraPanel();
            this.lblIssuer = new SecurePack.Controls.Label();
            this.lblReleaseDate = new SecurePack.Controls.Label();
            this.pbDialogLogo = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.pnlInfoPanel.ClientArea.SuspendLayout();
            this.pnlInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.Location = new System.Drawing.Point(234, 284);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShowFocusRect = false;
            this.btnClose.ShowOutline = false;
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "OK";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblName
            // 
            this.lblName.AlignmentRight = false;
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.ControlHeight = 21;
            this.lblName.ControlWidth = 501;
            this.lblName.LabelColor = System.Drawing.Color.Black;
            this.lblName.LabelText = "Název:";
            this.lblName.LabelWidth = 130;
            this.lblName.Location = new System.Drawing.Point(14, 18);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(501, 21);
            this.lblName.TabIndex = 1;
            this.lblName.TabStop = false;
            this.lblName.Value = "-neznámé-";
            this.lblName.ValueColor = System.Drawing.Color.SteelBlue;
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.AlignmentRight = false;
            this.lblExpirationDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExpirationDate.BackColor = System.Drawing.Color.Transparent;
            this.lblExpirationDate.ControlHeight = 21;
            this.lblExpirationDate.ControlWidth = 501;
            this.lblExpirationDate.LabelColor = System.Drawing.Color.Black;
            this.lblExpirationDate.LabelText = "Možnost aktualizací:";
            this.lblExpirationDate.LabelWidth = 130;
            this.lblExpirationDate.Location = new System.Drawing.Point(14, 126);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new System.Drawing.Size(501, 21);
            this.lblExpirationDate.TabIndex = 2;
            this.lblExpirationDate.TabStop = false;
            this.lblExpirationDate.Value = "-neznámé-";
            this.lblExpirationDate.ValueColor = System.Drawing.Color.SteelBlue;
            // 
            // lblOwner
            // 
            this.lblOwner.AlignmentRight = false;
            this.lblOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOwner.BackColor = System.Drawing.Color.Transparent;
            this.lblOwner.ControlHeight = 21;
            this.lblOwner.ControlWidth = 501;
            this.lblOwner.LabelColor = System.Drawing.Color.Black;
            this.lblOwner.LabelText = "Vlastník licence:";
            this.lblOwner.LabelWidth = 130;
            this.lblOwner.Location = new System.Drawing.Point(14, 45);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(501, 21);
            this.lblOwner.TabIndex = 3;
            this.lblOwner.TabStop = false;
            this.lblOwner.Value = "-neznámé-";
            this.lblOwner.ValueColor = System.Drawing.Color.SteelBlue;
            // 
            // pnlInfoPanel
            // 
            this.pnlInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.SteelBlue;
            this.pnlInfoPanel.Appearance = appearance1;
            this.pnlInfoPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlInfoPanel.ClientArea
            // 
            this.pnlInfoPanel.ClientArea.Controls.Add(this.lblIssuer);
            this.pnlInfoPanel.ClientArea.Controls.Add(this.lblReleaseDate);
            this.pnlInfoPanel.ClientArea.Controls.Add(this.lblName);
            this.pnlInfoPanel.ClientArea.Controls.Add(this.lblExpirationDate);
            this.pnlInfoPanel.ClientArea.Controls.Add(this.lblOwner);
            this.pnlInfoPanel.Location = new System.Drawing.Point(12, 108);
            this.pnlInfoPanel.Name = "pnlInfoPanel";
            this.pnlInfoPanel.Size = new System.Drawing.Size(542, 158);
            this.pnlInfoPanel.TabIndex = 4;
            // 
            // lblIssuer
            // 
            this.lblIssuer.AlignmentRight = false;
            this.lblIssuer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIssuer.BackColor = System.Drawing.Color.Transparent;
            this.lblIssuer.ControlHeight = 21;
            this.lblIssuer.ControlWidth = 501;
            this.lblIssuer.LabelColor = System.Drawing.Color.Black;
            this.lblIssuer.LabelText = "Vydavatel:";
            this.lblIssuer.LabelWidth = 130;
            this.lblIssuer.Location = new System.Drawing.Point(14, 99);
            this.lblIssuer.Name = "lblIssuer";
            this.lblIssuer.Size = new System.Drawing.Size(501, 21);
            this.lblIssuer.TabIndex = 4;
            this.lblIssuer.TabStop = false;
            this.lblIssuer.Value = "-neznámé-";
            this.lblIssuer.ValueColor = System.Drawing.Color.SteelBlue;
            // 
            // lblReleaseDate
            // 
            this.lblReleaseDate.AlignmentRight = false;
            this.lblReleaseDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReleaseDate.BackColor = System.Drawing.Color.Transparent;
            this.lblReleaseDate.ControlHeight = 21;
            this.lblReleaseDate.ControlWidth = 501;
            this.lblReleaseDate.LabelColor = System.Drawing.Color.Black;
            this.lblReleaseDate.LabelText = "Datum vydání licence:";
            this.lblReleaseDate.LabelWidth = 130;
            this.lblReleaseDate.Location = new System.Drawing.Point(14, 72);
            this.lblReleaseDate.Name = "lblReleaseDate";
            this.lblReleaseDate.Size = new System.Drawing.Size(501, 21);
            this.lblReleaseDate.TabIndex = 5;
            this.lblReleaseDate.TabStop = false;
            this.lblReleaseDate.Value = "-neznámé-";
            this.lblReleaseDate.ValueColor = System.Drawing.Color.SteelBlue;
            // 
            // pbDialogLogo
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.pbDialogLogo.Appearance = appearance2;
            this.pbDialogLogo.BackColor = System.Drawing.Color.White;
            this.pbDialogLogo.BorderShadowColor = System.Drawing.Color.Empty;
            this.pbDialogLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbDialogLogo.Image = ((object)(resources.GetObject("pbDialogLogo.Image")));
            this.pbDialogLogo.Location = new System.Drawing.Point(0, 0);
            this.pbDialogLogo.Name = "pbDialogLogo";
            this.pbDialogLogo.Size = new System.Drawing.Size(566, 100);
            this.pbDialogLogo.TabIndex = 11;
            // 
            // LicenceInfoDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(566, 326);
            this.Controls.Add(this.pbDialogLogo);
            this.Controls.Add(this.pnlInfoPanel);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenceInfoDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Informace o licenci";
            this.pnlInfoPanel.ClientArea.ResumeLayout(false);
            this.pnlInfoPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
