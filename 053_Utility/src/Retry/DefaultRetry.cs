/*
 * Lets one thread wait until another reports whether an attempt succeeded; Set records the outcome
 * and releases waiters, and Reset re-arms the wait.
 */
using System.Threading;

namespace Utility.Retry
{
    public sealed class DefaultRetry : IRetrySync
    {
        private bool _isRetry;
        /// <summary>
        /// Static, so every instance shares one event: a Set or Reset on any instance affects waits
        /// on all of them.
        /// </summary>
        private static readonly ManualResetEvent sync = new ManualResetEvent(false);

        public void Reset()
        {
            sync.Reset();
        }

        public void Set(bool success)
        {
            _isRetry = success.Equals(false);
            sync.Set();
        }

        public bool Wait(int milliseconds = 0)
        {
            // Zero waits with no timeout; otherwise it returns false if no Set arrives in time.
            return milliseconds.Equals(0) ? sync.WaitOne() : sync.WaitOne(milliseconds);
        }

        public bool Retry()
        {
            return _isRetry;
        }
    }
}
