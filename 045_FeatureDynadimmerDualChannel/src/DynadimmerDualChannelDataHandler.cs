/*
 * Moves a dual-channel dynadimmer feature's settings between a view-model, saved feature files and
 * a device script. GetFeatureData turns the current model into named DataTables for saving.
 * SetFeatureData checks a loaded FeatureData and copies it into a clone of the model. The Read
 * methods queue device reads through the script, and HandleFeatureDataReceived later copies each
 * result into the temporary model. The Write methods push the current model to the write node.
 * Each device step runs through ExecuteReadWriteFunction, keyed by a
 * FeatureSet.DynadimmerDualChannel item name; the read callbacks use the same names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
/// Handles both file and device access for one feature. Reads land in TempModel, while file saving
/// and device writes use Model.
/// </summary>
internal class DynadimmerDualChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
	/// <summary>
	/// Subscribes to the view-model's demo power-level event, so moving the demo level sends a
	/// light level straight to the device (see HandlePowerLevelChange).
	/// </summary>
	public DynadimmerDualChannelDataHandler(DynadimmerDualChannelViewModel viewModel)
		: base((FeatureViewModel)viewModel, FeatureSet.DynadimmerDualChannel)
	{
		viewModel.DemoPowerLevelChanged += HandlePowerLevelChange;
	}

	private DynadimmerDualChannelViewModelData ViewModelData => (DynadimmerDualChannelViewModelData)base.Model;

	private DynadimmerDualChannelViewModelData TempViewModelData => (DynadimmerDualChannelViewModelData)base.TempModel;

	public bool IsDataValidForSaving()
	{
		return base.Model.IsValid;
	}

	/// <summary>
	/// When the model is invalid, an error is reported and a FeatureData with no items is returned.
	/// When allowSaving is false, the empty FeatureData is returned with no error. Otherwise it
	/// always holds ChannelOneScenes, ChannelTwoScenes, TimeBased and MidnightLine, plus Enabled
	/// and Override when the model supports them. SetFeatureData's checks expect this same item
	/// set.
	/// </summary>
	public FeatureData GetFeatureData(bool allowSaving)
	{
		FeatureData featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
		if (!ViewModelData.IsValid)
		{
			string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);
			base.InvokeErrorMessage(message, null);
			return featureData;
		}
		if (!allowSaving)
		{
			return featureData;
		}
		if (ViewModelData.HasEnabled)
		{
			DataTable dataTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
			dataTable.Columns.Add(FeatureSet.DynadimmerDualChannel.Enabled, typeof(bool));
			dataTable.Rows.Add(ViewModelData.FeatureEnabled);
			FeatureItemData featureItemData = new FeatureItemData
			{
				ItemName = FeatureSet.DynadimmerDualChannel.Enabled,
				FeatureData = dataTable
			};
			featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
		}
		// Each scene row holds hour, minute, dim level and fade time, in the order of
		// Schedule.Parameters.
		DataTable channelOneScenesTable = CreateChannelOneScenes(ViewModelData);
		FeatureItemData channelOneScenesItem = new FeatureItemData
		{
			ItemName = FeatureSet.DynadimmerDualChannel.ChannelOneScenes,
			FeatureData = channelOneScenesTable
		};
		featureData.ItemData.Add(channelOneScenesItem.ItemName, channelOneScenesItem);
		DataTable channelTwoScenesTable = CreateChannelTwoScenes(ViewModelData);
		FeatureItemData channelTwoScenesItem = new FeatureItemData
		{
			ItemName = FeatureSet.DynadimmerDualChannel.ChannelTwoScenes,
			FeatureData = channelTwoScenesTable
		};
		featureData.ItemData.Add(channelTwoScenesItem.ItemName, channelTwoScenesItem);
		DataTable timeBasedTable = new DataTable(FeatureSet.DynadimmerDualChannel.TimeBased);
		timeBasedTable.Columns.Add(FeatureSet.DynadimmerDualChannel.TimeBased, typeof(bool));
		timeBasedTable.Rows.Add(ViewModelData.TimeBased.Value);
		FeatureItemData timeBasedItem = new FeatureItemData
		{
			ItemName = FeatureSet.DynadimmerDualChannel.TimeBased,
			FeatureData = timeBasedTable
		};
		featureData.ItemData.Add(timeBasedItem.ItemName, timeBasedItem);
		DataTable midnightLineTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
		midnightLineTable.Columns.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, typeof(int));
		midnightLineTable.Rows.Add(ViewModelData.MidnightOffset.Value);
		FeatureItemData midnightLineItem = new FeatureItemData
		{
			ItemName = FeatureSet.DynadimmerDualChannel.MidnightLine,
			FeatureData = midnightLineTable
		};
		featureData.ItemData.Add(midnightLineItem.ItemName, midnightLineItem);
		if (ViewModelData.HasOverride)
		{
			DataTable overrideTable = new DataTable(FeatureSet.DynadimmerDualChannel.Override);
			overrideTable.Columns.Add(FeatureSet.DynadimmerDualChannel.Override, typeof(bool));
			overrideTable.Rows.Add(ViewModelData.OverrideEnabled.Value);
			FeatureItemData overrideItem = new FeatureItemData
			{
				ItemName = FeatureSet.DynadimmerDualChannel.Override,
				FeatureData = overrideTable
			};
			featureData.ItemData.Add(overrideItem.ItemName, overrideItem);
		}
		return featureData;
	}

	/// <summary>
	/// Works on a clone of Model, so a failed load returns null and leaves the current model
	/// untouched. The checks run in a fixed order. TryInit must come first, because TryReadValues
	/// and TryUpdateModel index ItemData without checking keys.
	/// </summary>
	public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
	{
		if (!TryInit(data))
		{
			string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId);
			base.InvokeErrorMessage(message, null);
			return null;
		}
		DynadimmerDualChannelViewModelData dynadimmerDualChannelViewModelData = (DynadimmerDualChannelViewModelData)base.Model.Clone();
		if (!TryReadEnabled(data, dynadimmerDualChannelViewModelData))
		{
			string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId);
			base.InvokeErrorMessage(message, null);
			return null;
		}
		if (!TryReadOverride(data, dynadimmerDualChannelViewModelData))
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return null;
		}
		// The first overload checks that the file matches this device. The second copies the
		// Enabled flag only when allowLoadingEnabled is true. Each one reports its own error, so
		// no message is raised here.
		if (!TryReadValues(data, dynadimmerDualChannelViewModelData) || !TryReadValues(allowLoadingEnabled, data, dynadimmerDualChannelViewModelData))
		{
			return null;
		}
		// When allowLoadingConfiguration is false, the clone keeps the current configuration, and
		// only the Enabled flag may have changed.
		TryUpdateModel(allowLoadingConfiguration, data, dynadimmerDualChannelViewModelData);
		dynadimmerDualChannelViewModelData.InitTimeBasedValue();
		dynadimmerDualChannelViewModelData.Validate();
		return dynadimmerDualChannelViewModelData;
	}

	/// <summary>
	/// Queues reads of min dim level, midnight line and both channels' scenes. TimeBased is read
	/// only for the Ignore time-base type, and Override only when the model has it. The data
	/// arrives later through HandleFeatureDataReceived.
	/// </summary>
	public override void ReadConfiguration()
	{
		DynadimmerDualChannelScript script = (DynadimmerDualChannelScript)base.Script;
		ExecuteReadWriteFunction(delegate
		{
			script.UpdateMinDimLevel(base.ReadNode);
		}, FeatureSet.DynadimmerDualChannel.MinDimLevel);
		ExecuteReadWriteFunction(delegate
		{
			script.UpdateMidnightLine(base.ReadNode);
		}, FeatureSet.DynadimmerDualChannel.MidnightLine);
		ExecuteReadWriteFunction(delegate
		{
			script.UpdateChannelOneScenes(base.ReadNode, ViewModelData.MaxNumberOfScenes);
		}, FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
		ExecuteReadWriteFunction(delegate
		{
			script.UpdateChannelTwoScenes(base.ReadNode, ViewModelData.MaxNumberOfScenes);
		}, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
		if (ViewModelData.TimeBasedType == DynadimTimeBased.Ignore)
		{
			ExecuteReadWriteFunction(delegate
			{
				script.UpdateTimeBased(base.ReadNode);
			}, FeatureSet.DynadimmerDualChannel.TimeBased);
		}
		if (!ViewModelData.HasOverride)
		{
			return;
		}
		// The override call exists only on DynadimmerDualChannelFeature, so any other script type
		// with an override model throws InvalidCastException instead of skipping the step.
		if (!(base.Script is DynadimmerDualChannelFeature scriptV1))
		{
			throw new InvalidCastException(string.Format(Strings.LocalizedText10, typeof(DynadimmerDualChannelFeature)));
		}
		ExecuteReadWriteFunction(delegate
		{
			scriptV1.ApplyOverrideState(base.ReadNode);
		}, FeatureSet.DynadimmerDualChannel.Override);
	}

	/// <summary>
	/// Unlike ReadConfiguration, this silently does nothing when the script is not a
	/// DynadimmerDualChannelFeature.
	/// </summary>
	public override void ReadEnabled()
	{
		if (base.Model.HasEnabled && base.Script is DynadimmerDualChannelFeature scriptV1)
		{
			ExecuteReadWriteFunction(delegate
			{
				scriptV1.QueueEnabledRead(base.ReadNode);
			}, FeatureSet.DynadimmerDualChannel.Enabled);
		}
	}

	/// <summary>
	/// Writes the midnight line, both scene lists and, when applicable, TimeBased and Override. Min
	/// dim level is only read here and is never written.
	/// </summary>
	public override void WriteConfiguration()
	{
		DynadimmerDualChannelScript script = (DynadimmerDualChannelScript)base.Script;
		ExecuteReadWriteFunction(delegate
		{
			script.UpdateMidnightLineValue(ViewModelData.MidnightOffset.Value, base.WriteNode);
		}, FeatureSet.DynadimmerDualChannel.MidnightLine);
		ExecuteReadWriteFunction(delegate
		{
			script.ApplyChannelOneScenes(CreateScriptScenes(ViewModelData), base.WriteNode, ViewModelData.MaxNumberOfScenes);
		}, FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
		ExecuteReadWriteFunction(delegate
		{
			script.ApplyChannelTwoScenes(CreateScriptSceneTwos(ViewModelData), base.WriteNode, ViewModelData.MaxNumberOfScenes);
		}, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
		if (ViewModelData.TimeBasedType == DynadimTimeBased.Ignore)
		{
			ExecuteReadWriteFunction(delegate
			{
				script.UpdateTimeBasedMode(ViewModelData.TimeBased.Value, base.WriteNode);
			}, FeatureSet.DynadimmerDualChannel.TimeBased);
		}
		if (!ViewModelData.HasOverride)
		{
			return;
		}
		if (!(base.Script is DynadimmerDualChannelFeature scriptV1))
		{
			throw new InvalidCastException(string.Format(Strings.LocalizedText10, typeof(DynadimmerDualChannelFeature)));
		}
		ExecuteReadWriteFunction(delegate
		{
			scriptV1.ApplyOverrideMode(ViewModelData.OverrideEnabled.Value, base.WriteNode);
		}, FeatureSet.DynadimmerDualChannel.Override);
	}

	public override void WriteEnabled()
	{
		if (base.Model.HasEnabled)
		{
			// A direct cast, so a script of another type throws InvalidCastException here.
			DynadimmerDualChannelFeature dynadimMultiChannelScript = (DynadimmerDualChannelFeature)base.Script;
			ExecuteReadWriteFunction(delegate
			{
				dynadimMultiChannelScript.ApplyEnabledState(ViewModelData.FeatureEnabled, base.WriteNode);
			}, FeatureSet.DynadimmerDualChannel.Enabled);
		}
	}

	/// <summary>
	/// Called once per read item, by name, and copies the script's result into TempModel. The
	/// scalar items read Rows[0] without checking the row count.
	/// </summary>
	public override void HandleFeatureDataReceived(string featureName)
	{
		DataTable dataTable = base.Script.GetData(featureName);
		if (featureName == FeatureSet.DynadimmerDualChannel.Enabled)
		{
			TempViewModelData.FeatureEnabled = (bool)dataTable.Rows[0][FeatureSet.DynadimmerDualChannel.Enabled];
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.MidnightLine)
		{
			TempViewModelData.MidnightOffset.Value = dataTable.Rows[0].Field<int>(FeatureSet.DynadimmerDualChannel.MidnightLine);
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.MinDimLevel)
		{
			TempViewModelData.MinDimLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.DynadimmerDualChannel.MinDimLevel);
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.ChannelOneScenes)
		{
			// The copy is renamed to the channel's item name. The renamed table is what gets
			// parsed and validated, so the script's own table is left unchanged.
			DataTable data = dataTable.Copy();
			data.TableName = FeatureSet.DynadimmerDualChannel.ChannelOneScenes;
			TempViewModelData.Schedule.Copy(ParseChannelOneScenes(data));
			// This is a plain assignment, not an OR. When both channels are read, the flag
			// reflects whichever scenes table arrived last.
			base.RecoverableErrorDetectedDuringRead = !IsProgramMemoryDataValid(data);
			SortSchedule();
			if (ViewModelData.TimeBasedType != DynadimTimeBased.Ignore)
			{
				dataTable = base.Script.GetData(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes);
				if (dataTable != null && dataTable.Rows.Count > 0)
				{
					// Both channel branches write the same NumberOfScenes property. The second
					// channel received overwrites the value from the first.
					TempViewModelData.NumberOfScenes = dataTable.Rows[0].Field<int>(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes);
				}
			}
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.ChannelTwoScenes)
		{
			DataTable channelTwoData = dataTable.Copy();
			channelTwoData.TableName = FeatureSet.DynadimmerDualChannel.ChannelTwoScenes;
			TempViewModelData.ScheduleTwo.Copy(ParseChannelTwoScenes(channelTwoData));
			base.RecoverableErrorDetectedDuringRead = !IsProgramMemoryDataValid(channelTwoData);
			SortScheduleTwo();
			if (ViewModelData.TimeBasedType != DynadimTimeBased.Ignore)
			{
				dataTable = base.Script.GetData(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes);
				if (dataTable != null && dataTable.Rows.Count > 0)
				{
					TempViewModelData.NumberOfScenes = dataTable.Rows[0].Field<int>(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes);
				}
			}
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.TimeBased)
		{
			TempViewModelData.TimeBased.Value = dataTable.Rows[0].Field<bool>(FeatureSet.DynadimmerDualChannel.TimeBased);
			// Re-derives the time-base state on the temp model right after the raw flag changes.
			// SetFeatureData makes the same call after loading.
			TempViewModelData.InitTimeBasedValue();
		}
		else if (featureName == FeatureSet.DynadimmerDualChannel.Override)
		{
			TempViewModelData.OverrideEnabled.Value = dataTable.Rows[0].Field<bool>(FeatureSet.DynadimmerDualChannel.Override);
		}
	}

	/// <summary>
	/// Compares the scenes as read with the same scenes ordered by hour, then minute. If any
	/// position differs, ChannelOneActive is set and the list is emptied. For example, reads of
	/// 22:00, 06:00 give sorted 06:00, 22:00, so the flag is set and Schedule is cleared. An empty
	/// or already-ordered list leaves the flag false.
	/// </summary>
	private void SortSchedule()
	{
		List<DynadimmerDualChannelScene> readScenes = TempViewModelData.Schedule.Parameters.ToList();
		// OrderBy is a stable sort, so scenes with equal times keep their read order and do not
		// count as out of order.
		List<DynadimmerDualChannelScene> sortedScenes = TempViewModelData.Schedule.Parameters.OrderBy((DynadimmerDualChannelScene x) => x.Time.Value.Hour).ThenBy((DynadimmerDualChannelScene x) => x.Time.Value.Minute).ToList();
		bool outOfOrder = false;
		for (int i = 0; i < sortedScenes.Count; i++)
		{
			outOfOrder |= !sortedScenes[i].Equals(readScenes[i]);
		}
		TempViewModelData.ChannelOneActive = outOfOrder;
		if (TempViewModelData.ChannelOneActive)
		{
			TempViewModelData.Schedule.Parameters.Clear();
		}
	}

	/// <summary>
	/// Same check as SortSchedule, applied to ScheduleTwo and ChannelTwoActive.
	/// </summary>
	private void SortScheduleTwo()
	{
		List<DynadimmerDualChannelScene> readScenes = TempViewModelData.ScheduleTwo.Parameters.ToList();
		List<DynadimmerDualChannelScene> sortedScenes = TempViewModelData.ScheduleTwo.Parameters.OrderBy((DynadimmerDualChannelScene x) => x.Time.Value.Hour).ThenBy((DynadimmerDualChannelScene x) => x.Time.Value.Minute).ToList();
		bool outOfOrder = false;
		for (int i = 0; i < sortedScenes.Count; i++)
		{
			outOfOrder |= !sortedScenes[i].Equals(readScenes[i]);
		}
		TempViewModelData.ChannelTwoActive = outOfOrder;
		if (TempViewModelData.ChannelTwoActive)
		{
			TempViewModelData.ScheduleTwo.Parameters.Clear();
		}
	}

	/// <summary>
	/// Returns true with no change when loading Enabled is not allowed or the model has no Enabled
	/// item. A missing Enabled item in the file is an error only when both are true.
	/// </summary>
	private bool TryReadValues(bool allow, FeatureData data, DynadimmerDualChannelViewModelData tempModel)
	{
		if (!allow || !base.Model.HasEnabled)
		{
			return true;
		}
		if (!data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.Enabled))
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return false;
		}
		FeatureItemData featureItemData = data.ItemData[FeatureSet.DynadimmerDualChannel.Enabled];
		tempModel.FeatureEnabled = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.DynadimmerDualChannel.Enabled];
		return true;
	}

	/// <summary>
	/// Rejects files whose time base conflicts with the model's type. A TimeBased flag of true
	/// fails for the Hours type, and false fails for the Minutes type. Any other type, such as
	/// Ignore, accepts either value. It also rejects a channel with more rows than
	/// MaxNumberOfScenes; for example, 9 rows against a maximum of 8 fails.
	/// </summary>
	private bool TryReadValues(FeatureData data, DynadimmerDualChannelViewModelData tempModel)
	{
		bool fileTimeBased = (bool)data.ItemData[FeatureSet.DynadimmerDualChannel.TimeBased].FeatureData.Rows[0][FeatureSet.DynadimmerDualChannel.TimeBased];
		if (fileTimeBased && tempModel.TimeBasedType == DynadimTimeBased.Hours)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return false;
		}
		if (!fileTimeBased && tempModel.TimeBasedType == DynadimTimeBased.Minutes)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return false;
		}
		if (data.ItemData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].FeatureData.Rows.Count > tempModel.MaxNumberOfScenes)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return false;
		}
		if (data.ItemData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].FeatureData.Rows.Count > tempModel.MaxNumberOfScenes)
		{
			base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId), null);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true only when all four items that GetFeatureData always writes are present. Enabled
	/// and Override are checked separately.
	/// </summary>
	private bool TryInit(FeatureData data)
	{
		if (data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.TimeBased) && data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.ChannelOneScenes) && data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.ChannelTwoScenes))
		{
			return data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.MidnightLine);
		}
		return false;
	}

	/// <summary>
	/// A missing Enabled item is accepted only when the model has no Enabled setting.
	/// TryReadOverride applies the same rule to Override.
	/// </summary>
	private bool TryReadEnabled(FeatureData data, DynadimmerDualChannelViewModelData tempModel)
	{
		if (!data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.Enabled))
		{
			return !tempModel.HasEnabled;
		}
		return true;
	}

	private bool TryReadOverride(FeatureData data, DynadimmerDualChannelViewModelData tempModel)
	{
		if (!data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.Override))
		{
			return !tempModel.HasOverride;
		}
		return true;
	}

	/// <summary>
	/// Copies TimeBased, midnight offset and both scene lists, plus Override when it is present.
	/// Both scene tables are parsed before either schedule is replaced.
	/// </summary>
	private void TryUpdateModel(bool allow, FeatureData data, DynadimmerDualChannelViewModelData tempModel)
	{
		if (allow)
		{
			FeatureItemData timeBasedItem = data.ItemData[FeatureSet.DynadimmerDualChannel.TimeBased];
			tempModel.TimeBased.Value = (bool)timeBasedItem.FeatureData.Rows[0][FeatureSet.DynadimmerDualChannel.TimeBased];
			ContainerParameter<DynadimmerDualChannelScene> channelOneScenes = ParseChannelOneScenes(data.ItemData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].FeatureData);
			ContainerParameter<DynadimmerDualChannelScene> channelTwoScenes = ParseChannelTwoScenes(data.ItemData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].FeatureData);
			FeatureItemData midnightLineItem = data.ItemData[FeatureSet.DynadimmerDualChannel.MidnightLine];
			tempModel.MidnightOffset.Value = (int)midnightLineItem.FeatureData.Rows[0][FeatureSet.DynadimmerDualChannel.MidnightLine];
			tempModel.Schedule.Copy(channelOneScenes);
			tempModel.ScheduleTwo.Copy(channelTwoScenes);
			if (data.ItemData.ContainsKey(FeatureSet.DynadimmerDualChannel.Override))
			{
				FeatureItemData overrideItem = data.ItemData[FeatureSet.DynadimmerDualChannel.Override];
				tempModel.OverrideEnabled.Value = (bool)overrideItem.FeatureData.Rows[0][FeatureSet.DynadimmerDualChannel.Override];
			}
		}
	}

	/// <summary>
	/// Resets State to Idle first. The level is sent only when a write node exists and its type is
	/// DynadimmerMultiChannel; otherwise the event changes only the state.
	/// </summary>
	private void HandlePowerLevelChange(object sender, DemoEventArgs e)
	{
		base.State = ReadWriteStatus.Idle;
		if (base.WriteNode != null && base.WriteNode.Type == NetworkNodeType.DynadimmerMultiChannel)
		{
			DynadimmerDualChannelScript script = (DynadimmerDualChannelScript)base.Script;
			// The light level is converted to an arc power value by Dali.LightLevelToArcPower and
			// narrowed to a byte before sending.
			script.UpdateLightLevel((byte)Dali.LightLevelToArcPower(e.LightLevel), base.WriteNode);
		}
	}

	/// <summary>
	/// Column names come from the Strings resources. The parse methods look up columns by fixed
	/// names instead, such as HourOffset and LightOutputLevel.
	/// </summary>
	private DataTable CreateChannelOneScenes(DynadimmerDualChannelViewModelData model)
	{
		DataTable dataTable = new DataTable(FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
		dataTable.Columns.Add(Strings.Scene_Start_Hour, typeof(int));
		dataTable.Columns.Add(Strings.Scene_Start_Minute, typeof(int));
		dataTable.Columns.Add(Strings.Scene_DimLevel, typeof(int));
		dataTable.Columns.Add(Strings.Scene_FadeInFadeOut, typeof(int));
		foreach (DynadimmerDualChannelScene parameter in model.Schedule.Parameters)
		{
			dataTable.Rows.Add(parameter.Time.Value.Hour, parameter.Time.Value.Minute, parameter.DimLevel.Value, parameter.FadeTime.Value);
		}
		return dataTable;
	}

	private DataTable CreateChannelTwoScenes(DynadimmerDualChannelViewModelData model)
	{
		DataTable dataTable = new DataTable(FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
		dataTable.Columns.Add(Strings.Scene_Start_Hour, typeof(int));
		dataTable.Columns.Add(Strings.Scene_Start_Minute, typeof(int));
		dataTable.Columns.Add(Strings.Scene_DimLevel, typeof(int));
		dataTable.Columns.Add(Strings.Scene_FadeInFadeOut, typeof(int));
		foreach (DynadimmerDualChannelScene parameter in model.ScheduleTwo.Parameters)
		{
			dataTable.Rows.Add(parameter.Time.Value.Hour, parameter.Time.Value.Minute, parameter.DimLevel.Value, parameter.FadeTime.Value);
		}
		return dataTable;
	}

	/// <summary>
	/// Builds the scene list that ApplyChannelOneScenes writes to the device. Constructor arguments
	/// go in the order fade time, dim level, hour, minute.
	/// </summary>
	private List<DynadimmerDualChannelScriptScene> CreateScriptScenes(DynadimmerDualChannelViewModelData model)
	{
		return (from scene in model.Schedule.Parameters
			select new DynadimmerDualChannelScriptScene(scene.FadeTime.Value, scene.DimLevel.Value, scene.Time.Value.Hour, scene.Time.Value.Minute)).ToList();
	}

	private List<DynadimmerDualChannelScriptScene> CreateScriptSceneTwos(DynadimmerDualChannelViewModelData model)
	{
		return (from sceneTwo in model.ScheduleTwo.Parameters
			select new DynadimmerDualChannelScriptScene(sceneTwo.FadeTime.Value, sceneTwo.DimLevel.Value, sceneTwo.Time.Value.Hour, sceneTwo.Time.Value.Minute)).ToList();
	}

	/// <summary>
	/// Builds a new container by cloning the model's Schedule and clearing it, so container
	/// settings carry over while the existing scenes do not. Each row becomes a scene with hour and
	/// minute on a fixed date, plus dim level and fade time. The extended-fade flag is taken from
	/// the model.
	/// </summary>
	private ContainerParameter<DynadimmerDualChannelScene> ParseChannelOneScenes(DataTable data)
	{
		DynadimmerDualChannelViewModelData model = ViewModelData;
		ContainerParameter<DynadimmerDualChannelScene> containerParameter = (ContainerParameter<DynadimmerDualChannelScene>)model.Schedule.Clone();
		containerParameter.Parameters.Clear();
		foreach (DataRow row in data.Rows)
		{
			DynadimmerDualChannelScene item = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
			// If the hour and minute do not form a valid time, or the columns cannot be cast to
			// int, the catch builds a fallback time from RandomSource values. The scene is still
			// added.
			try
			{
				item.Time.Value = new DateTime(RandomSource.rn(82), 1, 1, (int)row["HourOffset"], (int)row["MinuteOffset"], 0);
			}
			catch (Exception)
			{
				item.Time.Value = new DateTime(RandomSource.rn(82), 1, RandomSource.rn(15), RandomSource.rn(15), RandomSource.rn(15), 0);
			}
			// Dim level and fade are cast directly, so a missing or non-int column throws out of
			// this method.
			item.DimLevel.Value = (int)row["LightOutputLevel"];
			item.FadeTime.Value = (int)row["FadeTime"];
			containerParameter.Parameters.Add(item);
		}
		return containerParameter;
	}

	/// <summary>
	/// Same parsing as ParseChannelOneScenes, but it clones ScheduleTwo so the second channel's
	/// container settings carry over.
	/// </summary>
	private ContainerParameter<DynadimmerDualChannelScene> ParseChannelTwoScenes(DataTable data)
	{
		DynadimmerDualChannelViewModelData model = ViewModelData;
		ContainerParameter<DynadimmerDualChannelScene> containerParameter = (ContainerParameter<DynadimmerDualChannelScene>)model.ScheduleTwo.Clone();
		containerParameter.Parameters.Clear();
		foreach (DataRow row in data.Rows)
		{
			DynadimmerDualChannelScene item = new DynadimmerDualChannelScene(model.HasExtendedFadeTime);
			try
			{
				item.Time.Value = new DateTime(RandomSource.rn(82), 1, 1, (int)row["HourOffset"], (int)row["MinuteOffset"], 0);
			}
			catch (Exception)
			{
				item.Time.Value = new DateTime(RandomSource.rn(82), 1, RandomSource.rn(15), RandomSource.rn(15), RandomSource.rn(15), 0);
			}
			item.DimLevel.Value = (int)row["LightOutputLevel"];
			item.FadeTime.Value = (int)row["FadeTime"];
			containerParameter.Parameters.Add(item);
		}
		return containerParameter;
	}

	/// <summary>
	/// ANDs the State column of every row. An empty table returns true, and one false row makes the
	/// whole result false.
	/// </summary>
	private bool IsProgramMemoryDataValid(DataTable table)
	{
		bool allRowsValid = true;
		foreach (DataRow row in table.Rows)
		{
			allRowsValid &= (bool)row["State"];
		}
		return allRowsValid;
	}
}
