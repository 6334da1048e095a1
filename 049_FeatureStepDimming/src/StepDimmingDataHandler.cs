using System.Collections.Generic;
using System.Data;
using System.Linq;

using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using FeatureStepDimming;

using Utility;

/// <summary>
/// The data handler for Step Dimming feature's data import and export.
/// </summary>
internal class StepDimmingDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	#region Constructor

	/// <summary>
	/// Constructor for StepDimmingDataHandler
	/// </summary>
	/// <param name="viewModel">Feature view model instance for Step Dimming feature.</param>
	public StepDimmingDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.StepDimming)
	{ }

	#endregion

	#region Properties

	/// <summary>
	/// Gets view model for Step Dimming feature.
	/// </summary>
	private StepDimmingViewModelData modelData => (StepDimmingViewModelData)Model;

	/// <summary>
	/// Gets the temporary configuration data considered while importing feature data.
	/// </summary>
	private StepDimmingViewModelData tempModelData => (StepDimmingViewModelData)TempModel;

	#endregion

	#region IFileDataHandler Implementation

	/// <summary>
	/// Checks if the module data is valid or not.
	/// </summary>
	/// <returns>True if the data is valid, False otherwise.</returns>
	public bool IsDataValidForSaving()
	{
		return Model.IsValid;
	}

	/// <summary>
	/// Updates the feature based on the data read from file passed from file data handler host.
	/// </summary>
	/// <param name="data">Feature Data object containing data read from file.</param>
	/// <param name="allowLoadingEnabled">If true, Enabled is loaded from file.</param>
	/// <param name="allowLoadingConfiguration">If true, configuration values are loaded from file.</param>
	/// <returns>Updated Feature View Model.</returns>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		// Every item the file must supply is checked up front, so the indexer reads below cannot
		// hit a missing key; when the model has no Enabled, a file lacking Enabled still passes.
		if (!ValidateFeatureData(data, Model.HasEnabled))
		{
			InvokeErrorMessage(
				string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId),
				null);
			return null;
		}

		//New Model
		var newModelData = (StepDimmingViewModelData)modelData.Clone();

		if (allowLoadingEnabled)
		{
			if (Model.HasEnabled)
			{
				var enabledData = data.ItemData[FeatureSet.StepDimming.Enabled];
				// The file value is unboxed straight to bool, so the column must hold a bool; any
				// other stored type throws an InvalidCastException.
				newModelData.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.StepDimming.Enabled];
			}
		}

		if (allowLoadingConfiguration)
		{
			// Events are suspended so that setting the four values one after another does not
			// raise change handling on a half-loaded model; they resume once all four are set.
			newModelData.SuspendEvents();

			var modeData = data.ItemData[FeatureSet.StepDimming.Mode];
			// The cast to byte only works if the column was stored as byte, as GetFeatureData
			// writes it; an int or a string in the column throws an InvalidCastException.
			newModelData.Mode.Value = (byte)modeData.FeatureData.Rows[0][FeatureSet.StepDimming.Mode];

			var biLevel = data.ItemData[FeatureSet.StepDimming.BiLevelActiveDimLevel];
			newModelData.BiLevelActiveDimLevel.Value = (byte)biLevel.FeatureData.Rows[0][FeatureSet.StepDimming.BiLevelActiveDimLevel];

			var triLevelLine1 = data.ItemData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
			newModelData.TriLevelLine1ActiveDimLevel.Value = (byte)triLevelLine1.FeatureData.Rows[0][FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];

			var triLevelLine2 = data.ItemData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];
			newModelData.TriLevelLine2ActiveDimLevel.Value = (byte)triLevelLine2.FeatureData.Rows[0][FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

			newModelData.ResumeEvents();
		}

		// Validation runs even when neither flag is set, so the returned clone always carries a
		// fresh validity state.
		newModelData.Validate();

		return newModelData;
	}

	/// <summary>
	/// Reads the data from the view model and returns FeatureData object containing the same.
	/// </summary>
	/// <param name="allowSaving">If True, the Enabled value is included.</param>
	/// <returns>FeatureData Object.</returns>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

		// An invalid model produces a FeatureData with its header but no items; loading that back
		// fails the required-item check in SetFeatureData.
		if (!modelData.IsValid)
		{
			InvokeErrorMessage(
				string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId),
				null);
			return data;
		}

		// Enabled is written only when the caller allows it and the model has it, and
		// SetFeatureData reads it back under the same conditions.
		if (allowSaving)
		{
			if (Model.HasEnabled)
			{
				var enabledDataTable = new DataTable(FeatureSet.StepDimming.Enabled);
				enabledDataTable.Columns.Add(FeatureSet.StepDimming.Enabled, typeof(bool));
				enabledDataTable.Rows.Add(modelData.FeatureEnabled);

				var enabledItem = new FeatureItemData()
				{
					ItemName = FeatureSet.StepDimming.Enabled,
					FeatureData = enabledDataTable
				};

				data.ItemData.Add(enabledItem.ItemName, enabledItem);
			}
		}

		// Each value gets its own one-row, one-column table, and the table and column are both
		// named after the item key that SetFeatureData looks up.
		var modeDataTable = new DataTable(FeatureSet.StepDimming.Mode);
		modeDataTable.Columns.Add(FeatureSet.StepDimming.Mode, typeof(byte));
		modeDataTable.Rows.Add(modelData.Mode.Value);

		var modeItem = new FeatureItemData()
		{
			ItemName = FeatureSet.StepDimming.Mode,
			FeatureData = modeDataTable
		};

		data.ItemData.Add(modeItem.ItemName, modeItem);

		var biLevelDataTable = new DataTable(FeatureSet.StepDimming.BiLevelActiveDimLevel);
		biLevelDataTable.Columns.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, typeof(byte));
		biLevelDataTable.Rows.Add(modelData.BiLevelActiveDimLevel.Value);

		var biLevelItem = new FeatureItemData()
		{
			ItemName = FeatureSet.StepDimming.BiLevelActiveDimLevel,
			FeatureData = biLevelDataTable
		};

		data.ItemData.Add(biLevelItem.ItemName, biLevelItem);

		var triLevelLine1DataTable = new DataTable(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
		triLevelLine1DataTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, typeof(byte));
		triLevelLine1DataTable.Rows.Add(modelData.TriLevelLine1ActiveDimLevel.Value);

		var triLevelLine1Item = new FeatureItemData()
		{
			ItemName = FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel,
			FeatureData = triLevelLine1DataTable
		};

		data.ItemData.Add(triLevelLine1Item.ItemName, triLevelLine1Item);

		var triLevelLine2DataTable = new DataTable(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
		triLevelLine2DataTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, typeof(byte));
		triLevelLine2DataTable.Rows.Add(modelData.TriLevelLine2ActiveDimLevel.Value);

		var triLevelLine2Item = new FeatureItemData()
		{
			ItemName = FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel,
			FeatureData = triLevelLine2DataTable
		};

		data.ItemData.Add(triLevelLine2Item.ItemName, triLevelLine2Item);

		return data;

	}

	#endregion

	#region Overridden Methods

	/// <summary>
	/// Handles a data received event from the device
	/// </summary>
	/// <param name="featureName">The name of the feature which fired the data recevied event</param>
	public override void HandleFeatureDataReceived(string featureName)
	{
		// The device reports all configuration values under the single Values name, the same name
		// ReadConfiguration and WriteConfiguration pass, so one event fills every field.
		if (featureName == FeatureSet.StepDimming.Values)
		{
			if (Model.HasEnabled)
			{
				var enableData = Script.GetData(FeatureSet.StepDimming.Enabled);
				// Values from the device go into the temporary model, not the live one.
				tempModelData.FeatureEnabled = enableData.Rows[0].Field<bool>(FeatureSet.StepDimming.Enabled);
			}

			var data = Script.GetData(FeatureSet.StepDimming.Mode);
			tempModelData.Mode.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.Mode);

			data = Script.GetData(FeatureSet.StepDimming.BiLevelActiveDimLevel);
			tempModelData.BiLevelActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.BiLevelActiveDimLevel);

			data = Script.GetData(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
			tempModelData.TriLevelLine1ActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);

			data = Script.GetData(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
			tempModelData.TriLevelLine2ActiveDimLevel.Value = data.Rows[0].Field<byte>(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
		}
	}

	/// <summary>
	/// Performs the read operation of "Enabled" value.
	/// </summary>
	public override void ReadEnabled()
	{
		if (Model.HasEnabled)
		{
			// The script is converted to StepDimmingFeature, and that result is then assigned to a
			// StepDimmingScript variable.
			StepDimmingScript script = (StepDimmingFeature)Script;
			ExecuteReadWriteFunction(() => script.RefreshEnabled(ReadNode), FeatureSet.StepDimming.Enabled);
		}
	}

	/// <summary>
	/// Performs the write operation of "Enabled" value.
	/// </summary>
	public override void WriteEnabled()
	{
		if (Model.HasEnabled)
		{
			StepDimmingScript script = (StepDimmingFeature)Script;
			ExecuteReadWriteFunction(() => script.SetEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.StepDimming.Enabled);
		}
	}

	/// <summary>
	/// Performs the read operation of "Configuration" data values(other than enabled).
	/// </summary>
	public override void ReadConfiguration()
	{
		StepDimmingScript script = (StepDimmingFeature)Script;
		ExecuteReadWriteFunction(() => script.RefreshAll(ReadNode), FeatureSet.StepDimming.Values);
	}

	/// <summary>
	/// Performs the write operation of "Configuration" data values(other than enabled).
	/// </summary>
	public override void WriteConfiguration()
	{
		// The four configuration values are sent together in one write, keyed by the same item
		// names used in files; Enabled is written only through WriteEnabled.
		var values = new Dictionary<string, byte>
		{
			{FeatureSet.StepDimming.Mode, modelData.Mode.Value },
			{FeatureSet.StepDimming.BiLevelActiveDimLevel, modelData.BiLevelActiveDimLevel.Value },
			{FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, modelData.TriLevelLine1ActiveDimLevel.Value },
			{FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, modelData.TriLevelLine2ActiveDimLevel.Value },
		};

		StepDimmingScript script = (StepDimmingFeature)Script;
		ExecuteReadWriteFunction(() => script.SetValues(values, WriteNode), FeatureSet.StepDimming.Values);
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// This method checks whether all the required data parameters for Step Dimming feature are available.
	/// </summary>
	/// <param name="data">Data holder for Step Dimming feature</param>
	/// <param name="modelHasEnabled">Whether Step Dimming feature has enabled or not.</param>
	/// <returns>True if all the data parameters are available, false otherwise.</returns>
	private static bool ValidateFeatureData(FeatureData data, bool modelHasEnabled)
	{
		var requiredItems = new List<string>()
		{
			FeatureSet.StepDimming.BiLevelActiveDimLevel,
			FeatureSet.StepDimming.Mode,
			FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel,
			FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel,
		};

		if (modelHasEnabled)
		{
			requiredItems.Add(FeatureSet.StepDimming.Enabled);
		}

		// Keys are matched exactly, so a file with any required item missing makes loading fail;
		// extra items in the file are ignored.
		return requiredItems.All(data.ItemData.ContainsKey);
	}

	#endregion
}
