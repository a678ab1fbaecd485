/*
 * Defines two exception types: one writes its message, context and inner stack trace to the fatal
 * log through LogManager as soon as it is constructed, and the other carries only a message and a
 * window title and logs nothing.
 */
using System;

namespace Quatevia.LeddaHad.Common
{
    /// <summary>
    /// Classe représentant une exception système
    /// </summary>
    public class LeddaException : System.Exception
    {
        /// <summary>
        /// Each line goes to the error logger at fatal level; the stack trace comes from the inner
        /// exception, because this exception has not been thrown yet while it is being constructed.
        /// </summary>
        public LeddaException(string message, System.Exception innerException, string Context)
            : base(message, innerException)
        {
            LogManager.fatal("EXCEPTION : " + message);
            LogManager.fatal("CONTEXT : " + Context);
            if (innerException != null)
                LogManager.fatal("STACK_TRACE : " + innerException.StackTrace);
        }

        public LeddaException(string message, String Context)
            : base(message)
        {
            LogManager.fatal("EXCEPTION : " + message);
            LogManager.fatal("CONTEXT : " + Context);
        }

        /// <summary>
        /// Both the base message and the logged error text are taken from the inner exception's
        /// message.
        /// </summary>
        public LeddaException(System.Exception innerException, string Context)
            : base(innerException.Message, innerException)
        {
            LogManager.fatal("ERREUR : " + innerException.Message);
            LogManager.fatal("Context : " + Context);
            if (innerException != null)
                LogManager.fatal("Stack_trace : " + innerException.StackTrace);
        }
    }

    /// <summary>
    /// Summary description for LeddaInfoException.
    /// </summary>
    public class LeddaInfoException : System.Exception
    {
        /// <summary>
        /// Stays empty unless the two-argument constructor sets it.
        /// </summary>
        public string TitreFenetre = "";

        public LeddaInfoException(string message)
            : base(message)
        {
        }
        public LeddaInfoException(string message, string titreFenetre)
            : base(message)
        {
            this.TitreFenetre = titreFenetre;
        }
    }
}
