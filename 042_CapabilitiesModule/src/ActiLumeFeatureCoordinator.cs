/*
 * Works out which driver features a network node supports and raises FeaturesReady when done. A
 * chain of one-shot event handlers drives the work. Capabilities are read first, then the versions
 * of their sub-capabilities, and from those the feature list is built. When that list holds mode
 * placeholders, the available modes are read and each placeholder is replaced by concrete per-mode
 * features. At every step, a requested cancellation ends the chain early, but FeaturesReady is
 * still raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ActiLumeFeatureCoordinator
{
    /// <summary>
    /// Appended to a feature id to mark a feature whose concrete settings are still unknown, so it
    /// is filled in later.
    /// </summary>
    private const string PLACEHOLDER_TOKEN = "placeholder";
    private readonly CapabilityReader _capabilitiesReader;
    private readonly CapabilityVersionReader _subCapabilitiesVersionReader;
    private readonly ModeReader _actiLumeModeReader;
    private CancellationToken _cancellationToken;
    /// <summary>
    /// Raised exactly once per chain, whether it completes or is cancelled, so subscribers must not
    /// assume the results are complete.
    /// </summary>
    internal event EventHandler<EventArgs> FeaturesReady;

    internal ActiLumeFeatureCoordinator(NetworkNode node, ICommunicationManager commManager, Dictionary<CapabilityKey, int> memoryBankVersions,
                                        CancellationToken cancellationToken, List<DriverFeature> capabilitiesToFilter)
    {
        _capabilitiesReader = new CapabilityReader(node, commManager, memoryBankVersions, cancellationToken, capabilitiesToFilter);
        _subCapabilitiesVersionReader = new CapabilityVersionReader(node, commManager, cancellationToken);
        _actiLumeModeReader = new ModeReader(node, commManager);
        // Assigned through the property, not the field, so the readers built above receive the
        // same token.
        CancellationRequest = cancellationToken;
    }

    internal CancellationToken CancellationRequest
    {
        private get => _cancellationToken;

        set
        {
            _cancellationToken = value;
            PropagateCancellationToken();
        }
    }

    internal List<VersionedSubCapability> SubCapabilities { get; private set; } = new List<VersionedSubCapability>();
    internal List<FeatureResult> FeatureResults { get; private set; } = new List<FeatureResult>();

    /// <summary>
    /// Starts the chain. If cancellation is already requested, FeaturesReady fires at once and no
    /// reader is started.
    /// </summary>
    internal void SubscribeToCapabilities()
    {
        if (CancellationRequest.IsCancellationRequested)
        {
            OnFeaturesDetermined();
            return;
        }

        // The handler is attached before Start so that a synchronous load is not missed.
        _capabilitiesReader.CapabilitiesLoaded += ReadCommunicationLayerCapabilities;
        _capabilitiesReader.Start();
    }

    private void ReadCommunicationLayerCapabilities(object sender, EventArgs eventArgs)
    {
        // Each handler detaches itself first, so each stage is handled only once even if its
        // reader raises the event again.
        _capabilitiesReader.CapabilitiesLoaded -= ReadCommunicationLayerCapabilities;

        if (CancellationRequest.IsCancellationRequested)
        {
            OnFeaturesDetermined();
            return;
        }

        var capabilities = _capabilitiesReader.Capabilities;

        var subCapabilities = CapabilityMapper.CollectSubCapabilities(capabilities);
        _subCapabilitiesVersionReader.VersionsRead += ReadSubCapabilitiesVersions;
        _subCapabilitiesVersionReader.Initialize(subCapabilities);
    }

    private void ReadSubCapabilitiesVersions(object sender, EventArgs eventArgs)
    {
        _subCapabilitiesVersionReader.VersionsRead -= ReadSubCapabilitiesVersions;

        if (CancellationRequest.IsCancellationRequested)
        {
            OnFeaturesDetermined();
            return;
        }

        var versionedSubCapabilities = _subCapabilitiesVersionReader.VersionedCapabilities;

        // Callers receive cloned sub-capabilities, while FeatureResolver builds features from the
        // reader's own list.
        SubCapabilities = versionedSubCapabilities.Select(cap => (VersionedSubCapability)cap.Clone()).ToList();
        FeatureResults = FeatureResolver.BuildFeatures(versionedSubCapabilities);
        // The mode read is queued only if a wireless-mode or wired-mode placeholder is present;
        // otherwise the chain ends here.
        var hasModeFeatures = FeatureResults.Any(f => f.FeatureSettings.FeatureId == FeatureSet.ActiLumeWirelessMode.FeatureId + PLACEHOLDER_TOKEN)
                              || FeatureResults.Any(f => f.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredMode.FeatureId + PLACEHOLDER_TOKEN);
        if (!hasModeFeatures)
        {
            OnFeaturesDetermined();
            return;
        }
        _actiLumeModeReader.ModesRead += CheckActiLumeWiredModeCapabilities;
        _actiLumeModeReader.QueueModeReads();
    }

    /// <summary>
    /// The scene placeholder is handled only on this path, so with no mode placeholder present it
    /// stays in FeatureResults.
    /// </summary>
    private void CheckActiLumeWiredModeCapabilities(object sender, EventArgs eventArgs)
    {
        _actiLumeModeReader.ModesRead -= CheckActiLumeWiredModeCapabilities;

        if (CancellationRequest.IsCancellationRequested)
        {
            OnFeaturesDetermined();
            return;
        }

        AdjustFeaturesToModeCapabilities(FeatureSet.ActiLumeWirelessMode.FeatureId);
        AdjustFeaturesToModeCapabilities(FeatureSet.ActiLumeWiredMode.FeatureId);
        AdjustFeaturesToSceneCapabilities(FeatureSet.ActiLumeWiredScene.FeatureId);
        OnFeaturesDetermined();
    }

    private void AdjustFeaturesToModeCapabilities(string featureId)
    {
        // SingleOrDefault throws if more than one result carries this placeholder id.
        FeatureResult featureFromCommLayer = FeatureResults.SingleOrDefault(f => f.FeatureSettings.FeatureId == featureId + PLACEHOLDER_TOKEN);

        if (featureFromCommLayer is null)
        {
            return;
        }

        // The placeholder is removed even when AvailableModes is empty, which leaves no feature
        // for this id.
        FeatureResults.Remove(featureFromCommLayer);

        List<int> wirelessModes = _actiLumeModeReader.AvailableModes;

        foreach (int wirelessMode in wirelessModes)
        {
            // For example, modes [1, 3] produce two features with this id and no placeholder
            // suffix, with modes 1 and 3, sharing the placeholder's version and script.
            FeatureResults.Add(new FeatureResult(new FeatureSettings(featureId, featureFromCommLayer.FeatureSettings.FeatureVersion, wirelessMode), featureFromCommLayer.FeatureScript));
        }
    }

    private void AdjustFeaturesToSceneCapabilities(string featureId)
    {
        FeatureResult featureFromCommLayer = FeatureResults.SingleOrDefault(f => f.FeatureSettings.FeatureId == featureId + PLACEHOLDER_TOKEN);

        if (featureFromCommLayer is null)
        {
            return;
        }

        FeatureResults.Remove(featureFromCommLayer);

        // One scene feature is added per value from the lower bound up to the upper bound
        // inclusive, stepping by the same table value.
        for (int i = ConstantTable.aaw(5); i <= ConstantTable.aaw(10); i += ConstantTable.aaw(5))
        {
            FeatureResults.Add(new FeatureResult(new FeatureSettings(featureId, featureFromCommLayer.FeatureSettings.FeatureVersion, i), featureFromCommLayer.FeatureScript));
        }
    }

    private void OnFeaturesDetermined()
    {
        FeaturesReady?.Invoke(this, new EventArgs());
    }

    /// <summary>
    /// Only the capability and version readers receive the token; the null checks guard against
    /// being called before they are constructed.
    /// </summary>
    private void PropagateCancellationToken()
    {
        if (_capabilitiesReader != null)
        {
            _capabilitiesReader.Cancellation = CancellationRequest;
        }

        if (_subCapabilitiesVersionReader != null)
        {
            _subCapabilitiesVersionReader.Cancellation = CancellationRequest;
        }
    }
}
