/*
 * A WinForms user control that shows and edits global conversion settings: a system-menu
 * integration flag, two URLs and two default folders. LoadSettings copies a settings object from
 * DatabaseOperation into the editors and remembers the loaded integration flag. SaveChanges builds
 * a new object from the editors. Only when that flag differs from the remembered one does it call
 * ChangeIntegrationSettings, which may revert the flag, before saving and resetting cached
 * settings. LoadSettings should run before SaveChanges, or the remembered flag is false. The
 * browse buttons fill the folder text boxes from a folder dialog.
 */
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AutorizovanaKonverze.GUI.Controls
{
    /// <summary>
    /// Ovládací prvek zajišťující zobrazování a editování všeobecných nastavení konverze
    /// </summary>
    public class ConversionGlobalSettings : UserControl
    {
        /// <summary>
        /// Iniciace nového ovládacího prvku
        /// </summary>
        public ConversionGlobalSettings()
        {
            InitializeComponent();
        }

        #region Načítání a ukládání nastavení z/do databáze

        /// <summary>
        /// Reads the editors as they are, without any validation, so an empty text box is saved as
        /// an empty string.
        /// </summary>
        private Global.ConversionGlobalSettingsXml FillSettings()
        {
            return new Global.ConversionGlobalSettingsXml()
            {
                integrate = integrateCheckBox.Checked,
                serviceUrl = urlText.Text,
                checkUrl = urlCheckText.Text,
                conversionELdefaultFolder = ELDefaultFolderTxt.Text,
                conversionLEdefaultFolder = LEDefaultFolderTxt.Text
            };
        }

        /// <summary>
        /// Zajišťuje načítání nastavení z databáze
        /// </summary>
        public void LoadSettings()
        {
            Global.ConversionGlobalSettingsXml settings = DatabaseOperation.LoadConversionGlobalSettings();
            // When the database returns null, the editors keep their current values and the
            // remembered flag is left unchanged.
            if (settings != null)
            {
                // Kept apart from the checkbox so SaveChanges can tell whether the user changed
                // the integration choice.
                originalIntegrationSettings = settings.integrate;
                integrateCheckBox.Checked = settings.integrate;
                urlText.Text = settings.serviceUrl;
                urlCheckText.Text = settings.checkUrl;
                ELDefaultFolderTxt.Text = settings.conversionELdefaultFolder;
                LEDefaultFolderTxt.Text = settings.conversionLEdefaultFolder;
            }
        }
        

        /// <summary>
        /// Zajišťuje uložení nastavení do databáze
        /// </summary>
        public void SaveChanges()
        {
            ConversionGlobalSettingsXml newSettings = FillSettings();
            // The field is passed by ref so a failed integration can write the loaded value back
            // before saving; for example, loaded false, user checks true, integration reports
            // failure, and false is saved.
            if (originalIntegrationSettings != newSettings.integrate)
                ChangeIntegrationSettings(ref newSettings.integrate);

            DatabaseOperation.SaveConversionGlobalSettings(newSettings);
            // The cache reset comes after the save, so it runs only once the new values have been
            // written.
            DatabaseOperation.ResetCachedSettings();
        }
        #endregion

        #region Nastavení souboru KonverzeAu.exe.config pro klienta a integrace
        /// <summary>
        /// Set only by LoadSettings; a save does not update it, so later saves compare against the
        /// last loaded value.
        /// </summary>
        private bool originalIntegrationSettings;

        private void ChangeIntegrationSettings(ref bool integrate)
        {
            try
            {
                //pokus o integraci programu do systémové nabídky
                bool integrationResult = Tools.IntegrateToSystem(integrate);
                if (!integrationResult)
                {
                    // Restoring the loaded value keeps the stored flag from claiming an
                    // integration that did not take effect.
                    integrate = originalIntegrationSettings;
                    SystemDialogs.ShowInfo("Integrace do kontextového menu se nezdařila, aktuální uživatel pravděpodpobně nemá právo zápisu do registrů Windows.");
                }

            }
            catch (Exception ex)
            {
                // The exception is shown but not rethrown, so integrate keeps the user's new value
                // and SaveChanges still stores it.
                ConversionException.Show(new ConversionException("Chyba při změně hodnot v konfiguračním souboru KonverzeAu.exe.config", ex));
            }
        }


        private void ELDefaultFolderBrowsBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Vyberte výchozí složku pro dokumenty ke konverzi z elektronické do listinné podoby";
            // On cancel the text box keeps its previous path.
            if (fbd.ShowDialog() == DialogResult.OK)
                ELDefaultFolderTxt.Text = fbd.SelectedPath;
        }

        private void LEDefaultFolderBrowseBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Vyberte výchozí složku pro dokumenty ke konverzi z listinné do elektronické podoby";
            if (fbd.ShowDialog() == DialogResult.OK)
                LEDefaultFolderTxt.Text = fbd.SelectedPath;
        }



        #endregion

        #region Rozvržení ovládacího prvku

        private IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor urlCheckText;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor integrateCheckBox;
        private Infragistics.Win.Misc.UltraButton LEDefaultFolderBrowseBtn;
        private Infragistics.Win.Misc.UltraButton ELDefaultFolderBrowsBtn;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor LEDefaultFolderTxt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ELDefaultFolderTxt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor urlText;
        private Infragistics.Win.Misc.UltraLabel LEDefaultFolderLbl;
        private Infragistics.Win.Misc.UltraLabel urlLbl;
        private Infragistics.Win.Misc.UltraLabel elDefaulFolderLbl;

        /// <summary>
        /// Uvolnění použitých prostředků
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check keeps
            // disposal from failing.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Editors are bracketed by BeginInit/EndInit and layout is suspended, so properties are
        /// applied together before the control lays itself out.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance checkLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance leLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance urlLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance elLabelAppearance = new Infragistics.Win.Appearance();
            this.urlCheckText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.integrateCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.LEDefaultFolderBrowseBtn = new Infragistics.Win.Misc.UltraButton();
            this.ELDefaultFolderBrowsBtn = new Infragistics.Win.Misc.UltraButton();
            this.LEDefaultFolderTxt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ELDefaultFolderTxt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.urlText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.LEDefaultFolderLbl = new Infragistics.Win.Misc.UltraLabel();
            this.urlLbl = new Infragistics.Win.Misc.UltraLabel();
            this.elDefaulFolderLbl = new Infragistics.Win.Misc.UltraLabel();
            ((ISupportInitialize)(this.urlCheckText)).BeginInit();
            ((ISupportInitialize)(this.integrateCheckBox)).BeginInit();
            ((ISupportInitialize)(this.LEDefaultFolderTxt)).BeginInit();
            ((ISupportInitialize)(this.ELDefaultFolderTxt)).BeginInit();
            ((ISupportInitialize)(this.urlText)).BeginInit();
            this.SuspendLayout();
            // 
            // urlCheckText
            // 
            this.urlCheckText.Location = new System.Drawing.Point(92, 68);
            this.urlCheckText.Name = "urlCheckText";
            this.urlCheckText.Size = new System.Drawing.Size(312, 21);
            this.urlCheckText.TabIndex = 20;
            // 
            // ultraLabel1
            // 
            checkLabelAppearance.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = checkLabelAppearance;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 68);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(83, 30);
            this.ultraLabel1.TabIndex = 19;
            this.ultraLabel1.Text = "URL kontroly doložek:";
            // 
            // integrateCheckBox
            // 
            this.integrateCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.integrateCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.integrateCheckBox.Location = new System.Drawing.Point(3, 10);
            this.integrateCheckBox.Name = "integrateCheckBox";
            this.integrateCheckBox.Size = new System.Drawing.Size(371, 20);
            this.integrateCheckBox.TabIndex = 18;
            this.integrateCheckBox.Text = "Integrovat do systémové nabídky (vyžaduje administrátorská práva)";
            // 
            // LEDefaultFolderBrowseBtn
            // 
            this.LEDefaultFolderBrowseBtn.Location = new System.Drawing.Point(329, 146);
            this.LEDefaultFolderBrowseBtn.Name = "LEDefaultFolderBrowseBtn";
            this.LEDefaultFolderBrowseBtn.Size = new System.Drawing.Size(75, 23);
            this.LEDefaultFolderBrowseBtn.TabIndex = 17;
            this.LEDefaultFolderBrowseBtn.Text = "Procházet";
            this.LEDefaultFolderBrowseBtn.Click += new EventHandler(this.LEDefaultFolderBrowseBtn_Click);
            // 
            // ELDefaultFolderBrowsBtn
            // 
            this.ELDefaultFolderBrowsBtn.Location = new System.Drawing.Point(329, 116);
            this.ELDefaultFolderBrowsBtn.Name = "ELDefaultFolderBrowsBtn";
            this.ELDefaultFolderBrowsBtn.Size = new System.Drawing.Size(75, 23);
            this.ELDefaultFolderBrowsBtn.TabIndex = 12;
            this.ELDefaultFolderBrowsBtn.Text = "Procházet";
            this.ELDefaultFolderBrowsBtn.Click += new EventHandler(this.ELDefaultFolderBrowsBtn_Click);
            // 
            // LEDefaultFolderTxt
            // 
            this.LEDefaultFolderTxt.Location = new System.Drawing.Point(91, 147);
            this.LEDefaultFolderTxt.Name = "LEDefaultFolderTxt";
            this.LEDefaultFolderTxt.Size = new System.Drawing.Size(231, 21);
            this.LEDefaultFolderTxt.TabIndex = 15;
            // 
            // ELDefaultFolderTxt
            // 
            this.ELDefaultFolderTxt.Location = new System.Drawing.Point(92, 117);
            this.ELDefaultFolderTxt.Name = "ELDefaultFolderTxt";
            this.ELDefaultFolderTxt.Size = new System.Drawing.Size(230, 21);
            this.ELDefaultFolderTxt.TabIndex = 11;
            // 
            // urlText
            // 
            this.urlText.Location = new System.Drawing.Point(92, 41);
            this.urlText.Name = "urlText";
            this.urlText.Size = new System.Drawing.Size(312, 21);
            this.urlText.TabIndex = 10;
            // 
            // LEDefaultFolderLbl
            // 
            leLabelAppearance.BackColor = System.Drawing.Color.Transparent;
            this.LEDefaultFolderLbl.Appearance = leLabelAppearance;
            this.LEDefaultFolderLbl.AutoSize = true;
            this.LEDefaultFolderLbl.Location = new System.Drawing.Point(3, 151);
            this.LEDefaultFolderLbl.Name = "LEDefaultFolderLbl";
            this.LEDefaultFolderLbl.Size = new System.Drawing.Size(83, 14);
            this.LEDefaultFolderLbl.TabIndex = 16;
            this.LEDefaultFolderLbl.Text = "Adresář pro LE:";
            // 
            // urlLbl
            // 
            urlLabelAppearance.BackColor = System.Drawing.Color.Transparent;
            this.urlLbl.Appearance = urlLabelAppearance;
            this.urlLbl.AutoSize = true;
            this.urlLbl.Location = new System.Drawing.Point(3, 45);
            this.urlLbl.Name = "urlLbl";
            this.urlLbl.Size = new System.Drawing.Size(65, 14);
            this.urlLbl.TabIndex = 13;
            this.urlLbl.Text = "URL služby:";
            // 
            // elDefaulFolderLbl
            // 
            elLabelAppearance.BackColor = System.Drawing.Color.Transparent;
            this.elDefaulFolderLbl.Appearance = elLabelAppearance;
            this.elDefaulFolderLbl.AutoSize = true;
            this.elDefaulFolderLbl.Location = new System.Drawing.Point(3, 121);
            this.elDefaulFolderLbl.Name = "elDefaulFolderLbl";
            this.elDefaulFolderLbl.Size = new System.Drawing.Size(83, 14);
            this.elDefaulFolderLbl.TabIndex = 14;
            this.elDefaulFolderLbl.Text = "Adresář pro EL:";
            // 
            // ConversionGlobalSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.urlCheckText);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.integrateCheckBox);
            this.Controls.Add(this.LEDefaultFolderBrowseBtn);
            this.Controls.Add(this.ELDefaultFolderBrowsBtn);
            this.Controls.Add(this.LEDefaultFolderTxt);
            this.Controls.Add(this.ELDefaultFolderTxt);
            this.Controls.Add(this.urlText);
            this.Controls.Add(this.LEDefaultFolderLbl);
            this.Controls.Add(this.urlLbl);
            this.Controls.Add(this.elDefaulFolderLbl);
            this.Name = "ConversionGlobalSettings";
            this.Size = new System.Drawing.Size(427, 174);
            ((ISupportInitialize)(this.urlCheckText)).EndInit();
            ((ISupportInitialize)(this.integrateCheckBox)).EndInit();
            ((ISupportInitialize)(this.LEDefaultFolderTxt)).EndInit();
            ((ISupportInitialize)(this.ELDefaultFolderTxt)).EndInit();
            ((ISupportInitialize)(this.urlText)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
