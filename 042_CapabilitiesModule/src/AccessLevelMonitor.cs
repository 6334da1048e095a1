using System;
using System.Collections;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Class that validates a connected node to see if the user has entered an
/// access level.
/// </summary>
internal class AccessLevelMonitor
{
    #region Constants


    #endregion

    #region Private Member Variables
    /// <summary>
    /// Communication Manager - used to read device Access Level Successful
    /// byte.
    /// </summary>
    private readonly ICommunicationManager _commManager = null;

    /// <summary>
    /// Node that is being validated.
    /// </summary>
    private readonly NetworkNode _node;

    /// <summary>
    /// Object to store the current device properties.
    /// </summary>
    private DeviceProperties _deviceProperties;
    #endregion

    #region Events
    /// <summary>
    /// Event that is raised when Access level is determined.
    /// </summary>
    internal event EventHandler<EventArgs> AccessLevelChanged;

    #endregion Events

    #region Public Properties        

    /// <summary>
    /// Gets or sets the cancellation token.
    /// </summary>
    internal CancellationToken CancelToken { private get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor that builds a AccessLevelMonitor object.
    /// </summary>
    /// <param name="node"> Node whose properties will be read.</param>
    /// <param name="commManager"> Communication manager.</param>
    /// <param name="cancellationToken"> Cancellation token to cancel the
    /// access level read function.</param>
    internal AccessLevelMonitor(NetworkNode node,
                              ICommunicationManager commManager,
                              CancellationToken cancellationToken)
    {
        _node = node;
        _commManager = commManager;
        CancelToken = cancellationToken;
    }

    #endregion

    #region Internal Methods
    /// <summary>
    /// Gets the access level.
    /// </summary>
    /// <param name="deviceProperties">The device properties.</param>
    internal void UpdateDeviceProperties(DeviceProperties deviceProperties)
    {
        // Stored so the asynchronous read callback can update the same properties object.
        _deviceProperties = deviceProperties;

        // A cancelled check still raises the event, so listeners are never left waiting for a
        // result.
        if (CancelToken.IsCancellationRequested)
        {
            // Raise the event that determination is complete.
            OnAccessLevelDetermined();
            return;
        }

        // Only devices whose protocol matches this capability key are asked; all others are
        // assumed to need an access level.
        CapabilityKey accessKey = CapabilityPresets.Bank137Sub5;
        if (accessKey.MatchesProtocol(TypeConversions.ToProtocolKind(_node.Type)))
        {
            // The result arrives later in AccessValidationRead, which raises the completion event.
            _commManager.DataContainerRead(_node, accessKey.Address,
                                       (byte)Properties.ACCESS_MECH_MSG_CLASS,
                                       (byte)Properties.ACCESS_MECH_REQUEST_TYPE,
                                       AccessValidationRead, null);
        }
        else
        {
            // The device cannot be asked, so a password is assumed to be required.
            _deviceProperties.AccessLevelRequired = Convert.ToBoolean(1);
            OnAccessLevelDetermined();
        }

        // Cancellation during the request also completes the check here, so listeners may receive
        // the event more than once for one call.
        if (CancelToken.IsCancellationRequested)
        {
            // Raise the event that determination is complete.
            OnAccessLevelDetermined();
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Event handler when the access level information is read from the device.
    /// </summary>
    /// <param name="message"> Message returned by the read.</param>
    private void AccessValidationRead(CommunicationMessage message)
    {
        BitArray newAccessKeys = null;
        // A cancelled read leaves the access requirement untouched and only signals completion.
        if (CancelToken.IsCancellationRequested)
        {
            // Raise the event that determination is complete.
            OnAccessLevelDetermined();
            return;
        }

        // Default applied before the reply is inspected; a failed or malformed reply keeps this
        // value.
        _deviceProperties.AccessLevelRequired = ConstantTable.aaw(2) != 0;

        // Only a successful read updates the access level requirement.
        if ((int)message.Result == ConstantTable.aaw(5))
        {
            // Check the access key set bits to see whether access level
            // is required or not.
            newAccessKeys = new BitArray(message.Data);
            // Only a reply whose bit count matches the expected length is trusted; any other
            // length keeps the default.
            if (newAccessKeys.Length == ConstantTable.aaw(6))
            {
                // The single selected bit of the reply decides whether an access level is
                // required.
                _deviceProperties.AccessLevelRequired = newAccessKeys[ConstantTable.aaw(2)];
            }
        }

        // When no access level is required, default keys are added before listeners are notified.
        if (!_deviceProperties.AccessLevelRequired)
        {
            AccessControl.AddDefaultKeys();
        }

        // Raise the event that determination is complete.
        OnAccessLevelDetermined();
    }
      /// <summary>
    /// Trigger event when Access Level Validation is done.
    /// </summary>
    private void OnAccessLevelDetermined()
    {
        // Copy the delegate.
        EventHandler<EventArgs> handler = AccessLevelChanged;

        // Do nothing if no one is listening.
        if (handler == null)
            return;

        // Otherwise, fire the event.
        handler(this, new EventArgs());
    }
    #endregion

   
}
