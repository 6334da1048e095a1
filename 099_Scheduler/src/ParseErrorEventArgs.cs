/*
 * Event data holding one parse error message; it is set in the constructor and cannot be changed
 * from outside.
 */
namespace Scheduler
{
    using System;

    public class ParseErrorEventArgs : EventArgs
    {
        public ParseErrorEventArgs(string message)
        {
            ErrorMessage = message;
        }

        public string ErrorMessage { get; private set; }
    }
}
