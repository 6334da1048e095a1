/*
 * Reads a node's modes in two passes of one-byte data container reads, then reports which modes
 * are available. The first pass reads consecutive mode addresses until a read fails or returns
 * zero, and keeps each nonzero byte. The second pass reads one availability byte per kept mode
 * from the AddressTable entry at the same position. Each read starts from the previous read's
 * callback, so the queue and lists are shared state across the whole chain. ModesRead is raised
 * when the second pass ends.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ModeReader
{
    private readonly NetworkNode _node;
    private readonly ICommunicationManager _commManager;
    private readonly List<int> _modes;
    /// <summary>
    /// Mode values kept by the first pass. Index i pairs with AddressTable[i] and
    /// _modesAvailability[i].
    /// </summary>
    private readonly List<int> _temporaryModes;
    /// <summary>
    /// Bit-0 flags from the second pass. A failed read adds no entry, so this list can end up
    /// shorter than _temporaryModes.
    /// </summary>
    private readonly List<bool> _modesAvailability;
    private readonly DeviceLayout _layout;
    /// <summary>
    /// Holds the pending reads for whichever pass is running; both passes reuse it.
    /// </summary>
    private readonly Queue<CommunicationMessage> _keysToRead;

    internal ModeReader(NetworkNode node, ICommunicationManager commManager)
    {
        _node = node;

        _modes = new List<int>();
        _temporaryModes = new List<int>();
        _modesAvailability = new List<bool>();
        AvailableModes = new List<int>();

        _layout = GetLayout();
        _keysToRead = new Queue<CommunicationMessage>();

        _commManager = commManager;
    }

    internal event EventHandler<EventArgs> ModesRead;

    /// <summary>
    /// Cleared at the start of each QueueModeReads and filled only in BuildResultList, so read it
    /// after ModesRead fires.
    /// </summary>
    internal List<int> AvailableModes { get; private set; }

    internal void QueueModeReads()
    {
        _modes.Clear();
        _temporaryModes.Clear();
        AvailableModes.Clear();
        _keysToRead.Clear();
        // If the address range is empty, nothing is queued. The chain then goes straight through
        // the availability pass with no modes and raises ModesRead with an empty list.
        foreach (var addr in _layout.ModeAddresses)
        {
            _keysToRead.Enqueue(new CommunicationMessage
            {
                Node = _node,
                DC = _layout.CollectorId,
                Addr = (byte)addr
            });
        }

        ReadNextKey();
    }

    private void ReadNextKey()
    {
        if (_keysToRead.Count > 0)
        {
            // read key
            CommunicationMessage message = _keysToRead.Dequeue();
            // Passing ReadNextKey as the callback selects the overload that takes the reply
            // message, so each completed read continues the pass.
            _commManager.DataContainerRead(message.Node, message.DC, message.Addr, 1,
                ReadNextKey, null);
        }
        else
        {
            // done reading keys
            CheckModeAvailability();
        }
    }

    private void ReadNextKey(CommunicationMessage message)
    {
        Result communicationResult = message.Result;
        if (communicationResult == Result.Success)
        {
            // first byte is how many modes should be read from next keys
            var nrOfModes = message.Data[0];
            if (nrOfModes > 0)
            {
                // add to the list
                _temporaryModes.Add(nrOfModes);
                // read next
                ReadNextKey();
            }
            else
            {
                // done reading the keys
                CheckModeAvailability();
            }
        }
        else
        {
            // error during read
            CheckModeAvailability();
        }
    }

    private void CheckModeAvailability()
    {
        _modesAvailability.Clear();
        _keysToRead.Clear();
        // create keys again to be read
        for (var index = 0; index < _temporaryModes.Count; index++)
        {
            _keysToRead.Enqueue(new CommunicationMessage
            {
                Node = _node,
                DC = _layout.CollectorId,
                Addr = (byte)_layout.AddressTable[index]
            });
        }

        ReadNextAvailabilityKey();
    }

    private void ReadNextAvailabilityKey()
    {
        if (_keysToRead.Count > 0)
        {
            // read key
            CommunicationMessage message = _keysToRead.Dequeue();
            _commManager.DataContainerRead(message.Node, message.DC, message.Addr, 1,
                ReadNextAvailabilityKey, null);
        }
        else
        {
            // no more keys to read
            BuildResultList();
        }
    }

    private void ReadNextAvailabilityKey(CommunicationMessage message)
    {
        Result communicationResult = message.Result;
        if (communicationResult == Result.Success)
        {
            // Only bit 0 counts: 0x03 gives true, 0x02 gives false.
            var availability = (message.Data[0] & 1) == 1;
            _modesAvailability.Add(availability);
            ReadNextAvailabilityKey();
        }
        else
        {
            // error during read, continue anyway
            ReadNextAvailabilityKey();
        }
    }

    private void BuildResultList()
    {
        // build result list based on available keys and their availability
        var modesCount = _temporaryModes.Count;
        var availabilityCount = _modesAvailability.Count;

        // If any availability read failed, the counts differ and no mode is added, so
        // AvailableModes stays empty. Example: modes [3,5] with availability bytes 0x01 and 0x02
        // give [3].
        if (modesCount == availabilityCount)
        {
            for (var i = 0; i < _temporaryModes.Count; i++)
            {
                var availability = _modesAvailability[i];
                if (availability)
                {
                    AvailableModes.Add(_temporaryModes[i]);
                }
            }
        }

        DataRead();
    }

    private void DataRead()
    {
        ModesRead?.Invoke(this, new EventArgs());
    }

    private DeviceLayout GetLayout()
    {
        var addresses = new List<int>();

        // Both ranges are inclusive. A lower bound above the upper bound yields an empty list.
        for (var i = ConstantTable.aaw(15); i <= ConstantTable.aaw(16); i++)
        {
            addresses.Add(i);
        }

        // create keys
        var firstKeys = new List<int>();

        for (var i = ConstantTable.aaw(17); i <= ConstantTable.aaw(18); i++)
        {
            firstKeys.Add(i);
        }

        var layout = new DeviceLayout
        {
            CollectorId = MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(20)),
            ModeAddresses = addresses,
            AddressTable = firstKeys
        };
        return layout;
    }

    private class DeviceLayout
    {
        internal ushort CollectorId { get; set; }

        internal List<int> ModeAddresses { get; set; }

        internal List<int> AddressTable { get; set; }
    }
}
