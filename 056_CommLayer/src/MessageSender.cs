using System.Collections.Generic;
using CommLayerInterface;
using Utility;

namespace CommLayer
{
    /// <summary>
    /// Queues the messages of one communication layer and hands them one at a time, in the order
    /// they were sent, to the communication handler on its own thread.
    /// </summary>
    public class MessageSender
    {
        private readonly Queue<CommunicationMessage> _messageQue;

        private readonly WaitPulse _waitPulse = new WaitPulse();
        private readonly ICommHandler _commHandler;

        private bool _run;
        public bool Running
        {
            get => _run;
            set { _run = value; _waitPulse.Pulse(); }
        }

        public MessageSender(ICommHandler commHandler)
        {
            _commHandler = commHandler;
            _messageQue = new Queue<CommunicationMessage>();

            Running = true;

            Utility.Threading.ThreadedExecution(Start, nameof(MessageSender));
        }

        public void Start()
        {
            while (_run)
            {
                CommunicationMessage message = null;
                lock (_messageQue)
                {
                    if (_messageQue.Count > 0) message = _messageQue.Dequeue();
                }
                // A message leaves the queue before the handler gets it, so MessageCount holds
                // only the messages still waiting.
                if (message == null)
                    _waitPulse.Wait();
                else
                    _commHandler.Send(message);
            }
        }

        public void Send(CommunicationMessage message)
        {
            lock (_messageQue)
            {
                _messageQue.Enqueue(message);
            }
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Drops the messages not yet handed to the handler.
        /// </summary>
        public void Abort()
        {
            lock (_messageQue)
            {
                _messageQue.Clear();
            }
        }

        public int MessageCount()
        {
            lock (_messageQue)
            {
                return _messageQue.Count;
            }
        }
    }
}
