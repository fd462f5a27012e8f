using System;

namespace SecurePack.Controls
{
    /// <summary>
    /// Výsledek akce průvodce (podepisování, ověřování).
    /// </summary>
    public class ActionEventArgs : EventArgs
    {
        public ActionEventArgs(bool result, string message)
        {
            this.Result = result;
            this.Message = message;
        }

        /// <summary>
        /// True, pokud akce doběhla (i částečně) a průvodce se může zavřít.
        /// </summary>
        public bool Result { get; private set; }

        public string Message { get; private set; }
    }
}
