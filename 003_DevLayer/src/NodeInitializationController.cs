/*
 * Drives a node's communication setup and teardown as a chain of asynchronous callbacks.
 * StartInitialization stores the caller's options and, when the proxy says it is needed,
 * initializes communication. It then optionally sets an access level and writes memory banks if
 * dirty bytes are supported, and raises CommInitializeDone with the combined result.
 * EnsureAccessLevel runs the reverse path: it optionally resets the access level, then finalizes
 * communication and raises CommFinalizeDone. Each step subscribes to a completion event before
 * starting its operation and unsubscribes in its handler, so a handler fires once per step.
 */
using System.Linq;

internal class NodeInitializationController
{
    private readonly NetworkLayout.NetworkNode _node;

    private readonly CommLayer.InterfaceProxy.CommInitializationProxy _proxy;

    private readonly CommLayer.InterfaceProxy.DirtyBytesProxy _dirtyProxy;

    private readonly CommLayer.ICommunicationManager _commManager;

    /// <summary>
    /// Whether the current initialization run should set an access level; overwritten by each
    /// StartInitialization call.
    /// </summary>
    private bool _setAccessLevel;

    /// <summary>
    /// Status from communication initialization, kept so RaiseCommInitializeDone can fold later
    /// step results into it; null when that step was skipped or has not finished.
    /// </summary>
    private CommLayerInterface.StatusEventArgs _initializationEventArgs;

    /// <summary>
    /// Passed unchanged to SetMemorybanksToWrite together with the writable list, which may be
    /// null.
    /// </summary>
    private System.Collections.Generic.List<ushort> _initializeMemoryBanksToWrite;

    private System.Collections.Generic.List<ushort> _initializeWritableMemoryBanks;

    private System.EventHandler<CommLayerInterface.StatusEventArgs> DeviceCommInitializeDone;

    private System.EventHandler<CommLayerInterface.StatusEventArgs> DeviceCommFinalizeDone;

    /// <summary>
    /// Add and remove use a compare-exchange loop: they combine or remove the handler against the
    /// delegate last read, and retry if another thread replaced the field in between, so concurrent
    /// subscriptions are not lost.
    /// </summary>
    internal event System.EventHandler<CommLayerInterface.StatusEventArgs> CommInitializeDone
    {
        add
        {
            System.EventHandler<CommLayerInterface.StatusEventArgs> updated = default(System.EventHandler<CommLayerInterface.StatusEventArgs>);
            System.EventHandler<CommLayerInterface.StatusEventArgs> eventHandler = DeviceCommInitializeDone;
            System.EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = eventHandler;
                updated = (System.EventHandler<CommLayerInterface.StatusEventArgs>)System.Delegate.Combine(previous, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<CommLayerInterface.StatusEventArgs>>(ref DeviceCommInitializeDone, updated, previous);
            }
            while ((object)eventHandler != previous);
        }
        remove
        {
            System.EventHandler<CommLayerInterface.StatusEventArgs> updated = default(System.EventHandler<CommLayerInterface.StatusEventArgs>);
            System.EventHandler<CommLayerInterface.StatusEventArgs> eventHandler = DeviceCommInitializeDone;
            System.EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = eventHandler;
                updated = (System.EventHandler<CommLayerInterface.StatusEventArgs>)System.Delegate.Remove(previous, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<CommLayerInterface.StatusEventArgs>>(ref DeviceCommInitializeDone, updated, previous);
            }
            while ((object)eventHandler != previous);
        }
    }

    /// <summary>
    /// Same lock-free subscription pattern as CommInitializeDone, for finalization listeners.
    /// </summary>
    internal event System.EventHandler<CommLayerInterface.StatusEventArgs> CommFinalizeDone
    {
        add
        {
            System.EventHandler<CommLayerInterface.StatusEventArgs> updated = default(System.EventHandler<CommLayerInterface.StatusEventArgs>);
            System.EventHandler<CommLayerInterface.StatusEventArgs> eventHandler = DeviceCommFinalizeDone;
            System.EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = eventHandler;
                updated = (System.EventHandler<CommLayerInterface.StatusEventArgs>)System.Delegate.Combine(previous, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<CommLayerInterface.StatusEventArgs>>(ref DeviceCommFinalizeDone, updated, previous);
            }
            while ((object)eventHandler != previous);
        }
        remove
        {
            System.EventHandler<CommLayerInterface.StatusEventArgs> updated = default(System.EventHandler<CommLayerInterface.StatusEventArgs>);
            System.EventHandler<CommLayerInterface.StatusEventArgs> eventHandler = DeviceCommFinalizeDone;
            System.EventHandler<CommLayerInterface.StatusEventArgs> previous;
            do
            {
                previous = eventHandler;
                updated = (System.EventHandler<CommLayerInterface.StatusEventArgs>)System.Delegate.Remove(previous, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<CommLayerInterface.StatusEventArgs>>(ref DeviceCommFinalizeDone, updated, previous);
            }
            while ((object)eventHandler != previous);
        }
    }

    /// <summary>
    /// Asked of the proxy on every read; nothing is cached.
    /// </summary>
    internal bool CanAbortInitialization => _proxy.AbortInitializationSupported(_node);

    internal NodeInitializationController(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager)
    {
        _node = node;
        _proxy = new CommLayer.InterfaceProxy.CommInitializationProxy(commManager);
        _dirtyProxy = new CommLayer.InterfaceProxy.DirtyBytesProxy(commManager);
        _commManager = commManager;
    }

    /// <summary>
    /// Returns the proxy's answer and passes its header and text straight through to the caller.
    /// </summary>
    internal bool TryGetUserActionPrompt(out string header, out string text)
    {
        return _proxy.InitializationRequiresUserAction(_node, out header, out text);
    }

    internal bool IsInitializationRequired()
    {
        return _proxy.InitializationRequired(_node);
    }

    internal void AbortInitialization()
    {
        _proxy.AbortInitialization(_commManager.CurrentCommType);
    }

    internal void StartInitialization(bool setAccessLevel, CommLayerInterface.ReadWriteStatus status, System.Collections.Generic.List<ushort> membanksToWrite, System.Collections.Generic.List<ushort> writableMemoryBanks = null)
    {
        _setAccessLevel = setAccessLevel;
        _initializeMemoryBanksToWrite = membanksToWrite;
        _initializeWritableMemoryBanks = writableMemoryBanks;
        // Cleared so a previous run's status is not merged into this run's result.
        _initializationEventArgs = null;
        // When initialization is not required, the chain starts at the access level step, and
        // CommInitializeDone is still raised at the end.
        if (IsInitializationRequired())
        {
            // Subscribed before the call so that a completion raised during
            // InitializeCommunication is still caught.
            _proxy.CommInitializationDone += OnCommInitializationDone;
            _proxy.InitializeCommunication(_node, status, ValueSource.rn(0) != 0);
        }
        else
        {
            SetExpertAccessLevel();
        }
    }

    internal void EnsureAccessLevel(bool accessLevel)
    {
        // If no access level change is wanted or no levels are defined, finalization starts at
        // once.
        if (!accessLevel || !CapabilitiesModule.AccessControl.Levels.Any())
        {
            FinalizeCommunication();
            return;
        }
        // Subscribed before ResetAccessLevel so the reset's completion leads on to
        // FinalizeCommunication.
        CapabilitiesModule.AccessControl.AccessLevelSet += OnAccessLevelReset;
        CapabilitiesModule.AccessControl.ResetAccessLevel(_node);
    }

    private void OnCommInitializationDone(object sender, CommLayerInterface.StatusEventArgs e)
    {
        // Unsubscribed first so a later run does not invoke this handler a second time.
        _proxy.CommInitializationDone -= OnCommInitializationDone;
        _initializationEventArgs = e;
        if (e.Result)
        {
            SetExpertAccessLevel();
        }
        else
        {
            // On failure the access level and memory bank steps are skipped; because the stored
            // Result is already false, the AND in RaiseCommInitializeDone keeps the reported
            // result false whatever flag is passed.
            RaiseCommInitializeDone(ValueSource.rn(1) != 0);
        }
    }

    private void SetExpertAccessLevel()
    {
        // Same gate as EnsureAccessLevel, using the flag stored by StartInitialization.
        if (!_setAccessLevel || !CapabilitiesModule.AccessControl.Levels.Any())
        {
            WriteMemoryBanks();
            return;
        }
        CapabilitiesModule.AccessControl.AccessLevelSet += OnExpertAccessLevelSet;
        // The level name comes from resource string 32836; OnExpertAccessLevelSet continues the
        // chain when it completes.
        CapabilitiesModule.AccessControl.SetAccessLevel(ResourceStrings.LookupString(32836), _node);
    }

    private void WriteMemoryBanks()
    {
        // Nodes without dirty byte support report this default flag as the step's result.
        bool success = ValueSource.rn(0) != 0;
        if (_dirtyProxy.DirtyBytesSupported(_node))
        {
            // Success only when the returned status, cast to int, equals the same ValueSource
            // value.
            success = (int)_dirtyProxy.SetMemorybanksToWrite(_node, _initializeMemoryBanksToWrite, _initializeWritableMemoryBanks) == ValueSource.rn(0);
        }
        RaiseCommInitializeDone(success);
    }

    private void OnExpertAccessLevelSet(object sender, CapabilitiesModule.AccessLevelSetEventArgs e)
    {
        CapabilitiesModule.AccessControl.AccessLevelSet -= OnExpertAccessLevelSet;
        WriteMemoryBanks();
    }

    private void RaiseCommInitializeDone(bool success)
    {
        // With no subscribers nothing is built or stored and the result is dropped.
        if (DeviceCommInitializeDone != null)
        {
            if (_initializationEventArgs == null)
            {
                // Built here only when the initialization step was skipped; otherwise the proxy's
                // own args object is reused and changed in place.
                _initializationEventArgs = new CommLayerInterface.StatusEventArgs(success, ValueSource.rn(1) != 0);
            }
            // AND-ed, so for example a successful initialization followed by a failed memory bank
            // write reaches subscribers as false.
            _initializationEventArgs.Result &= success;
            DeviceCommInitializeDone(this, _initializationEventArgs);
        }
    }

    private void OnAccessLevelReset(object sender, System.EventArgs e)
    {
        // Unsubscribed first so later access level events do not trigger another finalization.
        CapabilitiesModule.AccessControl.AccessLevelSet -= OnAccessLevelReset;
        FinalizeCommunication();
    }

    private void FinalizeCommunication()
    {
        // Asks the proxy again rather than reusing the decision made in StartInitialization.
        if (IsInitializationRequired())
        {
            _proxy.CommFinalizationDone += OnCommFinalizationDone;
            _proxy.FinalizeCommunication(_node);
        }
        else
        {
            // Args are created here because no proxy operation ran to supply them.
            RaiseCommFinalizeDone(new CommLayerInterface.StatusEventArgs(ValueSource.rn(0) != 0, ValueSource.rn(1) != 0));
        }
    }

    private void OnCommFinalizationDone(object sender, CommLayerInterface.StatusEventArgs e)
    {
        // Unsubscribed before forwarding so the proxy's args reach subscribers unchanged, once.
        _proxy.CommFinalizationDone -= OnCommFinalizationDone;
        RaiseCommFinalizeDone(e);
    }

    private void RaiseCommFinalizeDone(CommLayerInterface.StatusEventArgs e)
    {
        // With no subscribers the finalization result is dropped.
        if (DeviceCommFinalizeDone != null)
        {
            DeviceCommFinalizeDone(this, e);
        }
    }
}
