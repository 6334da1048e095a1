using System;

namespace DaliCommunicationModule
{
    /// <summary>
    /// A message of the interface library's log.
    /// </summary>
    public class LoggingEventArgs : EventArgs
    {
        public string Message { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
