using System;
using System.Collections.Generic;

namespace Utility.Retry
{
    public sealed class RetryHandler
    {
        /// <summary>
        /// Static so the invoked method can reach the current operation's sync through GetSync
        /// while Execute runs.
        /// </summary>
        private static Operation _currentOperation;
        private readonly List<Operation> _operations = new List<Operation>();

        private readonly int _maxRetryCount;

        public RetryHandler(int maxRetry = 1)
        {
            _maxRetryCount = maxRetry;
        }

        public static IRetrySync GetSync()
        {
            var op = _currentOperation;
            return op == null ? null : op.Sync;
        }

        public void Add(Delegate method, params object[] parameters)
        {
            _operations.Add(new Operation(method, parameters));
        }

        public void Execute()
        {
            _operations.ForEach(op =>
            {
                _currentOperation = op;
                var retryCount = 0;

                var sync = op.Sync;

                // The method must call Set on the sync, or Wait blocks forever.
                do
                {
                    /** Reset the synchronization object **/
                    // Reset before every call so a signal left from an earlier operation or an
                    // earlier try does not end the wait early.
                    sync.Reset();

                    /** Invoke the method with its parameter **/
                    // The parameters are passed as the method's arguments, one by one.
                    ((Delegate)op.Method).DynamicInvoke(op.Params);

                    /** Wait for the synchronization object until we get a signal **/
                    op.Sync.Wait();

                } while (op.Sync.Retry() && (retryCount++ < _maxRetryCount));
            });

            // Cleared only after all operations; an exception leaves the last operation current.
            _currentOperation = null;
        }
    }
}
