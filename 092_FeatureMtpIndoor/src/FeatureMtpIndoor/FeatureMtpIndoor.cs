/*
 * Registers four device features as plugins and converts stored MTP indoor feature data between
 * versions 1 and 4. Each plugin reports a FeatureId, builds its view model in GetViewModel, fills
 * it from device properties in InitializeViewModel, wraps it in a data handler from GetDataHandler
 * and turns script keys into FeatureScript instances in GetScript. FeatureNtcOnLedSet reuses the
 * indoor plugin and keeps its script table. FeatureDataConverter steps data one version at a time,
 * reshaping the Values table and adding or removing the LedLightEnginesEnabled item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using static FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureMtpIndoor
{
    /// <summary>
    /// Indoor MTP plugin whose members, apart from GetScript, are virtual so FeatureNtcOnLedSet can
    /// swap in its own id, handler, view model and binder while inheriting this script lookup
    /// unchanged.
    /// </summary>
    public class FeatureMtpIndoor : IFeaturePlugin
    {
        public virtual string FeatureId => FeatureSet.MtpIndoor.FeatureId;

        public virtual FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The as cast yields null when the view model is any other type, and the handler then
            // receives null; the feature set passed here tells the shared handler class which
            // feature it serves.
            return new MtpIndoorFileDataHandler(viewModel as MTPIndoorViewModel, FeatureSet.MtpIndoor);
        }

        /// <summary>
        /// Keys are a read or write prefix joined to an item name, e.g. ReadID + Values selects
        /// LegacyDimmerChannel. PllRfFrequency has a read script but no write script, and any
        /// unmatched key returns null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.MtpIndoor.ReadID + FeatureSet.MtpIndoor.Values)
                return new LegacyDimmerChannel(commManager);
            if (scriptId == FeatureSet.MtpIndoor.WriteID + FeatureSet.MtpIndoor.Values)
                return new DimmerChannel(commManager);
            if (scriptId == FeatureSet.MtpIndoor.ReadID + FeatureSet.MtpIndoor.LedLightEnginesEnabled)
                return new ResistanceFeature(commManager);
            if (scriptId == FeatureSet.MtpIndoor.WriteID + FeatureSet.MtpIndoor.LedLightEnginesEnabled)
                return new EnabledFeature(commManager);
            if (scriptId == FeatureSet.MtpIndoor.ReadID + FeatureSet.MtpIndoor.PllRfFrequency)
                return new NtcSettingsFeature(commManager);
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored; the id and short name always come
        /// from FeatureSet.MtpIndoor, and the two validator methods are handed to the model as
        /// delegates.
        /// </summary>
        public virtual FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new MTPIndoorViewModel(FeatureSet.MtpIndoor.FeatureId, FeatureSet.MtpIndoor.ShortName, MtpIndoorValidator.ValidateIndoorModel, MtpIndoorValidator.ValidateAndApply, featureVersion, null);
        }

        public virtual void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            MtpIndoorPropertyBinder.BindProperties(properties, viewModel);
        }
    }

    /// <summary>
    /// Lite plugin with a single read script and no property binding.
    /// </summary>
    public class FeatureMtpLite : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.MtpLite.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // Null reaches the handler if the view model is not an MTPLiteViewModel.
            return new MtpLiteDataHandler(viewModel as Lite.MTPLiteViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.MtpLite.ReadID + FeatureSet.MtpLite.Values)
                return new MtpLiteScript(commManager);
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new Lite.MTPLiteViewModel(FeatureSet.MtpLite.FeatureId, FeatureSet.MtpLite.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }

    /// <summary>
    /// Outdoor plugin with a single read script that maps device properties onto its model.
    /// </summary>
    public class FeatureMtpOutdoor : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.MtpOutdoor.FeatureId;

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // Null reaches the handler if the view model is not an MTPOutdoorViewModel.
            return new MtpOutdoorDataHandler(viewModel as Outdoor.MTPOutdoorViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == FeatureSet.MtpOutdoor.ReadID + FeatureSet.MtpOutdoor.Values)
                return new ThermalDimmingConfig(commManager);
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new Outdoor.MTPOutdoorViewModel(FeatureSet.MtpOutdoor.FeatureId, FeatureSet.MtpOutdoor.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            MtpOutdoorPropertyMapper.ApplyProperties(properties, viewModel);
        }
    }

    /// <summary>
    /// An NTC on LedLight set
    /// </summary>
    public class FeatureNtcOnLedSet : FeatureMtpIndoor
    {
        public override string FeatureId => FeatureSet.NtcOnLedSet.FeatureId;

        /// <summary>
        /// Uses the indoor handler class with the NtcOnLedSet feature set; the cast means the
        /// handler gets a non-null model only if the view model is an MTPIndoorViewModel.
        /// </summary>
        public override FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            return new MtpIndoorFileDataHandler(viewModel as MTPIndoorViewModel, FeatureSet.NtcOnLedSet);
        }

        public override FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new NtcOnLedSet.NtcOnLedSetViewModel(FeatureSet.NtcOnLedSet.FeatureId, FeatureSet.NtcOnLedSet.ShortName, featureVersion, null);
        }

        public override void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            LedSetPropertyMapper.ApplyToModel(properties, viewModel);
        }
    }
}

/// <summary>
/// Converts stored feature data between versions 1 to 4 by chaining single-step upgrades or
/// downgrades.
/// </summary>
internal class FeatureDataConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Both the stored version and the target must lie in 1 to 4; e.g. version 5 data or a
        // target of 0 is refused.
        if (data.FeatureVersion < 1 || data.FeatureVersion > 4)
            return false;
        return (targetVersion >= 1 && targetVersion <= 4);
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions leave the data untouched, and the warnings list is never written.
        if (data.FeatureVersion < targetVersion)
            ConvertUp1(data, targetVersion);
        else if (data.FeatureVersion > targetVersion)
            ConvertDown1(data, targetVersion);
    }

    /// <summary> Convert the data up. </summary>
    private static void ConvertUp1(FeatureData data, int targetVersion)
    {
        // The ifs run in order and each reads the version the previous step set. Example: version
        // 1 to target 4 goes 1→2, then 2→3 since 4 > 2, then 3→4 since 4 > 3. With target 3, the
        // last step is skipped.
        if (data.FeatureVersion == 1)
            ConvertUp2(data);
        if (data.FeatureVersion == 2 && targetVersion > 2)
            ConvertUp4(data);
        if (data.FeatureVersion == 3 && targetVersion > 3)
            ConvertUp5(data);
    }

    /// <summary> Convert the data down. </summary>
    private static void ConvertDown1(FeatureData data, int targetVersion)
    {
        // Mirrors the upgrade chain. Example: version 4 to target 2 goes 4→3, then 3→2 since 2 <
        // 3, and stops because 2 is not below 2.
        if (data.FeatureVersion == 4)
            ConvertDown2(data);
        if (data.FeatureVersion == 3 && targetVersion < 3)
            ConvertDown3(data);
        if (data.FeatureVersion == 2 && targetVersion < 2)
            ConvertDown4(data);
    }

    private static void ConvertUp2(FeatureData data)
    {
        // Versions 1 and 2 share a data layout here, so only the number changes.
        data.FeatureVersion = 2;
    }

    private static void ConvertUp4(FeatureData data)
    {
        FeatureItemData itemData;
        DataTable dt;

        data.FeatureVersion = 3;
        itemData = data.ItemData[FeatureSet.MtpIndoor.Values];
        dt = new DataTable();
        dt.Columns.Add("SignalCouplingType", typeof(int));
        dt.Columns.Add("AT3DAFilters", typeof(int));
        dt.Columns.Add("MMIC1", typeof(int));
        dt.Columns.Add("MMIC2", typeof(int));
        dt.Columns.Add("AverageGuiDisplay", typeof(int));
        dt.Columns.Add("ChannelId", typeof(int));
        dt.Columns.Add("IsInternallyAverage", typeof(bool));
        // Only the first row of the old Values table is copied. Each unboxing cast requires the
        // column to hold an int, and the new IsInternallyAverage column is set to true.
        dt.Rows.Add(new object[] {
            (int)itemData.FeatureData.Rows[0]["SignalCouplingType"],
            (int)itemData.FeatureData.Rows[0]["AT3DAFilters"],
            (int)itemData.FeatureData.Rows[0]["MMIC1"],
            (int)itemData.FeatureData.Rows[0]["MMIC2"],
            (int)itemData.FeatureData.Rows[0]["AverageGuiDisplay"],
            (int)itemData.FeatureData.Rows[0]["ChannelId"],
            true,
        });
        // The rebuilt table replaces the old one on the same item, so any other columns of the old
        // table are dropped.
        data.ItemData[FeatureSet.MtpIndoor.Values].FeatureData = dt;
    }

    private static void ConvertUp5(FeatureData data)
    {
        FeatureItemData authorizationData;
        DataTable dt;

        data.FeatureVersion = 4;
        // Adds a one-column, one-row table as a new LedLightEnginesEnabled item, which downgrading
        // from version 4 removes again.
        dt = new DataTable(FeatureSet.MtpIndoor.LedLightEnginesEnabled);
        dt.Columns.Add(FeatureSet.MtpIndoor.LedLightEnginesEnabled, typeof(bool));
        authorizationData = new FeatureItemData
        {
            ItemName = FeatureSet.MtpIndoor.LedLightEnginesEnabled,
            FeatureData = dt
        };
        dt.Rows.Add(new object[]
            {
               0
                });
        data.ItemData.Add(authorizationData.ItemName, authorizationData);
    }

    private static void ConvertDown2(FeatureData data)
    {
        data.FeatureVersion = 3;
        // Removing this item undoes the version 3 to 4 step.
        data.ItemData.Remove(FeatureSet.MtpIndoor.LedLightEnginesEnabled);
    }

    private static void ConvertDown3(FeatureData data)
    {
        DataTable dt;

        data.FeatureVersion = 2;
        dt = data.ItemData[FeatureSet.MtpIndoor.Values].FeatureData;
        // Drops the column added in the 2 to 3 step by editing the existing table in place,
        // leaving its rows and other columns as they were.
        dt.Columns.Remove("IsInternallyAverage");
    }

    private static void ConvertDown4(FeatureData data)
    {
        // Only the version number changes, matching the 1 to 2 upgrade.
        data.FeatureVersion = 1;
    }
}
