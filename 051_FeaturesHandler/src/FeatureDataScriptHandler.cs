/*
 * Wraps a feature data handler so that scripted reads, writes and resets of one feature are gated
 * by project-level privileges and reported back as one completion event each. Read, Write and
 * Reset first clear the handler's shared communication state, then start whichever enabled and
 * configuration transfers the privileges permit. The handler then raises one event per transferred
 * part. Each event logs the part, folds its result into ReadWriteResult and removes the part from
 * the handler's FeaturesPending collection. When that collection becomes empty, the accumulated
 * flags decide whether ReadDone or WriteDone carries OK or Failed. Every access to FeaturesPending
 * in this class takes a lock on that collection first.
 */
using CommLayerInterface;
using FeaturesHandler;
using FeaturesHandler.DataHandler;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;

internal class FeatureDataScriptHandler : IScriptDataHandler
{
    /// <summary>
    /// Consulted only by CanReset; Reset itself does not check it.
    /// </summary>
    private readonly bool _isResettable;
    /// <summary>
    /// The privileges for the feature.
    /// </summary>
    private readonly IPrivilegeSet _privileges;
    /// <summary>
    /// The privileges identifier for the feature.
    /// </summary>
    private readonly Feature2 _privilegesFeature;
    /// <summary>
    /// The profile of the application.
    /// </summary>
    private readonly ApplicationProfile _applicationProfile;
    /// <summary>
    /// The wrapped handler owns all per-action state (State, FeaturesPending, ReadWriteResult,
    /// ActionResult, StatusMessage, TempModel); this class keeps only the privilege key and
    /// profile.
    /// </summary>
    private readonly IFeatureDataHandler _dataHandler;

    /// <summary>
    /// Throws InvalidOperationException when the feature ID maps to no privilege feature; the four
    /// handler events are subscribed only when the mapping succeeds.
    /// </summary>
    internal FeatureDataScriptHandler(IFeatureDataHandler dataHandler, IPrivilegeSet privileges, ApplicationProfile profile, bool isResettable = false)
    {
        Feature2? privFeature;
        _dataHandler = dataHandler;
        _privileges = privileges;
        // Every privilege check in this class uses the key derived here from the handler's feature
        // ID.
        privFeature = FeatureKeys.ToFeature(_dataHandler.FeatureId);
        _applicationProfile = profile;
        if (privFeature != null)
        {
            _privilegesFeature = (Feature2)privFeature;
            _isResettable = isResettable;
            _dataHandler.FeatureDataReset += OnFeatureDataReset;
            _dataHandler.FeatureDataReceived += OnFeatureDataReceived;
            _dataHandler.FeatureDataWritten += OnFeatureDataWritten;
            _dataHandler.ErrorMessage += dataHandler_ErrorMessage;
        }
        else
        {
            throw new InvalidOperationException(DataHandlerStrings.FeatureWithUnknownDeviceType);
        }
    }

    /// <summary>
    /// Raised when a write or reset finishes or fails to start, and also for the fallback state in
    /// InvokeWriteDone.
    /// </summary>
    public event EventHandler<ResultEventArgs> WriteDone;

    /// <summary>
    /// Raised when a read finishes or fails to start, despite the helper that raises it being named
    /// InvokeWriteDone.
    /// </summary>
    public event EventHandler<ResultEventArgs> ReadDone;

    /// <summary>
    /// Raised once for each part the handler reports as received, written or reset.
    /// </summary>
    public event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

    /// <summary>
    /// Relays the data handler's error messages, keeping the handler as sender.
    /// </summary>
    public event EventHandler<ResultEventArgs> ErrorMessage;

    /// <summary>
    /// Gets the feature ID.
    /// </summary>
    public string FeatureId { get { return _dataHandler.FeatureId; } }

    /// <summary>
    /// Gets the feature long name.
    /// </summary>
    public string FeatureLongName { get { return _dataHandler.FeatureLongName; } }

    /// <summary>
    /// The node address for last read operation.
    /// </summary>
    public NetworkNode ReadNode { get { return _dataHandler.ReadNode; } set { _dataHandler.ReadNode = value; } }
    /// <summary>
    /// The node address for last write operation.
    /// </summary>
    public NetworkNode WriteNode { get { return _dataHandler.WriteNode; } set { _dataHandler.WriteNode = value; } }

    /// <summary>
    /// The script to read or write the feature.
    /// </summary>
    public IFeatureScript Script { get { return _dataHandler.Script; } set { _dataHandler.Script = value; } }

    /// <summary>
    /// The view model for the feature.
    /// </summary>
    public FeatureViewModel Model { get { return _dataHandler.Model; } }

    /// <summary>
    /// The memory banks that will affected by the feature.
    /// A list containing the affected memory banks. 
    /// </summary>
    public List<ushort> FeatureMemoryBanks { get { return _dataHandler.FeatureMemoryBanks; } }

    /// <summary>
    /// Gets the recoverable error detected during read flag.
    /// </summary>
    public bool RecoverableErrorDetectedDuringRead { get { return _dataHandler.RecoverableErrorDetectedDuringRead; } }

    /// <summary>
    /// Indicates whether this instance can read.
    /// </summary>
    /// <returns>True when this instance can read.</returns>
    public bool CanRead()
    {
        // Either read privilege is enough, matching Read, which starts whichever read parts are
        // allowed.
        return _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowReadEnabled) ||
               _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowReadConfiguration);
    }

    /// <summary>
    /// Indicates whether this instance can write.
    /// </summary>
    /// <returns>True when this instance can write.</returns>
    public bool CanWrite()
    {
        return _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteEnabled) ||
               _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteConfiguration);
    }

    /// <summary>
    /// Indicates whether this instance can reset.
    /// </summary>
    /// <returns>True when this instance can reset.</returns>
    public bool CanReset()
    {
        // Needs at least one write privilege plus the constructor flag, whereas Reset requires
        // both write privileges.
        return CanWrite() && _isResettable;
    }

    public bool PrivilegesAllowSaving()
    {
        return _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowSFaveInNetwork);
    }

    public bool PrivilegesAllowLoadingEnabled()
    {
        return _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowLoadingEnabled);
    }

    public bool PrivilegesAllowLoadingConfiguration()
    {
        return _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowLoadingConfiguration);
    }

    public bool PrivilegesShowAllowedOnFeature()
    {
        return _privileges.IsFeatureShown(_privilegesFeature);
    }

    /// <summary>
    /// Sets the result status of the last execution.
    /// </summary>
    /// <param name="result"> The result status.</param>
    /// <param name="message"> The result status message.</param>
    public void SetActionResultStatus(bool result, string message)
    {
        _dataHandler.SetActionResultStatus(result, message);
    }

    /// <summary>
    /// Starts the load action.
    /// </summary>
    public void Read()
    {
        // Cleared so the flag describes only this read.
        _dataHandler.RecoverableErrorDetectedDuringRead = false;
        _dataHandler.State = ReadWriteStatus.Read;
        // Runs before the script check, so even a run that fails at once leaves no parts pending
        // from an earlier action and starts with clean OK flags.
        ResetCommunicationState();

        if (_dataHandler.Script != null)
        {
            // A copy of the model is kept in TempModel; once every part has arrived,
            // SetTempModelToSameState validates it and compares it with Model.
            _dataHandler.TempModel = (FeatureViewModel)Model.Clone();
            var result = false;

            // Both read privileges may be held, in which case both transfers start; result becomes
            // true if at least one started without an exception.
            if (_privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowReadEnabled))
            {
                try
                {
                    _dataHandler.ReadEnabled();
                    result = true;
                }
                catch (InvalidCastException)
                {
                    // State is Read here, so this raises ReadDone; returning skips the
                    // configuration read as well.
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ProjectfileCorruptReadEnabledFailed);
                    return;
                }
                catch (ArgumentException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.FeatureParametersNotAvailInComConfigToUploadEnabled);
                    return;
                }
            }

            if (_privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowReadConfiguration))
            {
                try
                {
                    _dataHandler.ReadConfiguration();
                    result = true;
                }
                catch (InvalidCastException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ProjectfileCorruptReadEnabledFailed);
                    return;
                }
                catch (ArgumentException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.FeatureParametersNotAvailInComConfigToUploadEnabled);
                    return;
                }
            }

            // Stays false only when neither read privilege is held, for example for a user with
            // write-only rights.
            if (!result)
            {
                InvokeWriteDone(FeatureGenerics.Success.Failed, "Feature cannot be read.");
                return;
            }

            var featuresPending = _dataHandler.FeaturesPending;
            var featuresPendingTaken = false;

            try
            {
                // The ref flag lets the finally block release the lock only if it was actually
                // acquired.
                Monitor.Enter(featuresPending, ref featuresPendingTaken);

                // An empty pending collection after starting the transfers is reported as Busy;
                // otherwise nothing is raised here, and completion comes later through
                // CalcIdComFeatureSet.
                if (!_dataHandler.FeaturesPending.Any())
                {
                    InvokeWriteDone(FeatureGenerics.Success.Busy, "An other feature is still communicating.");
                    return;
                }
            }
            finally
            {
                if (featuresPendingTaken)
                {
                    Monitor.Exit(featuresPending);
                }
            }
        }
        else
        {
            InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ScriptIsNull);
        }
    }
    /// <summary>
    /// Starts the write action.
    /// </summary>
    public void Write()
    {
        _dataHandler.RecoverableErrorDetectedDuringRead = false;
        _dataHandler.State = ReadWriteStatus.Write;
        ResetCommunicationState();

        if (_dataHandler.Script != null)
        {
            // An invalid model stops the write before any snapshot or transfer, so TempModel keeps
            // its earlier content.
            if (!Model.IsValid)
            {
                InvokeWriteDone(FeatureGenerics.Success.Failed, "View model is not valid.");
                return;
            }

            _dataHandler.TempModel = (FeatureViewModel)Model.Clone();
            var result = false;

            // As in Read, each write privilege held starts its own transfer, and result records
            // that at least one started.
            if (_privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteEnabled))
            {
                try
                {
                    _dataHandler.WriteEnabled();
                    result = true;
                }
                catch (InvalidCastException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ProjectfileCorruptReadEnabledFailed);
                    return;
                }
                catch (ArgumentException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.FeatureParametersNotAvailInComConfigToDownloadEnabled);
                    return;
                }
            }

            if (_privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteConfiguration))
            {
                try
                {
                    _dataHandler.WriteConfiguration();
                    result = true;
                }
                catch (InvalidCastException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ProjectfileCorruptReadEnabledFailed);
                    return;
                }
                catch (ArgumentException)
                {
                    // Unlike the other failure messages, this one is formatted with the feature
                    // long name.
                    InvokeWriteDone(FeatureGenerics.Success.Failed, String.Format(DataHandlerStrings.FeatureParametersNotAvailInComConfigToDownloadEnabled, FeatureLongName));
                    return;
                }
            }

            if (!result)
            {
                InvokeWriteDone(FeatureGenerics.Success.Failed, "Feature cannot be written.");
                return;
            }

            var featuresPending = _dataHandler.FeaturesPending;
            var featuresPendingTaken = false;

            try
            {
                Monitor.Enter(featuresPending, ref featuresPendingTaken);

                if (!_dataHandler.FeaturesPending.Any())
                {
                    InvokeWriteDone(FeatureGenerics.Success.Busy, "An other feature is still communicating.");
                    return;
                }
            }
            finally
            {
                if (featuresPendingTaken)
                {
                    Monitor.Exit(featuresPending);
                }
            }
        }
        else
        {
            InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ScriptIsNull);
        }
    }

    /// <summary>
    /// Starts the reset action.
    /// </summary>
    public void Reset()
    {
        // Reset leaves RecoverableErrorDetectedDuringRead untouched, so the value from the last
        // read survives, and it takes no TempModel snapshot.
        _dataHandler.State = ReadWriteStatus.Reset;
        ResetCommunicationState();

        var script = _dataHandler.Script;

        if (script != null)
        {
            // Both write privileges are required here, whereas CanWrite needs only one.
            if (_privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteEnabled) &&
                _privileges.IsFeatureOperationAllowed(_privilegesFeature, PrivilegeKind.ProjectLevelAllowWriteConfiguration))
            {
                try
                {
                    _dataHandler.ResetConfiguration();
                }
                catch (InvalidCastException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ProjectfileCorruptReadEnabledFailed);
                    return;
                }
                catch (ArgumentException)
                {
                    InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.FeatureParametersNotAvailInComConfigToDownloadEnabled);
                    return;
                }
            }
            else
            {
                // State is Reset, so this raises WriteDone with the ResetConfiguration action.
                InvokeWriteDone(FeatureGenerics.Success.Failed, "Feature cannot be reset.");
                return;
            }

            var featuresPending = _dataHandler.FeaturesPending;
            var featuresPendingTaken = false;

            try
            {
                Monitor.Enter(featuresPending, ref featuresPendingTaken);

                if (!_dataHandler.FeaturesPending.Any())
                {
                    InvokeWriteDone(FeatureGenerics.Success.Busy, "An other feature is still communicating.");
                    return;
                }
            }
            finally
            {
                if (featuresPendingTaken)
                {
                    Monitor.Exit(featuresPending);
                }
            }
        }
        else
        {
            InvokeWriteDone(FeatureGenerics.Success.Failed, DataHandlerStrings.ScriptIsNull);
        }
    }

    /// <summary>
    /// Handles the FeatureDataReceived event of the data handler.
    /// </summary>
    /// <param name="sender"> The sender.</param>
    /// <param name="e"> The <see cref="FeatureGenerics.Scripts.FeatureEventArgs"/> instance containing the event data.</param>
    public void OnFeatureDataReceived(object sender, FeatureEventArgs e)
    {
        // The result is ANDed in, so one failed part keeps the whole action failed until the next
        // ResetCommunicationState sets the flag back to true.
        _dataHandler.ReadWriteResult &= e.Result;
        // Only received data is handed back to the data handler; written and reset events only log
        // and count down.
        _dataHandler.HandleFeatureDataReceived(e.FeatureName);
        // The address logged is that of the node used for the last read.
        this.SetHighLevelLogging(e.Result, CommunicationState.Read, GetDisplayName(e.FeatureName), ReadNode.Address, DateTime.Now);
        CalcIdComFeatureSet(e.FeatureName);
    }

    /// <summary>
    /// Called when the feature data has been reset.
    /// </summary>
    /// <param name="sender"> The sender.</param>
    /// <param name="e">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
    protected void OnFeatureDataReset(object sender, FeatureEventArgs e)
    {
        _dataHandler.ReadWriteResult &= e.Result;
        // A reset part is logged with the Write state and the write node's address, the same as a
        // written part.
        this.SetHighLevelLogging(e.Result, CommunicationState.Write, GetDisplayName(e.FeatureName), WriteNode.Address, DateTime.Now);
        CalcIdComFeatureSet(e.FeatureName);
    }

    /// <summary>
    /// Called when the feature has been written to the device.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">A <see cref="FeatureGenerics.Scripts.FeatureEventArgs"/> instance containing the event data.</param>
    private void OnFeatureDataWritten(object sender, FeatureEventArgs e)
    {
        _dataHandler.ReadWriteResult &= e.Result;
        this.SetHighLevelLogging(e.Result, CommunicationState.Write, GetDisplayName(e.FeatureName), WriteNode.Address, DateTime.Now);
        CalcIdComFeatureSet(e.FeatureName);
    }

    /// <summary>
    /// Passes an error message of the data handler on to the subscribers.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The <see cref="ResultEventArgs"/> instance containing the event data.</param>
    private void dataHandler_ErrorMessage(object sender, ResultEventArgs e)
    {
        // The local copy keeps the null check and the call on the same delegate; the handler, not
        // this object, stays the sender.
        var handler = ErrorMessage;

        if (handler != null)
        {
            handler(sender, e);
        }
    }

    /// <summary>
    /// Calculates the identifier communication feature set.
    /// </summary>
    /// <param name="name">The name.</param>
    private void CalcIdComFeatureSet(string name)
    {
        // Called once per reported part. For example, with pending {A, B}, A arriving removes A
        // and nothing is raised; B arriving empties the collection and raises the single
        // completion event.
        var featuresPending = _dataHandler.FeaturesPending;
        var featuresPendingTaken = false;

        try
        {
            Monitor.Enter(featuresPending, ref featuresPendingTaken);

            _dataHandler.FeaturesPending.Remove(name);

            if (!_dataHandler.FeaturesPending.Any())
            {
                // The model comparison runs only after a read, not after a write or reset.
                if (_dataHandler.State == ReadWriteStatus.Read)
                {
                    SetTempModelToSameState();
                }

                // When ActionResult is false, StatusMessage keeps whatever was set before and the
                // action is reported as Failed with it.
                if (_dataHandler.ActionResult)
                {
                    _dataHandler.StatusMessage = _dataHandler.ReadWriteResult ? DataHandlerStrings.CommunicationOk : DataHandlerStrings.CommunicationFailedPossibleAddressOutOfBounds;
                }

                // For example, A reporting true and B false leaves ReadWriteResult false, so
                // Failed is raised with the out-of-bounds message.
                if (_dataHandler.ActionResult && _dataHandler.ReadWriteResult == true)
                {
                    // The event is raised while the lock is still held; Monitor is reentrant, so a
                    // handler on this thread may start a new action, while other threads wait
                    // until the handler returns.
                    InvokeWriteDone(Success.OK, _dataHandler.StatusMessage);
                }
                else
                {
                    InvokeWriteDone(Success.Failed, _dataHandler.StatusMessage);
                }
            }
        }
        finally
        {
            if (featuresPendingTaken)
            {
                Monitor.Exit(featuresPending);
            }
        }
    }

    /// <summary>
    /// Sets the temporary model to the same state as the current state.
    /// </summary>
    private void SetTempModelToSameState()
    {
        var tmpModel = _dataHandler.TempModel;

        // TempModel is validated before the comparison so the matcher sees its current validation
        // state.
        tmpModel.Validate();

        // A mismatch only reports an error through the data handler; it does not change the OK or
        // Failed result raised afterwards.
        if (ProfileMatcher.IsModelEqualForConfigurationAndEnabled(_applicationProfile, _dataHandler.TempModel, this.Model) == false)
        {
            _dataHandler.InvokeErrorMessage(string.Format(DataHandlerStrings.ProblemsWhenSettingNewSettingsAfterReadAllOtherWillBeShown, FeatureId), null);
        }
    }

    /// <summary>
    /// Clears the pending features and resets the communication result.
    /// </summary>
    private void ResetCommunicationState()
    {
        // Clearing under the lock keeps late part events from removing entries while the
        // collection is being emptied.
        var featuresPending = _dataHandler.FeaturesPending;
        var featuresPendingTaken = false;

        try
        {
            Monitor.Enter(featuresPending, ref featuresPendingTaken);

            _dataHandler.FeaturesPending.Clear();
        }
        finally
        {
            if (featuresPendingTaken)
            {
                Monitor.Exit(featuresPending);
            }
        }

        // These start true so that the AND in the part handlers keeps them true unless some part
        // fails.
        _dataHandler.ReadWriteResult = true;
        _dataHandler.StatusMessage = string.Empty;
        _dataHandler.ActionResult = true;
    }

    private void InvokeWriteDone(FeatureGenerics.Success result, string message)
    {
        EventHandler<ResultEventArgs> handler;
        CommunicationAction finalAction;

        // Read maps to ReadDone, Reset to WriteDone with the reset action, and any other state, in
        // practice Write, to WriteDone with the write action.
        if (_dataHandler.State == ReadWriteStatus.Read)
        {
            handler = ReadDone;
            finalAction = CommunicationAction.ReadConfiguration;
        }
        else if (_dataHandler.State == ReadWriteStatus.Reset)
        {
            handler = WriteDone;
            finalAction = CommunicationAction.ResetConfiguration;
        }
        else
        {
            handler = WriteDone;
            finalAction = CommunicationAction.WriteConfiguration;
        }

        if (handler != null)
        {
            // Subscribers receive this wrapper as sender, plus the feature ID and the action
            // chosen above.
            handler(this, new ResultEventArgs(this.FeatureId, result, message, finalAction));
        }
    }

    /// <summary>
    /// The display name of a transferred part; FeatureSet knows only some of them, so a part
    /// without one is logged under its own name.
    /// </summary>
    private static string GetDisplayName(string featureName)
    {
        // Only KeyNotFoundException is caught; a part that FeatureSet does not know is logged
        // under its raw name.
        try
        {
            return FeatureSet.GetDisplayName(featureName);
        }
        catch (KeyNotFoundException)
        {
            return featureName;
        }
    }

    /// <summary>
    /// FeatureSet carries the part's display name, while FeatureName always carries this feature's
    /// long name.
    /// </summary>
    private void SetHighLevelLogging(bool succes, CommunicationState state, string feature, NetworkAddress addr, DateTime timeStamp)
    {
        var args = new HighLevelLoggingEventArgs();
        args.Addr = addr;
        args.FeatureSet = feature;
        args.TimeStamp = timeStamp;
        args.FeatureName = this.FeatureLongName;
        args.Succes = succes;
        args.State = state;

        var handler = this.HighLevelLogging;

        if (handler != null)
        {
            handler(this, args);
        }
    }
}
