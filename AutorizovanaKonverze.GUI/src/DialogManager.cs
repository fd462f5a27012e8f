using System;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Database;
using Utils = AutorizovanaKonverze.Global.Utils;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Třída spravuje zobrazení jednotlivých dialogových oken pro komunikaci s uživatelem.
    /// </summary>
    public static class DialogManager
    {
        /// <summary>
        /// Event handler pro zavření okna pro provedení konverze
        /// </summary>
        public static event EventHandler ConversionDialogClosed;
        /// <summary>
        /// Event handler pro žádost o KH pro metodu FileVerification
        /// </summary>
        public static event ConversionDialog.FileVerificationEventHandler FileVerificationRequired;
        /// <summary>
        /// Event handler pro žádost o výsedek metody FileVerification
        /// </summary>
        public static event EventHandler FileVerificationResultRequired;
        /// <summary>
        /// Určuje zda je nutné zavolat Filverification pro nastavení KH
        /// </summary>
        public static bool IsFileVerificationRequired = false;
        /// <summary>
        /// Objekt konverčního okna
        /// </summary>
        private static ConversionDialog conversionDialog = null;

        /// <summary>
        /// Zobrazí okno pro provádění konverze, automaticky kontroluje jestli je možné zobrazit okno.
        /// </summary>
        /// <param name="conversionType">Typ konverze</param>
        public static void ShowConversionDialog(eConversionType conversionType)
        {
            // The first overload always builds a new dialog, even when one is already open; only
            // the filePath overload reuses an open dialog.
            if (!CheckConversionDialogPrerequisities(conversionType))
                return;

            GetNewConverionDialog(conversionType, null);
        }

        /// <summary>
        /// Zobrazí okno pro provádění konverze, automaticky kontroluje jestli je možné zobrazit okno.
        /// </summary>
        /// <param name="conversionType">Typ konverze</param>
        /// <param name="filePath">konvertovaný soubor</param>
        public static void ShowConversionDialog(eConversionType conversionType, string filePath)
        {
            if (!CheckConversionDialogPrerequisities(conversionType))
                return;

            // A non-null conversionDialog means a dialog is still open, because the FormClosed
            // handler resets this field to null.
            if (conversionDialog == null)
            {
                GetNewConverionDialog(conversionType, filePath);
                return;
            }

            // An open dialog takes more files only of its own conversion type. A different type is
            // rejected, so one dialog never mixes two kinds of conversion.
            if (conversionType == conversionDialog.ConversionType)
                conversionDialog.AddFileToConversion(filePath);
            else
                SystemDialogs.ShowError("Nelze kombinovat dva typy konverze");

        }

        /// <summary>
        /// Zkontroluje jestli je možné se zobrazit konverzní okno.
        /// </summary>
        /// <param name="conversionType">Typ konverze</param>
        private static bool CheckConversionDialogPrerequisities(eConversionType conversionType)
        {
            // The checks run in a fixed order and stop at the first failure, so the user sees one
            // error at a time: login, password, commercial certificate, then the qualified
            // certificate.
            bool result = false;
            // zajimaji nas udaje pro uzivatele ktere je pak nutne pouzit pri komunikaci s Czec Pointem
            Uzivatel user = DatabaseOperation.GetUser(LoggedUser.GetLogin());

            // The user record must exist here, because its properties are read without a null
            // check.
            if (string.IsNullOrEmpty(user.CzechpointLogin))
                SystemDialogs.ShowError("Přihlášený uživatel musí mít vyplněný login pro spojení s Czechpointem");
            else if (string.IsNullOrEmpty(user.CzechpointHeslo))
                SystemDialogs.ShowError("Přihlášený uživatel musí mít vyplněné heslo pro spojení s Czechpointem");
            else if (user.KomercniCertifikat == null || Utils.CertUtils.GetX509Certificate(user.KomercniCertifikat.Umisteni, user.KomercniCertifikat.Heslo, user.KomercniCertifikat.Otisk) == null)
                SystemDialogs.ShowError("Přihlášený uživatel musí mít přiřazený komereční certifikát pro provádění konverzí");
            else if (conversionType == eConversionType.LE && (user.KvalifikovanyCertifikat == null || Utils.CertUtils.GetX509Certificate(user.KvalifikovanyCertifikat.Umisteni, user.KvalifikovanyCertifikat.Heslo, user.KvalifikovanyCertifikat.Otisk) == null))
                SystemDialogs.ShowError("Přihlášený uživatel musí mít přiřazený kvalifikovaný certifikát pro provádění konverzí");
            else
                result = true;

            return result;
        }

        /// <summary>
        /// Vytvoření nového okna pro provedení konverze
        /// </summary>
        /// <param name="conversionType">Typ konverze</param>
        /// <param name="filePath">konvertovaný soubor</param>
        private static void GetNewConverionDialog(eConversionType conversionType, string filePath)
        {
            // Passing null picks the constructor without a file, so the dialog opens empty.
            if (filePath != null)
                conversionDialog = new ConversionDialog(conversionType, filePath);
            else
                conversionDialog = new ConversionDialog(conversionType);

            // The flag is copied when the dialog is created, so changing
            // IsFileVerificationRequired later does not affect a dialog that is already open.
            conversionDialog.IsFileVerificationRequired = IsFileVerificationRequired;
            conversionDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(conversionDialog_FormClosed);
            conversionDialog.FileVerificationRequired += new ConversionDialog.FileVerificationEventHandler(conversionDialog_FileVerificationRequired);
            conversionDialog.FileVerificationResultRequired += new EventHandler(conversionDialog_FileVerificationResultRequired);
            // ShowDialog is modal and blocks until the window closes. Anything that must happen
            // before the window appears has to stay above this call.
            conversionDialog.ShowDialog();

        }

        /// <summary>
        /// Event handler implementace
        /// </summary>
        /// <param name="args"></param>
        private static void conversionDialog_FileVerificationRequired(FileVerificationEventArgs args)
        {
            // The request is only forwarded when an outside subscriber exists; with none attached
            // it is dropped silently.
            if (FileVerificationRequired != null)
                FileVerificationRequired(args);
        }

        /// <summary>
        /// Event handler implementace
        /// </summary>
        private static void conversionDialog_FileVerificationResultRequired(object sender, EventArgs e)
        {
            if (FileVerificationResultRequired != null)
                FileVerificationResultRequired(sender, e);
        }

        /// <summary>
        /// Event handler implementace
        /// </summary>
        private static void conversionDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Clearing the field first means the next ShowConversionDialog call creates a new
            // dialog instead of adding to this closed one.
            conversionDialog = null;
            if (ConversionDialogClosed != null)
                ConversionDialogClosed(null, null);
        }
    }
}
