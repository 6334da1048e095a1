/*
 * Separates message arrival from delivery. The comm handler's event puts its last message on a
 * queue under a lock and pulses a waiter. A loop, started by the constructor through
 * Utility.Threading.ThreadedExecution, takes at most one message per pass and hands a call to
 * RaiseMessageReceived for it back to ThreadedExecution. Setting Running pulses the waiter so the
 * loop wakes and rechecks its flag.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

namespace CommLayer
{
    public class MessageReceiver

    {
        private readonly Queue<CommunicationMessage> _messageQue;

        private readonly WaitPulse _waitPulse = new WaitPulse();
        private readonly ICommHandler _commHandler;
        
        private bool _run;
        public bool Running
        {
            get => _run;
            // The pulse wakes a loop blocked in Wait, so setting false can end it without a new
            // message arriving.
            set { _run = value; _waitPulse.Pulse();}
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageReceiver(ICommHandler commHandler)
        {
            _run = true;

            _commHandler = commHandler;

            // attach to the EventHandler
            _commHandler.MessageReceivedEvent += OnMessageReceivedEvent;
            _messageQue = new Queue<CommunicationMessage>();

            Running = true;

            // Start looking for and handle message coming in
            Utility.Threading.ThreadedExecution(Start, StringTable.LookupString(9567));
        }

        public void Start()
        {
            while (_run)
            {
                CommunicationMessage message = null;
                lock (_messageQue)
                {
                    if (_messageQue.Count>0) message = _messageQue.Dequeue();
                }
                // An empty queue blocks here until the next enqueue or Running change pulses.
                if (message == null)
                    _waitPulse.Wait();
                else
                    Utility.Threading.ThreadedExecution(() => RaiseMessageReceived(message), StringTable.LookupString(9582));
                System.Threading.Thread.Sleep(0);
            }
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        private void OnMessageReceivedEvent(object sender, EventArgs eventArgs)
        {
            // get the received data
            lock (_messageQue)
            {
                // Put this on the received list
                _messageQue.Enqueue(_commHandler.GetLastMessage());
            } 
            _waitPulse.Pulse();
        }

        private void RaiseMessageReceived(CommunicationMessage message)
        {
            // Copying the delegate to a local keeps a subscriber that detaches after the null
            // check from causing a null call.
            EventHandler<MessageReceivedEventArgs> action = MessageReceived;
           
            action?.Invoke(this, new MessageReceivedEventArgs(){Message = message});
        }
    }
}
