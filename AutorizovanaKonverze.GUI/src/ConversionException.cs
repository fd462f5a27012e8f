using System;
using AutorizovanaKonverze.Global;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Chyba autorizované konverze, kterou je třeba oznámit uživateli.
    /// </summary>
    public class ConversionException : Exception
    {
        public ConversionException(string message) : base(message) { }

        public ConversionException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Zapíše chybu do logu a oznámí ji uživateli.
        /// </summary>
        public static void Show(ConversionException ex)
        {
            Log.Error(ex);
            string message = ex.Message;
            if (ex.InnerException != null)
                message += Environment.NewLine + ex.InnerException.Message;
            SystemDialogs.ShowError(message);
        }
    }
}
