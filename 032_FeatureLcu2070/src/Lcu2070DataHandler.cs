using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLcu2070;
using Utility;
using System.Data;

/// <summary>
/// Implementation of the FeatureDataHandlerBase class for the Lcu2070 feature with the aid of IFileDataHandler 
/// to handle file import/export
/// </summary>
internal class Lcu2070DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	/// <summary>
	/// Parameterized constructor
	/// </summary>
	/// <param name="viewModel">View model to use with the data handler</param>
	public Lcu2070DataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Lcu2070)
	{

	}

	/// <summary>
	/// Returns the data of the feature viewmodel object for use by the calling function
	/// </summary>
	private Lcu2070ViewModelData ViewModel
	{
		get { return (Lcu2070ViewModelData)Model; }
	}

	/// <summary>
	/// Returns the data of the temp feature viewmodel object for use by the calling function
	/// </summary>
	private Lcu2070ViewModelData TempViewModel
	{
		get { return (Lcu2070ViewModelData)TempModel; }
	}

	/// <summary>
	/// Sets the data obtained from a source into a feature view model
	/// </summary>
	/// <param name="data">Feature data to set</param>
	/// <returns>The feature view model</returns>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		FeatureItemData redGrpSettingsData, purpleGrpSettingsData, greenGrpSettingsData, yellowGrpSettingsData;
		// All four group items must be present. If any is missing, nothing is loaded, an error
		// message is raised and null is returned.
		if (data.ItemData.ContainsKey(FeatureSet.Lcu2070.RedGroupSettings) &&
			data.ItemData.ContainsKey(FeatureSet.Lcu2070.PurpleGroupSettings) &&
			data.ItemData.ContainsKey(FeatureSet.Lcu2070.GreenGroupSettings) &&
			data.ItemData.ContainsKey(FeatureSet.Lcu2070.YellowGroupSettings))
		{
			// This works on a clone, so the current model is left unchanged if loading throws or
			// the result is not accepted.
			var t = (Lcu2070ViewModelData)ViewModel.Clone();
			if (allowLoadingConfiguration)
			{
				// Events are suspended so the four assignments do not each trigger change handling
				// on a half-updated model. ResumeEvents must follow before validation.
				t.SuspendEvents();
				//Red grp
				redGrpSettingsData = data.ItemData[FeatureSet.Lcu2070.RedGroupSettings];
				// Only row 0 is read, so an empty table throws. The unboxing cast also requires
				// the cell to hold a byte and not a wider integer type.
				t.RedGroupSettings.Value = (byte)redGrpSettingsData.FeatureData.Rows[0][FeatureSet.Lcu2070.RedGroupSettings];
				//Purple grp
				purpleGrpSettingsData = data.ItemData[FeatureSet.Lcu2070.PurpleGroupSettings];
				t.PurpleGroupSettings.Value = (byte)purpleGrpSettingsData.FeatureData.Rows[0][FeatureSet.Lcu2070.PurpleGroupSettings];
				//Green grp
				greenGrpSettingsData = data.ItemData[FeatureSet.Lcu2070.GreenGroupSettings];
				t.GreenGroupSettings.Value = (byte)greenGrpSettingsData.FeatureData.Rows[0][FeatureSet.Lcu2070.GreenGroupSettings];
				//Yellow grp
				yellowGrpSettingsData = data.ItemData[FeatureSet.Lcu2070.YellowGroupSettings];
				t.YellowGroupSettings.Value = (byte)yellowGrpSettingsData.FeatureData.Rows[0][FeatureSet.Lcu2070.YellowGroupSettings];
				t.ResumeEvents();
			}
			// Validation runs even when configuration loading is disabled. It resets any
			// unrecognised group value to the default.
			t.Validate();
			return t;
		}
		InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
		return null;
	}

	/// <summary>
	/// Returns feature data using the values from a feature view model
	/// </summary>
	/// <param name="allowSaving">Determines if the group settings are added to the feature data</param>
	/// <returns>The feature data</returns>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		var t = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
		// An invalid model yields an empty FeatureData plus an error message, never null, so
		// callers always get an object.
		if (ViewModel.IsValid)
		{
			// With saving disallowed, the returned data carries only the id, extension and
			// version.
			if (allowSaving)
			{
				//Red grp
				DataTable redGrpSettingsTable;
				redGrpSettingsTable = new DataTable(FeatureSet.Lcu2070.RedGroupSettings);
				// The table name, column name and item key all use the same group constant.
				// SetFeatureData reads the cell back by that column name, so they must stay equal.
				redGrpSettingsTable.Columns.Add(FeatureSet.Lcu2070.RedGroupSettings, typeof(byte));
				redGrpSettingsTable.Rows.Add(ViewModel.RedGroupSettings.Value);
				t.ItemData.Add(FeatureSet.Lcu2070.RedGroupSettings, new FeatureItemData { ItemName = FeatureSet.Lcu2070.RedGroupSettings, FeatureData = redGrpSettingsTable });
				//Purple grp
				DataTable purpleGrpSettingsTable;
				purpleGrpSettingsTable = new DataTable(FeatureSet.Lcu2070.PurpleGroupSettings);
				purpleGrpSettingsTable.Columns.Add(FeatureSet.Lcu2070.PurpleGroupSettings, typeof(byte));
				purpleGrpSettingsTable.Rows.Add(ViewModel.PurpleGroupSettings.Value);
				t.ItemData.Add(FeatureSet.Lcu2070.PurpleGroupSettings, new FeatureItemData { ItemName = FeatureSet.Lcu2070.PurpleGroupSettings, FeatureData = purpleGrpSettingsTable });
				//Green grp
				DataTable greenGrpSettingsTable;
				greenGrpSettingsTable = new DataTable(FeatureSet.Lcu2070.GreenGroupSettings);
				greenGrpSettingsTable.Columns.Add(FeatureSet.Lcu2070.GreenGroupSettings, typeof(byte));
				greenGrpSettingsTable.Rows.Add(ViewModel.GreenGroupSettings.Value);
				t.ItemData.Add(FeatureSet.Lcu2070.GreenGroupSettings, new FeatureItemData { ItemName = FeatureSet.Lcu2070.GreenGroupSettings, FeatureData = greenGrpSettingsTable });
				//Yellow grp
				DataTable yellowGrpSettingsTable;
				yellowGrpSettingsTable = new DataTable(FeatureSet.Lcu2070.YellowGroupSettings);
				yellowGrpSettingsTable.Columns.Add(FeatureSet.Lcu2070.YellowGroupSettings, typeof(byte));
				yellowGrpSettingsTable.Rows.Add(ViewModel.YellowGroupSettings.Value);
				t.ItemData.Add(FeatureSet.Lcu2070.YellowGroupSettings, new FeatureItemData { ItemName = FeatureSet.Lcu2070.YellowGroupSettings, FeatureData = yellowGrpSettingsTable });
			}
			return t;
		}
		string messageText = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
		string stackTrace = null;
		InvokeErrorMessage(messageText, stackTrace);
		return t;
	}

	/// <summary>
	/// Checks if the feature data in the view model is valid for saving
	/// </summary>
	/// <returns>Returns true if valid, false otherwise</returns>
	public bool IsDataValidForSaving()
	{
		return Model.IsValid;
	}

	/// <summary>
	/// Method to handle a call if data is received asynchronously from the server. 
	/// A feature name is also sent and the customer should check for this to determine if some UI update is required for that particular feature
	/// </summary>
	/// <param name="featureName">Feature name to check for to do some action</param>
	public override void HandleFeatureDataReceived(string featureName)
	{
        // Only the GroupValues notification is handled. Other feature names are ignored.
        if (featureName == FeatureSet.Lcu2070. GroupValues)
        {
            DataTable data;
            //Red grp
            data = Script.GetData(FeatureSet.Lcu2070.RedGroupSettings);
            Lcu2070ViewModelData t;
            // Device results are written into the temp model, not the main one.
            t = TempViewModel;
            // Field<byte> throws if the row is missing or the column holds a different type.
            t.RedGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.RedGroupSettings);

            //Purple grp
            data = Script.GetData(FeatureSet.Lcu2070.PurpleGroupSettings);
            t.PurpleGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.PurpleGroupSettings);
            //Green grp
            data = Script.GetData(FeatureSet.Lcu2070.GreenGroupSettings);
            t.GreenGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.GreenGroupSettings);
            //Yellow grp
            data = Script.GetData(FeatureSet.Lcu2070.YellowGroupSettings);  
            t.YellowGroupSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2070.YellowGroupSettings);
		}
	}

	/// <summary>
	/// Method that reads the group settings from the device and updates the view model of this feature
	/// </summary>
	public override void ReadConfiguration()
	{
        var lcu2070Script = (SettingsScriptBase)Script;
        // The refresh is run through ExecuteReadWriteFunction under the GroupValues name, the same
        // name HandleFeatureDataReceived checks for, which places the read results in the temp
        // model.
        ExecuteReadWriteFunction(() => lcu2070Script.RefreshSettings(ReadNode), FeatureSet.Lcu2070.GroupValues);
        return;
	}

	/// <summary>
	/// Method that writes the group settings from the view model to the 
	/// device and updates the view model of this feature 
	/// </summary>
	public override void WriteConfiguration()
	{
		var lcu2070Script = (SettingsScriptBase)Script;
        var data = new byte[5];
        data[0] = ViewModel.RedGroupSettings.Value;
        data[1] = ViewModel.PurpleGroupSettings.Value;
        data[3] = ViewModel.GreenGroupSettings.Value;
        data[4] = ViewModel.YellowGroupSettings.Value;
        // The write is reported under the same GroupValues name as the read.
        ExecuteReadWriteFunction(() => lcu2070Script.SaveSettings(data, WriteNode), FeatureSet.Lcu2070.GroupValues);
        return;
	}
}
