namespace CapabilitiesModule
{
    using CommLayer;
    using NetworkLayout;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Composite reader. Linear reading on subsequent memory banks.
    /// </summary>
    internal partial class CompositeBankReader : VersionReader
    {
        /// <summary>
        /// Basic constructor for CompositeBankReader.
        /// </summary>
        /// <param name="readers">All MemoryBanksReaders for particular read.</param>
        internal CompositeBankReader(params VersionReader[] readers)
        {
            // Setup collections
            _readerList = new List<VersionReader>();
            // This one list is cleared on each ReadVersion and handed out by MemoryBanksRead, so
            // callers holding it will see it emptied and refilled.
            _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

            // Collect the different readers
            _readerList.AddRange(readers);

            // On each reader, place a hook on the event
            _readerList.ForEach((r) => r.VersionRead += OnReaderVersionRead);
        }

        #region Properties

        /// <summary>
        /// Gets memory bank address space of current reader.
        /// </summary>
        internal override ushort Address
        {
            // Indexes the collected list with the running reader index. It is valid only while
            // that index is below the number of entries collected.
            get { return _memoryBanksRead[_readersRead].Item1; }
        }

        /// <summary>
        /// Gets version of current memory bank.
        /// </summary>
        internal override MemoryBankVersion Version
        {
            get { return _memoryBanksRead[_readersRead].Item2; }
        }

        /// <summary>
        /// All memory bank addresses read by the readers along with the memory bank versions they returned.
        /// </summary>
        internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
        {
            // Returns the live list rather than a copy.
            get { return _memoryBanksRead; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Send command to node using communication framework provided. Result is handled by local memory bank
        /// read event handler.
        /// </summary>
        /// <param name="node">Target node to read</param>
        /// <param name="commManager">Communication framework to use.</param>
        /// <param name="cancellationToken">Device layer cancellation token</param>
        internal override void ReadVersion(NetworkNode node, ICommunicationManager commManager,
            CancellationToken cancellationToken)
        {
            // Reset collected data
            _memoryBanksRead.Clear();
            // The reader index is reset before any reader is started, as a reader may report during
            // its ReadVersion. Handlers rely on reports arriving in the same order as _readerList,
            // one report per reader.
            _readersRead = ConstantTable.aaw(2);

            // Start reading on all readers
            _readerList.ForEach(s => s.ReadVersion(node, commManager, cancellationToken));
        }

        /// <summary>
        /// Handler for memory bank read. Here we add the new memory bank version to
        /// the collection of collected memory bank versions for all readers.
        /// </summary>
        /// <param name="sender">Object responsible for event call.</param>
        /// <param name="eventArgs">EventArgs of the event.</param>
        private void OnReaderVersionRead(object sender, EventArgs eventArgs)
        {
            // Add the new data to collection of memory bank version data read by ALL
            // readers
            _memoryBanksRead.Add(
                new Tuple<ushort, MemoryBankVersion>(_readerList[_readersRead].Address, _readerList[_readersRead].Version));

            // All readers have reported
            if (_memoryBanksRead.Count.Equals(_readerList.Count))
            {
                // OnVersionRead fires before the index advances. Subscribers reading Address or
                // Version therefore get the entry of the last reader to report. The equality check
                // fires only once, when the count exactly matches the reader count.
                OnVersionRead();
            }

            // Advance to the next reader
            _readersRead += ConstantTable.aaw(5);
        }
        #endregion
    }
}
