using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Wraps the read and callback processing
/// </summary>
internal class PropertiesLoader
{
    private readonly NodePropertyReader _propertiesReader;
    private readonly CapabilitiesMode _mode;
    private DeviceProperties _deviceProperties;
    private CancellationToken _cancellationToken;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="node">NetworkNode</param>
    /// <param name="commManager">Initialized <seealso cref="CommLayer.CommunicationManager"/></param>
    /// <param name="memoryBankVersions">Collection of <seealso cref="CapabilityKey"/> and corresponding memory bank version</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <param name="mode">Version of logic used in building the capabilities</param>
    /// <param name="propertiesToFilter">Specific properties to retrieve within the <seealso cref="BankEntry"/>-s of the <seealso cref="CapabilityKey"/>-s</param>
    internal PropertiesLoader(NetworkNode node, ICommunicationManager commManager,
                              Dictionary<CapabilityKey, int> memoryBankVersions, CancellationToken cancellationToken,
                              CapabilitiesMode mode = CapabilitiesMode.Default, List<ConfigurationParameter> propertiesToFilter = null)
    {
        _mode = mode;
        // Going through the setter here does nothing yet, because the reader is created on the
        // next line; that is why the reader also receives the token directly.
        Cancellation = cancellationToken;
        _propertiesReader = new NodePropertyReader(node, commManager, memoryBankVersions, cancellationToken, propertiesToFilter);
    }

    /// <summary>
    /// Event indicating the properties have been read and applied
    /// </summary>
    internal event EventHandler<EventArgs> ReadCompleted;

    /// <summary>
    /// CancellationToken
    /// </summary>
    internal CancellationToken Cancellation
    {
        // Read only inside this class; outside code can replace the token but not read it.
        private get => _cancellationToken;
        set
        {
            _cancellationToken = value;
            // Forwards a replaced token to the running reader so later reads see it.
            SetCancellationToken();
        }
    }

    /// <summary>
    /// Starts reading the properties of the node into the specified capability object
    /// </summary>
    /// <param name="deviceProperties">The capability object being built</param>
    internal void Start(DeviceProperties deviceProperties)
    {
        _deviceProperties = deviceProperties;
        // Subscribe before queuing so a completion raised during QueueKeys is not missed.
        _propertiesReader.PropertiesReadCompleted += SetProperties;
        _propertiesReader.QueueKeys();
    }

    //Populates DeviceProperties object with property values retrieved by <seealso cref="NodePropertyReader"/>
    private void SetProperties(object sender, EventArgs eventArgs)
    {
        // Unsubscribes first so a second completion cannot apply properties or raise ReadCompleted
        // twice.
        _propertiesReader.PropertiesReadCompleted -= SetProperties;
        var properties = _propertiesReader.Properties;
        // Runs before ReadCompleted so listeners see a filled capability record.
        PropertyBytesParser.ApplyCapabilities(properties, _deviceProperties, _mode);
        RaiseReadCompleted();
    }

    private void RaiseReadCompleted()
    {
        // Copies the delegate so a handler removed between the null check and the call cannot
        // cause a null invocation.
        var handler = ReadCompleted;
        if (handler == null)
        {
            return;
        }
        handler(this, new EventArgs());
    }

    private void SetCancellationToken()
    {
        // Null during construction, when the setter runs before the reader exists.
        if (_propertiesReader != null)
        {
            _propertiesReader.Cancellation = Cancellation;
        }
    }
}
