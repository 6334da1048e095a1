using System;

namespace DaliCommunicationModule
{
    /// <summary>
    /// One frame seen on the bus while sniffing, decoded into text.
    /// </summary>
    public class SniffingEventArgs : EventArgs
    {
        public string Data { get; set; }

        public int ErrorCode { get; set; }

        public string TimeStamp { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>Write, Read (an answer) or Error.</summary>
        public string IsAnswer { get; set; }

        public string CommandName { get; set; }

        public string CommandId { get; set; }

        public string CommandType { get; set; }

        public string CommandAddress { get; set; }

        /// <summary>Time since the frame before, as text.</summary>
        public string FrameTimeStamp { get; set; }
    }
}
