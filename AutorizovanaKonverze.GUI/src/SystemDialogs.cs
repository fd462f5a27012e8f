using System.Windows.Forms;
using Infragistics.Win.UltraMessageBox;
namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Třida slouži pro komonikaci s uživatelem.
    /// </summary>
    public static class SystemDialogs
    {
        /// <summary>
        /// Informuje uživatele o chybě.
        /// </summary>
        /// <param name="message">zpráva</param>
        public static void ShowError(string message)
        {
            // Every error box uses the fixed caption "Chyba" and only an OK button.
            UltraMessageBoxManager.Show(message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Informuje uživatele o informaci.
        /// </summary>
        /// <param name="message">zpráva</param>
        public static void ShowInfo(string message)
        {
            UltraMessageBoxManager.Show(message, "Informace", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Informuje uživatele o upozornění.
        /// </summary>
        /// <param name="question">zpráva</param>
        /// <param name="buttons">tlačítka</param>
        /// <returns>odpověď</returns>
        public static DialogResult ShowQuestion(string question, MessageBoxButtons buttons)
        {
            // The caller chooses the buttons, and the chosen button is returned as the
            // DialogResult.
            return UltraMessageBoxManager.Show(question, "Dotaz", buttons, MessageBoxIcon.Question);
        }
    }
}
