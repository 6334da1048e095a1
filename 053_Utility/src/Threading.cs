namespace Utility
{
    using System;

    /// <summary>
    /// Runs work on its own background thread.
    /// </summary>
    public static class Threading
    {
        /// <summary>
        /// Starts the action on a new background thread with the given name and returns at once.
        /// </summary>
        public static void ThreadedExecution(Action action, string threadName = null)
        {
            var thread = new System.Threading.Thread(() => action())
            {
                IsBackground = true,
                Name = threadName
            };
            thread.Start();
        }
    }
}
