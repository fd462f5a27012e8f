/*
 * Defines a chain of exception types, each deriving from the one before, plus a static
 * notification hook. Catching any type in the chain also catches every type below it, so catching
 * EncapsulatingException covers all the verification exceptions declared here. Code that catches
 * one can call EventExceptionAppeared to tell every subscriber of the shared ExceptionAppeared
 * event without rethrowing it.
 */
using System;

namespace SecurePackLibrary
{
    /// <summary>
    /// Parent class of all exceptions wrapping another exception
    /// </summary>
    public class EncapsulatingException : Exception
    {
        /// <summary>
        /// Handlers receive the exception twice: as the sender and again inside the event args.
        /// </summary>
        public delegate void ExceptionAppearedEventHandler(object sender, EncapsulatingExceptionEventArgs e);
        /// <summary>
        /// When an exception appears, the event is invoked
        /// </summary>
        static public event ExceptionAppearedEventHandler ExceptionAppeared;

        public EncapsulatingException(string message) : base(message) { }

        public EncapsulatingException(string message, Exception innerException) : base(message, innerException) { }

        public void EventExceptionAppeared()
        { // na catch je dále volána event vyvolávající se pro jakoukoli obalovací exception
            // The event is static, so one subscription receives reports from every instance of
            // every subclass. With no subscribers the call does nothing, and it never throws the
            // exception itself.
            if (EncapsulatingException.ExceptionAppeared != null)
                EncapsulatingException.ExceptionAppeared(this, new EncapsulatingExceptionEventArgs(this));
            
        }
    }

}


namespace SecurePackLibrary.Verification
{
    public class MultipleVerificationException : EncapsulatingException
    {
        public MultipleVerificationException(string message) : base(message) { }

        public MultipleVerificationException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Thrown by SavedFile.
    /// </summary>
    public class FileVerificationException : MultipleVerificationException
    {
        public FileVerificationException(string message) : base(message) { }

        public FileVerificationException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Abstract, so only concrete subclasses such as TmsVerificationException can be created.
    /// Catching this type catches all of them.
    /// </summary>
    public abstract class GeneralVerificationException : FileVerificationException
    {
        public GeneralVerificationException(string message) : base(message) { }

        public GeneralVerificationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class TmsVerificationException : GeneralVerificationException
    {
        public TmsVerificationException(string message) : base(message) { }

        public TmsVerificationException(string message, Exception innerException) : base(message, innerException) { }

    }

}
