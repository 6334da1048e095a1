/*
 * Reads a node's driver features in two asynchronous passes driven by a shared queue of messages.
 * The first pass queues one read for each entry of each bank in CapabilityGroups, sorted by
 * address, and the set bits of each reply select features from that entry's list. Banks whose read
 * fails are skipped for the rest of that pass. The second pass reads address 0 of each bank in
 * CapabilityLookup and adds that bank's single feature on success. Each callback starts the next
 * read, so reads run one after another, and CapabilitiesLoaded is raised when the queue empties or
 * when cancellation is noticed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;


internal class CapabilityReader
{
    private readonly NetworkNode _node;
    private readonly ICommunicationManager _commManager;

    private readonly List<DriverFeature> _capabilities;

    private readonly CapabilityRegistry _layout;
    private readonly Queue<CommunicationMessage> _keysToRead;
    private readonly List<ushort> _nonRespondingMemoryBanks;
    private EventHandler<EventArgs> CapabilitiesRead;
    private CancellationToken cancellation;
    internal CancellationToken Cancellation
    {
        private get { return cancellation; }
        set { cancellation = value; }
    }
    /// <summary>
    /// Handlers are combined and removed with a compare-and-swap loop, so concurrent subscriptions
    /// retry instead of overwriting each other's changes.
    /// </summary>
    internal event EventHandler<EventArgs> CapabilitiesLoaded
    {
        add
        {
            EventHandler<EventArgs> prevHandler;
            EventHandler<EventArgs> currHandler = CapabilitiesRead;
            do
            {
                prevHandler = currHandler;
                EventHandler<EventArgs> newHandler = (EventHandler<EventArgs>)Delegate.Combine(prevHandler, value);
                currHandler = Interlocked.CompareExchange(ref CapabilitiesRead, newHandler, prevHandler);
            }
            while (currHandler != prevHandler);
        }
        remove
        {
            EventHandler<EventArgs> prevHandler;
            EventHandler<EventArgs> currHandler = CapabilitiesRead;
            do
            {
                prevHandler = currHandler;
                EventHandler<EventArgs> newHandler = (EventHandler<EventArgs>)Delegate.Remove(prevHandler, value);
                currHandler = Interlocked.CompareExchange(ref CapabilitiesRead, newHandler, prevHandler);
            }
            while (currHandler != prevHandler);
        }
    }

    /// <summary>
    /// MemoryBankIndex builds the bank layout from the given versions and capabilitiesToFilter,
    /// which may be null; nothing is read until Start is called.
    /// </summary>
    internal CapabilityReader(NetworkNode node,
                              ICommunicationManager commManager,
                              Dictionary<CapabilityKey, int> memoryBankVersions,
                              CancellationToken cancellationToken,
                              List<DriverFeature> capabilitiesToFilter = null)
    {
        _node = node;
        _commManager = commManager;
        _capabilities = new List<DriverFeature>();
        MemoryBankIndex layoutCreator = new MemoryBankIndex(memoryBankVersions);
        _layout = layoutCreator.FindBanks(node, capabilitiesToFilter);
        _keysToRead = new Queue<CommunicationMessage>();
        _nonRespondingMemoryBanks = new List<ushort>();
        Cancellation = cancellationToken;
    }

    /// <summary>
    /// This is the live list, filled as replies arrive and emptied on cancellation, so readers
    /// should wait for CapabilitiesLoaded before using it.
    /// </summary>
    internal List<DriverFeature> Capabilities => _capabilities;

    internal void Start()
    {
        ReadSmallMemoryBank();
    }

    private void ReadSmallMemoryBank()
    {
        // Clearing all three collections lets Start run again on the same reader without mixing in
        // results from an earlier run.
        _capabilities.Clear();
        _nonRespondingMemoryBanks.Clear();
        _keysToRead.Clear();

        foreach (CapabilityKey memoryBank in _layout.CapabilityGroups.Keys)
        {
            if (IsStopping()) return;

            ushort memoryBankKey = memoryBank.Address;
            // Entries are sorted so reads within a bank go out in ascending address order; for
            // example, entries 3, 1, 2 are queued as 1, 2, 3.
            List<AddressEntry> smallMemoryBanks = 
                _layout.CapabilityGroups[memoryBank]
                    .OrderBy(x => x.Address)
                    .ToList();
            foreach (AddressEntry smallMemoryBank in smallMemoryBanks)
            {
                _keysToRead.Enqueue(new CommunicationMessage
                {
                    Node = _node,
                    DC = memoryBankKey,
                    Addr = (byte) smallMemoryBank.Address
                });
            }
        }

        ReadLargeMemoryBank();
    }

    private void ReadLargeMemoryBank()
    {
        if (IsStopping()) return;

        // An empty queue ends the first pass and hands over to the per-bank second pass.
        if (!_keysToRead.Any())
        {
            StartReadingCapabilitiesViaLargeKeys();
            return;
        }

        CommunicationMessage message = _keysToRead.Dequeue();
        // Once a bank has failed one read, its remaining queued entries are dropped without a
        // request, and the next message is tried straight away by recursion.
        if (_nonRespondingMemoryBanks.Contains(message.DC))
        {
            ReadLargeMemoryBank();
            return;
        }

        // The reply arrives in OnSmallMemoryBankReceived, which continues the loop.
        _commManager.DataContainerRead(
            message.Node, 
            message.DC, 
            message.Addr,
            (byte) Result.Success,
            OnSmallMemoryBankReceived,
            null);
    }

    private void OnSmallMemoryBankReceived(CommunicationMessage message)
    {
        if (IsStopping()) return;

        if (message.Result == Result.Success)
        {
            BitArray data = new BitArray(message.Data);
            // A reply whose bit count differs from the expected register width is ignored, and the
            // next read is started.
            if (data.Length != ConstantTable.aaw(6))
            {
                ReadLargeMemoryBank();
                return;
            }

            // Each set bit i selects the feature at index i of the entry matching the reply's bank
            // and address, and a bit beyond the end of that list adds default(DriverFeature). For
            // example, bits 0 and 2 set with a two-item list add caps[0] and a default value.
            for (int i = 0; i < data.Length; ++i)
            {
                if (data[i])
                {
                    // Single requires exactly one group in CapabilityGroups whose bank address
                    // equals the reply's DC.
                    List<AddressEntry> smallMemoryBanks = _layout.CapabilityGroups
                        .Where(x => x.Key.Address == message.DC)
                        .Select(x => x.Value)
                        .Single();

                    AddressEntry correlatedMemoryBank = smallMemoryBanks.Find(x => x.Address == message.Addr);

                    List<DriverFeature> caps = correlatedMemoryBank.Capabilities;
                    _capabilities.Add(i < caps.Count
                        ? caps[i]
                        : default(DriverFeature));
                }

                // Cancellation is checked after each bit, so a stop in the middle of a reply
                // discards the features gathered so far.
                if (IsStopping()) return;
            }
        }
        else
        {
            // A failed read marks the whole bank as non-responding, so its other entries are
            // skipped for the rest of this pass.
            _nonRespondingMemoryBanks.Add(message.DC);
        }

        ReadLargeMemoryBank();
    }

    private void StartReadingCapabilitiesViaLargeKeys()
    {
        // The second pass never consults the failure list, so every bank in CapabilityLookup gets
        // one read at address 0.
        _keysToRead.Clear();
        _nonRespondingMemoryBanks.Clear();

        foreach (CapabilityKey memoryBank in _layout.CapabilityLookup.Keys)
        {
            // Here cancellation breaks out of the loop and still calls ReadNextLargeKey, which
            // returns at once because cancellation is still requested.
            if (IsStopping()) break;


            _keysToRead.Enqueue(new CommunicationMessage
            {
                Node = _node,
                DC = memoryBank.Address,
                Addr = 0x00
            });
        }

        ReadNextLargeKey();
    }

    private void ReadNextLargeKey()
    {
        if (IsStopping()) return;

        if (!_keysToRead.Any())
        {
            ReadNextSmallMemoryAfterCapability();
            return;
        }

        CommunicationMessage message = _keysToRead.Dequeue();
        _commManager.DataContainerRead(
            message.Node, 
            message.DC, 
            message.Addr,
            (byte) Result.Success, 
            OnLargeKeyReceived,
            null);
    }

    private void OnLargeKeyReceived(CommunicationMessage message)
    {
        if (IsStopping()) return;

        // A failed read adds nothing for that bank and the loop moves on; Single requires exactly
        // one lookup entry with the reply's bank address.
        if (message.Result == Result.Success)
        {
            DriverFeature caps = _layout.CapabilityLookup
                .Where(x => x.Key.Address == message.DC)
                .Select(x => x.Value)
                .Single();

            _capabilities.Add(caps);
        }

        ReadNextLargeKey();
    }

    private void ReadNextSmallMemoryAfterCapability()
    {
        // Copying the delegate to a local before the null check keeps a concurrent unsubscribe
        // from clearing it between the check and the call. The same method signals both normal
        // completion and cancellation.
        EventHandler<EventArgs> handler = CapabilitiesRead;
        if (handler == null) return;

        handler(this, new EventArgs());
    }

    /// <summary>
    /// On cancellation the queue and gathered features are emptied, subscribers are notified as on
    /// completion, and the layout's CapabilityLookup is cleared; callers then return without
    /// starting further reads.
    /// </summary>
    private bool IsStopping()
    {
        if (!Cancellation.IsCancellationRequested) return false;
        _keysToRead.Clear();
        _capabilities.Clear();
        ReadNextSmallMemoryAfterCapability();
        _layout.CapabilityLookup.Clear();
        return true;

    }
}
