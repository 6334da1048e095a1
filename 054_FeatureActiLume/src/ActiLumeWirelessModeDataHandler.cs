/*
 * Converts the wireless-mode settings model to and from feature data tables, and queues device
 * reads and writes for the same values. GetFeatureData builds a one-row general table and a group
 * table with one row per group, and SetFeatureData converts loaded data to the current version and
 * fills a clone of the model. Device reads and file loads share LoadGeneralData and LoadGroupData.
 * ReadConfiguration queues reads under the two table names, and HandleFeatureDataReceived sends
 * each received table by that name into TempModelData. An infinite prolong time is stored as 255
 * on every path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureActiLume.ViewModel;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;

internal class ActiLumeWirelessModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Stands in for "infinite" in the prolong timer field: when the infinite flag is set, 255 is
    /// written instead of the timer value, and on load a 255 sets the flag and resets the timer to
    /// 0.
    /// </summary>
    private const int PROLONG_TIME_INFINITE_VALUE = 255;

    #region Constructor

    public ActiLumeWirelessModeDataHandler(ActiLumeWirelessModeViewModel viewModel) 
        : base(viewModel, FeatureSet.ActiLumeWirelessMode)
    {
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Casts the base Model, so the handler only works when it was built with a model of this data
    /// type.
    /// </summary>
    private ActiLumeWirelessModeViewModelData ModelData
    {
        get => (ActiLumeWirelessModeViewModelData)this.Model;
    }

    private ActiLumeWirelessModeViewModelData TempModelData
    {
        get => (ActiLumeWirelessModeViewModelData)base.TempModel;
    }

    #endregion

    #region Feature Handling

    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData saveData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // An invalid model still yields a FeatureData with its id and version, but with no item
        // tables, after an error message is raised.
        if (!this.Model.IsValid)
        {
            base.InvokeErrorMessage(ResourceStrings.GetString(27181), null);

            return saveData;
        }

        FeatureItemData generalItem = new FeatureItemData
        {
			ItemName = FeatureSet.ActiLumeWirelessMode.GeneralValues,
            FeatureData = new DataTable(FeatureSet.ActiLumeWirelessMode.GeneralValues)
        };
		generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(int));
		generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(int));
        generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
		generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
        
		// The retention column is added only when the model has a retention time, so the row
		// carries six values instead of five, and its order must match the column order above.
		if (this.ModelData.HasRetentionTime)
		{
			generalItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.RetentionTime, typeof(int));

			// Example: with ProlongTimeInfinite true and ProlongTimer 30, the stored prolong value
			// is 255, not 30.
			generalItem.FeatureData.Rows.Add(
				ModelData.HoldTimer.Value,
				ModelData.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : ModelData.ProlongTimer.Value,
				ModelData.ProlongTimeBackgroundLevel.Value,
				ModelData.LightStatus.Value,
				ModelData.CalibratedSetpoint.Value,
				ModelData.RetentionTime.Value);
		}
		else
		{
			generalItem.FeatureData.Rows.Add(
				ModelData.HoldTimer.Value,
				ModelData.ProlongTimeInfinite.Value ? PROLONG_TIME_INFINITE_VALUE : ModelData.ProlongTimer.Value,
				ModelData.ProlongTimeBackgroundLevel.Value,
				ModelData.LightStatus.Value,
				ModelData.CalibratedSetpoint.Value);
		}

		saveData.ItemData.Add(generalItem.ItemName, generalItem);

        FeatureItemData groupItem = new FeatureItemData
        {
            ItemName = FeatureSet.ActiLumeWirelessMode.GroupValues,
            FeatureData = new DataTable()
        };
        groupItem.FeatureData.Columns.Add(FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode, typeof(int));

        // Rows follow the order of the group parameters, and LoadGroupData maps them back by the
        // same position.
        foreach (var group in ModelData.GroupData.Parameters)
        {
            groupItem.FeatureData.Rows.Add(group .OccupancyMode.Value);
        }
        saveData.ItemData.Add(groupItem.ItemName, groupItem);


        return saveData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        int currentFeatureDataVersion = this.Model.FeatureVersion;
        IFeatureConversion featureDataConversion = new FeatureConverter();

        // When conversion is possible, ConvertData updates the loaded data in place to the current
        // version before any values are read. A throw there or a refused conversion ends the load
        // with an error and null.
        if (featureDataConversion.ConversionPossible(data, currentFeatureDataVersion))
        {
			List<string> warnings = new List<string>();

            try
            {
                featureDataConversion.ConvertData(data, currentFeatureDataVersion, warnings);
            }
            catch (Exception)
            {
                base.InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            base.InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }
        
        // Both tables are required; if either is missing, nothing is loaded and null is returned.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWirelessMode.GeneralValues) ||
            !data.ItemData.ContainsKey(FeatureSet.ActiLumeWirelessMode.GroupValues))
        {
            base.InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId), null);
            return null;
        }
        else
        {
            // Values are loaded into a clone, so Model itself is unchanged. Validate runs only
            // after both tables are applied, and the clone is handed back to the caller.
            var model = (ActiLumeWirelessModeViewModelData)this.Model.Clone();

            FeatureItemData generalItem = data.ItemData[FeatureSet.ActiLumeWirelessMode.GeneralValues];
            FeatureItemData groupItem = data.ItemData[FeatureSet.ActiLumeWirelessMode.GroupValues];

            LoadGeneralData(generalItem.FeatureData, model);
            LoadGroupData(groupItem.FeatureData, model);
            model.Validate();

            return model;
        }
    }

    public override void ReadConfiguration()
    {
        var modeScript = (ActiLumeWirelessModeScript)Script;

        // Each queued read is tagged with its table name, which is the name
        // HandleFeatureDataReceived later switches on.
        base.ExecuteReadWriteFunction(() => modeScript.QueueGeneralModeReads(ModelData.Mode, this.ReadNode),
			FeatureSet.ActiLumeWirelessMode.GeneralValues);

		base.ExecuteReadWriteFunction(() => modeScript.QueueGroupModeReads(ModelData.Mode, this.ReadNode),
			FeatureSet.ActiLumeWirelessMode.GroupValues);
    }

	public override void WriteConfiguration()
    {
        var modeScript = (ActiLumeWirelessModeScript)Script;

        // The general and group writes are queued as separate operations under the same two names
        // used for reads.
        base.ExecuteReadWriteFunction(() => modeScript.QueueGeneralModeWrite(GetGeneralModelData(), ModelData.Mode, this.WriteNode),
			FeatureSet.ActiLumeWirelessMode.GeneralValues);

		base.ExecuteReadWriteFunction(() => modeScript.QueueGroupModeWrite(GetGroupModelData(),ModelData.Mode, this.WriteNode),
			FeatureSet.ActiLumeWirelessMode.GroupValues);
    }

	public override void HandleFeatureDataReceived(string featureName)
	{
		var data = base.Script.GetData(featureName);

		// The cases use guards because they compare against FeatureSet values rather than
		// constants; a name that matches neither table is ignored.
		switch (featureName)
		{
			case var name when name == FeatureSet.ActiLumeWirelessMode.GeneralValues:
				// Device data goes into TempModelData, not into Model.
				this.LoadGeneralData(data, this.TempModelData);
				break;

			case var name when name == FeatureSet.ActiLumeWirelessMode.GroupValues:
				this.LoadGroupData(data, this.TempModelData);
				break;
		}
	}

	#endregion

	#region Feature

	private void LoadGeneralData(DataTable data, ActiLumeWirelessModeViewModelData model)
	{
		// Only the first row is read, so the table must have at least one row with these columns
		// as ints.
		model.HoldTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.HoldTimer);

        int prolongTime = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.ProlongTimer);

        // The 255 sentinel is turned back into a zero timer plus the infinite flag, so
        // GetFeatureData and GetGeneralModelData write 255 again.
        if (prolongTime == PROLONG_TIME_INFINITE_VALUE)
        {
            model.ProlongTimer.Value = 0;
            model.ProlongTimeInfinite.Value = true;
        }
        else
        {
            model.ProlongTimer.Value = prolongTime;
            model.ProlongTimeInfinite.Value = false;
        }

        model.ProlongTimeBackgroundLevel.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel);
		model.LightStatus.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp);
        model.CalibratedSetpoint.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint);

		// The retention column is read only when the model supports it, so tables without that
		// column still load.
		if (model.HasRetentionTime)
		{
			model.RetentionTime.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeWirelessMode.RetentionTime);
        }
    }

    private ActiLumeWirelessModeGeneralData GetGeneralModelData()
    {
        var data = new ActiLumeWirelessModeGeneralData();
		data.HoldTimerControl = ModelData.HoldTimer.Value;
		// Uses the same 255 encoding as the file path, so device writes and saved files agree.
		data.ProlongedLevelControl = ModelData.ProlongTimeInfinite.Value ?
			PROLONG_TIME_INFINITE_VALUE : ModelData.ProlongTimer.Value;

		data.ProlongedLevelBackgroundControl = ModelData.ProlongTimeBackgroundLevel.Value;
        data.LightStateControlOnPowerUp = ModelData.LightStatus.Value;
		data.CalibratedSetpointControl = ModelData.CalibratedSetpoint.Value;

		if (ModelData.HasRetentionTime)
		{
			data.RetentionTime = ModelData.RetentionTime.Value;
		}

		return data;
	}

    private void LoadGroupData(DataTable groupData, ActiLumeWirelessModeViewModelData model)
    {
        // The loop is driven by the table's row count. Row n sets the occupancy mode of group
        // parameter n, so the table must not have more rows than the model has groups.
        for (int groupId = 0; groupId < groupData.Rows.Count; groupId++)
        {
            Parameter<int> occupaniedMode = model.GroupData.Parameters[groupId].OccupancyMode;
            int occupaniedModeData = groupData.Rows[groupId].Field<int>(FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode);
            occupaniedMode.Value = occupaniedModeData;
        }
    }

    private List<FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData> GetGroupModelData()
    {
        var groupDataList = new List<FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData>();
        // Builds one script entry per group, in parameter order, carrying only the occupancy mode.
        foreach (var group in ModelData.GroupData.Parameters)
        {
            var groupData = new FeatureActiLume.Scripts.ActiLumeWirelessModeGroupData
            {
                GroupOccupancyMode = group.OccupancyMode.Value
            };

            groupDataList.Add(groupData);
        }
        return groupDataList;
    }

	#endregion
}
