/*
 * Moves motor-control settings for tilt, pan and zoom between a view model, a DataTable used for
 * file storage, and a byte buffer sent through the script. GetFeatureData and SetFeatureData
 * convert the model to and from a three-row table with rows for tilt, pan and zoom in that order.
 * Every reader indexes rows 0, 1 and 2 by that convention. WriteConfiguration packs the current
 * Model into a 30-byte array and hands it to the script, and ReadConfiguration asks the script to
 * read. HandleFeatureDataReceived copies the script's table into TempModel rather than Model.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureMotorControl
{
	public class MotorControlDataHandler : FeatureDataHandlerBase, IFileDataHandler
	{
		#region Constants

		/// <summary>
		/// Shift that takes the high byte of each 16-bit value; together with the 0xFF mask, any
		/// bits above 16 are dropped.
		/// </summary>
		private const int FIRST_BYTE_SHIFT = 8;
		/// <summary>
		/// Added to each signed range limit before it is split into bytes, so the limit becomes
		/// non-negative. For example, a minimum of -500 becomes 31500 (0x7B0C) and is sent as 0x7B,
		/// then 0x0C.
		/// </summary>
		private const int RANGE_OFFSET = 32000;
		#endregion

		#region Constructors
		/// <param name="viewModel">ViewModel instance for this DataHandler</param>
		public MotorControlDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.MotorControl)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Both casts throw if Model or TempModel is not a MotorControlViewModelData, so the base
		/// must hold that model type for this feature.
		/// </summary>
		private MotorControlViewModelData ModelStatic => (MotorControlViewModelData)Model;
		private MotorControlViewModelData TempModelStatic => (MotorControlViewModelData)TempModel;
		#endregion

		#region Methods

		/// IFileDataHandler:
		public bool IsDataValidForSaving()
		{
			// The model decides its own validity; GetFeatureData checks the same flag before
			// writing any values.
			return Model.IsValid;
		}

		public FeatureData GetFeatureData(bool allowSaving)
		{
			// Created before validation so callers always get a FeatureData carrying id, extension
			// and version, even when it holds no item.
			var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

			// An invalid model reports an error and yields the header-only FeatureData instead of
			// throwing.
			if (!ModelStatic.IsValid)
			{
				var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
				InvokeErrorMessage(errorMessage);
				return featureData; // Return data item existing, but without data
			}
			// When allowSaving is false, the result is also header-only.
			if (allowSaving)
			{
				// Creates and adds item to ItemData
				var dataTable = new DataTable(FeatureSet.MotorControl.Values);
				// Each axis has seven columns: the enable flag as a bool and six int values.
				// SetFeatureData and HandleFeatureDataReceived look them up by these same column
				// names.
				dataTable.Columns.Add(Strings.ro, typeof(bool));
				dataTable.Columns.Add(Strings.sl, typeof(int));
				dataTable.Columns.Add(Strings.sj, typeof(int));
				dataTable.Columns.Add(Strings.rp, typeof(int));
				dataTable.Columns.Add(Strings.sm, typeof(int));
				dataTable.Columns.Add(Strings.sk, typeof(int));
				dataTable.Columns.Add(Strings.rn, typeof(int));
				// Row 0 is tilt; the loaders depend on this row order.
				dataTable.Rows.Add(
					ModelStatic.EnableTilt.Value,
					ModelStatic.MinTiltRange.Value,
					ModelStatic.MaxTiltRange.Value,
					ModelStatic.TiltFullRangeSteps.Value,
					ModelStatic.MinTiltSpeed.Value,
					ModelStatic.MaxTiltSpeed.Value,
					ModelStatic.CurrentTiltSpeed.Value);
				// Row 1 is pan.
				dataTable.Rows.Add(
					ModelStatic.EnablePan.Value,
					ModelStatic.MinPanRange.Value,
					ModelStatic.MaxPanRange.Value,
					ModelStatic.PanFullRangeSteps.Value,
					ModelStatic.MinPanSpeed.Value,
					ModelStatic.MaxPanSpeed.Value,
					ModelStatic.CurrentPanSpeed.Value);
				// Row 2 is zoom.
				dataTable.Rows.Add(
					ModelStatic.EnableZoom.Value,
					ModelStatic.MinZoomRange.Value,
					ModelStatic.MaxZoomRange.Value,
					ModelStatic.ZoomFullRangeSteps.Value,
					ModelStatic.MinZoomSpeed.Value,
					ModelStatic.MaxZoomSpeed.Value,
					ModelStatic.CurrentZoomSpeed.Value);
				FeatureItemData itemData = new FeatureItemData
				{
					ItemName = FeatureSet.MotorControl.Values,
					FeatureData = dataTable
				};
				// Keyed by item name, which SetFeatureData checks for before loading.
				featureData.ItemData.Add(itemData.ItemName, itemData);
			}
			return featureData;
		}

		public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
		{
			// Works on a clone, so the live Model stays untouched and the caller decides whether
			// to apply the returned model.
			var result = (MotorControlViewModelData)Model.Clone();
			// When configuration loading is off, the clone of the current model is only validated
			// and returned.
			if (allowLoadingConfiguration)
			{
				if (!data.ItemData.ContainsKey(FeatureSet.MotorControl.Values))
				{
					var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
					InvokeErrorMessage(errorMessage);
					// A missing item reports an error and returns null, so no partly loaded model
					// is returned.
					return null;
				}
				var itemData = data.ItemData[FeatureSet.MotorControl.Values];
				// Each value is read by a fixed row index (0 tilt, 1 pan, 2 zoom) and a column
				// name, then unboxed directly. A table with fewer than three rows, or a column of
				// another type, throws.
				result.EnableZoom.Value = (bool)itemData.FeatureData.Rows[2][Strings.ro];
				result.MinZoomRange.Value = (int)itemData.FeatureData.Rows[2][Strings.sl];
				result.MaxZoomSpeed.Value = (int)itemData.FeatureData.Rows[2][Strings.sk];
				result.MaxTiltSpeed.Value = (int)itemData.FeatureData.Rows[0][Strings.sk];
				result.TiltFullRangeSteps.Value = (int)itemData.FeatureData.Rows[0][Strings.rp];
				result.MaxZoomRange.Value = (int)itemData.FeatureData.Rows[2][Strings.sj];
				result.EnablePan.Value = (bool)itemData.FeatureData.Rows[1][Strings.ro];
				result.CurrentTiltSpeed.Value = (int)itemData.FeatureData.Rows[0][Strings.rn];
				result.MinTiltSpeed.Value = (int)itemData.FeatureData.Rows[0][Strings.sm];
				result.MinPanSpeed.Value = (int)itemData.FeatureData.Rows[1][Strings.sm];
				result.MaxTiltRange.Value = (int)itemData.FeatureData.Rows[0][Strings.sj];
				result.PanFullRangeSteps.Value = (int)itemData.FeatureData.Rows[1][Strings.rp];
				result.MaxPanSpeed.Value = (int)itemData.FeatureData.Rows[1][Strings.sk];
				result.MaxPanRange.Value = (int)itemData.FeatureData.Rows[1][Strings.sj];
				result.CurrentPanSpeed.Value = (int)itemData.FeatureData.Rows[1][Strings.rn];
				result.ZoomFullRangeSteps.Value = (int)itemData.FeatureData.Rows[2][Strings.rp];
				result.MinTiltRange.Value = (int)itemData.FeatureData.Rows[0][Strings.sl];
				result.MinZoomSpeed.Value = (int)itemData.FeatureData.Rows[2][Strings.sm];
				result.MinPanRange.Value = (int)itemData.FeatureData.Rows[1][Strings.sl];
				result.EnableTilt.Value = (bool)itemData.FeatureData.Rows[0][Strings.ro];
				result.CurrentZoomSpeed.Value = (int)itemData.FeatureData.Rows[2][Strings.rn];
			}
			// Validation runs on every returned model, so its IsValid reflects the loaded values.
			result.Validate();
			return result;
		}

		public override void ReadConfiguration()
		{
			// The read runs through the base helper, tagged with this feature's name.
			ExecuteReadWriteFunction(ReadConfigurationAsync, FeatureSet.MotorControl.Values);
		}
		private void ReadConfigurationAsync()
		{
			var motorScript = (MotorControlScriptV1)Script;
			// The script performs the read with the ReadNode supplied by the base class.
			motorScript.ReadValues(ReadNode);
		}

		public override void WriteConfiguration()
		{
			// Only the range limits get the offset; full-range steps and speeds are packed without
			// it.
			int tiltMinD = ModelStatic.MinTiltRange.Value + RANGE_OFFSET;
			int tiltMaxD = ModelStatic.MaxTiltRange.Value + RANGE_OFFSET;

			int panMinD = ModelStatic.MinPanRange.Value + RANGE_OFFSET;
			int panMaxD = ModelStatic.MaxPanRange.Value + RANGE_OFFSET;

			int zoomMinD = ModelStatic.MinZoomRange.Value + RANGE_OFFSET;
			int zoomMaxD = ModelStatic.MaxZoomRange.Value + RANGE_OFFSET;

			// The first byte of the block comes from EnableTilt alone.
			byte tiltAndPanEnabled = (byte)(ModelStatic.EnableTilt.Value ? 1 : 0);
			// Takes the low byte here and the high byte on the next line; with tiltMinD at 31500
			// they are 0x0C and 0x7B.
			byte panTiltMinD1 = (byte)(tiltMinD & 0xFF);
			byte panTiltMinD2 = (byte)(((tiltMinD >> FIRST_BYTE_SHIFT) & 0xFF));

			byte panTiltMaxD1 = (byte)(tiltMaxD & 0xFF);
			byte panTiltMaxD2 = (byte)(((tiltMaxD >> FIRST_BYTE_SHIFT) & 0xFF));


			// Steps are split the same way but without the offset, so 1000 gives 0xE8 as the low
			// byte and 0x03 as the high byte.
			byte tiltPosition1 = (byte)(ModelStatic.TiltFullRangeSteps.Value & 0xFF);
			byte tiltPosition2 = (byte)((ModelStatic.TiltFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xFF);

			byte panEnabled = (byte)(ModelStatic.EnablePan.Value ? 1 : 0);

			byte panPositionD1 = (byte)(panMinD & 0xFF);
			byte panPositionD2 = (byte)(((panMinD >> FIRST_BYTE_SHIFT) & 0xFF));
			byte panMaxRangeD1 = (byte)(panMaxD & 0xFF);
			byte panMaxRangeD2 = (byte)(((panMaxD >> FIRST_BYTE_SHIFT) & 0xFF));

			byte panPosition1 = (byte)(ModelStatic.PanFullRangeSteps.Value & 0xFF);
			byte panPosition2 = (byte)((ModelStatic.PanFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xFF);

			byte zoomEnabled = (byte)(ModelStatic.EnableZoom.Value ? 1 : 0);

			byte zoomMinD1 = (byte)(zoomMinD & 0xFF);
			byte zoomMinD2 = (byte)(((zoomMinD >> FIRST_BYTE_SHIFT) & 0xFF));

			byte zoomMaxD1 = (byte)(zoomMaxD & 0xFF);
			byte zoomMaxD2 = (byte)(((zoomMaxD >> FIRST_BYTE_SHIFT) & 0xFF));

			byte zoomPosition1 = (byte)(ModelStatic.ZoomFullRangeSteps.Value & 0xFF);
			byte zoomPosition2 = (byte)((ModelStatic.ZoomFullRangeSteps.Value >> FIRST_BYTE_SHIFT) & 0xFF);

			// The buffer holds 30 bytes, ten per axis in tilt, pan, zoom order. Each axis has its
			// enable flag, min range high/low, max range high/low and full-range steps high/low,
			// then min, max and current speed as single bytes. Each 16-bit value is written high
			// byte first.
			byte[] data =
				{
					tiltAndPanEnabled,
					panTiltMinD2,
					panTiltMinD1,
					panTiltMaxD2,
					panTiltMaxD1,
					tiltPosition2,
					tiltPosition1,
					(byte)ModelStatic.MinTiltSpeed.Value,
					(byte)ModelStatic.MaxTiltSpeed.Value,
					(byte)ModelStatic.CurrentTiltSpeed.Value,
					panEnabled,
					panPositionD2,
					panPositionD1,
					panMaxRangeD2,
					panMaxRangeD1,
					panPosition2,
					panPosition1,
					(byte)ModelStatic.MinPanSpeed.Value,
					(byte)ModelStatic.MaxPanSpeed.Value,
					(byte)ModelStatic.CurrentPanSpeed.Value,
					zoomEnabled,
					zoomMinD2,
					zoomMinD1,
					zoomMaxD2,
					zoomMaxD1,
					zoomPosition2,
					zoomPosition1,
					(byte)ModelStatic.MinZoomSpeed.Value,
					(byte)ModelStatic.MaxZoomSpeed.Value,
					(byte)ModelStatic.CurrentZoomSpeed.Value,
				};

			// The buffer is built from Model before this call and captured by the lambda, so later
			// model edits do not change what is written.
			var motorScript = (MotorControlScriptV1)Script;
			ExecuteReadWriteFunction(() => motorScript.WriteValues(data, WriteNode), FeatureSet.MotorControl.Values);
		}

		public override void HandleFeatureDataReceived(string featureName)
		{
			// Notifications for other feature names are ignored.
			if (featureName == FeatureSet.MotorControl.Values)
			{
				// This table is indexed with the same three-row, seven-column layout that
				// GetFeatureData produces.
				var values = Script.GetData(featureName);

				// Values go into TempModel, not Model, exactly as they appear in the table; this
				// method subtracts no offset.
				TempModelStatic.CurrentTiltSpeed.Value = (int)values.Rows[0][Strings.rn];
				TempModelStatic.ZoomFullRangeSteps.Value = (int)values.Rows[2][Strings.rp];
				TempModelStatic.MaxZoomRange.Value = (int)values.Rows[2][Strings.sj];
				TempModelStatic.MaxTiltRange.Value = (int)values.Rows[0][Strings.sj];
				TempModelStatic.MinZoomSpeed.Value = (int)values.Rows[2][Strings.sm];
				TempModelStatic.MinTiltRange.Value = (int)values.Rows[0][Strings.sl];
				TempModelStatic.MinPanSpeed.Value = (int)values.Rows[1][Strings.sm];
				TempModelStatic.MaxTiltSpeed.Value = (int)values.Rows[0][Strings.sk];
				TempModelStatic.MinZoomRange.Value = (int)values.Rows[2][Strings.sl];
				TempModelStatic.MaxPanSpeed.Value = (int)values.Rows[1][Strings.sk];
				TempModelStatic.TiltFullRangeSteps.Value = (int)values.Rows[0][Strings.rp];
				TempModelStatic.MinPanRange.Value = (int)values.Rows[1][Strings.sl];
				TempModelStatic.MaxPanRange.Value = (int)values.Rows[1][Strings.sj];
				TempModelStatic.PanFullRangeSteps.Value = (int)values.Rows[1][Strings.rp];
				TempModelStatic.MaxZoomSpeed.Value = (int)values.Rows[2][Strings.sk];
				TempModelStatic.MinTiltSpeed.Value = (int)values.Rows[0][Strings.sm];
				TempModelStatic.CurrentPanSpeed.Value = (int)values.Rows[1][Strings.rn];
				TempModelStatic.EnableZoom.Value = (bool)values.Rows[2][Strings.ro];
				TempModelStatic.EnableTilt.Value = (bool)values.Rows[0][Strings.ro];
				TempModelStatic.EnablePan.Value = (bool)values.Rows[1][Strings.ro];
				TempModelStatic.CurrentZoomSpeed.Value = (int)values.Rows[2][Strings.rn];
			}
		}
		#endregion
	}
}
