using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using Utility.Types;
using static CommLayer.DataCollector;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript : IFeatureScript
    {
        private const byte LOCK_ADDR = 0x02;

        private const byte UNLOCK_BYTE = 0x55;
        private const byte LOCK_BYTE = 0xFF;
        private const byte COMMAND_ADDR = 0x0C;

        private readonly List<int> _transactionIdQueue;
        private readonly NestedQueue<ActionNode, Action> _actionQueue;

        private Action _currentAction;

        private bool _readWriteResult;

        #region EventHandlers

        /// <summary>
        ///     Called when a feature has been read
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureReceived;

        /// <summary>
        ///     Called when a feature has been written
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureWritten;

        /// <summary>
        ///     Fired when a feature is reset
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureReset;

        #endregion

        #region Accessors

        public Dictionary<string, DataTable> FeatureData { get; }

        private ICommunicationManager CommManager { get; }

        public DataTable GetData(string featureName)
        {
            // Throws KeyNotFoundException if no table has been stored under this name.
            return FeatureData[featureName];
        }

        #endregion

        #region Methods

        protected FeatureScript(ICommunicationManager commManager)
        {
            _transactionIdQueue = new List<int>();
            _actionQueue = new NestedQueue<ActionNode, Action>();

            // Starts true because failures are ANDed in; it is also reset when a subqueue is
            // used up.
            _readWriteResult = true;

            FeatureData = new Dictionary<string, DataTable>();

            CommManager = commManager;

            // Completion events are raised from this subscription, when a subqueue is used up.
            _actionQueue.SubQueueBecameEmpty += OnSubQueueBecameEmpty;
        }

        /// <summary>
        ///     Reads the given memory bank into the datatable with its given name
        /// </summary>
        /// <param name="memoryBank">The memory bank that will be read</param>
        /// <param name="address">The first address that will be read</param>
        /// <param name="numberOfBytes">The number of bytes that will be read</param>
        /// <param name="function">The function that will be invoked when the reading is done</param>
        /// <param name="node">The node that the feature is read from</param>
        public void ReadMemoryBank(ushort memoryBank, byte address, byte numberOfBytes, Action<CommunicationMessage> function, NetworkNode node)
        {
            CommManager.DataContainerRead(node, memoryBank, address, numberOfBytes, OnDataChangedHandler(function),
                OnTransactionIdSet);
        }

        /// <summary>
        ///     Writes the given data to the memory bank
        /// </summary>
        /// <param name="memoryBank">The memory bank that will be written to</param>
        /// <param name="address">The first address that will be written to</param>
        /// <param name="data">The data that will be written</param>
        /// <param name="node">The node that the feature is written to</param>
        public void WriteMemoryBank(ushort memoryBank, byte address, byte[] data, NetworkNode node)
        {
            CommManager.DataContainerWrite(node, memoryBank, address, data, OnDataChangedHandler(),
                OnTransactionIdSet);
        }

        /// <summary>
        ///     Used to set the read/write status variable to the given boolean
        /// </summary>
        protected void SetReadWriteStatus(bool valueToSetTo)
        {
            _readWriteResult = valueToSetTo;
        }

        /// <summary>
        ///     Queues the action and if no action is running (read/write isn't busy) it dequeues and invokes the action
        /// </summary>
        /// <param name="action">The action that will be queued</param>
        /// <param name="featureName">The name of the feature being read/written</param>
        /// <param name="readWriteStatus">If the action is a read/write</param>
        /// <param name="node">The node that the action will be carried out on</param>
        protected void QueueAction(Action action, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            // If nothing is running, this call starts the new action at once. Otherwise it waits
            // until the current action's transactions have all completed.
            lock (_actionQueue)
            {
                var actionNode = new ActionNode(featureName, readWriteStatus, node);

                _actionQueue.EnqueueSingle(actionNode, action);

                if (_currentAction == null)
                {
                    ActionQueueDequeueAndInvoke();
                }
            }
        }

        /// <summary>
        ///     Queue a list of actions as their own subqueue at once
        /// </summary>
        protected void QueueActions(List<Action> actions, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            lock (_actionQueue)
            {
                var actionNode = new ActionNode(featureName, readWriteStatus, node);

                _actionQueue.EnqueueSubQueue(actionNode, actions);

                if (_currentAction == null)
                {
                    ActionQueueDequeueAndInvoke();
                }
            }
        }

        /// <summary>
        ///     Queue a list of actions to an existing subqueue
        /// </summary>
        protected void QueueActionsToExistingSubQueue(List<Action> actions, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            lock (_actionQueue)
            {
                var tag = new ActionNode(featureName, readWriteStatus, node);

                // Each action is appended to the subqueue with the same tag, keeping their order.
                foreach (Action action in actions)
                {
                    _actionQueue.EnqueueSingleToExistingSubQueue(tag, action);
                }

                if (_currentAction == null)
                {
                    ActionQueueDequeueAndInvoke();
                }
            }
        }

        /// <summary>
        ///     Reads the full 4 bytes of the given command
        /// </summary>
        /// <param name="command">The command that will be read</param>
        /// <param name="function">The function that will be called when the reading is done</param>
        /// <param name="node">The node that will be read from</param>
        protected void ReadCommand(int command, Action<CommunicationMessage> function, NetworkNode node)
        {
            CommManager.CmdRead(node, new[] {command}, OnDataChangedHandler(function), OnTransactionIdSet);
        }

        /// <summary>
        ///     Writes the full 4 bytes of the given command
        /// </summary>
        /// <param name="command">The command that will be written to</param>
        /// <param name="data">The data being written</param>
        /// <param name="node">The node that will be written to</param>
        protected void WriteCommand(int command, byte[] data, NetworkNode node)
        {
            CommManager.CmdWrite(node, new[] {command}, data, OnDataChangedHandler(), OnTransactionIdSet);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            // Writing LOCK_BYTE to LOCK_ADDR relocks the bank. Its result goes through the lock
            // handler, so no caller callback runs.
            CommManager.DataContainerWrite(node, memoryBank, LOCK_ADDR, new[] {LOCK_BYTE},
                OnMemoryLockHandler(), OnTransactionIdSet);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            // Writing UNLOCK_BYTE to LOCK_ADDR unlocks the bank before a command entry is written.
            CommManager.DataContainerWrite(node, memoryBank, LOCK_ADDR, new[] {UNLOCK_BYTE},
                OnMemoryLockHandler(), OnTransactionIdSet);
        }

        /// <summary>
        /// Writes the data followed by the command and its checksum
        /// </summary>
        /// <param name="memoryBank">The memory bank that will be written to</param>
        /// <param name="command">The command byte</param>
        /// <param name="data">The data of the command entry</param>
        /// <param name="node">The node that will be written to</param>
        /// <param name="lockMembank">If the memory bank is locked after writing</param>
        protected void WriteCommandEntry(ushort memoryBank, byte command, byte[] data, NetworkNode node, bool lockMembank = true)
        {
            byte byteChecksum;
            byte[] dataWithChecksum;

            //calculate the address to write to
            byte address = (byte)(COMMAND_ADDR - data.Length);

            //calculate checksum
            byteChecksum = Calculation.CalculateCheckSum(data, new[] {command});

            //put message together
            dataWithChecksum = new byte[data.Length + 2];
            System.Array.Copy(data, 0, dataWithChecksum, 0, data.Length);
            dataWithChecksum[0 + data.Length] = command;
            dataWithChecksum[1 + data.Length] = byteChecksum;

            //unlock memory bank
            UnlockMemoryBank(memoryBank, node);

            //write message
            WriteMemoryBank(memoryBank, address, dataWithChecksum, node);

            // Leaving the bank unlocked lets a caller write several entries before relocking it
            // once.
            if (lockMembank)
            {
                //lock memory bank
                LockMemoryBank(memoryBank, node);
            }
        }

        protected void InvokeFeatureReceivedEvent(string featureName, NetworkNode node, bool result)
        {
            FeatureReceived?.Invoke(this, new FeatureEventArgs(featureName, result, node));
        }

        #region Callbacks

        /// <summary>
        /// Used when the transaction id needs to be set. But there is no need to set the
        /// data tables etc
        /// </summary>
        private void OnTransactionIdSet(int transactionId)
        {
            // The lock is shared with the queue so that ids and actions change together. This
            // callback can come from the communication layer while an action is still issuing
            // requests.
            lock (_actionQueue)
            {
                _transactionIdQueue.Add(transactionId);
            }
        }

        #region OnDataChanged

        private DataChangedHandler OnDataChangedHandler()
        {
            // Writes have no caller callback, so an empty one is passed and the status tracking
            // still runs.
            return OnDataChangedHandler(message => { });
        }

        private DataChangedHandler OnDataChangedHandler(Action<CommunicationMessage> function)
        {
            DataChangedHandler dataChangedHandler = message =>
            {
                //Needed to set read message status correct incase the success of reading/writing messages
                _readWriteResult &= message.Result == Result.SUCCESS;

                //Invoke function given in read/write
                function(message);

                //Remove fromqueue which was found when reading/writing
                OnCommunicationResultChanged(message);
            };

            return dataChangedHandler;
        }

        /// <summary>
        ///     Handler to be given to functions that handle some memory lock action
        /// </summary>
        /// <returns></returns>
        private DataChangedHandler OnMemoryLockHandler()
        {
            // Lock and unlock writes carry no payload for the caller, so they only update the
            // status and track the transaction.
            DataChangedHandler dataChangedHandler = OnMemoryLockResultChanged;

            return dataChangedHandler;
        }

        #endregion

        /// <summary>
        ///     Method used as call back to the communication layer when command was completed.
        /// </summary>
        /// <param name="message">The data which specifies the type of command and command data</param>
        private void OnCommunicationResultChanged(CommunicationMessage message)
        {
            lock (_actionQueue)
            {
                // The transaction id must already be in the list when the result arrives. If it is
                // not, IndexOf gives -1 and RemoveAt throws.
                int indexInQueue = _transactionIdQueue.IndexOf(message.TransactionId);

                _transactionIdQueue.RemoveAt(indexInQueue);

                //if we got notified, that all mem bank lines have been transmitted
                if (!_transactionIdQueue.Any())
                {
                    //dequeue and invoke next action
                    _actionQueue.Dequeue();
                    ActionQueueDequeueAndInvoke();
                }
            }
        }

        /// <summary>
        /// Method called to dequeue and invoke the next action in the queue
        /// </summary>
        private void ActionQueueDequeueAndInvoke()
        {
            // The callbacks AND into the result, so one failed message makes it false until the
            // subqueue is used up.
            lock (_actionQueue)
            {
                // Peek, not Dequeue: the action stays at the head while its transactions are
                // pending and is removed only once they have all completed.
                _currentAction = _actionQueue.IsEmpty ? null : _actionQueue.Peek();
            }

            // A null current action means the queue is empty and nothing is running; the next
            // QueueAction call will start work again.
            if (_currentAction != null)
            {
                _currentAction();

                lock (_actionQueue)
                {
                    // If the action queued no transaction, no callback will ever advance the
                    // queue, so it is dequeued and the next one started here. Otherwise the last
                    // completion callback does the dequeue.
                    if (!_transactionIdQueue.Any())
                    {
                        _actionQueue.Dequeue();
                        ActionQueueDequeueAndInvoke();
                    }
                }
            }
        }
        
        /// <summary>
        /// Raised by the nested queue when a tagged subqueue runs out. The tag's ReadWriteStatus
        /// picks the event, and the result is the accumulated read/write status.
        /// </summary>
        private void OnSubQueueBecameEmpty(object sender, SubQueueBecameEmptyEventArgs<ActionNode> subQueueBecameEmptyEventArgs)
        {
            string featureName = subQueueBecameEmptyEventArgs.SubQueueTag.FeatureName;
            ReadWriteStatus readWriteStatus = subQueueBecameEmptyEventArgs.SubQueueTag.ReadWriteStatus;
            NetworkNode node = subQueueBecameEmptyEventArgs.SubQueueTag.Node;

            EventHandler<FeatureEventArgs> eventToRaise;

            if (readWriteStatus == ReadWriteStatus.READ)
                eventToRaise = FeatureReceived;
            else if (readWriteStatus == ReadWriteStatus.RESET)
                eventToRaise = FeatureReset;
            else if (readWriteStatus == ReadWriteStatus.WRITE)
                eventToRaise = FeatureWritten;
            else
                throw new InvalidOperationException();

            bool result = _readWriteResult;
            // The next subqueue starts with a true result.
            _readWriteResult = true;

            OnSubQueueBecameEmpty(featureName, result, node, eventToRaise);
        }

        private void OnSubQueueBecameEmpty(string featureName, bool result, NetworkNode node,
            EventHandler<FeatureEventArgs> handler)
        {
            var args = new FeatureEventArgs(featureName, result, node);
            handler?.Invoke(this, args);
        }

        /// <summary>
        /// Used as callback for memory bank lock/unlock writes. So no data tables, etc
        /// should be set
        /// </summary>
        private void OnMemoryLockResultChanged(CommunicationMessage message)
        {
            // A failed lock or unlock also marks the whole feature operation as failed.
            _readWriteResult &= message.Result == Result.SUCCESS;

            OnCommunicationResultChanged(message);
        }

        #endregion

        #endregion

        public abstract List<ushort> UsedMemoryBanks();
    }
}
