using System.Data;
using FeatureEmergency;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
///     The data handler for the feature <see cref="EmergencyViewModel"/>.
/// </summary>
internal class EmergencyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    ///     Creates a new instance of <see cref="EmergencyDataHandler"/> for the given <see cref="EmergencyViewModel"/>.
    /// </summary>
    /// <param name="viewModel">The host <see cref="EmergencyViewModel"/>.</param>
    public EmergencyDataHandler(EmergencyViewModel viewModel)
        : base(viewModel, FeatureSet.Emergency)
    {
    }

    /// <summary>
    ///     Gets the data model for the given feature.
    /// </summary>
    private EmergencyViewModelData viewModelData => (EmergencyViewModelData)Model;

    /// <summary>
    /// Working copy that device replies are written into by HandleFeatureDataReceived, while
    /// viewModelData is the model that the write methods send from.
    /// </summary>
    private EmergencyViewModelData tempViewModelData => (EmergencyViewModelData)TempModel;

    /// <summary>
    ///     Returns <code>true</code> if the feature data is valid for setting to the devices.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    ///     Saves the feature: one single-row table per item, named like the item and its column, as
    ///     <see cref="SetFeatureData"/> reads them back. An invalid model gives no items.
    /// </summary>
    /// <param name="allowSaving">if set to <c>false</c> no items are added.</param>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return data;
        }

        if (allowSaving)
        {
            AddItem(data, FeatureSet.Emergency.EmergencyLevel, typeof(int), viewModelData.EmergencyLevel.Value);
            AddItem(data, FeatureSet.Emergency.EmergencyEnabled, typeof(bool), viewModelData.FeatureEnabled);
            AddItem(data, FeatureSet.Emergency.EmergencyDimmingEnabled, typeof(bool), viewModelData.DimmingEnabled.Value);
            AddItem(data, FeatureSet.Emergency.EmergencyLevelInArcPower, typeof(bool), viewModelData.LevelInArcPower);
        }

        return data;
    }

    private static void AddItem(FeatureData data, string itemName, System.Type type, object value)
    {
        var table = new DataTable(itemName);
        table.Columns.Add(itemName, type);
        table.Rows.Add(value);
        data.ItemData.Add(itemName, new FeatureItemData { ItemName = itemName, FeatureData = table });
    }

    /// <summary>
    ///     Loads the feature from respective DALI file.
    /// </summary>
    /// <param name="data">The <see cref="FeatureData"/> holding the data read for the feature</param>
    /// <param name="allowLoadingEnabled">if set to <c>true</c> the feature data is loaded to the view model.</param>
    /// <param name="allowLoadingConfiguration">if set to <c>true</c> the configuration is loaded to the view model.</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four keys are required even when the model has no dimming option. If any key is
        // missing, an error is raised and null is returned, so callers must handle a null view
        // model.
        if (!(data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevel)
              && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyEnabled)
              && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyDimmingEnabled)
              && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevelInArcPower)))
        {
            var errorText = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            const string additionalInfo = null;
            InvokeErrorMessage(errorText, additionalInfo);
            return null;
        }

        // Values are applied to a clone, so the current Model stays unchanged if a cast or row
        // access throws partway through.
        var clone = (EmergencyViewModelData)Model.Clone();
        var emergencyLevelData = data.ItemData[FeatureSet.Emergency.EmergencyLevel];
        // Only the first row is read, so the saved data is expected to hold a single row per item
        // with the value under a column of the same name.
        clone.EmergencyLevel.Value = (int)emergencyLevelData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevel];

        var emergencyEnabledData = data.ItemData[FeatureSet.Emergency.EmergencyEnabled];
        clone.FeatureEnabled = (bool)emergencyEnabledData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyEnabled];

        var levelInArcPowerData = data.ItemData[FeatureSet.Emergency.EmergencyLevelInArcPower];
        var ballastType = (bool)levelInArcPowerData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevelInArcPower];
        if (ballastType != viewModelData.LevelInArcPower)
        {
            // The saved value was stored in the other unit than this model uses, so it is
            // converted into the unit the model works in. When the saved flag is true the value
            // goes through ArcPowerToLightLevel, otherwise through LightLevelToArcPower.
            clone.EmergencyLevel.Value = ballastType ? Dali.ArcPowerToLightLevel(clone.EmergencyLevel.Value) : Dali.LightLevelToArcPower(clone.EmergencyLevel.Value);
        }

        // The dimming value is taken only for models that have the option, so any saved dimming
        // flag is ignored otherwise.
        if (viewModelData.HasDimmingOption)
        {
            var emergencyDimmingEnabledData = data.ItemData[FeatureSet.Emergency.EmergencyDimmingEnabled];
            clone.DimmingEnabled.Value = (bool)emergencyDimmingEnabledData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];
        }

        // Validation runs after all values are set, because the emergency level may have been
        // converted above.
        clone.Validate();
        return clone;
    }

    #region FUNCTION BLOCKS

    /// <summary>
    ///     Sends commands to the devices to fetch information for the configuration part of the feature.
    /// </summary>
    public override void ReadConfiguration()
    {
        var emergencyScript = (EmergencyFeatureScript)Script;
        // The level and dimming reads are scheduled separately, each tagged with its own feature
        // name, so their replies arrive in HandleFeatureDataReceived under that name.
        ExecuteReadWriteFunction(() => emergencyScript.ScheduleNodeReset(ReadNode), FeatureSet.Emergency.EmergencyLevel);

        if (viewModelData.HasDimmingOption)
        {
            ExecuteReadWriteFunction(() => emergencyScript.ScheduleNodeDimmingReset(ReadNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
        }
    }

    /// <summary>
    ///     Sends commands to the devices to fetch information for the enabled part of the feature.
    /// </summary>
    public override void ReadEnabled()
    {
        var emergencyScript = (EmergencyFeatureScript)Script;
        ExecuteReadWriteFunction(() => emergencyScript.ScheduleNodeEnable(ReadNode), FeatureSet.Emergency.EmergencyEnabled);
    }

    /// <summary>
    ///     Sends commands to the devices to save configuration of the feature data.
    /// </summary>
    public override void WriteConfiguration()
    {
        var emergencyScript = (EmergencyFeatureScript)Script;
        // The level is sent as held in the model, in whichever unit LevelInArcPower selects, with
        // no conversion.
        ExecuteReadWriteFunction(() => emergencyScript.ScheduleEmergencyLevel(viewModelData.EmergencyLevel.Value, WriteNode), FeatureSet.Emergency.EmergencyLevel);

        if (viewModelData.HasDimmingOption)
        {
            ExecuteReadWriteFunction(() => emergencyScript.ScheduleDimmingEnabled(viewModelData.DimmingEnabled.Value, WriteNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
        }
    }

    /// <summary>
    ///     Sends commands to the devices to save enabled state of the feature.
    /// </summary>
    public override void WriteEnabled()
    {
        var emergencyScript = (EmergencyFeatureScript)Script;
        ExecuteReadWriteFunction(() => emergencyScript.ScheduleFeatureEnabled(viewModelData.FeatureEnabled, WriteNode), FeatureSet.Emergency.EmergencyEnabled);
    }

    /// <summary>
    ///     Will be executed when all devices answered (no reply or status update missing) to a data request.
    ///     All data needed is available as <see cref="DataTable"/>.
    /// </summary>
    /// <param name="featureName">Name of the feature. This can be null for features that do not require device data (e.g. only user selection).</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = Script.GetData(featureName);

        // Feature names not listed here are ignored. Each reply is taken from the first row of the
        // returned table only.
        if (featureName == FeatureSet.Emergency.EmergencyLevel)
        {
            tempViewModelData.EmergencyLevel.Value = (int)data.Rows[0][FeatureSet.Emergency.EmergencyLevel];
        }
        else if (featureName == FeatureSet.Emergency.EmergencyEnabled)
        {
            tempViewModelData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyEnabled];
        }
        else if (featureName == FeatureSet.Emergency.EmergencyDimmingEnabled)
        {
            tempViewModelData.DimmingEnabled.Value = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];
        }
    }

    #endregion
}
