using System.Threading;

namespace Utility
{
    /// <summary>
    /// Designed to identify whether an event has been raised before the
    /// actual wait, if not we wait, if so we don't wait; thus allowing someone
    /// to know wether or not an event has been raised before waiting for it.
    /// Or if he/she does, tell him/her that it hasn't been raised; thus
    /// continue to wait.
    ///
    /// This class is built around the Monitor class. Simply put, we lock a
    /// Monitor then check if the event was raised; then proceed to
    /// wait (via Monitor.Wait).
    /// </summary>
    public class WaitPulse
    {
        /// <summary>
        /// The object we lock on.
        /// </summary>
        private readonly object _waitObject;
        /// <summary>
        /// <c>true</c> if the event has been pulsed (raised);
        /// <c>false</c> otherwise.
        /// </summary>
        private bool _eventRaised;

        /// <summary>
        /// Initialises the class <see cref="WaitPulse"/>.
        /// </summary>
        public WaitPulse()
        {
            // A private lock object keeps outside code from locking or pulsing the same monitor.
            _waitObject = new object();
        }

        /// <summary>
        /// Locks the monitor and waits for it to be pulsed.
        /// </summary>
        public void Wait()
        {
            // Will block until other threads release it or if our thread isn't
            // the one being locked.
            Monitor.Enter(_waitObject);

            // If the event did not receive the pulse, wait; else don't.
            if (_eventRaised != true)
            {
                // Monitor.Wait releases the lock while blocked and reacquires it before returning,
                // which lets Pulse enter.
                Monitor.Wait(_waitObject);
            }

            // Set the event to false.
            _eventRaised = false;

            // Release the lock.
            Monitor.Exit(_waitObject);
        }

        /// <summary>
        /// Locks the monitor and waits for it to be pulsed with a given
        /// timeout.
        /// </summary>
        /// <param name="timeout">
        /// The timeout in milliseconds; use less than or equal to 0 for
        /// infinite waiting.
        /// </param>
        /// <returns>
        /// <c>true</c> if the event was received within the
        /// <paramref name="timeout"/> time limit; <c>false</c> otherwise.
        /// </returns>
        public bool Wait(int timeout)
        {
            // Starts true so a pulse recorded before the call counts as received without waiting.
            bool received = true;

            // Will block until other threads release it or if our thread isn't
            // the one being locked.
            Monitor.Enter(_waitObject);

            // If the event did not receive the pulse, wait; else don't.
            if (_eventRaised != true)
            {
                // Monitor.Wait can return after a pulse that arrived for another waiter; the flag
                // is cleared regardless of which waiter it was meant for.
                received = (timeout > 0) ? Monitor.Wait(_waitObject, timeout) :
                                       Monitor.Wait(_waitObject);
                received = received || _eventRaised;
            }

            // Set the event to false.
            _eventRaised = false;

            // Release the lock.
            Monitor.Exit(_waitObject);

            // With timeout 0 or less this is always true, since the untimed wait only returns
            // after a pulse.
            return received;
        }

        /// <summary>
        /// Locks the monitor and pulses it. If the thread the monitor is in
        /// currently is waiting, we stop waiting and continue.
        /// </summary>
        public void Pulse()
        {
            // Will block until other threads release it or if our thread isn't
            // the one being locked.
            Monitor.Enter(_waitObject);

            // The pulse wakes at most one waiter; with no waiter it is lost, and only the flag
            // below carries it to the next Wait.
            Monitor.Pulse(_waitObject);
            // Several Pulse calls before a Wait collapse into one, because the flag is a bool and
            // not a count.
            _eventRaised = true;

            // Release the lock.
            Monitor.Exit(_waitObject);
        }
    }
}
