/*
 * Defines the payloads of the activity events. StateEventArgs carries an outcome as an
 * IMessagePurpose, and the seven empty purpose classes name the possible outcomes, told apart only
 * by their type. LoggableEventArgs carries a log message with its timestamp, level and category,
 * all set once in the constructor.
 */
using System;

namespace ActivitiesInterface
{
    public class StateEventArgs : EventArgs
    {
        public IMessagePurpose Purpose { get; set; }
    }

    public class FailurePurpose : IMessagePurpose
    {
    }

    public class SuccessPurpose : IMessagePurpose
    {
    }

    public class BatchSuccessPurpose : IMessagePurpose
    {
    }

    public class SkipPurpose : IMessagePurpose
    {
    }

    public class RetryPurpose : IMessagePurpose
    {
    }

    public class CancelPurpose : IMessagePurpose
    {
    }

    public class TerminatedPurpose : IMessagePurpose
    {
    }

    public class LoggableEventArgs : EventArgs
    {
        public enum Levels
        {
            Unknown,
            Info,
            Error,
            Warning,
            Debug,
            /// <summary>
            /// Information and Informational are aliases with the same value as Info, so
            /// comparisons treat all three as one level.
            /// </summary>
            Information = Info,
            Informational = Info
        }

       
        public enum Type
        {
            Log,
            LogAlways,
            LogFile,
            Activity,
            Automated,
            Communication,
            Event,
            Report,
            Specific,
            StackMessage
        }

        /// <summary>
        /// Defaults the category to Type.Log.
        /// </summary>
        public LoggableEventArgs(string message, DateTime timeStamp, Levels level) : this(message, timeStamp, level, Type.Log)
        {
        }

        public LoggableEventArgs(string message, DateTime timeStamp, Levels level, Type type)
        {
            Message = message;
            TimeStamp = timeStamp;
            Level = level;            
            LogType = type;
        }

        public string Message { get; }


        public DateTime TimeStamp { get; }

        public Levels Level { get; }

        public Type LogType { get; }
    }
}
