/*
 * Moves the single signed-byte TxPower value between the view model, saved feature data and the
 * device script. Loading works on a clone of the model, and saving builds a one-row table under
 * the TxPower item name. Reads and writes are queued on the script under the Values feature name.
 * When the script reports data for that name, the value goes into TempModel, not Model.
 */
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureTxPower;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Utility;

internal class TxPowerDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	private TxPowerViewModelData iModel => (TxPowerViewModelData)base.Model;

	private TxPowerViewModelData iTempModel => (TxPowerViewModelData)base.TempModel;

	public TxPowerDataHandler(FeatureViewModel viewModel)
		: base(viewModel, FeatureSet.TxPower)
	{
	}

	public bool IsDataValidForSaving()
	{
		return base.Model.IsValid;
	}

	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		// The live model is never changed here; a validated clone is returned instead.
		TxPowerViewModelData txPowerViewModelData = (TxPowerViewModelData)iModel.Clone();
		if (allowLoadingConfiguration)
		{
			txPowerViewModelData.SuspendEvents();
			FeatureItemData featureItemData = data.ItemData[FeatureSet.TxPower.TxPower];
			// Only the first row is read, and it is cast straight to sbyte.
			txPowerViewModelData.TxPower.Value = (sbyte)featureItemData.FeatureData.Rows[0][FeatureSet.TxPower.TxPower];
			txPowerViewModelData.ResumeEvents();
		}
		// Validation runs even when allowLoadingConfiguration is false, so the returned clone
		// carries a current IsValid.
		txPowerViewModelData.Validate();
		return txPowerViewModelData;
	}

	public FeatureData GetFeatureData(bool allowSaving)
	{
		FeatureData featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
		// An invalid model raises an error message and still returns a FeatureData with no items,
		// as does allowSaving being false.
		if (!iModel.IsValid)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId), null);
		}
		else
		{
			if (allowSaving)
			{
				DataTable dataTable = new DataTable(FeatureSet.TxPower.TxPower);
				dataTable.Columns.Add(FeatureSet.TxPower.TxPower, typeof(sbyte));
				dataTable.Rows.Add(iModel.TxPower.Value);
				FeatureItemData featureItemData = new FeatureItemData
				{
					ItemName = FeatureSet.TxPower.TxPower,
					FeatureData = dataTable
				};
				featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
			}
		}
		return featureData;
	}

	public override void ReadConfiguration()
	{
		// The cast throws InvalidCastException if the script is not a TxPowerScript.
		TxPowerScript script = (TxPowerScript)base.Script;
		base.ExecuteReadWriteFunction(delegate
		{
			script.RequestNodeRead(ReadNode);
		}, FeatureSet.TxPower.Values);
	}

	public override void WriteConfiguration()
	{
		TxPowerScript script = (TxPowerScript)base.Script;
		byte[] value = new byte[1];
		// The value is narrowed to one byte, so a setting of -5 is sent as 251 in the default
		// unchecked context.
		value[0] = (byte)iModel.TxPower.Value;
		base.ExecuteReadWriteFunction(delegate
		{
			script.RequestNodeWrite(value, WriteNode);
		}, FeatureSet.TxPower.Values);
	}

	public override void HandleFeatureDataReceived(string featureName)
	{
		// Data for other feature names is ignored.
		if (!(featureName == FeatureSet.TxPower.Values))
		{
			return;
		}
		DataTable data = base.Script.GetData(FeatureSet.TxPower.TxPower);
		TxPowerViewModelData iTempModel = this.iTempModel;
		// Only the first row of the script's table is read.
		sbyte value = data.Rows[0].Field<sbyte>(FeatureSet.TxPower.TxPower);
		iTempModel.TxPower.Value = value;
	}
}
