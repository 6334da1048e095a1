/*
 * Reads a node's configuration properties by walking a filtered memory bank layout, queuing one
 * read per entry and sending them to the communication manager one at a time. Each completed read
 * continues the chain from its callback. The data is decoded into Properties, either raw bytes or
 * one byte per bit for indexed entries. When the queue runs out or cancellation is seen,
 * PropertiesReadCompleted is raised. Subscribe before calling QueueKeys, because an already
 * cancelled token raises the event straight away.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class NodePropertyReader
{
    private readonly NetworkNode _node;
    private readonly ICommunicationManager _commManager;
    /// <summary>
    /// Filled with Add, so a parameter produced twice by the layout throws ArgumentException.
    /// </summary>
    private readonly Dictionary<ConfigurationParameter, List<byte>> _properties;
    private readonly FilteredBankMap _layout;
    private readonly Queue<PendingRead> _keysToRead;
    /// <summary>
    /// Holds DC addresses whose read failed, so the remaining queued entries for that bank are
    /// skipped.
    /// </summary>
    private readonly List<ushort> _nonRespondingMemoryBanks;
    private System.EventHandler<System.EventArgs> PropertiesRead;
    private CancellationToken _cancellation;

    internal event System.EventHandler<System.EventArgs> PropertiesReadCompleted
    {
        add { PropertiesRead += value; }
        remove { PropertiesRead -= value; }
    }

    internal CancellationToken Cancellation
    {
        private get { return _cancellation; }
        set { _cancellation = value; }
    }

    internal Dictionary<ConfigurationParameter, List<byte>> Properties
    {
        get { return _properties; }
    }

    internal NodePropertyReader(NetworkNode node, ICommunicationManager commManager, Dictionary<CapabilityKey, int> memoryBankVersions, CancellationToken cancellationToken, List<ConfigurationParameter> propertiesToFilter=null)
    {
        _node = node;
        _commManager = commManager;
        _properties = new Dictionary<ConfigurationParameter, List<byte>>();
        var bankFilter = new MemoryBankFilter(memoryBankVersions);
        // The layout comes from the bank versions plus the optional list of properties to filter.
        _layout = bankFilter.FilterBanks(node, propertiesToFilter);
        _keysToRead = new Queue<PendingRead>();
        _nonRespondingMemoryBanks = new List<ushort>();
        Cancellation = cancellationToken;
    }

    internal void QueueKeys()
    {
        // Clearing all state lets QueueKeys be called again for a fresh read.
        _properties.Clear();
        _nonRespondingMemoryBanks.Clear();
        _keysToRead.Clear();

        var token = Cancellation;

        if (token.IsCancellationRequested)
        {
            RaisePropertiesRead();
            return;
        }

        foreach (var blockIdentifier in _layout.Banks.Keys)
        {
            var dc = blockIdentifier.Address;
            // Entries within a bank are read in ascending address order. Banks follow the
            // dictionary's enumeration order.
            var bankEntries = _layout.Banks[blockIdentifier].OrderBy(x=>x.Address).ToList();

            foreach (var entry in bankEntries)
            {
                var addr = entry.Address;
                var len = entry.Length;
                // The cast to byte keeps only the low 8 bits, so an entry address of 256 is sent
                // as 0.
                var key = new CommunicationMessage
                {
                    Node = _node,

                    DC = dc,

                    Addr = (byte) addr
                };
                _keysToRead.Enqueue(new PendingRead(key, len));
            }
        }

        // Only the first read starts here. OnDataRead continues the chain.
        ReadNextKey();
    }

    /// <summary>
    /// Keeps at most one read outstanding. It calls itself to skip entries whose bank already
    /// failed.
    /// </summary>
    private void ReadNextKey()
    {
        if (StopIfCancelled())
            return;

        if (_keysToRead.Any())
        {
            var pendingRead = _keysToRead.Dequeue();

            var key = pendingRead.Message;
            var responseLength = pendingRead.Length;

            if (_nonRespondingMemoryBanks.Contains(key.DC))
            {
                ReadNextKey();
                return;
            }

            // The length is truncated to a byte, and OnDataRead handles the reply.
            _commManager.DataContainerRead(key.Node, key.DC, key.Addr, (byte) responseLength, OnDataRead);
            return;
        }

        RaisePropertiesRead();
    }

    private void OnDataRead(CommunicationMessage message)
    {
        if (StopIfCancelled())
            return;

        // A failed read marks the whole bank as non-responding instead of ending the run.
        if (message.Result != Result.OK)
        {
            _nonRespondingMemoryBanks.Add(message.DC);
            ReadNextKey();
            return;
        }

        // Single throws unless exactly one bank has this DC address. Find gives null for an
        // unknown address, which falls through to the throw below.
        var bankEntries = _layout.Banks.Where(x => x.Key.Address == message.DC).Select(x => x.Value).Single();
        var description = bankEntries.Find(x => x.Address == message.Addr);
        if (description is PropertyEntry)
        {

            var propertyEntry = (PropertyEntry)description;
            var property = propertyEntry.Property;

            var result = new List<byte>(message.Data);
            _properties.Add(property, result);

        }
        else if (description is IndexedBankEntry)
        {
            var indexedEntry = (IndexedBankEntry)description;

            // BitArray numbers bits from the least significant bit of the first byte. For data
            // {0x04}, bit 2 is set, so that property gets ConstantTable.aaw(5) and unset bits get
            // aaw(2).
            var bitsArray = new BitArray(message.Data);
            foreach (var descriptor in indexedEntry.IndexMap)
            {
                var bit = descriptor.Key;
                var property = descriptor.Value;

                var propertyArray = new List<byte>() { (byte)(bitsArray[bit] ? ConstantTable.aaw(5) : ConstantTable.aaw(2)) };
                _properties.Add(property, propertyArray);
            }
        }
        else
        {
            // An entry of any other type ends the chain with this exception, and no completion
            // event is raised.
            throw new System.InvalidOperationException();
        }

        ReadNextKey();
    }

    private void RaisePropertiesRead()
    {
        // The local copy keeps the check and the call on the same delegate.
        var handler = PropertiesRead;

        if (handler == null)
            return;

        handler(this, new System.EventArgs());
    }

    /// <summary>
    /// On cancellation it empties the queue and raises completion once. Callers return when the
    /// result is true.
    /// </summary>
    private bool StopIfCancelled()
    {
        var token = Cancellation;

        if (token.IsCancellationRequested)
        {
            _keysToRead.Clear();
            RaisePropertiesRead();
            return ConstantTable.aaw(5) != 0;
        }

        return ConstantTable.aaw(2) != 0;
    }

    /// <summary>
    /// Pairs a prepared read message with the response length requested for it.
    /// </summary>
    private class PendingRead
    {
        private CommunicationMessage _message;

        private int _length;

        internal PendingRead(CommunicationMessage dataKey, int length)
        {
            Message = dataKey;
            Length = length;
        }

        internal CommunicationMessage Message
        {
            get { return _message; }
            private set { _message = value; }
        }

        internal int Length
        {
            get { return _length; }
            private set { _length = value; }
        }
    }
}
