using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Script of the second version: the load specification as in <see cref="SrBridgeLoadScript"/>,
/// plus the feature's enable flags. Where the flags lie in the feature memory bank no file says,
/// so their accesses end at those addresses.
/// </summary>
internal class LoadSpecificationAltScript : SrBridgeLoadScript
{
    public LoadSpecificationAltScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    private static byte EnabledAddress => throw new NotSupportedException("LoadSpecificationAltScript.EnabledAddress");

    private static byte EnabledFeaturesAddress => throw new NotSupportedException("LoadSpecificationAltScript.EnabledFeaturesAddress");

    private static byte MinimumLampDetectionDimLevelEnabledAddress => throw new NotSupportedException("LoadSpecificationAltScript.MinimumLampDetectionDimLevelEnabledAddress");

    /// <summary>
    /// Queues reading the feature enable flag and the enabled features flag, reported together
    /// under the Enabled key.
    /// </summary>
    internal void Read_Enabled(NetworkNode node)
    {
        FeatureData[FeatureSet.SrBridgeLoadSpecification.Enabled].Clear();
        FeatureData[FeatureSet.SrBridgeLoadSpecification.EnabledFeatures].Clear();
        QueueAction(() =>
        {
            ReadFlag(EnabledAddress, FeatureSet.SrBridgeLoadSpecification.Enabled, node);
            ReadFlag(EnabledFeaturesAddress, FeatureSet.SrBridgeLoadSpecification.EnabledFeatures, node);
        }, FeatureSet.SrBridgeLoadSpecification.Enabled, ReadWriteStatus.Read, node);
    }

    internal void Read_MinimumLampDetectionDimLevelEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled].Clear();
        QueueAction(() => ReadFlag(MinimumLampDetectionDimLevelEnabledAddress, FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, node),
            FeatureSet.SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, ReadWriteStatus.Read, node);
    }

    internal void Write_Enabled(bool enabled, NetworkNode node)
    {
        QueueAction(() =>
        {
            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, EnabledAddress, new[] { Convert.ToByte(enabled) }, node);
            LockMemoryBank(FEATURE_MB, node);
        }, FeatureSet.SrBridgeLoadSpecification.Enabled, ReadWriteStatus.Write, node);
    }

    private void ReadFlag(byte address, string table, NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, address, 1, message => FeatureData[table].Rows.Add(message.Data[0] != 0), node);
    }
}
