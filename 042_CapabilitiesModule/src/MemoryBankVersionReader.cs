using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using CapabilitiesModule;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

/// <summary>
/// Reads memory bank versions of a network node
/// </summary>
internal class MemoryBankVersionReader
{
    /// <summary>
    /// Address for memory bank functional versions
    /// </summary>
    private const byte MEMORYBANK_VERSION_ADDRESS = 0x03;

    /// <summary>
    /// Network node
    /// </summary>
    private readonly NetworkNode _node;

    /// <summary>
    /// Connection manager used for the read requests
    /// </summary>
    private readonly ICommunicationManager _commManager;

    /// <summary>
    /// Queue of network read requests
    /// </summary>
    private readonly Queue<CommunicationMessage> _keysToRead;

    /// <summary>
    /// The event for memory bank version
    /// </summary>
    private EventHandler MemoryBankVersionsRead;

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryBankVersionReader"/> class
    /// </summary>
    /// <param name="node">The node to read</param>
    /// <param name="commManager">Compat-layer connection manager</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    internal MemoryBankVersionReader(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        this._node = node;
        this._commManager = commManager;
        // The token can be replaced later through the setter, and the newest token is checked
        // before each request and response.
        this.Cancellation = cancellationToken;
        this._keysToRead = new Queue<CommunicationMessage>();
    }

    /// <summary>
    /// Raised when reading the memory bank versions has finished or was cancelled
    /// </summary>
    internal event EventHandler MemoryBankVersionsChanged
    {
        add
        {
            var oldHandler = this.MemoryBankVersionsRead;
            EventHandler newHandler;
            EventHandler comparand;
            do
            {
                comparand = oldHandler;
                newHandler = (EventHandler)Delegate.Combine(comparand, value);

                // Retry until no other thread replaced the handler between the read and the
                // exchange, so concurrent subscribers are never lost.
                oldHandler = Interlocked.CompareExchange(ref this.MemoryBankVersionsRead, newHandler, comparand);
            } while (oldHandler != comparand);
        }
        remove
        {
            var oldHandler = this.MemoryBankVersionsRead;
            EventHandler newHandler;
            EventHandler comparand;
            do
            {
                comparand = oldHandler;
                newHandler = (EventHandler)Delegate.Remove(comparand, value);

                // Same lock-free loop as add, so a concurrent add and remove cannot overwrite each
                // other.
                oldHandler = Interlocked.CompareExchange(ref this.MemoryBankVersionsRead, newHandler, comparand);
            } while (oldHandler != comparand);
        }
    }

    /// <summary>
    /// Gets cancellation token set to request cancellation
    /// when trying to cancel read requests
    /// </summary>
    internal CancellationToken Cancellation { private get; set; }

    /// <summary>
    /// Gets the versions read for each capability key
    /// </summary>
    internal Dictionary<CapabilityKey, int> CapabilityCounts { get; private set; }

    /// <summary>
    /// Gets memory bank versions of the capabilities using the provided comm manager
    /// </summary>
    /// <param name="mode">Limit the requests depending on mode</param>
    internal void BuildCapabilityCounts(CapabilitiesMode mode)
    {
        // A fresh dictionary on every build replaces earlier results rather than merging with
        // them.
        this.CapabilityCounts = new Dictionary<CapabilityKey, int>();
        // Nodes that are not DeviceNode are matched against this single default kind.
        var searchForDevices = new List<LightSourceKinds> { (LightSourceKinds)ConstantTable.aaw(48) };
        var searchForProtocol = TypeConversions.ToProtocolKind(this._node.Type);
        var deviceNode = this._node as DeviceNode;

        if (deviceNode != null)
        {
            // A DeviceNode replaces the default with all of its own device types, so a preset only
            // needs to match one of them.
            searchForDevices.Clear();

            foreach (var type in deviceNode.DeviceType)
            {
                searchForDevices.Add(TypeConversions.ToDeviceKind(type));
            }
        }

        // Clear before filling so requests left from an earlier, unfinished run are not sent for
        // this mode.
        this._keysToRead.Clear();

        foreach (var item in CapabilityPresets.GetPresetsForMode(mode))
        {
            // An entry is queued only when it fits both the device kinds and the node's protocol.
            if (item.MatchesDeviceTypes(searchForDevices) && item.MatchesProtocol(searchForProtocol))
            {
                this._keysToRead.Enqueue(
                    new CommunicationMessage { Node = this._node, DC = item.Address });
            }
        }

        this.DequeueAndSendReadRequest();
    }

    #region Response Handlers

    /// <summary>
    /// Dequeues a request from the queue and sends it, or raises the event when the queue is empty
    /// </summary>
    private void DequeueAndSendReadRequest()
    {
        // On cancellation IsActiveComms clears the queue and raises the event itself, so returning
        // here must not raise it again.
        if (!this.IsActiveComms())
        {
            // No current work to do
            return;
        }

        // An empty queue raises the event straight away. This includes the case where no preset
        // matched, so subscribers are signalled even when nothing was read.
        if (!this._keysToRead.Any())
        {
            this.SendEventMemoryBankVersionsReceived();
            return;
        }

        var message = this._keysToRead.Dequeue();
        // The callback resolves to the overload taking a CommunicationMessage. The next request is
        // sent only from that callback, so at most one read is outstanding and the queue drains in
        // preset order.
        this._commManager.DataContainerRead(message.Node, message.DC, (byte)ConstantTable.aaw(14), (byte)ConstantTable.aaw(5), this.DequeueAndSendReadRequest, null);
    }

    /// <summary>
    /// Stores the value of a read response and sends the next request
    /// </summary>
    private void DequeueAndSendReadRequest(CommunicationMessage message)
    {
        if (!this.IsActiveComms())
        {
             // No current work to do
             return;
        }

        var result = message.Result;

        // Only responses with this result are stored. Any other result skips storing, but the
        // chain still moves on to the next key, so one failed read does not stop the rest.
        if ((int)result == ConstantTable.aaw(5))
        {
            var dc = message.DC;
            if (dc == ConstantTable.aaw(152))
            {
                // Each branch stores the same single byte at a fixed index of the response data as
                // the version for its key.
                this.CapabilityCounts.Add(CapabilityPresets.Bank89Sub2, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(151))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank42Sub2, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(153))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank19Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(166))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank19Sub57, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(165))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank19Sub65, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(150))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank19Sub20, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(167))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank140Sub2, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(155))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank141Sub2, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(168))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank142Sub2, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(13))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank137Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(161))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank138Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(160))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank139Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(149))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank143Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(158))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank143Sub0, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(157))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank144Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(159))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank145Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(154))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank146Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(164))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank146Sub0, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(156))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank147Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(170))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank147Sub0, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(163))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank148Sub5, message.Data[ConstantTable.aaw(2)]);
            }
            else if (dc == ConstantTable.aaw(171))
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank148Sub14, message.Data[ConstantTable.aaw(2)]);
            }
            else
            {
                this.CapabilityCounts.Add(CapabilityPresets.Bank139Sub57, message.Data[ConstantTable.aaw(2)]);
            }
        }

        this.DequeueAndSendReadRequest();
    }

    #endregion

    /// <summary>
    /// Sends an event when all memory bank versions of the given mode has been retrieved.
    /// </summary>
    private void SendEventMemoryBankVersionsReceived()
    {
        // Copy to a local so a concurrent unsubscribe between the null check and the call cannot
        // leave a null delegate.
        var handler = this.MemoryBankVersionsRead;
        if (handler == null)
        {
            return;
        }

        // Raised both on normal completion and on cancellation, so handlers check the token or
        // CapabilityCounts to tell the two apart.
        handler(this, new EventArgs());
    }

    /// <summary>
    /// Checks if reading has been cancelled
    /// </summary>
    /// <returns><c>false</c> if cancellation has been requested; otherwise <c>true</c></returns>
    private bool IsActiveComms()
    {
        if (this.Cancellation.IsCancellationRequested)
        {
            // Drop pending requests so a late callback finds nothing more to send.
            this._keysToRead.Clear();
            this.SendEventMemoryBankVersionsReceived();
            return false;
        }

        return true;
    }
}
