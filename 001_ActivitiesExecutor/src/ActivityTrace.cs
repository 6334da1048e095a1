/*
 * Keeps a rolling, timestamped log of activity starts and results, holding only the newest 100
 * lines. Both logging methods format a localized message and pass it to Log, which drops the
 * oldest lines and marks the trace as clipped. Trace returns those lines, led by a marker line
 * when clipped, and Reset clears both.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using ActivitiesInterface;

namespace ActivitiesExecutor
{
    internal class ActivityTrace
    {
        #region Private Members

        private const int MAX_TRACE_LENGTH = 100;
        private readonly Queue<string> _activityTrace;
        /// <summary>
        /// Stays true after the first eviction until Reset, so readers know older entries are
        /// missing.
        /// </summary>
        private bool _clipped = false;

        #endregion

        #region Constructors

        public ActivityTrace()
        {
            _activityTrace = new Queue<string>();
            _clipped = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new list on each read, so callers can change it without touching the queue;
        /// when clipped it can hold 101 lines, the marker plus 100.
        /// </summary>
        public List<string> Trace
        {
            get
            {
                List<string> trace = new List<string>();

                if (_clipped)
                {
                    trace.Add(Strings.LocalizedMessageE);
                }

                trace.AddRange(_activityTrace);

                return trace;
            }
        }

        #endregion

        #region Methods

        public void Reset()
        {
            _activityTrace.Clear();
            _clipped = false;
        }

        public enum ActivityResult
        {
            Unknown,
            Success,
            Failure,
            Cancel,
            Retry,
            Skip,
            Terminated,
        }

        public void LogResult(IActivity activity, ActivityResult result, string activityId)
        {
            // Unknown, Retry, Skip and Terminated all fall to the default message.
            string activityResultString = result switch
            {
                ActivityResult.Success => Strings.LocalizedMessageG,
                ActivityResult.Failure => Strings.LocalizedMessageF,
                ActivityResult.Cancel => Strings.LocalizedMessageH,
                _ => Strings.LocalizedMessageI,
            };

            Log(string.Format(Strings.LocalizedMessageC, GetTimeStamp(), activityId, activityResultString));
        }

        public void LogActivity(IActivity activity, string activityId)
        {
            Log(string.Format(Strings.LocalizedMessageD, GetTimeStamp(), activityId));
        }

        private void Log(string message)
        {
            _activityTrace.Enqueue(message);

            // With 100 lines queued, enqueuing one more makes 101 and one pass drops the oldest,
            // leaving 100.
            while (_activityTrace.Count > MAX_TRACE_LENGTH)
            {
                _activityTrace.Dequeue();
                _clipped = true;
            }
        }

        private string GetTimeStamp()
        {
            // Local time, formatted with the invariant culture so the text doesn't vary with the
            // machine's locale.
            return Convert.ToString(DateTime.Now, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
