using CommLayerInterface;
using System.Collections.Generic;
using System.Linq;

namespace CommLayer
{
    /// <summary>
    /// This class keeps a list of handlers and can manually invoke that handler
    /// when the specific data changes.
    /// </summary>
    public class DataCollector
    {
        public delegate void DataChangedHandler(CommunicationMessage key);
        public delegate void LoggingHandler(CommunicationMessage message);

        public event LoggingHandler Logging;

        // Keep a list of all key value pairs. When the data changes the associated method
        // is envoked...
        private readonly Dictionary<int, DataChangedHandler> _handlers;

        // Constructor...
        public DataCollector()
        {
            _handlers = new Dictionary<int, DataChangedHandler>();
        }

        /// <summary>
        /// Implements the event.
        /// </summary>
        /// <param name="message"></param>
        public void MessageReceived(CommunicationMessage message)
        {
            // Any?
            Logging?.Invoke(message);
            {
                // Find the change method that should be invoked, call it (if it is not null), 
                // and then remove it.
                DataChangedHandler action = null;
                // The lookup and removal happen under one lock so a handler runs at most once even
                // when replies arrive on several threads at once.
                lock (_handlers)
                {
                    if (_handlers.ContainsKey(message.TransactionId))
                    {
                        action = _handlers[message.TransactionId];
                        _handlers.Remove(message.TransactionId);
                    }
                }
                // The handler is called outside the lock so it may register a new handler without
                // blocking other deliveries.
                action?.Invoke(message);
            }
        }

        public void LoggingMessage(CommunicationMessage message)
        {
            // Copying the event to a local means a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            LoggingHandler action = Logging;
            action?.Invoke(message);
        }

        /// <summary>
        /// Add an entry to the table if the key is not present yet.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="handler"></param>
        internal void RegisterHandler(int key, DataChangedHandler handler)
        {
            lock (_handlers)
            {
                // A second registration for the same transaction number is ignored; the first
                // handler stays until its reply arrives.
                if (!_handlers.Keys.Contains(key)) _handlers.Add(key, handler);
            }
        }
    }
}
