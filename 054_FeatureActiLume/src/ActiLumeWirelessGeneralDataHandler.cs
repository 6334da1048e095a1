/*
 * Moves the ActiLume wireless general settings between the view model, a saved file made of two
 * named DataTables ("Values" and "BurnIn"), and the device script. GetFeatureData builds those
 * tables from Model. SetFeatureData reads them back into a validated clone, leaving Model itself
 * unchanged. ReadConfiguration queues two device reads, and HandleFeatureDataReceived stores their
 * results in TempModel rather than Model. WriteConfiguration queues the settings write and the
 * burn-in write from Model. The column names written when saving must match the names read when
 * loading.
 */
using System.Data;

internal class ActiLumeWirelessGeneralDataHandler : FeatureGenerics.DataHandler.FeatureDataHandlerBase, FeatureGenerics.DataHandler.IFileDataHandler
{
	/// <summary>
	/// Data views Model and TempData views TempModel, both typed as the feature's view-model data;
	/// the casts throw if the base class holds another type.
	/// </summary>
	private FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData Data => (FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData)base.Model;

	private FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData TempData => (FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData)base.TempModel;

	public ActiLumeWirelessGeneralDataHandler(FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModel viewModel)
		: base((FeatureGenerics.ViewModel.FeatureViewModel)viewModel, (Utility.IFeatures)Utility.FeatureSet.ActiLumeWirelessGeneral)
	{
	}

	public bool IsDataValidForSaving()
	{
		return ((FeatureGenerics.ViewModel.FeatureViewModel)base.Model).IsValid;
	}

	public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
	{
		FeatureGenerics.DataHandler.FeatureData featureData = new FeatureGenerics.DataHandler.FeatureData(base.FeatureId, ((FeatureGenerics.ViewModel.FeatureViewModel)base.Model).FeatureIdExtension, ((FeatureGenerics.ViewModel.FeatureViewModel)base.Model).FeatureVersion);
		// An invalid model still yields a FeatureData, but one whose ItemData is empty, so callers
		// get no tables rather than null.
		if (!((FeatureGenerics.ViewModel.FeatureViewModel)base.Model).IsValid)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, (object)base.FeatureId), null);
			return featureData;
		}
		FeatureGenerics.DataHandler.FeatureItemData featureItemData = new FeatureGenerics.DataHandler.FeatureItemData();
		// The Values table holds exactly one row of four int columns; Region and
		// CalibratedSetpoint, which a device read fills in, are not written to the file.
		featureItemData.ItemName = Utility.FeatureSet.ActiLumeWirelessGeneral.Values;
		featureItemData.FeatureData = new DataTable(Utility.FeatureSet.ActiLumeWirelessGeneral.Values);
		featureItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessGeneral.Mode, typeof(int));
		featureItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessGeneral.IrChannel, typeof(int));
		featureItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessGeneral.SetpointCorrectionFactor, typeof(int));
		featureItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessGeneral.OccupancyModeOverride, typeof(int));
		featureItemData.FeatureData.Rows.Add(Data.Mode.Value, Data.IrChannel.Value, Data.SetpointCorrectionFactor.Value, Data.OccupancyModeOverride.Value);
		featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
		featureItemData = new FeatureGenerics.DataHandler.FeatureItemData();
		// Burn-in is kept in its own one-row table with a single bool column named like the table.
		featureItemData.ItemName = Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn;
		featureItemData.FeatureData = new DataTable(Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn);
		featureItemData.FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn, typeof(bool));
		featureItemData.FeatureData.Rows.Add(Data.BurnIn.Value);
		featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
		return featureData;
	}

	public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		FeatureGenerics.DataHandler.FeatureItemData valuesItemData;
		FeatureGenerics.DataHandler.FeatureItemData burnInItemData;
		// Only the Values key is checked, yet BurnIn is indexed directly below, so a loadable file
		// must contain both tables.
		if (data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeWirelessGeneral.Values))
		{
			// Values go into a clone, so the live Model stays untouched until the caller takes up
			// the returned view model.
			FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData actiLumeWirelessGeneralViewModelData = (FeatureActiLume.ViewModel.ActiLumeWirelessGeneralViewModelData)((FeatureGenerics.ViewModel.FeatureViewModel)base.Model).Clone();
			valuesItemData = data.ItemData[Utility.FeatureSet.ActiLumeWirelessGeneral.Values];
			burnInItemData = data.ItemData[Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn];
			// Each value comes from the first row; Field<int> throws if a cell holds DBNull or the
			// column is missing.
			actiLumeWirelessGeneralViewModelData.Mode.Value = valuesItemData.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.Mode);
			actiLumeWirelessGeneralViewModelData.IrChannel.Value = valuesItemData.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.IrChannel);
			actiLumeWirelessGeneralViewModelData.SetpointCorrectionFactor.Value = valuesItemData.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.SetpointCorrectionFactor);
			actiLumeWirelessGeneralViewModelData.OccupancyModeOverride.Value = valuesItemData.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.OccupancyModeOverride);
			actiLumeWirelessGeneralViewModelData.BurnIn.Value = burnInItemData.FeatureData.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn);
			((FeatureGenerics.ViewModel.FeatureViewModel)actiLumeWirelessGeneralViewModelData).Validate();
			return actiLumeWirelessGeneralViewModelData;
		}
		// A missing Values table is reported and signalled by a null return.
		base.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, (object)base.FeatureId), null);
		return null;
	}

	public override void ReadConfiguration()
	{
		WirelessGeneralFeature actilumeScript = (WirelessGeneralFeature)base.Script;
		// Each queued read is wrapped with the item name it concerns; these are the same two names
		// HandleFeatureDataReceived branches on.
		base.ExecuteReadWriteFunction(delegate
		{
			actilumeScript.QueueGeneralRead(ReadNode);
		}, Utility.FeatureSet.ActiLumeWirelessGeneral.Values);
		base.ExecuteReadWriteFunction(delegate
		{
			actilumeScript.QueueCommandRead(ReadNode);
		}, Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn);
	}

	public override void WriteConfiguration()
	{
		WirelessGeneralFeature actilumeScript = (WirelessGeneralFeature)base.Script;
		base.ExecuteReadWriteFunction(delegate
		{
			// CreateWirelessGeneralData runs inside the delegate, so it takes the Model values
			// current when the function executes.
			actilumeScript.ValidateAndQueueSettings(CreateWirelessGeneralData(), WriteNode);
		}, Utility.FeatureSet.ActiLumeWirelessGeneral.Values);
		base.ExecuteReadWriteFunction(delegate
		{
			actilumeScript.QueueBurnInWrite(Data.BurnIn.Value, WriteNode);
		}, Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn);
	}

	public override void HandleFeatureDataReceived(string featureName)
	{
		// Results go into TempData, not Data, so device values are staged apart from what the user
		// is editing; names other than the two known ones are fetched but ignored.
		DataTable data = base.Script.GetData(featureName);
		if (featureName == Utility.FeatureSet.ActiLumeWirelessGeneral.Values)
		{
			TempData.Region.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.Region);
			TempData.Mode.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.Mode);
			TempData.CalibratedSetpoint.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.CalibratedSetpoint);
			TempData.IrChannel.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.IrChannel);
			TempData.SetpointCorrectionFactor.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.SetpointCorrectionFactor);
			TempData.OccupancyModeOverride.Value = data.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessGeneral.OccupancyModeOverride);
		}
		else if (featureName == Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn)
		{
			TempData.BurnIn.Value = data.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeWirelessGeneral.BurnIn);
		}
	}

	private FeatureActiLume.Scripts.ActiLumeWirelessGeneralData CreateWirelessGeneralData()
	{
		return new FeatureActiLume.Scripts.ActiLumeWirelessGeneralData
		{
			CalibratedSetpointOverride = (Data.AvailableModes.Count > 0),
			Mode = Data.Mode.Value,
			IrChannel = Data.IrChannel.Value,
			SetpointCorrectionFactor = Data.SetpointCorrectionFactor.Value,
			OccupancyModeOverride = Data.OccupancyModeOverride.Value
		};
	}
}
