using System;

namespace Utility.EventArgs
{
    /// <summary>
    /// Event data for how an operation ended. Values are fixed by the constructor because the
    /// setters are private, so every listener sees the same outcome.
    /// </summary>
    public class ResultEventArgs : System.EventArgs
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultEventArgs"/> class.
        /// </summary>
        /// <param name="result">If set to <c>true</c> [result].</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public ResultEventArgs(bool result, string message = null, Exception exception = null)
        {
            // Only the result is required; message and exception default to null, so listeners
            // must allow for either being absent even on failure.
            Result = result;
            Message = message;
            Exception = exception;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the result of the operation.  TRUE for success, FALSE for failure
        /// </summary>
        public bool Result { get; private set; }

        /// <summary>
        /// Gets a message describing the results of the operation
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets any exception caught underneath the operation
        /// </summary>
        public Exception Exception { get; private set; }
        #endregion


    }
}
