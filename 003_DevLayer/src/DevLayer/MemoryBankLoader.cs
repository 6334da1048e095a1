using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FileHandler.MemoryMap;
using NetworkLayout;

namespace DevLayer
{
    /// <summary>
    /// A class for handling loadable memory bank (MB) files based on the current memory layout (preferred version followed by the custom version).
    /// </summary>
    public class MemoryBankLoader : IMemoryBankLoader
    {
        #region Private attributes

        /// <summary>
        /// The communication manager
        /// </summary>
        private readonly ICommunicationManager _commManager;

        /// <summary>
        /// The preferred memory bank (MB file) layout
        /// </summary>
        private MemoryMapper _preferredMemoryLayout;

        /// <summary>
        /// The custom memory bank (MB file) layout
        /// </summary>
        private MemoryMapper _customMemoryLayout;

        /// <summary>
        /// The current memory bank layout setting
        /// </summary>
        private MemoryLayoutSwitch _currentMemoryLayout;

        /// <summary>
        /// The handlers of data container read/write requests
        /// </summary>
        readonly Dictionary<int, EventHandler<DataChangedEventArgs>> _handlers = new Dictionary<int, EventHandler<DataChangedEventArgs>>();

        #endregion

        #region Public event handlers

        /// <summary>
        /// The update event handler for a memory layout switch
        /// </summary>
        public event EventHandler MemoryLayoutChanged;
        #endregion

        /// <summary>
        /// Initializes the <see cref="MemoryBankLoader" /> object with a specific communication manager instance.
        /// </summary>
        /// <param name="commManager">The communication manager instance.</param>
        public MemoryBankLoader(ICommunicationManager commManager)
        {
            _commManager = commManager;
            // The property setter is used instead of the field so MemoryLayoutChanged is raised,
            // but no subscriber can be attached yet, so nothing is notified here.
            CurrentMemoryLayout = DeviceLayerInterface.MemoryLayoutSwitch.Preferred;
        }

        #region Public properties

        /// <summary>
        /// An enumerator item (<see cref="DeviceLayerInterface.MbFileSource"/>) Gets the source type of the preferred memory bank (MB file)
        /// </summary>
        public MbFileSource PreferredMemoryBankSource
        {
            get;
            set;
        }

        /// <summary>
        /// The file name of the custom memory bank (MB file)
        /// </summary>
        public string CustomMemoryBankFileName
        {
            get;
            set;
        }

        /// <summary>
        /// An enumerator item (<see cref="MemoryLayoutSwitch"/>) The current memory layout setting
        /// </summary>
        public MemoryLayoutSwitch CurrentMemoryLayout
        {
            get => _currentMemoryLayout;
            set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                _currentMemoryLayout = value;
                OnMemoryLayoutChanged();
            }
        }

        /// <summary>
        /// The memory layout determined by the user
        /// </summary>
        public MemoryMapper MemoryLayout => CurrentMemoryLayout == MemoryLayoutSwitch.Custom ? _customMemoryLayout : _preferredMemoryLayout;

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the memory bank (MB file) as preferred, loads preferred memory layout and fires the chamber list update event.
        /// </summary>
        /// <param name="fileContent">The memory bank (MB file) content as string.</param>
        /// <param name="isEncrypted">A flag indicating whether the file is encrypted.</param>
        /// <param name="source">The source type of the memory bank file (MB file).</param>
        /// <param name="fireEvents">if set to <c>true</c> [fire events].</param>
        public void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true)
        {
            _preferredMemoryLayout = null;
            _preferredMemoryLayout = new MemoryMapper();
            // The preferred layout is built from file content, while the custom layout is built
            // from a path plus an encryption flag. isEncrypted is not passed on here.
            _preferredMemoryLayout.Initialize(fileContent);
            PreferredMemoryBankSource = source;
            // A reload raises MemoryLayoutChanged only when the preferred layout is the active one
            // and the caller allows it. Loading it while Custom is active changes nothing visible.
            if (_currentMemoryLayout == MemoryLayoutSwitch.Preferred && fireEvents)
            {
                OnMemoryLayoutChanged();
            }
        }

        /// <summary>
        /// Loads the default MB0 file as preferred, loads it as preferred memory layout and fires the chamber list update event.
        /// </summary>
        public void LoadDefaultMb0()
        {
            _preferredMemoryLayout = null;
            _preferredMemoryLayout = new MemoryMapper();
            // The default layout comes from an embedded resource and replaces any preferred layout
            // loaded earlier.
            _preferredMemoryLayout.Initialize(Properties.Resources.ResourceTextOne);
            PreferredMemoryBankSource = MbFileSource.FromResource;
            // The event is raised here only when the Preferred layout is active.
            if (_currentMemoryLayout == MemoryLayoutSwitch.Preferred)
            {
                OnMemoryLayoutChanged();
            }
        }

        /// <summary>
        /// Loads the memory bank (MB file) as custom memory layout.
        /// </summary>
        /// <param name="filePath">The MB file name with absolute path.</param>
        /// <param name="isEncrypted">if set to <c>true</c> [is encrypted].</param>
        public void LoadMbFileAsCustom(string filePath, bool isEncrypted)
        {
            _customMemoryLayout = null;

            _customMemoryLayout = new MemoryMapper();
            // If Initialize throws, _customMemoryLayout is left as a new uninitialized mapper and
            // CustomMemoryBankFileName keeps its old value.
            _customMemoryLayout.Initialize(filePath, isEncrypted);
            CustomMemoryBankFileName = filePath;

            // A new custom layout is announced only when Custom is the active layout; otherwise it
            // takes effect silently at the next switch.
            if (_currentMemoryLayout == MemoryLayoutSwitch.Custom)
            {
                OnMemoryLayoutChanged();
            }
        }

        /// <summary>
        /// Reads data container data from the device.
        /// </summary>
        /// <param name="node">A <see cref="NetworkNode" /> object representing the network node.</param>
        /// <param name="dc">The data container name</param>
        /// <param name="fieldName">The field name of the data container.</param>
        /// <param name="handler">The optional data event handler to be used to fire when the response comes back.</param>
        /// <param name="transactionAssignedEventHandler">Optional callback for getting the transaction ID of the request</param>
        /// <returns><c>True</c> if the request is sent, otherwise <c>False</c></returns>
        public bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null,
            System.EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null)
        {
            // Returning false means no request was sent; no handler is registered and no callback
            // will fire.
            if (MemoryLayout == null)
            {
                return false;
            }

            if (!MemoryLayout.ItemExists(dc, fieldName))
            {
                return false;
            }

            var currentItem = MemoryLayout.GetItem(dc, fieldName);

            // GetItem is checked for null even after ItemExists succeeds, so a lookup that still
            // fails also returns false.
            if (currentItem == null)
            {
                return false;
            }
            // The read length is Count * Size cast to a byte, so a field is only fully covered
            // when that product is at most 255. DC and Addr are likewise narrowed to ushort and
            // byte.
            _commManager.DataContainerRead(node, (ushort)currentItem.DC, (byte)currentItem.Addr, (byte)(currentItem.Count * currentItem.Size),
                OnDataChangedCallback, transactionId => {
                    if (handler != null)
                    {
                        OnHandlerAdded(transactionId, handler);
                    }
                    // The transaction id is reported whether or not a data handler was given.
                    transactionAssignedEventHandler?.Invoke(this,
                                                            new TransactionIdAssignedEventArgs(transactionId));
                });
            return true;
        }

        /// <summary>
        /// Writes data container to the device.
        /// </summary>
        /// <param name="node">A <see cref="NetworkNode" /> object representing the network node.</param>
        /// <param name="dc">The data container name</param>
        /// <param name="fieldName">The field name of the data container.</param>
        /// <param name="data">The data to be written.</param>
        /// <param name="handler">The optional data event handler to be used to fire when the response comes back.</param>
        /// <returns><c>True</c> if the request is sent, otherwise <c>False</c></returns>
        public bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null)
        {
            if (MemoryLayout == null)
            {
                return false;
            }

            if (!MemoryLayout.ItemExists(dc, fieldName))
            {
                return false;
            }

            var currentItem = MemoryLayout.GetItem(dc, fieldName);

            if (currentItem == null)
            {
                return false;
            }

            //Write the exact amount of data as the Count * Size of data item or send nothing
            if (currentItem.Count * currentItem.Size != data.Count()) return false;

            // No byte-order conversion is done here, so data must already be in device order.
            _commManager.DataContainerWrite(node, (ushort) currentItem.DC, (byte) currentItem.Addr, data, OnDataChangedCallback,
                transactionId => {
                    if (handler != null)
                    {
                        OnHandlerAdded(transactionId, handler);
                    }
                });
            return true;
        }

        /// <summary>
        /// Writes data container to the device.
        /// </summary>
        /// <param name="node">A <see cref="NetworkNode" /> object representing the network node.</param>
        /// <param name="dc">The data container name</param>
        /// <param name="fieldName">The field name of the data container.</param>
        /// <param name="data">The data to be written.</param>
        /// <param name="handler">The optional data event handler to be used to fire when the response comes back.</param>
        /// <returns><c>True</c> if the request is sent, otherwise <c>False</c></returns>
        public bool DataContainerWrite(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null)
        {
            if (MemoryLayout == null)
            {
                return false;
            }
            if (!MemoryLayout.ItemExists(dc, fieldName))
            {
                return false;
            }
            var currentItem = MemoryLayout.GetItem(dc, fieldName);
            if (currentItem == null)
            {
                return false;
            }
            // Unlike DataContainerWriteArray, this method does not reject data whose length
            // differs from Count * Size; such data is still sent.
            byte[] writeData = data;
            if (MemoryLayout.BigEndian)
            {
                //More than one item
                if (currentItem.Count > 1 && currentItem.Count * currentItem.Size == writeData.Length)
                {
                    var tempBytes = new byte[writeData.Length];
                    var i = 0;
                    while (i < currentItem.Count)
                    {
                        var itemBytes = new byte[currentItem.Size];
                        //Select one part of the data and reverse it
                        Array.Copy(writeData, i * currentItem.Size, itemBytes, 0, currentItem.Size);
                        Array.Reverse(itemBytes);
                        //Copy the reversed data to the temporary byte array
                        Array.Copy(itemBytes, 0, tempBytes, i * currentItem.Size, currentItem.Size);
                        i++;
                    }
                    writeData = tempBytes;
                }
                else
                {
                    //Reverse the whole data
                    Array.Reverse(writeData);
                }
            }

            _commManager.DataContainerWrite(node, (ushort) currentItem.DC, (byte) currentItem.Addr, writeData, OnDataChangedCallback,
                transactionId => {
                    if (handler != null)
                    {
                        OnHandlerAdded(transactionId, handler);
                    }
                });
            return true;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Handles the callback from the communication manager.
        /// </summary>
        /// <param name="message">The communication message received.</param>
        private void OnDataChangedCallback(CommunicationMessage message)
        {
            // Replies whose transaction id has no registered handler are ignored.
            // OnDataChangedCallback is still passed to the communication manager for every
            // request.
            if (_handlers.ContainsKey(message.TransactionId))
            {
                // The item is looked up in whichever layout is active when the reply arrives, not
                // when the request was sent. If the layout is switched in between, the reply is
                // decoded with the new layout. If the item is not found, the handler stays
                // registered and is not invoked.
                var item = MemoryLayout.GetItem(message.DC, message.Addr);
                if (item != null)
                {
                    //Convert the byte array to right order for bit fields
                    if (MemoryLayout.BigEndian && message.Data != null)
                    {
                        // This applies the same per-item swap as DataContainerWrite, so a
                        // big-endian array reply is returned in host order. For example, with
                        // Count 2 and Size 2, 0A 0B 0C 0D becomes 0B 0A 0D 0C.
                        if (item.Count > 1 && item.Count * item.Size == message.Data.Length)
                        {
                            var reverseBytes = new byte[message.Data.Length];
                            int j = 0;
                            while (j < item.Count)
                            {
                                var dataBytes = new byte[item.Size];
                                //Select one part of the data and reverse it
                                Array.Copy(message.Data, j * item.Size, dataBytes, 0, item.Size);
                                Array.Reverse(dataBytes);
                                //Copy the reversed data to the temporary byte array
                                Array.Copy(dataBytes, 0, reverseBytes, j * item.Size, item.Size);
                                j++;
                            }

                            message.Data = reverseBytes;
                        }
                        //Need to reverse the incoming data
                        else
                        {
                            // This reverses message.Data in place, so every later user of this
                            // message sees the converted order.
                            Array.Reverse(message.Data);
                        }
                    }

                    // Handlers are one-shot: they are invoked for the matching reply and then
                    // removed together with their transaction id.
                    _handlers[message.TransactionId](this, new DataChangedEventArgs(message));
                    if (_handlers[message.TransactionId] != null)
                    {
                        _handlers[message.TransactionId] -= _handlers[message.TransactionId];
                        _handlers.Remove(message.TransactionId);
                    }
                }
            }
        }

        private void OnHandlerAdded(int transactionId, EventHandler<DataChangedEventArgs> handler)
        {
            if (_handlers.ContainsKey(transactionId))
            {
                // Several handlers may share one transaction id; they are combined into one
                // delegate and all fire for the same reply.
                _handlers[transactionId] += handler;
            }
            else
            {
                _handlers.Add(transactionId, handler);
            }
        }

        #endregion

        #region Event handlers
        private void OnMemoryLayoutChanged()
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var memoryLayoutChanged = MemoryLayoutChanged;
            memoryLayoutChanged?.Invoke(this,
                                            new System.EventArgs());
        }
        #endregion
    }
}
