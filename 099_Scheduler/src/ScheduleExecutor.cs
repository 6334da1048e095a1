using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading;
using Traceability;
using Utility;

namespace Scheduler
{
    public partial class ScheduleExecutor
    {
        private const string CMD_NAME_FIELD_NAME = "CMD_NAME";
        private const string CMD_TYPE_FIELD_NAME = "CMD_TYPE";
        private const string CMD_ID_FIELD_NAME = "CMD_ID";
        private const string COMMAND_TYPE = "Command";
        private const string DC_READ_TYPE = "Read Data Container";

        private readonly WaitPulse _waitPulse = new WaitPulse();
        private readonly ICommunicationManager _commManager;
        private readonly IDeviceLayer _devLayer;
        private readonly ICollection<TransactionIdData> _transactionsList = new Collection<TransactionIdData>();
        private readonly ITraceabilityController _traceability;

        private byte[] _dataToCopy = new byte[0];

        private byte[] _dataToVerify = new byte[0];

        private NetworkNode _selectedNode;

        private LinkedListNode<ScheduleItem> _selectedItem;

        private bool _running;

        private bool _paused;

        public ScheduleExecutor(ICommunicationManager communicationManager, IDeviceLayer devLayer, ITraceabilityController traceability)
        {
            _commManager = communicationManager;
            _devLayer = devLayer;
            _commManager.CommunicationTypeChanged += CommonCommunicationTypeChanged;
            _traceability = traceability;
        }

        public event EventHandler SelectedItemChanged;

        public event EventHandler<ScheduleStoppedEventArgs> ScheduleErrorMessage;

        public event EventHandler ScheduleStateChanged;

        public event EventHandler<ScheduleItemExecutedEventArgs> ScheduleItemExecuted;

        #region Public properties

        public Schedule Schedule { get; set; }

        public ScheduleExecutorState State
        {
            get
            {
                if (!_running)
                {
                    // A pause requested while stopped is still reported as Paused until Stop or
                    // Resume clears it.
                    return _paused ? ScheduleExecutorState.Paused : ScheduleExecutorState.Stop;
                }

                return _paused ? ScheduleExecutorState.Paused : ScheduleExecutorState.Run;
            }
        }

        public ScheduleItem CurrentSelectedItem
        {
            get
            {
                LinkedListNode<ScheduleItem> selectedItem = _selectedItem;
                return selectedItem != null ? selectedItem.Value : null;
            }
        }

        public Commands GetCommands
        {
            get
            {
                // null reference check
                ICommunicationManager commMngr = _commManager;
                if (commMngr == null)
                {
                    return null;
                }

                // null reference check
                ICommunicationLayer commLayer = commMngr.GetCurrentCommunicationLayer;
                if (commLayer == null)
                {
                    return null;
                }

                return commLayer.GetCommands();
            }
        }

        /// <summary>
        /// Gets the list of the available command types
        /// </summary>
        public List<string> GetTypeList
        {
            get
            {
                Commands commands = GetCommands;
                if (commands == null)
                {
                    return new List<string>();
                }

                // Grouping yields each distinct command type once, in the order it first appears
                // in the table.
                return commands.CommandsTable.AsEnumerable().GroupBy(row => row.Field<string>(CMD_TYPE_FIELD_NAME)).Select(g => g.Key).ToList();
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// The LinkedListNode of the item being executed by the running schedule
        /// </summary>
        private LinkedListNode<ScheduleItem> CurrentItemNode
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                // ignore any assignment attempts if there is no operation running
                if (!_running)
                {
                    return;
                }

                _selectedItem = value;
                OnSelectedItemChanged();
            }
        }

        private bool hasSessionFinished
        {
            get
            {
                // read the list and check if there is no transaction left. lock it while the check is being performed
                ICollection<TransactionIdData> transactions = _transactionsList;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(transactions, ref lockTaken);
                    // The session is finished only when no response is outstanding and the run
                    // loop has ended; both are checked under the list lock so a transaction cannot
                    // be added between the checks.
                    if (_transactionsList.Count != 0)
                    {
                        return false;
                    }

                    return !_running;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(transactions);
                    }
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the list of the received IP addresses from the communication layer
        /// </summary>
        /// <returns>List of the received IP addresses from the communication layer</returns>
        public IEnumerable<string> DeviceAddresses()
        {
            // null reference check
            ICommunicationManager commMngr = _commManager;
            ICommunicationLayer commLayer = commMngr != null ? commMngr.GetCurrentCommunicationLayer : null;

            return (commLayer != null ? commLayer.DeviceAddresses() : null) ?? new List<string>();
        }

        /// <summary>
        /// Start executing a schedule on the selected device
        /// </summary>
        /// <param name="selectedNode">The selected network node on the network</param>
        public void Start(NetworkNode selectedNode)
        {
            if (Schedule == null)
            {
                throw new ArgumentException(SchedulerResources.ExecutorNullScheduleError);
            }

            Schedule selectedSchedule = Schedule;
            _selectedNode = selectedNode;

            // check if this is a valid schedule
            if (selectedSchedule.IsValid)
            {
                // Running from here on, so a caller checking State right after Start sees Run
                // rather than the Stop from before the executor thread began.
                _running = true;

                // call the traceability component for starting a new session            
                if (selectedSchedule.ScheduleItems.OfType<DcItem>().Any(dc => dc.ItemType == DcItem.DcItemType.Write || dc.ItemType == DcItem.DcItemType.Copy))
                {
                    // The handler unsubscribes itself in SessionStarted, so each Start subscribes
                    // only once per session.
                    _traceability.SessionStarted += SessionStarted;
                    _traceability.StartSession(_devLayer.SelectedDevice, TraceabilityProgrammerType.Automotive, false);
                    return;
                }

                // create a new separate thread for executing the schedule
                Thread executorThread = new Thread(ExecutorThread) { Name = SchedulerResources.ExecutorThreadName };
                executorThread.Start();
            }
            else
            {
                StopMessage(SchedulerResources.RunningCmdNotAllowedError);
            }
        }

        /// <summary>
        /// Stops the execution of the schedule
        /// </summary>
        public void Stop()
        {
            _running = false;
            _paused = false;
            OnStateChanged();
        }

        /// <summary>
        /// Pause a schedule execution
        /// </summary>
        public void Pause()
        {
            _paused = true;
            OnStateChanged();
        }

        /// <summary>
        /// Resumes a schedule execution
        /// </summary>
        public void Resume()
        {
            _paused = false;
            OnStateChanged();
        }

        /// <summary>
        /// Creates a dictionary of all the value pairs of "CmdId" and "CmdName"
        /// </summary>
        /// <returns>A dictionary containing all the values of "CmdId" and "CmdName" in the CommandsTable</returns>
        public Dictionary<int, string> CommandsDictionary()
        {
            Commands commands = GetCommands;
            if (commands == null)
            {
                return null;
            }

            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            foreach (DataRow row in commands.CommandsTable.Rows)
            {
                // Add throws if the table holds the same command id twice.
                dictionary.Add((int)row[CMD_ID_FIELD_NAME], (string)row[CMD_NAME_FIELD_NAME]);
            }

            return dictionary;
        }

        /// <summary>
        /// Gets the list of command IDs for a particular command type
        /// </summary>
        /// <param name="type">The type of the command</param>
        /// <returns>List of command IDs for a particular command type</returns>
        public IEnumerable<int> GetCommandIds(string type)
        {
            Commands commands = GetCommands;
            if (commands == null)
            {
                return new List<int>();
            }

            return
                commands.CommandsTable.AsEnumerable()
                    .Where(c => c.Field<string>(CMD_TYPE_FIELD_NAME) == type)
                    .Select(c => new { Id = c.Field<int>(CMD_ID_FIELD_NAME) })
                    .Select(a => a.Id)
                    .ToList();
        }

        #endregion

        #region Private methods

        private void ProcessMessage(CommunicationMessage msg)
        {
            TransactionIdData data;
            ICollection<TransactionIdData> t = _transactionsList;
            lock (t)
            {
                // The transaction is looked up under the lock but reported outside it, so event
                // handlers never run while the list is locked.
                data = FindTransaction(msg.TransactionId);
            }

            if (data != null)
            {
                // update all the response properties of the executed schedule item
                OnScheduleItemExecuted(data, msg);
            }

            ICollection<TransactionIdData> t1 = _transactionsList;
            lock (t1)
            {
                // remove the transaction from the list
                RemoveTransaction(msg.TransactionId);
            }

            // notify the state change if the execution has finished and the list of transactions is empty
            if (hasSessionFinished)
            {
                OnStateChanged();
            }
        }

        /// <summary>
        /// Executes when the response of a written command is received
        /// </summary>
        /// <param name="key">The received message from the communication layer</param>
        private void CmdDataReceived(CommunicationMessage key)
        {
            if (key == null)
            {
                return;
            }

            ProcessMessage(key);
        }

        /// <summary>
        /// Executes when a data change is completed on the device
        /// </summary>
        private void DataReceived(object sender, DataChangedEventArgs args)
        {
            if (args == null || args.CommunicationMessage == null)
            {
                return;
            }

            ProcessMessage(args.CommunicationMessage);
        }

        /// <summary>
        /// Executes when a transaction is assigned to the current read operation being executed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="args">Arguments to the event</param>
        private void TransactionIdAssigned(object sender, TransactionIdAssignedEventArgs args)
        {
            ICollection<TransactionIdData> t = _transactionsList;
            lock (t)
            {
                AddTransaction(args.TransactionId);
            }
        }

        /// <summary>
        /// Executes when a transaction is assigned to the current command being executed
        /// </summary>
        /// <param name="transactionId">Current transaction id</param>
        private void CmdTransactionIdAssigned(int transactionId)
        {
            ICollection<TransactionIdData> t = _transactionsList;
            lock (t)
            {
                AddTransaction(transactionId);
            }
        }

        /// <summary>
        /// Removes the a transaction from the list, if it not already removed
        /// </summary>
        /// <param name="transactionId">Id of the transaction to be removed</param>
        private void RemoveTransaction(int transactionId)
        {
            TransactionIdData data = FindTransaction(transactionId);
            if (data != null)
            {
                _transactionsList.Remove(data);
            }
        }

        /// <summary>
        /// Add the transaction id to the list of transactions waiting for the response.
        /// </summary>
        /// <param name="transactionId">The transaction id.</param>
        private void AddTransaction(int transactionId)
        {
            // The same transaction id may be assigned more than once; it is recorded only the
            // first time, tied to the item selected at that moment.
            if (!_transactionsList.Any(t => t.TransactionId == transactionId))
            {
                // The item is taken from CurrentSelectedItem, so the id must be assigned while
                // this item is still the selected one for its response to be matched correctly.
                _transactionsList.Add(new TransactionIdData(transactionId, CurrentSelectedItem));
            }
        }

        /// <summary>
        /// Finds the specified transaction id from a list of transaction.
        /// </summary>
        /// <param name="transactionId">The transaction id to be searched in the list.</param>
        /// <returns>Returns the transaction if it is found in the list; otherwise returns null.</returns>
        private TransactionIdData FindTransaction(int transactionId)
        {
            return _transactionsList.FirstOrDefault(t => t.TransactionId == transactionId);
        }

        private void RunThread(Schedule schedule)
        {
            if (_selectedNode == null)
            {
                _running = false;
                return;
            }

            _running = true;
            OnStateChanged();

            // traverse down the each item of the schedule list and execute it
            CurrentItemNode = schedule.ScheduleItems.First;
            while (_running && CurrentItemNode != null)
            {
                ExecuteItem(CurrentItemNode.Value);

                // update to next item (or to begin for item when current item value is end for item)
                CurrentItemNode = GetNextNode();

                // wait while the execution is paused
                while (_paused)
                {
                    Thread.Sleep(1);
                }
            }

            // Loop counters are reset here so a later run, including one after Stop, starts every
            // loop from zero.
            UpdateScheduleResponse(schedule);
            _running = false;

            // notify the state change if there is no transaction left
            bool noTransactionLeft;
            ICollection<TransactionIdData> t = _transactionsList;
            lock (t)
            {
                // If responses are still outstanding, the final state change is raised from
                // ProcessMessage when the last one is handled.
                noTransactionLeft = !_transactionsList.Any();
            }

            if (noTransactionLeft)
            {
                OnStateChanged();
            }
        }

        private LinkedListNode<ScheduleItem> GetNextNode()
        {
            // any item other than the end for item simply continues with the next item
            if (!(CurrentItemNode.Value is EndForItem))
            {
                return CurrentItemNode.Next;
            }

            // go back till we reach to the matching for item
            LinkedListNode<ScheduleItem> forNode = CurrentItemNode.Previous;
            // Counts end-for items passed while walking backwards so nested loops are skipped:
            // each nested end-for adds one and its begin-for subtracts one, and only the begin-for
            // reached at zero belongs to the current end-for.
            int matchingForEndFoe = 0;
            while (forNode != null)
            {
                BeginForItem forItem = forNode.Value as BeginForItem;
                if (forItem != null)
                {
                    if (matchingForEndFoe == 0)
                    {
                        // CurrCount is incremented each time the end-for is reached, so with
                        // MaxCount 3 the body runs three times: counts 1 and 2 jump back, and
                        // count 3 resets to 0 and continues. A MaxCount of 0 or less never equals
                        // the incremented count, so that loop never ends unless the schedule is
                        // stopped.
                        forItem.CurrCount++;

                        // keep looping till the max count is reached
                        if (forItem.CurrCount != forItem.MaxCount)
                        {
                            // Returning the begin-for node itself means the begin-for item is
                            // executed again on every pass, including its own start-time wait or
                            // TimeOut sleep.
                            return forNode;
                        }

                        // clear the current count and continue execution after the end for item
                        forItem.CurrCount = 0;
                        return CurrentItemNode.Next;
                    }

                    // we need to track for item and ignore the for end for pair
                    matchingForEndFoe--;
                }
                else if (forNode.Value is EndForItem)
                {
                    matchingForEndFoe++;
                }

                forNode = forNode.Previous;
            }

            // we reached the beginning of the schedule without finding the matching for item
            throw new IndexOutOfRangeException(SchedulerResources.ExecutorForEndForInvalidCount);
        }

        private void ExecuteItem(ScheduleItem item)
        {
            // wait for the time if the user wants to use the star time feature
            if (item.UseStartTime)
            {
                // Only the time of day is compared, so a start time earlier than the current time
                // runs at once instead of waiting until the next day.
                TimeSpan endTime = new TimeSpan(item.StartTime.Hour, item.StartTime.Minute, item.StartTime.Second);

                //// get the current time
                DateTime dateTime = DateTime.Now;
                TimeSpan currentTime = new TimeSpan(dateTime.Hour, dateTime.Minute, dateTime.Second);
                TimeSpan diff = currentTime.Subtract(endTime);

                // check if the time has elapsed or not
                while (diff.Ticks < 0)
                {
                    if (!_running)
                    {
                        return;
                    }

                    dateTime = DateTime.Now;
                    currentTime = new TimeSpan(dateTime.Hour, dateTime.Minute, dateTime.Second);
                    diff = currentTime.Subtract(endTime);
                }
            }
            else
            {
                // just execute the time out for as long as it is in the item
                Thread.Sleep(item.TimeOut);
            }

            if (item is CmdItem)
            {
                ExecuteItem((CmdItem)item);
                return;
            }

            if (item is DcItem)
            {
                ExecuteItem((DcItem)item);
            }
        }

        private void ExecuteItem(CmdItem item)
        {
            CommType currentCommType = _commManager.CurrentCommType;
            // Commands are only allowed over the PCC communication type; the schedule is stopped
            // here and the write below is not issued for this item.
            if (currentCommType != CommType.PCC)
            {
                if (_running)
                {
                    Stop();
                    StopMessage(string.Format(SchedulerResources.ExecutorCmdWriteNotForCommType, _commManager.CurrentCommType));
                }

                return;
            }

            NetworkNode node = _selectedNode;

            // modify the network node when the address type does not match
            if (item.AddressType != AddressType.None)
            {
                // A copy of the node is made so that an item-specific address never changes the
                // selected node used by the other items.
                node = new NetworkNode(_selectedNode);
                node.Address = NetworkAddressFactory.Create(_selectedNode.Type, item.AddressType, item.Address);
            }

            // write the command on the device
            _commManager.CmdWrite(node, new[] { item.CmdId }, item.DataArray, CmdDataReceived, CmdTransactionIdAssigned);
        }

        private void ExecuteItem(DcItem item)
        {
            // ItemType wasn't detected properly
            if (!item.IsValid())
            {
                return;
            }

            // in case the item uses its own address create a copy of the network node and set its address
            NetworkNode nodeToSend = item.AddressType == AddressType.None ? _selectedNode : new NetworkNode(_selectedNode);
            if (item.AddressType != AddressType.None)
            {
                nodeToSend.Address = NetworkAddressFactory.Create(_selectedNode.Type, item.AddressType, item.Address);
            }

            switch (item.ItemType)
            {
                case DcItem.DcItemType.Read:
                    _devLayer.MemBankLoader.DataContainerRead(nodeToSend, item.Dc, item.Field, DataReceived, TransactionIdAssigned);
                    return;
                case DcItem.DcItemType.Write:
                    // Writes pass no transaction callback, so they are never added to the
                    // transaction list and produce no ScheduleItemExecuted event.
                    _devLayer.MemBankLoader.DataContainerWriteArray(nodeToSend, item.Dc, item.Field, item.DataArray, null);
                    return;
                case DcItem.DcItemType.Copy:
                    // read the 1st data container
                    _devLayer.MemBankLoader.DataContainerRead(nodeToSend, item.Dc, item.Field, DataToCopyReceived, null);

                    // wait for the command to execute
                    _waitPulse.Wait();
                    if (!_running)
                    {
                        return;
                    }

                    _devLayer.MemBankLoader.DataContainerWriteArray(nodeToSend, item.ToDc, item.ToField, _dataToCopy, null);
                    return;
                case DcItem.DcItemType.Verify:
                    // The expected bytes are held in a field because the comparison happens in the
                    // read callback on another thread.
                    _dataToVerify = item.DataArray;
                    _devLayer.MemBankLoader.DataContainerRead(nodeToSend, item.Dc, item.Field, DataToVerifyReceived, null);

                    // wait for the command to execute
                    _waitPulse.Wait();
                    return;
                default:
                    throw new ArgumentOutOfRangeException(SchedulerResources.ExecutorUnknownDcType);
            }
        }

        private void StopMessage(string message)
        {
            EventHandler<ScheduleStoppedEventArgs> handler = ScheduleErrorMessage;
            if (handler != null)
            {
                handler(this, new ScheduleStoppedEventArgs(message));
            }
        }

        /// <summary>
        /// Executes the on selected item changed event handler.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            EventHandler handler = SelectedItemChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Executes the on state changed event handler.
        /// </summary>
        private void OnStateChanged()
        {
            EventHandler handler = ScheduleStateChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Executes the on schedule item executed event handler.
        /// </summary>
        /// <param name="data">The schedule item that was executed.</param>
        /// <param name="key">The received message from the communication layer.</param>
        private void OnScheduleItemExecuted(TransactionIdData data, CommunicationMessage key)
        {
            if (!IsValidTransactionIdData(data))
            {
                return;
            }

            TransactionIdData transactionData = data;
            string commType;
            string commName;
            GetCommandTypeAndName(transactionData, out commType, out commName);

            int cmdId = 0;
            if (commType == "CMD")
            {
                cmdId = key.Cmd[0];

                // only the responses of the known commands are shown
                if (GetCommandIds(COMMAND_TYPE).Contains(cmdId))
                {
                    if (key.Result == Result.NoError)
                    {
                        // make sure that the data (if any) is in the correct endianness
                        if (BitConverter.IsLittleEndian && key.Data != null)
                        {
                            // The whole payload is reversed in place, so key.Data passed to the
                            // executed event below is also reversed.
                            Array.Reverse(key.Data);
                        }

                        data.TransactionItem.Response = key.Data != null ? BitConverter.ToString(key.Data) : String.Empty;
                    }
                    else if (key.Result == Result.NotAuthorized)
                    {
                        data.TransactionItem.Response = Result.NotAuthorized.ToString();
                    }
                    else
                    {
                        data.TransactionItem.Response = String.Empty;
                    }
                }
            }
            else if (commType == "DC")
            {
                if (key.Result == Result.NoError)
                {
                    // make sure that the data (if any) is in the correct endianness
                    if (BitConverter.IsLittleEndian)
                    {
                        int fieldCount;
                        if (FindFieldLength(data, key, out fieldCount))
                        {
                            // Each field entry is reversed on its own, for example 8 bytes in 2
                            // fields becomes two 4-byte reversals, so entry order is kept and each
                            // value's byte order is flipped.
                            int fieldLength = key.Data.Length / fieldCount;

                            // byte by byte reversal of all the entries of a field
                            int startIndex = 0;
                            // If the data length is not a multiple of fieldCount, the last
                            // reversal can extend past the array and throw.
                            while (startIndex < key.Data.Length - 1)
                            {
                                Array.Reverse(key.Data, startIndex, fieldLength);
                                startIndex += fieldLength;
                            }
                        }
                        else if (key.Data != null)
                        {
                            // With no field count the payload is treated as one value and reversed
                            // as a whole.
                            Array.Reverse(key.Data);
                        }
                    }

                    data.TransactionItem.Response = key.Data != null ? BitConverter.ToString(key.Data) : string.Empty;
                }
                else if (key.Result == Result.NotAuthorized)
                {
                    data.TransactionItem.Response = Result.NotAuthorized.ToString();
                }
                else
                {
                    data.TransactionItem.Response = string.Empty;
                }
            }

            // once the command and correct response string is figured out, trigger the executed event handler
            if (ScheduleItemExecuted != null)
            {
                ScheduleItemExecuted(this, new ScheduleItemExecutedEventArgs(commType, commName, cmdId, key.Data, key.Result));
            }
        }

        /// <summary>
        /// Finds the type and the name of the executed item of the transaction.
        /// </summary>
        /// <param name="data">The transaction data object.</param>
        /// <param name="commandType">The outgoing type constant (CMD, DC).</param>
        /// <param name="commandName">
        /// The outgoing name of the command. In the case that a Data Container was the executed item, it will
        /// return the Data Container Name.
        /// </param>
        private void GetCommandTypeAndName(TransactionIdData data, out string commandType, out string commandName)
        {
            // check if the current executed item is a command
            if (data.TransactionItem.GetType() == typeof(CmdItem))
            {
                CmdItem cmdItem = (CmdItem)data.TransactionItem;
                commandType = "CMD";
                commandName = cmdItem.CmdName;
                return;
            }

            // check if the current executed item is a data container
            if (data.TransactionItem.GetType() != typeof(DcItem))
            {
                commandType = null;
                commandName = null;
                return;
            }

            DcItem dcItem = (DcItem)data.TransactionItem;
            commandType = "DC";
            commandName = dcItem.Dc;
        }

        /// <summary>
        /// Resets the counters of the "for" items of the schedule.
        /// </summary>
        /// <param name="schedule">The schedule to update.</param>
        private void UpdateScheduleResponse(Schedule schedule)
        {
            // reset the variables referencing the "for" items
            List<ScheduleItem> forItems = schedule.ScheduleItems.Where(x => x is BeginForItem).ToList();
            forItems.ForEach(x => ((BeginForItem)x).CurrCount = 0);
        }

        /// <summary>
        /// Called when the value of the data container to be copied has been read.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">The argument(s) of the event.</param>
        private void DataToCopyReceived(object sender, DataChangedEventArgs args)
        {
            CommunicationMessage key = args.CommunicationMessage;
            if (key.Result != Result.NoError)
            {
                // A failed read stops the schedule, but the thread is still pulsed below so the
                // waiting executor thread can return.
                StopMessage(SchedulerResources.ExecutorCommandFailedDueToTimeout);
                _running = false;
            }

            // make sure that the data (if any) is in the correct endianness
            if (BitConverter.IsLittleEndian && key.Data != null)
            {
                Array.Reverse(key.Data);
            }

            // An absent payload becomes an empty array so the copy step never writes a null array.
            _dataToCopy = key.Data ?? new byte[0];
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Called when the execution of the get the value of the data container has finished.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">The argument(s) of the event.</param>
        private void DataToVerifyReceived(object sender, DataChangedEventArgs args)
        {
            CommunicationMessage key = args.CommunicationMessage;

            // make sure that the data (if any) is in the correct endianness
            if (BitConverter.IsLittleEndian && key.Data != null)
            {
                Array.Reverse(key.Data);
            }

            // A failed read also counts as a verification failure, which stops the schedule and
            // reports the error.
            if (!(key.Data ?? new byte[0]).SequenceEqual(_dataToVerify) || key.Result != Result.NoError)
            {
                StopMessage(SchedulerResources.ExecutorVerificationFailed);
                _running = false;
            }

            _waitPulse.Pulse();
        }

        #region Event handlers

        private void CommonCommunicationTypeChanged(object sender, EventArgs eventArgs)
        {
            // Changing the communication type stops the run, since pending items would go through
            // a different layer.
            Stop();
        }

        private void SessionStarted(object sender, EventArgs eventArgs)
        {
            _traceability.SessionStarted -= SessionStarted;

            // create a new separate thread for executing the schedule
            Thread executorThread = new Thread(StartedSessionThread);
            executorThread.Start();
        }

        private void ExecutorThread()
        {
            RunThread(Schedule);
        }

        private void StartedSessionThread()
        {
            RunThread(Schedule);
        }

        #endregion

        #endregion
    }
}
