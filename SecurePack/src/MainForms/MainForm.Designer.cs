namespace SecurePack.MainForms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolLicence");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolErrorActionShowLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabCommon");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolLicence");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolErrorActionShowLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolActualize");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAccountActionAdd");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAccountActionEdit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabVerification");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionStartVerification");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionStartExport");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab3 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabSign");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignActionSign");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignActionPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignExport");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab4 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabSettings");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSettingsActionEditSettings");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab5 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabPdf");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup6 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolPdfActionStartConversion");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab6 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabCaManager");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup7 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionOpenDetailQCA");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCaManagerActionUpdate");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab7 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabCustomCaManager");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup8 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionOpenDetailCA");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionAddCertCA");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionRemoveCertCA");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab8 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbonTabAuthorizedConversion");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup9 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("newELConversion");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("newLEConversion");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup10 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAuthorizedConversionDetail");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup11 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup3");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Scan");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionStartVerification");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignActionSign");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSettingsActionEditSettings");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolPdfActionStartConversion");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCaManagerActionUpdate");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignActionStartExport");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignActionPrint");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionPrint");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolVerificationActionStartExport");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolErrorActionShowLog");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionOpenDetailCA");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionAddCertCA");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionRemoveCertCA");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolCertManagerActionOpenDetailQCA");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAccountActionEdit");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAccountActionAdd");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolLicence");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolActualize");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("newELConversion");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("newLEConversion");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAuthorizedConversionDetail");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Scan");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolSignExport");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.conversionBookEL = new AutorizovanaKonverze.GUI.Controls.ConversionBook();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.conversionBookLE = new AutorizovanaKonverze.GUI.Controls.ConversionBook();
            this.mainTabControl_utpcVerification = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.verificationPanel1 = new SecurePack.Controls.Verification.VerificationPanel();
            this.TopContextLabelPanelVerification = new SecurePack.Misc.STopContextLabelPanel();
            this.mainTabControl_utpcSigning = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.signPanel1 = new SecurePack.Controls.Sign.SignPanel();
            this.TopContextLabelPanelSign = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.settingsPanel1 = new SecurePack.Controls.Settings.SettingsPanel();
            this.TopContextLabelPanelSettings = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pdfConversionPanel1 = new SecurePack.Controls.PDFConversionPanel();
            this.TopContextLabelPanelPdf = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.certManagementPanel1 = new SecurePack.Controls.CA.CertManagementPanel();
            this.TopContextLabelPanelCaManager = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.customCertManagementPanel1 = new SecurePack.Controls.CA.CustomCertManagementPanel();
            this.TopContextLabelPanelCustomCaManager = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tabControlAuthorizedConversion = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.TopContextLabelPanelAuthorizedConversion = new SecurePack.Misc.STopContextLabelPanel();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.signNavigatorPanel1 = new SecurePack.Controls.SignNavigatorPanel();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.verificationNavigatorPanel1 = new SecurePack.Controls.VerificationNavigatorPanel();
            this.ultraExplorerBarContainerControl6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.customCertManagementNavigatorPanel1 = new SecurePack.Controls.CertManagementNavigatorPanel();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.certManagementNavigatorPanel1 = new SecurePack.Controls.CertManagementNavigatorPanel();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.conversionToPdfNavigatorPanel1 = new SecurePack.Controls.ConversionToPdfNavigatorPanel();
            this.ultraExplorerBarContainerControl7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.MainTabControl = new SecurePack.Controls.UltraTabControl2();
            this.mainTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.MainToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.SMainForm_Fill_Panel = new System.Windows.Forms.Panel();
            this.MainSplitter = new Infragistics.Win.Misc.UltraSplitter();
            this.MainExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.MainStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._SMainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SMainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SMainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SMainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.SecurePackNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.NotifyIconMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemMinimize = new System.Windows.Forms.ToolStripMenuItem();
            this.itemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.DragAndDropTimer = new System.Windows.Forms.Timer(this.components);
            this.ApplicationArgsTimer = new System.Windows.Forms.Timer(this.components);
            this.InitialConfigTimer = new System.Windows.Forms.Timer(this.components);
            this.fbdSaveIncludedFiles = new System.Windows.Forms.FolderBrowserDialog();
            this.ultraTabPageControl6.SuspendLayout();
            this.ultraTabPageControl7.SuspendLayout();
            this.mainTabControl_utpcVerification.SuspendLayout();
            this.mainTabControl_utpcSigning.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlAuthorizedConversion)).BeginInit();
            this.tabControlAuthorizedConversion.SuspendLayout();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            this.ultraExplorerBarContainerControl6.SuspendLayout();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainTabControl)).BeginInit();
            this.MainTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainToolbarsManager)).BeginInit();
            this.SMainForm_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainExplorerBar)).BeginInit();
            this.MainExplorerBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainStatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.conversionBookEL);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(1, 31);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(673, 394);
            // 
            // conversionBookEL
            // 
            this.conversionBookEL.ConversionType = AutorizovanaKonverze.Global.eConversionType.EL;
            this.conversionBookEL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionBookEL.Location = new System.Drawing.Point(0, 0);
            this.conversionBookEL.Name = "conversionBookEL";
            this.conversionBookEL.Size = new System.Drawing.Size(673, 394);
            this.conversionBookEL.TabIndex = 6;
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.conversionBookLE);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(673, 424);
            // 
            // conversionBookLE
            // 
            this.conversionBookLE.ConversionType = AutorizovanaKonverze.Global.eConversionType.LE;
            this.conversionBookLE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionBookLE.Location = new System.Drawing.Point(0, 0);
            this.conversionBookLE.Name = "conversionBookLE";
            this.conversionBookLE.Size = new System.Drawing.Size(673, 424);
            this.conversionBookLE.TabIndex = 0;
            // 
            // mainTabControl_utpcVerification
            // 
            this.mainTabControl_utpcVerification.Controls.Add(this.verificationPanel1);
            this.mainTabControl_utpcVerification.Controls.Add(this.TopContextLabelPanelVerification);
            this.mainTabControl_utpcVerification.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl_utpcVerification.Name = "mainTabControl_utpcVerification";
            this.mainTabControl_utpcVerification.Size = new System.Drawing.Size(675, 482);
            // 
            // verificationPanel1
            // 
            this.verificationPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verificationPanel1.Location = new System.Drawing.Point(0, 26);
            this.verificationPanel1.Name = "verificationPanel1";
            this.verificationPanel1.Size = new System.Drawing.Size(675, 456);
            this.verificationPanel1.TabIndex = 2;
            this.verificationPanel1.GridItemCounterValueChanged += new System.EventHandler<SecurePack.Controls.CustomGridEventArgs>(this.verificationPanel1_GridItemCounterValueChanged);
            this.verificationPanel1.StartVerificationWizardActionRequired += new System.EventHandler(this.verificationPanel1_StartVerificationWizardActionRequired);
            this.verificationPanel1.StartPrintActionRequired += new System.EventHandler(this.verificationPanel1_StartPrintActionRequired);
            this.verificationPanel1.StartExportActionRequired += new System.EventHandler(this.verificationPanel1_StartExportActionRequired);
            // 
            // TopContextLabelPanelVerification
            // 
            this.TopContextLabelPanelVerification._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelVerification._FontSize = 12F;
            this.TopContextLabelPanelVerification._LabelText = "Ověřovácí kniha";
            this.TopContextLabelPanelVerification._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelVerification._SubLabelFontSize = 9F;
            this.TopContextLabelPanelVerification._SubTextVisible = false;
            this.TopContextLabelPanelVerification.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelVerification.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelVerification.Name = "TopContextLabelPanelVerification";
            this.TopContextLabelPanelVerification.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelVerification.TabIndex = 1;
            // 
            // mainTabControl_utpcSigning
            // 
            this.mainTabControl_utpcSigning.Controls.Add(this.signPanel1);
            this.mainTabControl_utpcSigning.Controls.Add(this.TopContextLabelPanelSign);
            this.mainTabControl_utpcSigning.Location = new System.Drawing.Point(-10000, -10000);
            this.mainTabControl_utpcSigning.Name = "mainTabControl_utpcSigning";
            this.mainTabControl_utpcSigning.Size = new System.Drawing.Size(675, 452);
            // 
            // signPanel1
            // 
            this.signPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signPanel1.Location = new System.Drawing.Point(0, 26);
            this.signPanel1.Name = "signPanel1";
            this.signPanel1.Size = new System.Drawing.Size(675, 426);
            this.signPanel1.TabIndex = 3;
            this.signPanel1.GridItemCounterValueChanged += new System.EventHandler<SecurePack.Controls.CustomGridEventArgs>(this.signPanel1_GridItemCounterValueChanged);
            this.signPanel1.StartSignWizardActionRequired += new System.EventHandler(this.signPanel1_StartSignWizardActionRequired);
            this.signPanel1.StartPrintActionRequired += new System.EventHandler(this.signPanel1_StartPrintActionRequired);
            this.signPanel1.StartExportActionRequired += new System.EventHandler(this.signPanel1_StartExportActionRequired);
            // 
            // TopContextLabelPanelSign
            // 
            this.TopContextLabelPanelSign._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelSign._FontSize = 12F;
            this.TopContextLabelPanelSign._LabelText = "Podpisová kniha";
            this.TopContextLabelPanelSign._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelSign._SubLabelFontSize = 9F;
            this.TopContextLabelPanelSign._SubTextVisible = false;
            this.TopContextLabelPanelSign.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelSign.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelSign.Name = "TopContextLabelPanelSign";
            this.TopContextLabelPanelSign.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelSign.TabIndex = 2;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.settingsPanel1);
            this.ultraTabPageControl1.Controls.Add(this.TopContextLabelPanelSettings);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(675, 452);
            // 
            // settingsPanel1
            // 
            this.settingsPanel1._ReadOnlyMode = true;
            this.settingsPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsPanel1.Location = new System.Drawing.Point(0, 26);
            this.settingsPanel1.Name = "settingsPanel1";
            this.settingsPanel1.Size = new System.Drawing.Size(675, 426);
            this.settingsPanel1.TabIndex = 4;
            // 
            // TopContextLabelPanelSettings
            // 
            this.TopContextLabelPanelSettings._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelSettings._FontSize = 12F;
            this.TopContextLabelPanelSettings._LabelText = "Nastavení";
            this.TopContextLabelPanelSettings._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelSettings._SubLabelFontSize = 9F;
            this.TopContextLabelPanelSettings._SubTextVisible = false;
            this.TopContextLabelPanelSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelSettings.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelSettings.Name = "TopContextLabelPanelSettings";
            this.TopContextLabelPanelSettings.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelSettings.TabIndex = 3;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.pdfConversionPanel1);
            this.ultraTabPageControl2.Controls.Add(this.TopContextLabelPanelPdf);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(675, 452);
            // 
            // pdfConversionPanel1
            // 
            this.pdfConversionPanel1.BackColor = System.Drawing.Color.Transparent;
            this.pdfConversionPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfConversionPanel1.Location = new System.Drawing.Point(0, 26);
            this.pdfConversionPanel1.MinimumSize = new System.Drawing.Size(550, 360);
            this.pdfConversionPanel1.Name = "pdfConversionPanel1";
            this.pdfConversionPanel1.Size = new System.Drawing.Size(675, 426);
            this.pdfConversionPanel1.TabIndex = 4;
            // 
            // TopContextLabelPanelPdf
            // 
            this.TopContextLabelPanelPdf._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelPdf._FontSize = 12F;
            this.TopContextLabelPanelPdf._LabelText = "Konverze PDF";
            this.TopContextLabelPanelPdf._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelPdf._SubLabelFontSize = 9F;
            this.TopContextLabelPanelPdf._SubTextVisible = false;
            this.TopContextLabelPanelPdf.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelPdf.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelPdf.Name = "TopContextLabelPanelPdf";
            this.TopContextLabelPanelPdf.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelPdf.TabIndex = 3;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.certManagementPanel1);
            this.ultraTabPageControl3.Controls.Add(this.TopContextLabelPanelCaManager);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(675, 452);
            // 
            // certManagementPanel1
            // 
            this.certManagementPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certManagementPanel1.Location = new System.Drawing.Point(0, 26);
            this.certManagementPanel1.Name = "certManagementPanel1";
            this.certManagementPanel1.Size = new System.Drawing.Size(675, 426);
            this.certManagementPanel1.TabIndex = 5;
            this.certManagementPanel1.GridItemCounterValueChanged += new System.EventHandler<SecurePack.Controls.CustomGridEventArgs>(this.certManagementPanel1_GridItemCounterValueChanged);
            this.certManagementPanel1.GridDataUpdateRequested += new System.EventHandler(this.certManagementPanel1_GridDataUpdateRequested);
            // 
            // TopContextLabelPanelCaManager
            // 
            this.TopContextLabelPanelCaManager._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelCaManager._FontSize = 12F;
            this.TopContextLabelPanelCaManager._LabelText = "Správa QCA";
            this.TopContextLabelPanelCaManager._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelCaManager._SubLabelFontSize = 9F;
            this.TopContextLabelPanelCaManager._SubTextVisible = false;
            this.TopContextLabelPanelCaManager.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelCaManager.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelCaManager.Name = "TopContextLabelPanelCaManager";
            this.TopContextLabelPanelCaManager.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelCaManager.TabIndex = 4;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.customCertManagementPanel1);
            this.ultraTabPageControl4.Controls.Add(this.TopContextLabelPanelCustomCaManager);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(675, 452);
            // 
            // customCertManagementPanel1
            // 
            this.customCertManagementPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customCertManagementPanel1.Location = new System.Drawing.Point(0, 26);
            this.customCertManagementPanel1.Name = "customCertManagementPanel1";
            this.customCertManagementPanel1.Size = new System.Drawing.Size(675, 426);
            this.customCertManagementPanel1.TabIndex = 6;
            this.customCertManagementPanel1.GridItemCounterValueChanged += new System.EventHandler<SecurePack.Controls.CustomGridEventArgs>(this.customCertManagementPanel1_GridItemCounterValueChanged);
            this.customCertManagementPanel1.DataChangedByUser += new System.EventHandler(this.customCertManagementPanel1_DataChangedByUser);
            // 
            // TopContextLabelPanelCustomCaManager
            // 
            this.TopContextLabelPanelCustomCaManager._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelCustomCaManager._FontSize = 12F;
            this.TopContextLabelPanelCustomCaManager._LabelText = "Správa CA";
            this.TopContextLabelPanelCustomCaManager._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelCustomCaManager._SubLabelFontSize = 9F;
            this.TopContextLabelPanelCustomCaManager._SubTextVisible = false;
            this.TopContextLabelPanelCustomCaManager.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelCustomCaManager.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelCustomCaManager.Name = "TopContextLabelPanelCustomCaManager";
            this.TopContextLabelPanelCustomCaManager.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelCustomCaManager.TabIndex = 5;
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.tabControlAuthorizedConversion);
            this.ultraTabPageControl5.Controls.Add(this.TopContextLabelPanelAuthorizedConversion);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(675, 452);
            // 
            // tabControlAuthorizedConversion
            // 
            this.tabControlAuthorizedConversion.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControlAuthorizedConversion.Controls.Add(this.ultraTabPageControl6);
            this.tabControlAuthorizedConversion.Controls.Add(this.ultraTabPageControl7);
            this.tabControlAuthorizedConversion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlAuthorizedConversion.Location = new System.Drawing.Point(0, 26);
            this.tabControlAuthorizedConversion.Name = "tabControlAuthorizedConversion";
            this.tabControlAuthorizedConversion.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControlAuthorizedConversion.Size = new System.Drawing.Size(675, 426);
            this.tabControlAuthorizedConversion.TabIndex = 7;
            ultraTab.Key = "EL";
            ultraTab.TabPage = this.ultraTabPageControl6;
            ultraTab.Text = "Elektronická do listinné";
            ultraTab1.Key = "LE";
            ultraTab1.TabPage = this.ultraTabPageControl7;
            ultraTab1.Text = "Listinná do elektronické";
            this.tabControlAuthorizedConversion.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab,
            ultraTab1});
            this.tabControlAuthorizedConversion.TabSize = new System.Drawing.Size(0, 30);
            this.tabControlAuthorizedConversion.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio2005;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(673, 394);
            // 
            // TopContextLabelPanelAuthorizedConversion
            // 
            this.TopContextLabelPanelAuthorizedConversion._ButtonSize = new System.Drawing.Size(134, 22);
            this.TopContextLabelPanelAuthorizedConversion._FontSize = 12F;
            this.TopContextLabelPanelAuthorizedConversion._LabelText = "Autorizovaná konverze";
            this.TopContextLabelPanelAuthorizedConversion._SubLabelColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(55)))), ((int)(((byte)(114)))));
            this.TopContextLabelPanelAuthorizedConversion._SubLabelFontSize = 9F;
            this.TopContextLabelPanelAuthorizedConversion._SubTextVisible = false;
            this.TopContextLabelPanelAuthorizedConversion.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopContextLabelPanelAuthorizedConversion.Location = new System.Drawing.Point(0, 0);
            this.TopContextLabelPanelAuthorizedConversion.Name = "TopContextLabelPanelAuthorizedConversion";
            this.TopContextLabelPanelAuthorizedConversion.Size = new System.Drawing.Size(675, 26);
            this.TopContextLabelPanelAuthorizedConversion.TabIndex = 5;
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.signNavigatorPanel1);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(248, 103);
            this.ultraExplorerBarContainerControl1.TabIndex = 1;
            this.ultraExplorerBarContainerControl1.Visible = false;
            // 
            // signNavigatorPanel1
            // 
            this.signNavigatorPanel1.BackColor = System.Drawing.Color.White;
            this.signNavigatorPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signNavigatorPanel1.Location = new System.Drawing.Point(0, 0);
            this.signNavigatorPanel1.MinimumSize = new System.Drawing.Size(220, 220);
            this.signNavigatorPanel1.Name = "signNavigatorPanel1";
            this.signNavigatorPanel1.Size = new System.Drawing.Size(248, 220);
            this.signNavigatorPanel1.TabIndex = 0;
            this.signNavigatorPanel1.NavigatorPanelInfoUpdated += new System.EventHandler(this.signNavigatorPanel1_NavigatorPanelInfoUpdated);
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.verificationNavigatorPanel1);
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl2.TabIndex = 0;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // verificationNavigatorPanel1
            // 
            this.verificationNavigatorPanel1.BackColor = System.Drawing.Color.White;
            this.verificationNavigatorPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verificationNavigatorPanel1.Location = new System.Drawing.Point(0, 0);
            this.verificationNavigatorPanel1.MinimumSize = new System.Drawing.Size(220, 220);
            this.verificationNavigatorPanel1.Name = "verificationNavigatorPanel1";
            this.verificationNavigatorPanel1.Size = new System.Drawing.Size(248, 220);
            this.verificationNavigatorPanel1.TabIndex = 0;
            this.verificationNavigatorPanel1.NavigatorPanelInfoUpdated += new System.EventHandler(this.verificationNavigatorPanel1_NavigatorPanelInfoUpdated);
            // 
            // ultraExplorerBarContainerControl6
            // 
            this.ultraExplorerBarContainerControl6.Controls.Add(this.customCertManagementNavigatorPanel1);
            this.ultraExplorerBarContainerControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
            this.ultraExplorerBarContainerControl6.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl6.TabIndex = 5;
            this.ultraExplorerBarContainerControl6.Visible = false;
            // 
            // customCertManagementNavigatorPanel1
            // 
            this.customCertManagementNavigatorPanel1.BackColor = System.Drawing.Color.White;
            this.customCertManagementNavigatorPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customCertManagementNavigatorPanel1.Location = new System.Drawing.Point(0, 0);
            this.customCertManagementNavigatorPanel1.MinimumSize = new System.Drawing.Size(220, 220);
            this.customCertManagementNavigatorPanel1.Name = "customCertManagementNavigatorPanel1";
            this.customCertManagementNavigatorPanel1.Size = new System.Drawing.Size(248, 220);
            this.customCertManagementNavigatorPanel1.TabIndex = 0;
            this.customCertManagementNavigatorPanel1.NavigatorPanelInfoUpdated += new System.EventHandler(this.customCertManagementNavigatorPanel1_NavigatorPanelInfoUpdated);
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.certManagementNavigatorPanel1);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl5.TabIndex = 4;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // certManagementNavigatorPanel1
            // 
            this.certManagementNavigatorPanel1.BackColor = System.Drawing.Color.White;
            this.certManagementNavigatorPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certManagementNavigatorPanel1.Location = new System.Drawing.Point(0, 0);
            this.certManagementNavigatorPanel1.MinimumSize = new System.Drawing.Size(220, 220);
            this.certManagementNavigatorPanel1.Name = "certManagementNavigatorPanel1";
            this.certManagementNavigatorPanel1.Size = new System.Drawing.Size(248, 220);
            this.certManagementNavigatorPanel1.TabIndex = 0;
            this.certManagementNavigatorPanel1.NavigatorPanelInfoUpdated += new System.EventHandler(this.certManagementNavigatorPanel1_NavigatorPanelInfoUpdated);
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.conversionToPdfNavigatorPanel1);
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            this.ultraExplorerBarContainerControl4.Visible = false;
            // 
            // conversionToPdfNavigatorPanel1
            // 
            this.conversionToPdfNavigatorPanel1.BackColor = System.Drawing.Color.White;
            this.conversionToPdfNavigatorPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversionToPdfNavigatorPanel1.Location = new System.Drawing.Point(0, 0);
            this.conversionToPdfNavigatorPanel1.MinimumSize = new System.Drawing.Size(220, 220);
            this.conversionToPdfNavigatorPanel1.Name = "conversionToPdfNavigatorPanel1";
            this.conversionToPdfNavigatorPanel1.Size = new System.Drawing.Size(248, 220);
            this.conversionToPdfNavigatorPanel1.TabIndex = 0;
            this.conversionToPdfNavigatorPanel1.NavigatorPanelInfoUpdated += new System.EventHandler(this.conversionToPdfNavigatorPanel1_NavigatorPanelInfoUpdated);
            // 
            // ultraExplorerBarContainerControl7
            // 
            this.ultraExplorerBarContainerControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl7.Name = "ultraExplorerBarContainerControl7";
            this.ultraExplorerBarContainerControl7.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl7.TabIndex = 6;
            this.ultraExplorerBarContainerControl7.Visible = false;
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(248, 150);
            this.ultraExplorerBarContainerControl3.TabIndex = 2;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // MainTabControl
            // 
            this.MainTabControl.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.Right;
            this.MainTabControl.Controls.Add(this.mainTabSharedControlsPage);
            this.MainTabControl.Controls.Add(this.mainTabControl_utpcVerification);
            this.MainTabControl.Controls.Add(this.mainTabControl_utpcSigning);
            this.MainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.MainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.MainTabControl.Controls.Add(this.ultraTabPageControl3);
            this.MainTabControl.Controls.Add(this.ultraTabPageControl4);
            this.MainTabControl.Controls.Add(this.ultraTabPageControl5);
            this.MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTabControl.Location = new System.Drawing.Point(257, 0);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SharedControlsPage = this.mainTabSharedControlsPage;
            this.MainTabControl.Size = new System.Drawing.Size(675, 482);
            this.MainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2012Document;
            this.MainTabControl.TabIndex = 1;
            ultraTab2.Key = "tabVerification";
            ultraTab2.TabPage = this.mainTabControl_utpcVerification;
            ultraTab2.Text = "Verifikace podpisů";
            ultraTab3.Key = "tabSign";
            ultraTab3.TabPage = this.mainTabControl_utpcSigning;
            ultraTab3.Text = "Podepisování";
            ultraTab4.Key = "tabSettings";
            ultraTab4.TabPage = this.ultraTabPageControl1;
            ultraTab4.Text = "Nastavení";
            ultraTab5.Key = "tabPdf";
            ultraTab5.TabPage = this.ultraTabPageControl2;
            ultraTab5.Text = "Autorizovaná konverze PDF";
            ultraTab6.Key = "tabCaManager";
            ultraTab6.TabPage = this.ultraTabPageControl3;
            ultraTab6.Text = "Správa CA";
            ultraTab7.Key = "tabCustomCaManager";
            ultraTab7.TabPage = this.ultraTabPageControl4;
            ultraTab7.Text = "Správa CA";
            ultraTab8.Key = "tabAuthorizedConversion";
            ultraTab8.TabPage = this.ultraTabPageControl5;
            ultraTab8.Text = "Autorizovaná konverze";
            this.MainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8});
            this.MainTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio2005;
            // 
            // mainTabSharedControlsPage
            // 
            this.mainTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.mainTabSharedControlsPage.Name = "mainTabSharedControlsPage";
            this.mainTabSharedControlsPage.Size = new System.Drawing.Size(675, 482);
            // 
            // MainToolbarsManager
            // 
            this.MainToolbarsManager.DesignerFlags = 1;
            this.MainToolbarsManager.DockWithinContainer = this;
            this.MainToolbarsManager.DockWithinContainerBaseType = typeof(SecurePack.SMainForm);
            this.MainToolbarsManager.FormDisplayStyle = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedFixedToolSize;
            this.MainToolbarsManager.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Highlight;
            this.MainToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            this.MainToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6});
            this.MainToolbarsManager.Ribbon.ApplicationMenuButtonImage = global::SecurePack.Properties.Resources.VerisignIT24;
            this.MainToolbarsManager.Ribbon.Caption = "app name";
            ribbonTab1.Caption = "Obecné";
            ribbonGroup1.Caption = "Obecné funkce";
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool12.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12});
            ribbonGroup2.Caption = "Správa účtů";
            buttonTool13.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool14.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool14});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            ribbonTab2.Caption = "Ověřovácí kniha";
            ribbonGroup3.Caption = "Funkce k ověřování podpisů";
            buttonTool15.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool16.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool16.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            buttonTool17.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool17.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16,
            buttonTool17});
            ribbonTab2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup3});
            ribbonTab3.Caption = "Podpisová kniha";
            ribbonGroup4.Caption = "Funkce k podepisování";
            buttonTool18.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool19.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool19.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            buttonTool20.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18,
            buttonTool19,
            buttonTool20});
            ribbonTab3.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup4});
            ribbonTab4.Caption = "Nastavení";
            ribbonGroup5.Caption = "Funkce k nastavení aplikace";
            buttonTool21.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21});
            ribbonTab4.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup5});
            ribbonTab5.Caption = "Konverze PDF";
            ribbonGroup6.Caption = "Funkce ke konverzi do PDF";
            buttonTool22.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool22});
            ribbonTab5.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup6});
            ribbonTab6.Caption = "Správa QCA";
            ribbonGroup7.Caption = "Funkce ke správě QCA";
            buttonTool23.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool24.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool23,
            buttonTool24});
            ribbonTab6.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup7});
            ribbonTab7.Caption = "Správa CA";
            ribbonGroup8.Caption = "Funkce ke správě CA";
            buttonTool25.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool26.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool27.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool25,
            buttonTool26,
            buttonTool27});
            ribbonTab7.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup8});
            ribbonTab8.Caption = "Autorizovaná konverze";
            ribbonGroup9.Caption = "Nová konverze";
            buttonTool28.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool29.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool28,
            buttonTool29});
            ribbonGroup10.Caption = "Detail";
            buttonTool30.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool30});
            ribbonGroup11.Caption = "Scan";
            buttonTool31.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool31});
            ribbonTab8.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup9,
            ribbonGroup10,
            ribbonGroup11});
            this.MainToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1,
            ribbonTab2,
            ribbonTab3,
            ribbonTab4,
            ribbonTab5,
            ribbonTab6,
            ribbonTab7,
            ribbonTab8});
            buttonTool32.InstanceProps.RecentlyUsed = false;
            this.MainToolbarsManager.Ribbon.TabItemToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32});
            this.MainToolbarsManager.Ribbon.Visible = true;
            this.MainToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.MainToolbarsManager.ShowFullMenusDelay = 500;
            this.MainToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.WindowsXP;
            appearance1.Image = global::SecurePack.Properties.Resources.Help32;
            buttonTool33.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = global::SecurePack.Properties.Resources.Help16;
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool33.SharedPropsInternal.Caption = "Nápověda";
            buttonTool33.SharedPropsInternal.Category = "General";
            appearance3.Image = global::SecurePack.Properties.Resources.CodeBreakpoint32;
            buttonTool34.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = global::SecurePack.Properties.Resources.CodeBreakpoint16;
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool34.SharedPropsInternal.Caption = "Ukončit";
            buttonTool34.SharedPropsInternal.Category = "General";
            buttonTool34.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance5.Image = global::SecurePack.Properties.Resources.CertificateRun32;
            buttonTool35.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = global::SecurePack.Properties.Resources.CertificateRun16;
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool35.SharedPropsInternal.Caption = "Ověřit";
            buttonTool35.SharedPropsInternal.Category = "Verification";
            appearance7.Image = global::SecurePack.Properties.Resources.KeysRun32;
            buttonTool36.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = global::SecurePack.Properties.Resources.KeysRun16;
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool36.SharedPropsInternal.Caption = "Podepsat";
            buttonTool36.SharedPropsInternal.Category = "Sign";
            appearance9.Image = global::SecurePack.Properties.Resources.SettingsEdit32;
            buttonTool37.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = global::SecurePack.Properties.Resources.SettingsEdit16;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool37.SharedPropsInternal.Caption = "Změnit nastavení";
            buttonTool37.SharedPropsInternal.Category = "Settings";
            appearance11.Image = global::SecurePack.Properties.Resources.PdfLogo32;
            buttonTool38.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = global::SecurePack.Properties.Resources.PdfLogo16;
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool38.SharedPropsInternal.Caption = "Konvertovat do PDF";
            buttonTool38.SharedPropsInternal.Category = "Pdf";
            appearance13.Image = global::SecurePack.Properties.Resources.CertificateRefresh32;
            buttonTool39.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = global::SecurePack.Properties.Resources.CertificateRefresh16;
            buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool39.SharedPropsInternal.Caption = "Aktualizovat";
            buttonTool39.SharedPropsInternal.Category = "CaManager";
            appearance15.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow32;
            buttonTool40.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow16;
            buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool40.SharedPropsInternal.Caption = "Export";
            buttonTool40.SharedPropsInternal.Category = "Sign";
            appearance17.Image = global::SecurePack.Properties.Resources.Printer32;
            buttonTool41.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = global::SecurePack.Properties.Resources.Printer16;
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool41.SharedPropsInternal.Caption = "Tisk";
            buttonTool41.SharedPropsInternal.Category = "Sign";
            appearance19.Image = global::SecurePack.Properties.Resources.Printer32;
            buttonTool42.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = global::SecurePack.Properties.Resources.Printer16;
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool42.SharedPropsInternal.Caption = "Tisk";
            buttonTool42.SharedPropsInternal.Category = "Verification";
            appearance21.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow32;
            buttonTool43.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow16;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool43.SharedPropsInternal.Caption = "Export";
            buttonTool43.SharedPropsInternal.Category = "Verification";
            appearance23.Image = global::SecurePack.Properties.Resources.Information32;
            buttonTool44.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = global::SecurePack.Properties.Resources.Information16;
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool44.SharedPropsInternal.Caption = "O aplikaci";
            buttonTool44.SharedPropsInternal.Category = "General";
            appearance25.Image = global::SecurePack.Properties.Resources.Alerts32;
            buttonTool45.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = global::SecurePack.Properties.Resources.Alerts16;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool45.SharedPropsInternal.Caption = "Protokol chyb";
            buttonTool45.SharedPropsInternal.Category = "General";
            appearance27.Image = global::SecurePack.Properties.Resources.CertificateSearch32;
            buttonTool46.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = global::SecurePack.Properties.Resources.CertificateSearch16;
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool46.SharedPropsInternal.Caption = "Otevřít detail";
            buttonTool46.SharedPropsInternal.Category = "CaManager";
            appearance29.Image = global::SecurePack.Properties.Resources.CertificateAdd32;
            buttonTool47.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = global::SecurePack.Properties.Resources.CertificateAdd16;
            buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            buttonTool47.SharedPropsInternal.Caption = "Přidat certifikát";
            buttonTool47.SharedPropsInternal.Category = "CaManager";
            appearance31.Image = global::SecurePack.Properties.Resources.CertificateDelete32;
            buttonTool48.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = global::SecurePack.Properties.Resources.CertificateDelete16;
            buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            buttonTool48.SharedPropsInternal.Caption = "Odebrat certifikát";
            buttonTool48.SharedPropsInternal.Category = "CaManager";
            appearance33.Image = global::SecurePack.Properties.Resources.CertificateSearch32;
            buttonTool49.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = global::SecurePack.Properties.Resources.CertificateSearch16;
            buttonTool49.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            buttonTool49.SharedPropsInternal.Caption = "Otevřít detail";
            buttonTool49.SharedPropsInternal.Category = "CaManager";
            appearance35.Image = global::SecurePack.Properties.Resources.UserEdit32;
            buttonTool50.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = global::SecurePack.Properties.Resources.UserEdit16;
            buttonTool50.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            buttonTool50.SharedPropsInternal.Caption = "Editovat účet";
            buttonTool50.SharedPropsInternal.Category = "Account";
            appearance37.Image = global::SecurePack.Properties.Resources.UserAdd32;
            buttonTool51.SharedPropsInternal.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = global::SecurePack.Properties.Resources.UserAdd16;
            buttonTool51.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            buttonTool51.SharedPropsInternal.Caption = "Přidat účet";
            buttonTool51.SharedPropsInternal.Category = "Account";
            appearance39.Image = global::SecurePack.Properties.Resources.MakeFavoriteGreen32;
            buttonTool52.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = global::SecurePack.Properties.Resources.MakeFavoriteGreen16;
            buttonTool52.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            buttonTool52.SharedPropsInternal.Caption = "Licence";
            buttonTool52.SharedPropsInternal.Category = "General";
            appearance41.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow32;
            buttonTool53.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow16;
            buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            buttonTool53.SharedPropsInternal.Caption = "Aktualizovat";
            buttonTool53.SharedPropsInternal.Category = "General";
            buttonTool53.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance43.Image = global::SecurePack.Properties.Resources.nova_EL_32;
            buttonTool54.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            buttonTool54.SharedPropsInternal.Caption = "EL";
            appearance44.Image = global::SecurePack.Properties.Resources.nova_LE_32;
            buttonTool55.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
            buttonTool55.SharedPropsInternal.Caption = "LE";
            appearance45.Image = global::SecurePack.Properties.Resources.detail_32;
            buttonTool56.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            buttonTool56.SharedPropsInternal.Caption = "Zobrazit detail";
            appearance46.Image = global::SecurePack.Properties.Resources.Scanner32;
            buttonTool57.SharedPropsInternal.AppearancesLarge.Appearance = appearance46;
            buttonTool57.SharedPropsInternal.Caption = "Scan";
            appearance47.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow32;
            buttonTool58.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = global::SecurePack.Properties.Resources.PcDesktopUpArrow16;
            buttonTool58.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            buttonTool58.SharedPropsInternal.Caption = "Export";
            buttonTool58.SharedPropsInternal.Category = "Sign";
            this.MainToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58});
            this.MainToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.MainToolbarsManager_ToolClick);
            // 
            // SMainForm_Fill_Panel
            // 
            this.SMainForm_Fill_Panel.Controls.Add(this.MainTabControl);
            this.SMainForm_Fill_Panel.Controls.Add(this.MainSplitter);
            this.SMainForm_Fill_Panel.Controls.Add(this.MainExplorerBar);
            this.SMainForm_Fill_Panel.Controls.Add(this.MainStatusBar);
            this.SMainForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.SMainForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SMainForm_Fill_Panel.Location = new System.Drawing.Point(9, 174);
            this.SMainForm_Fill_Panel.Name = "SMainForm_Fill_Panel";
            this.SMainForm_Fill_Panel.Size = new System.Drawing.Size(932, 517);
            this.SMainForm_Fill_Panel.TabIndex = 0;
            // 
            // MainSplitter
            // 
            appearance49.BackColor = System.Drawing.Color.LightBlue;
            this.MainSplitter.Appearance = appearance49;
            this.MainSplitter.BackColor = System.Drawing.Color.LightBlue;
            appearance50.BackColor = System.Drawing.Color.LightBlue;
            this.MainSplitter.ButtonAppearance = appearance50;
            this.MainSplitter.Location = new System.Drawing.Point(250, 0);
            this.MainSplitter.Name = "MainSplitter";
            this.MainSplitter.RestoreExtent = 196;
            this.MainSplitter.Size = new System.Drawing.Size(7, 482);
            this.MainSplitter.TabIndex = 4;
            this.MainSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainSplitter_MouseUp);
            // 
            // MainExplorerBar
            // 
            this.MainExplorerBar.AnimationSpeed = Infragistics.Win.UltraWinExplorerBar.AnimationSpeed.Normal;
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl6);
            this.MainExplorerBar.Controls.Add(this.ultraExplorerBarContainerControl7);
            this.MainExplorerBar.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "groupSign";
            appearance51.Image = global::SecurePack.Properties.Resources.KeysSecure32;
            ultraExplorerBarGroup1.Settings.AppearancesLarge.HeaderAppearance = appearance51;
            appearance52.Image = global::SecurePack.Properties.Resources.KeysSecure16;
            ultraExplorerBarGroup1.Settings.AppearancesSmall.HeaderAppearance = appearance52;
            ultraExplorerBarGroup1.Text = "Podpisová kniha";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup2.Key = "groupVerification";
            appearance53.Image = global::SecurePack.Properties.Resources.KeysCheck32;
            ultraExplorerBarGroup2.Settings.AppearancesLarge.HeaderAppearance = appearance53;
            appearance54.Image = global::SecurePack.Properties.Resources.KeysCheck16;
            ultraExplorerBarGroup2.Settings.AppearancesSmall.HeaderAppearance = appearance54;
            ultraExplorerBarGroup2.Text = "Ověřovácí kniha";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl6;
            ultraExplorerBarGroup3.Key = "groupCustomCaManager";
            appearance55.Image = global::SecurePack.Properties.Resources.CertificateEdit32;
            ultraExplorerBarGroup3.Settings.AppearancesLarge.HeaderAppearance = appearance55;
            appearance56.Image = global::SecurePack.Properties.Resources.CertificateEdit16;
            ultraExplorerBarGroup3.Settings.AppearancesSmall.HeaderAppearance = appearance56;
            ultraExplorerBarGroup3.Text = "Správa CA";
            ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup4.Key = "groupCaManager";
            appearance57.Image = global::SecurePack.Properties.Resources.Certificate32;
            ultraExplorerBarGroup4.Settings.AppearancesLarge.HeaderAppearance = appearance57;
            appearance58.Image = global::SecurePack.Properties.Resources.Certificate16;
            ultraExplorerBarGroup4.Settings.AppearancesSmall.HeaderAppearance = appearance58;
            ultraExplorerBarGroup4.Text = "Správa QCA";
            ultraExplorerBarGroup5.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup5.Key = "groupPdf";
            appearance59.Image = global::SecurePack.Properties.Resources.PdfLogo32;
            ultraExplorerBarGroup5.Settings.AppearancesLarge.HeaderAppearance = appearance59;
            appearance60.Image = global::SecurePack.Properties.Resources.PdfLogo16;
            ultraExplorerBarGroup5.Settings.AppearancesSmall.HeaderAppearance = appearance60;
            ultraExplorerBarGroup5.Text = "Konverze PDF";
            ultraExplorerBarGroup6.Container = this.ultraExplorerBarContainerControl7;
            ultraExplorerBarGroup6.Key = "groupAuthorizedConversion";
            appearance61.Image = global::SecurePack.Properties.Resources.MakeFavoriteGreen32;
            ultraExplorerBarGroup6.Settings.AppearancesLarge.HeaderAppearance = appearance61;
            appearance62.Image = global::SecurePack.Properties.Resources.MakeFavoriteGreen16;
            ultraExplorerBarGroup6.Settings.AppearancesSmall.HeaderAppearance = appearance62;
            ultraExplorerBarGroup6.Text = "Autorizovaná konverze";
            ultraExplorerBarGroup7.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup7.Key = "groupSettings";
            appearance63.Image = global::SecurePack.Properties.Resources.Settings32;
            ultraExplorerBarGroup7.Settings.AppearancesLarge.HeaderAppearance = appearance63;
            appearance64.Image = global::SecurePack.Properties.Resources.Settings16;
            ultraExplorerBarGroup7.Settings.AppearancesSmall.HeaderAppearance = appearance64;
            ultraExplorerBarGroup7.Text = "Nastavení";
            this.MainExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4,
            ultraExplorerBarGroup5,
            ultraExplorerBarGroup6,
            ultraExplorerBarGroup7});
            this.MainExplorerBar.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ListView;
            this.MainExplorerBar.Location = new System.Drawing.Point(0, 0);
            this.MainExplorerBar.Name = "MainExplorerBar";
            this.MainExplorerBar.NavigationAllowGroupReorder = false;
            this.MainExplorerBar.NavigationCurrentGroupAreaMinHeight = 50;
            this.MainExplorerBar.ShowDefaultContextMenu = false;
            this.MainExplorerBar.Size = new System.Drawing.Size(250, 482);
            this.MainExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.MainExplorerBar.TabIndex = 3;
            this.MainExplorerBar.UseAppStyling = false;
            this.MainExplorerBar.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.VisualStudio2005;
            this.MainExplorerBar.ActiveGroupChanged += new Infragistics.Win.UltraWinExplorerBar.ActiveGroupChangedEventHandler(this.MainExplorerBar_ActiveGroupChanged);
            // 
            // MainStatusBar
            // 
            this.MainStatusBar.Location = new System.Drawing.Point(0, 482);
            this.MainStatusBar.Name = "MainStatusBar";
            ultraStatusPanel1.Key = "mainStatusLabel";
            ultraStatusPanel1.Padding = new System.Drawing.Size(3, 0);
            ultraStatusPanel1.Text = "Status:";
            ultraStatusPanel1.Visible = false;
            ultraStatusPanel1.Width = 45;
            ultraStatusPanel2.Key = "mainStatusText";
            ultraStatusPanel2.MinWidth = 200;
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel2.Text = "připraven";
            ultraStatusPanel2.Visible = false;
            this.MainStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.MainStatusBar.Size = new System.Drawing.Size(932, 35);
            this.MainStatusBar.SizeGripVisible = Infragistics.Win.DefaultableBoolean.False;
            this.MainStatusBar.TabIndex = 2;
            this.MainStatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
            // 
            // _SMainForm_Toolbars_Dock_Area_Left
            // 
            this._SMainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SMainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SMainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SMainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SMainForm_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 9;
            this._SMainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 174);
            this._SMainForm_Toolbars_Dock_Area_Left.Name = "_SMainForm_Toolbars_Dock_Area_Left";
            this._SMainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(9, 517);
            this._SMainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.MainToolbarsManager;
            // 
            // _SMainForm_Toolbars_Dock_Area_Right
            // 
            this._SMainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SMainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SMainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SMainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SMainForm_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 9;
            this._SMainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(941, 174);
            this._SMainForm_Toolbars_Dock_Area_Right.Name = "_SMainForm_Toolbars_Dock_Area_Right";
            this._SMainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(9, 517);
            this._SMainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.MainToolbarsManager;
            // 
            // _SMainForm_Toolbars_Dock_Area_Top
            // 
            this._SMainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SMainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SMainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SMainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SMainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SMainForm_Toolbars_Dock_Area_Top.Name = "_SMainForm_Toolbars_Dock_Area_Top";
            this._SMainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(950, 174);
            this._SMainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.MainToolbarsManager;
            // 
            // _SMainForm_Toolbars_Dock_Area_Bottom
            // 
            this._SMainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SMainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SMainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SMainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SMainForm_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 9;
            this._SMainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 691);
            this._SMainForm_Toolbars_Dock_Area_Bottom.Name = "_SMainForm_Toolbars_Dock_Area_Bottom";
            this._SMainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(950, 9);
            this._SMainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.MainToolbarsManager;
            // 
            // SecurePackNotifyIcon
            // 
            this.SecurePackNotifyIcon.BalloonTipTitle = "app name";
            this.SecurePackNotifyIcon.ContextMenuStrip = this.NotifyIconMenu;
            this.SecurePackNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SecurePackNotifyIcon.Icon")));
            this.SecurePackNotifyIcon.Text = "app name";
            this.SecurePackNotifyIcon.Visible = true;
            this.SecurePackNotifyIcon.DoubleClick += new System.EventHandler(this.SecurePackNotifyIcon_DoubleClick);
            // 
            // NotifyIconMenu
            // 
            this.NotifyIconMenu.Name = "NotifyIconMenu";
            this.NotifyIconMenu.Size = new System.Drawing.Size(61, 4);
            this.NotifyIconMenu.Opening += new System.ComponentModel.CancelEventHandler(this.NotifyIconMenu_Opening);
            // 
            // itemMinimize
            // 
            this.itemMinimize.Name = "itemMinimize";
            this.itemMinimize.Size = new System.Drawing.Size(152, 22);
            this.itemMinimize.Text = "Minimalizovat";
            this.itemMinimize.Click += new System.EventHandler(this.itemMinimize_Click);
            // 
            // itemRestore
            // 
            this.itemRestore.Name = "itemRestore";
            this.itemRestore.Size = new System.Drawing.Size(152, 22);
            this.itemRestore.Text = "Obnovit";
            this.itemRestore.Click += new System.EventHandler(this.itemRestore_Click);
            // 
            // itemExit
            // 
            this.itemExit.Name = "itemExit";
            this.itemExit.Size = new System.Drawing.Size(152, 22);
            this.itemExit.Text = "Ukončit";
            this.itemExit.Click += new System.EventHandler(this.itemExit_Click);
            // 
            // DragAndDropTimer
            // 
            this.DragAndDropTimer.Tick += new System.EventHandler(this.DragAndDropTimer_Tick);
            // 
            // ApplicationArgsTimer
            // 
            this.ApplicationArgsTimer.Interval = 500;
            this.ApplicationArgsTimer.Tick += new System.EventHandler(this.ApplicationArgsTimer_Tick);
            // 
            // InitialConfigTimer
            // 
            this.InitialConfigTimer.Interval = 1000;
            this.InitialConfigTimer.Tick += new System.EventHandler(this.InitialConfigTimer_Tick);
            // 
            // fbdSaveIncludedFiles
            // 
            this.fbdSaveIncludedFiles.Description = "Umístění souborů";
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(950, 700);
            this.Controls.Add(this.SMainForm_Fill_Panel);
            this.Controls.Add(this._SMainForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._SMainForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._SMainForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._SMainForm_Toolbars_Dock_Area_Bottom);
            this.MinimumSize = new System.Drawing.Size(950, 700);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl7.ResumeLayout(false);
            this.mainTabControl_utpcVerification.ResumeLayout(false);
            this.mainTabControl_utpcSigning.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlAuthorizedConversion)).EndInit();
            this.tabControlAuthorizedConversion.ResumeLayout(false);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl6.ResumeLayout(false);
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainTabControl)).EndInit();
            this.MainTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainToolbarsManager)).EndInit();
            this.SMainForm_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainExplorerBar)).EndInit();
            this.MainExplorerBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainStatusBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage mainTabSharedControlsPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mainTabControl_utpcVerification;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mainTabControl_utpcSigning;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager MainToolbarsManager;
        private System.Windows.Forms.Panel SMainForm_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SMainForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SMainForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SMainForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SMainForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar MainStatusBar;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar MainExplorerBar;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private Infragistics.Win.Misc.UltraSplitter MainSplitter;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Misc.STopContextLabelPanel TopContextLabelPanelVerification;
        private Misc.STopContextLabelPanel TopContextLabelPanelSign;
        private Misc.STopContextLabelPanel TopContextLabelPanelSettings;
        private Controls.Verification.VerificationPanel verificationPanel1;
        private Controls.Sign.SignPanel signPanel1;
        private Controls.Settings.SettingsPanel settingsPanel1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Misc.STopContextLabelPanel TopContextLabelPanelPdf;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Misc.STopContextLabelPanel TopContextLabelPanelCaManager;
        private System.Windows.Forms.NotifyIcon SecurePackNotifyIcon;
        private System.Windows.Forms.ContextMenuStrip NotifyIconMenu;
        private System.Windows.Forms.ToolStripMenuItem itemMinimize;
        private System.Windows.Forms.ToolStripMenuItem itemRestore;
        private System.Windows.Forms.ToolStripMenuItem itemExit;
        private Controls.PDFConversionPanel pdfConversionPanel1;
        private System.Windows.Forms.Timer DragAndDropTimer;
        private Controls.CA.CertManagementPanel certManagementPanel1;
        private Controls.SignNavigatorPanel signNavigatorPanel1;
        private Controls.VerificationNavigatorPanel verificationNavigatorPanel1;
        private Controls.CertManagementNavigatorPanel certManagementNavigatorPanel1;
        private Controls.ConversionToPdfNavigatorPanel conversionToPdfNavigatorPanel1;
        private System.Windows.Forms.Timer ApplicationArgsTimer;
        private Controls.UltraTabControl2 MainTabControl;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Misc.STopContextLabelPanel TopContextLabelPanelCustomCaManager;
        private Controls.CA.CustomCertManagementPanel customCertManagementPanel1;
        private Controls.CertManagementNavigatorPanel customCertManagementNavigatorPanel1;
        private System.Windows.Forms.Timer InitialConfigTimer;
        private System.Windows.Forms.FolderBrowserDialog fbdSaveIncludedFiles;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Misc.STopContextLabelPanel TopContextLabelPanelAuthorizedConversion;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl7;
        private AutorizovanaKonverze.GUI.Controls.ConversionBook conversionBookEL;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControlAuthorizedConversion;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private AutorizovanaKonverze.GUI.Controls.ConversionBook conversionBookLE;
    }
}
