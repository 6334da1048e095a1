/*
 * Converts one set of Dali102 device settings between three forms: a view model holding byte and
 * ushort values with one boolean Is* flag per item, a FeatureData dictionary of one-row DataTables
 * used for loading and saving, and a 28-byte block handed to the script for writing.
 * SetFeatureData clones the current model, copies each item present in the loaded data and flags
 * each item that is absent. GetFeatureData builds the reverse form, but only after a validity
 * check. ReadConfiguration and WriteConfiguration run the script under the Values feature name.
 * HandleFeatureDataReceived reacts only to that name and copies script results into TempModel,
 * gated by the same Is* flags.
 */
using System;
using System.Data;
using System.Linq;

using Utility;
using FeatureDali102;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;

/// <summary>
/// Feature handler for the Dali102 feature set. It implements the file load and save contract of
/// IFileDataHandler on top of the device read and write plumbing that FeatureDataHandlerBase
/// supplies (Script, Model, TempModel, ExecuteReadWriteFunction).
/// </summary>
internal class Dali102FeatureHandler
	: FeatureDataHandlerBase, IFileDataHandler
{
	/// <summary>
	/// Passes FeatureSet.Dali102 to the base so the base and FeatureId refer to this feature. No
	/// other state is set up here.
	/// </summary>
	public Dali102FeatureHandler(
		FeatureViewModel viewModel
	)
		: base(viewModel, FeatureSet.Dali102) { }

	/// <summary>
	/// Typed view of the base Model. The cast throws InvalidCastException if Model holds any type
	/// other than Dali102ViewModelData, so every member below that uses it depends on the base
	/// having created the right model type.
	/// </summary>
	private Dali102ViewModelData ModelData => (Dali102ViewModelData)Model;
	/// <summary>
	/// Typed view of the base TempModel, used only by HandleFeatureDataReceived. The same cast rule
	/// as ModelData applies.
	/// </summary>
	private Dali102ViewModelData TempModelData => (Dali102ViewModelData)TempModel;

	/// <summary>
	/// Reports the model's current IsValid flag without revalidating. It is therefore only as fresh
	/// as the last Validate call, such as the one at the end of SetFeatureData.
	/// </summary>
	public bool IsDataValidForSaving()
	{
		return Model.IsValid;
	}

	/// <summary>
	/// Builds a new view model from loaded feature data and leaves ModelData itself untouched. When
	/// allowLoadingConfiguration is false, the result is a validated clone of the current values
	/// with every Is* flag cleared and IsPartialWrite set.
	/// </summary>
	public FeatureViewModel SetFeatureData(
		FeatureData data,
		bool allowLoadingEnabled,
		bool allowLoadingConfiguration
	)
	{
		// Working on a clone means a load that throws part-way, for example on a bad cast, never
		// leaves half-loaded values in the live model.
		Dali102ViewModelData viewModelData = (Dali102ViewModelData)ModelData.Clone();

		// Set on every load, including when configuration loading is not allowed.
		viewModelData.IsPartialWrite = true;
		// Every per-item flag is cleared first, so after the loop below the only true flags are
		// those for items missing from this particular data. Flags carried over in the clone from
		// an earlier load would otherwise survive.
		viewModelData.IsPowerOnLevel = false;
		viewModelData.IsSystemFailureLevel = false;
		viewModelData.IsMinLevel = false;
		viewModelData.IsMaxLevel = false;
		viewModelData.IsFadeRate = false;
		viewModelData.IsFadeTime = false;
		viewModelData.IsExtendedFadeTimeBase = false;
		viewModelData.IsExtendedFadeTimeMultiplier = false;
		viewModelData.IsShortAddress = false;
		viewModelData.IsOperatingMode = false;
		viewModelData.IsGearGroups = false;
		viewModelData.IsScene0 = false;
		viewModelData.IsScene1 = false;
		viewModelData.IsScene2 = false;
		viewModelData.IsScene3 = false;
		viewModelData.IsScene4 = false;
		viewModelData.IsScene5 = false;
		viewModelData.IsScene6 = false;
		viewModelData.IsScene7 = false;
		viewModelData.IsScene8 = false;
		viewModelData.IsScene9 = false;
		viewModelData.IsScene10 = false;
		viewModelData.IsScene11 = false;
		viewModelData.IsScene12 = false;
		viewModelData.IsScene13 = false;
		viewModelData.IsScene14 = false;
		viewModelData.IsScene15 = false;

		// Without this permission no item is read, and the method only resets flags and validates.
		if (allowLoadingConfiguration)
		{
			// Change notifications are paused while up to 27 values are assigned one after
			// another, and resumed after the last item.
			viewModelData.SuspendEvents();
			// Each item is stored under its own name, as a table whose first row has a column of
			// that same name. This is the shape GetFeatureData writes. An item table with no rows
			// makes Rows[0] throw.
			if (data.ItemData.ContainsKey(FeatureSet.Dali102.PowerOnLevel))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.PowerOnLevel];
				// A DBNull cell leaves the cloned value as it was, without marking the item as
				// missing.
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.PowerOnLevel
					] !=
					DBNull.Value
				)
				{
					// This is an unboxing cast, so the stored object must be exactly a byte. A
					// cell holding an int, for example, throws InvalidCastException even when its
					// value is within 0 to 255.
					viewModelData.PowerOnLevel.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.PowerOnLevel
						];
				}
			}
			else
			{
				// Absent item: the value stays as cloned from the current model, and the flag
				// records the gap.
				viewModelData.IsPowerOnLevel = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.SystemFailureLevel))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.SystemFailureLevel];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.SystemFailureLevel
					] !=
					null
				)
				{
					viewModelData.SystemFailureLevel.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.SystemFailureLevel
						];
				}
			}
			else
			{
				// Every remaining item follows the same pattern: copy the first-row value when the
				// key is present, otherwise set that item's Is* flag to true.
				viewModelData.IsSystemFailureLevel = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.MinLevel))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.MinLevel];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.MinLevel
					] !=
					null
				)
				{
					viewModelData.MinLevel.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.MinLevel
						];
				}
			}
			else
			{
				viewModelData.IsMinLevel = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.MaxLevel))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.MaxLevel];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.MaxLevel
					] !=
					null
				)
				{
					viewModelData.MaxLevel.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.MaxLevel
						];
				}
			}
			else
			{
				viewModelData.IsMaxLevel = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.FadeRate))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.FadeRate];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.FadeRate
					] !=
					null
				)
				{
					viewModelData.FadeRate.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.FadeRate
						];
				}
			}
			else
			{
				viewModelData.IsFadeRate = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.FadeTime))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.FadeTime];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.FadeTime
					] !=
					null
				)
				{
					viewModelData.FadeTime.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.FadeTime
						];
				}
			}
			else
			{
				viewModelData.IsFadeTime = true;
			}

			if (
				data.ItemData.ContainsKey(
					FeatureSet
						.Dali102
						.ExtendedFadeTimeBase
				)
			)
			{
				FeatureItemData itemData = data
					.ItemData[
						FeatureSet
							.Dali102
							.ExtendedFadeTimeBase
					];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet
							.Dali102
							.ExtendedFadeTimeBase
					] !=
					null
				)
				{
					viewModelData.ExtendedFadeTimeBase.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet
								.Dali102
								.ExtendedFadeTimeBase
						];
				}
			}
			else
			{
				viewModelData.IsExtendedFadeTimeBase = true;
			}

			if (
				data.ItemData.ContainsKey(
					FeatureSet
						.Dali102
						.ExtendedFadeTimeMultiplier
				)
			)
			{
				FeatureItemData itemData = data
					.ItemData[
						FeatureSet
							.Dali102
							.ExtendedFadeTimeMultiplier
					];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet
							.Dali102
							.ExtendedFadeTimeMultiplier
					] !=
					null
				)
				{
					viewModelData
						.ExtendedFadeTimeMultiplier
						.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet
								.Dali102
								.ExtendedFadeTimeMultiplier
						];
				}
			}
			else
			{
				viewModelData.IsExtendedFadeTimeMultiplier = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.ShortAddress))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.ShortAddress];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.ShortAddress
					] !=
					null
				)
				{
					viewModelData.ShortAddress.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.ShortAddress
						];
				}
			}
			else
			{
				viewModelData.IsShortAddress = true;
			}

			if (
				data.ItemData.ContainsKey(
					FeatureSet.Dali102.OperatingMode
				)
			)
			{
				FeatureItemData itemData = data
					.ItemData[
						FeatureSet.Dali102.OperatingMode
					];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet
							.Dali102
							.OperatingMode
					] !=
					null
				)
				{
					viewModelData.OperatingMode.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet
								.Dali102
								.OperatingMode
						];
				}
			}
			else
			{
				viewModelData.IsOperatingMode = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.GearGroups))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.GearGroups];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.GearGroups
					] !=
					null
				)
				{
					// GearGroups is the only 16-bit item. Its cell must hold a boxed ushort,
					// matching the ushort column GetFeatureData creates.
					viewModelData.GearGroups.Value =
						(ushort)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.GearGroups
						];
				}
			}
			else
			{
				viewModelData.IsGearGroups = true;
			}

			// Each of Scene0 to Scene15 is a separate item with its own key and flag, so a file
			// may supply any subset of the scenes.
			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene0))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene0];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene0
					] !=
					null
				)
				{
					viewModelData.Scene0.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene0
						];
				}
			}
			else
			{
				viewModelData.IsScene0 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene1))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene1];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene1
					] !=
					null
				)
				{
					viewModelData.Scene1.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene1
						];
				}
			}
			else
			{
				viewModelData.IsScene1 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene2))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene2];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene2
					] !=
					null
				)
				{
					viewModelData.Scene2.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene2
						];
				}
			}
			else
			{
				viewModelData.IsScene2 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene3))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene3];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene3
					] !=
					null
				)
				{
					viewModelData.Scene3.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene3
						];
				}
			}
			else
			{
				viewModelData.IsScene3 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene4))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene4];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene4
					] !=
					null
				)
				{
					viewModelData.Scene4.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene4
						];
				}
			}
			else
			{
				viewModelData.IsScene4 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene5))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene5];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene5
					] !=
					null
				)
				{
					viewModelData.Scene5.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene5
						];
				}
			}
			else
			{
				viewModelData.IsScene5 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene6))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene6];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene6
					] !=
					null
				)
				{
					viewModelData.Scene6.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene6
						];
				}
			}
			else
			{
				viewModelData.IsScene6 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene7))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene7];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene7
					] !=
					null
				)
				{
					viewModelData.Scene7.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene7
						];
				}
			}
			else
			{
				viewModelData.IsScene7 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene8))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene8];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene8
					] !=
					null
				)
				{
					viewModelData.Scene8.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene8
						];
				}
			}
			else
			{
				viewModelData.IsScene8 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene9))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene9];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene9
					] !=
					null
				)
				{
					viewModelData.Scene9.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene9
						];
				}
			}
			else
			{
				viewModelData.IsScene9 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene10))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene10];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene10
					] !=
					null
				)
				{
					viewModelData.Scene10.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene10
						];
				}
			}
			else
			{
				viewModelData.IsScene10 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene11))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene11];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene11
					] !=
					null
				)
				{
					viewModelData.Scene11.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene11
						];
				}
			}
			else
			{
				viewModelData.IsScene11 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene12))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene12];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene12
					] !=
					null
				)
				{
					viewModelData.Scene12.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene12
						];
				}
			}
			else
			{
				viewModelData.IsScene12 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene13))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene13];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene13
					] !=
					null
				)
				{
					viewModelData.Scene13.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene13
						];
				}
			}
			else
			{
				viewModelData.IsScene13 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene14))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene14];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene14
					] !=
					null
				)
				{
					viewModelData.Scene14.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene14
						];
				}
			}
			else
			{
				viewModelData.IsScene14 = true;
			}

			if (data.ItemData.ContainsKey(FeatureSet.Dali102.Scene15))
			{
				FeatureItemData itemData = data
					.ItemData[FeatureSet.Dali102.Scene15];
				if (
					itemData.FeatureData.Rows[0][
						FeatureSet.Dali102.Scene15
					] !=
					null
				)
				{
					viewModelData.Scene15.Value =
						(byte)itemData.FeatureData.Rows[0][
							FeatureSet.Dali102.Scene15
						];
				}
			}
			else
			{
				viewModelData.IsScene15 = true;
			}

			// Pairs with SuspendEvents above and is reached only when configuration loading was
			// allowed.
			viewModelData.ResumeEvents();
		}

		// Runs in both branches, so IsValid on the returned model reflects the values actually
		// loaded.
		viewModelData.Validate();
		return viewModelData;
	}

	/// <summary>
	/// Builds the saveable form of ModelData. The FeatureData always carries the feature id, id
	/// extension and version. Item tables are added only when the model is valid and allowSaving is
	/// true, so either failed check returns header-only data with no items.
	/// </summary>
	public FeatureData GetFeatureData(
		bool allowSaving
	)
	{
		FeatureData data = new FeatureData(
			FeatureId,
			Model.FeatureIdExtension,
			Model.FeatureVersion
		);

		// An invalid model is reported to the user and yields empty data rather than an exception.
		bool valid = ModelData.IsValid;
		if (!valid)
		{
			string s = string.Format(
				FeatureGenericStrings
					.DataHandler_Error_FeatureDataIsInvalid,
				FeatureId
			);

			// The message is formatted with FeatureId. The second argument is passed as null.
			InvokeErrorMessage(s, null);
			return data;
		}

		// With saving disallowed the caller still gets a header-only FeatureData, not null.
		if (!allowSaving)
		{
			return data;
		}

		// Each item becomes a table whose name, single column name and dictionary key are all the
		// item name, with exactly one row. For example, PowerOnLevel 254 becomes table
		// "PowerOnLevel" with a byte column "PowerOnLevel" and one row holding 254. SetFeatureData
		// reads it back through Rows[0][name].
		DataTable powerOnLevelTable = new DataTable(FeatureSet.Dali102.PowerOnLevel);
		powerOnLevelTable.Columns.Add(FeatureSet.Dali102.PowerOnLevel, typeof(byte));
		powerOnLevelTable.Rows.Add(ModelData.PowerOnLevel.Value);
		FeatureItemData powerOnLevelItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.PowerOnLevel,
			FeatureData = powerOnLevelTable
		};
		data.ItemData.Add(powerOnLevelItem.ItemName, powerOnLevelItem);

		DataTable systemFailureLevelTable = new DataTable(FeatureSet.Dali102.SystemFailureLevel);
		systemFailureLevelTable.Columns.Add(FeatureSet.Dali102.SystemFailureLevel, typeof(byte));
		systemFailureLevelTable.Rows.Add(ModelData.SystemFailureLevel.Value);
		FeatureItemData systemFailureLevelItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.SystemFailureLevel,
			FeatureData = systemFailureLevelTable
		};
		data.ItemData.Add(systemFailureLevelItem.ItemName, systemFailureLevelItem);

		DataTable minLevelTable = new DataTable(FeatureSet.Dali102.MinLevel);
		minLevelTable.Columns.Add(FeatureSet.Dali102.MinLevel, typeof(byte));
		minLevelTable.Rows.Add(ModelData.MinLevel.Value);
		FeatureItemData minLevelItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.MinLevel,
			FeatureData = minLevelTable
		};
		data.ItemData.Add(minLevelItem.ItemName, minLevelItem);

		DataTable maxLevelTable = new DataTable(FeatureSet.Dali102.MaxLevel);
		maxLevelTable.Columns.Add(FeatureSet.Dali102.MaxLevel, typeof(byte));
		maxLevelTable.Rows.Add(ModelData.MaxLevel.Value);
		FeatureItemData maxLevelItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.MaxLevel,
			FeatureData = maxLevelTable
		};
		data.ItemData.Add(maxLevelItem.ItemName, maxLevelItem);

		DataTable fadeRateTable = new DataTable(FeatureSet.Dali102.FadeRate);
		fadeRateTable.Columns.Add(FeatureSet.Dali102.FadeRate, typeof(byte));
		fadeRateTable.Rows.Add(ModelData.FadeRate.Value);
		FeatureItemData fadeRateItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.FadeRate,
			FeatureData = fadeRateTable
		};
		data.ItemData.Add(fadeRateItem.ItemName, fadeRateItem);

		DataTable fadeTimeTable = new DataTable(FeatureSet.Dali102.FadeTime);
		fadeTimeTable.Columns.Add(FeatureSet.Dali102.FadeTime, typeof(byte));
		fadeTimeTable.Rows.Add(ModelData.FadeTime.Value);
		FeatureItemData fadeTimeItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.FadeTime,
			FeatureData = fadeTimeTable
		};
		data.ItemData.Add(fadeTimeItem.ItemName, fadeTimeItem);

		DataTable extendedFadeTimeBaseTable = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeBase);
		extendedFadeTimeBaseTable.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeBase, typeof(byte));
		extendedFadeTimeBaseTable.Rows.Add(ModelData.ExtendedFadeTimeBase.Value);
		FeatureItemData extendedFadeTimeBaseItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.ExtendedFadeTimeBase,
			FeatureData = extendedFadeTimeBaseTable
		};
		data.ItemData.Add(extendedFadeTimeBaseItem.ItemName, extendedFadeTimeBaseItem);

		DataTable extendedFadeTimeMultiplierTable = new DataTable(FeatureSet.Dali102.ExtendedFadeTimeMultiplier);
		extendedFadeTimeMultiplierTable.Columns.Add(FeatureSet.Dali102.ExtendedFadeTimeMultiplier, typeof(byte));
		extendedFadeTimeMultiplierTable.Rows.Add(ModelData.ExtendedFadeTimeMultiplier.Value);
		FeatureItemData extendedFadeTimeMultiplierItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.ExtendedFadeTimeMultiplier,
			FeatureData = extendedFadeTimeMultiplierTable
		};
		data.ItemData.Add(extendedFadeTimeMultiplierItem.ItemName, extendedFadeTimeMultiplierItem);

		DataTable shortAddressTable = new DataTable(FeatureSet.Dali102.ShortAddress);
		shortAddressTable.Columns.Add(FeatureSet.Dali102.ShortAddress, typeof(byte));
		shortAddressTable.Rows.Add(ModelData.ShortAddress.Value);
		FeatureItemData shortAddressItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.ShortAddress,
			FeatureData = shortAddressTable
		};
		data.ItemData.Add(shortAddressItem.ItemName, shortAddressItem);

		DataTable operatingModeTable = new DataTable(FeatureSet.Dali102.OperatingMode);
		operatingModeTable.Columns.Add(FeatureSet.Dali102.OperatingMode, typeof(byte));
		operatingModeTable.Rows.Add(ModelData.OperatingMode.Value);
		FeatureItemData operatingModeItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.OperatingMode,
			FeatureData = operatingModeTable
		};
		data.ItemData.Add(operatingModeItem.ItemName, operatingModeItem);

		DataTable gearGroupsTable = new DataTable(FeatureSet.Dali102.GearGroups);
		// The column type is ushort to match the unboxing cast in SetFeatureData and the
		// Field<ushort> read in HandleFeatureDataReceived.
		gearGroupsTable.Columns.Add(FeatureSet.Dali102.GearGroups, typeof(ushort));
		gearGroupsTable.Rows.Add(ModelData.GearGroups.Value);
		FeatureItemData gearGroupsItem = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.GearGroups,
			FeatureData = gearGroupsTable
		};
		data.ItemData.Add(gearGroupsItem.ItemName, gearGroupsItem);

		// The sixteen scene items repeat the byte layout, one table each, keyed Scene0 through
		// Scene15.
		DataTable scene0Table = new DataTable(FeatureSet.Dali102.Scene0);
		scene0Table.Columns.Add(FeatureSet.Dali102.Scene0, typeof(byte));
		scene0Table.Rows.Add(ModelData.Scene0.Value);
		FeatureItemData scene0Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene0,
			FeatureData = scene0Table
		};
		data.ItemData.Add(scene0Item.ItemName, scene0Item);

		DataTable scene1Table = new DataTable(FeatureSet.Dali102.Scene1);
		scene1Table.Columns.Add(FeatureSet.Dali102.Scene1, typeof(byte));
		scene1Table.Rows.Add(ModelData.Scene1.Value);
		FeatureItemData scene1Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene1,
			FeatureData = scene1Table
		};
		data.ItemData.Add(scene1Item.ItemName, scene1Item);

		DataTable scene2Table = new DataTable(FeatureSet.Dali102.Scene2);
		scene2Table.Columns.Add(FeatureSet.Dali102.Scene2, typeof(byte));
		scene2Table.Rows.Add(ModelData.Scene2.Value);
		FeatureItemData scene2Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene2,
			FeatureData = scene2Table
		};
		data.ItemData.Add(scene2Item.ItemName, scene2Item);

		DataTable scene3Table = new DataTable(FeatureSet.Dali102.Scene3);
		scene3Table.Columns.Add(FeatureSet.Dali102.Scene3, typeof(byte));
		scene3Table.Rows.Add(ModelData.Scene3.Value);
		FeatureItemData scene3Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene3,
			FeatureData = scene3Table
		};
		data.ItemData.Add(scene3Item.ItemName, scene3Item);

		DataTable scene4Table = new DataTable(FeatureSet.Dali102.Scene4);
		scene4Table.Columns.Add(FeatureSet.Dali102.Scene4, typeof(byte));
		scene4Table.Rows.Add(ModelData.Scene4.Value);
		FeatureItemData scene4Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene4,
			FeatureData = scene4Table
		};
		data.ItemData.Add(scene4Item.ItemName, scene4Item);

		DataTable scene5Table = new DataTable(FeatureSet.Dali102.Scene5);
		scene5Table.Columns.Add(FeatureSet.Dali102.Scene5, typeof(byte));
		scene5Table.Rows.Add(ModelData.Scene5.Value);
		FeatureItemData scene5Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene5,
			FeatureData = scene5Table
		};
		data.ItemData.Add(scene5Item.ItemName, scene5Item);

		DataTable scene6Table = new DataTable(FeatureSet.Dali102.Scene6);
		scene6Table.Columns.Add(FeatureSet.Dali102.Scene6, typeof(byte));
		scene6Table.Rows.Add(ModelData.Scene6.Value);
		FeatureItemData scene6Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene6,
			FeatureData = scene6Table
		};
		data.ItemData.Add(scene6Item.ItemName, scene6Item);

		DataTable scene7Table = new DataTable(FeatureSet.Dali102.Scene7);
		scene7Table.Columns.Add(FeatureSet.Dali102.Scene7, typeof(byte));
		scene7Table.Rows.Add(ModelData.Scene7.Value);
		FeatureItemData scene7Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene7,
			FeatureData = scene7Table
		};
		data.ItemData.Add(scene7Item.ItemName, scene7Item);

		DataTable scene8Table = new DataTable(FeatureSet.Dali102.Scene8);
		scene8Table.Columns.Add(FeatureSet.Dali102.Scene8, typeof(byte));
		scene8Table.Rows.Add(ModelData.Scene8.Value);
		FeatureItemData scene8Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene8,
			FeatureData = scene8Table
		};
		data.ItemData.Add(scene8Item.ItemName, scene8Item);

		DataTable scene9Table = new DataTable(FeatureSet.Dali102.Scene9);
		scene9Table.Columns.Add(FeatureSet.Dali102.Scene9, typeof(byte));
		scene9Table.Rows.Add(ModelData.Scene9.Value);
		FeatureItemData scene9Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene9,
			FeatureData = scene9Table
		};
		data.ItemData.Add(scene9Item.ItemName, scene9Item);

		DataTable scene10Table = new DataTable(FeatureSet.Dali102.Scene10);
		scene10Table.Columns.Add(FeatureSet.Dali102.Scene10, typeof(byte));
		scene10Table.Rows.Add(ModelData.Scene10.Value);
		FeatureItemData scene10Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene10,
			FeatureData = scene10Table
		};
		data.ItemData.Add(scene10Item.ItemName, scene10Item);

		DataTable scene11Table = new DataTable(FeatureSet.Dali102.Scene11);
		scene11Table.Columns.Add(FeatureSet.Dali102.Scene11, typeof(byte));
		scene11Table.Rows.Add(ModelData.Scene11.Value);
		FeatureItemData scene11Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene11,
			FeatureData = scene11Table
		};
		data.ItemData.Add(scene11Item.ItemName, scene11Item);

		DataTable scene12Table = new DataTable(FeatureSet.Dali102.Scene12);
		scene12Table.Columns.Add(FeatureSet.Dali102.Scene12, typeof(byte));
		scene12Table.Rows.Add(ModelData.Scene12.Value);
		FeatureItemData scene12Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene12,
			FeatureData = scene12Table
		};
		data.ItemData.Add(scene12Item.ItemName, scene12Item);

		DataTable scene13Table = new DataTable(FeatureSet.Dali102.Scene13);
		scene13Table.Columns.Add(FeatureSet.Dali102.Scene13, typeof(byte));
		scene13Table.Rows.Add(ModelData.Scene13.Value);
		FeatureItemData scene13Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene13,
			FeatureData = scene13Table
		};
		data.ItemData.Add(scene13Item.ItemName, scene13Item);

		DataTable scene14Table = new DataTable(FeatureSet.Dali102.Scene14);
		scene14Table.Columns.Add(FeatureSet.Dali102.Scene14, typeof(byte));
		scene14Table.Rows.Add(ModelData.Scene14.Value);
		FeatureItemData scene14Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene14,
			FeatureData = scene14Table
		};
		data.ItemData.Add(scene14Item.ItemName, scene14Item);

		DataTable scene15Table = new DataTable(FeatureSet.Dali102.Scene15);
		scene15Table.Columns.Add(FeatureSet.Dali102.Scene15, typeof(byte));
		scene15Table.Rows.Add(ModelData.Scene15.Value);
		FeatureItemData scene15Item = new FeatureItemData
		{
			ItemName = FeatureSet.Dali102.Scene15,
			FeatureData = scene15Table
		};
		data.ItemData.Add(scene15Item.ItemName, scene15Item);

		// On this path the result holds 27 items: ten single settings, GearGroups, and sixteen
		// scenes.
		return data;
	}

	/// <summary>
	/// Starts a device read. The script's InitFeature is given ReadNode and runs inside
	/// ExecuteReadWriteFunction, tagged with FeatureSet.Dali102.Values, the same name
	/// HandleFeatureDataReceived filters on.
	/// </summary>
	public override void ReadConfiguration()
	{
		// Script is cast to DaliScript, which throws InvalidCastException if the base holds
		// another script type.
		DaliScript script = (DaliScript)Script;
		ExecuteReadWriteFunction(
			delegate
			{
				script.InitFeature(ReadNode);
			},
			FeatureSet.Dali102.Values
		);
	}

	/// <summary>
	/// Packs ModelData into a fixed 28-byte block and hands it to the script with WriteNode.
	/// Layout: bytes 0 to 9 hold PowerOnLevel through OperatingMode, bytes 10 and 11 hold
	/// GearGroups high byte first, and bytes 12 to 27 hold Scene0 to Scene15.
	/// </summary>
	public override void WriteConfiguration()
	{
		DaliScript daliScript = (DaliScript)Script;
		// BitConverter.GetBytes on a ushort yields two bytes in the host's byte order.
		byte[] groups = BitConverter.GetBytes(
			ModelData.GearGroups.Value
		);
		// The reversal forces big-endian order whatever the host. For example, GearGroups 0x0102
		// gives {0x02, 0x01} on a little-endian host, which is reversed to {0x01, 0x02}, so
		// data[10] = 0x01 and data[11] = 0x02. A big-endian host already yields {0x01, 0x02}.
		if (
			BitConverter.IsLittleEndian
		)
		{
			Array.Reverse(
				groups
			);
		}

		// 10 single-byte settings, 2 bytes of GearGroups and 16 scenes give exactly 28 bytes.
		// Adding an item means changing this size and every index after it.
		byte[] data = new byte[28];
		data[0] = ModelData.PowerOnLevel.Value;
		data[1] = ModelData.SystemFailureLevel.Value;
		data[2] = ModelData.MinLevel.Value;
		data[3] = ModelData.MaxLevel.Value;
		data[4] = ModelData.FadeRate.Value;
		data[5] = ModelData.FadeTime.Value;
		data[6] = ModelData.ExtendedFadeTimeBase.Value;
		data[7] = ModelData.ExtendedFadeTimeMultiplier.Value;
		data[8] = ModelData.ShortAddress.Value;
		data[9] = ModelData.OperatingMode.Value;
		data[10] = groups[0];
		data[11] = groups[1];
		data[12] = ModelData.Scene0.Value;
		data[13] = ModelData.Scene1.Value;
		data[14] = ModelData.Scene2.Value;
		data[15] = ModelData.Scene3.Value;
		data[16] = ModelData.Scene4.Value;
		data[17] = ModelData.Scene5.Value;
		data[18] = ModelData.Scene6.Value;
		data[19] = ModelData.Scene7.Value;
		data[20] = ModelData.Scene8.Value;
		data[21] = ModelData.Scene9.Value;
		data[22] = ModelData.Scene10.Value;
		data[23] = ModelData.Scene11.Value;
		data[24] = ModelData.Scene12.Value;
		data[25] = ModelData.Scene13.Value;
		data[26] = ModelData.Scene14.Value;
		data[27] = ModelData.Scene15.Value;

		// The array is filled before the delegate is created, and the delegate captures it, so the
		// script sees the finished block.
		ExecuteReadWriteFunction(
			delegate
			{
				daliScript.InitFeature(
					data,
					WriteNode
				);
			},
			FeatureSet.Dali102.Values
		);
	}

	/// <summary>
	/// Copies values read by the script into TempModel. Notifications for any feature name other
	/// than FeatureSet.Dali102.Values return at once with nothing changed.
	/// </summary>
	public override void HandleFeatureDataReceived(
		string featureName
	)
	{
		bool selectValues = featureName ==
			FeatureSet.Dali102.Values;

		if (!selectValues)
		{
			return;
		}

		// Because && binds tighter than ||, each condition of this form reads as (flag &&
		// IsPartialWrite) || !IsReadingDuringPartialWrite. When IsReadingDuringPartialWrite is
		// false, every item is copied. When it is true, only items whose Is* flag and
		// IsPartialWrite are both set are copied. For example, with only IsScene3 set, only Scene3
		// is taken from the script.
		if (TempModelData.IsPowerOnLevel && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			// GetData is asked for the table of this one item, and the value comes from its first
			// row under the column of the same name.
			DataTable data = Script.GetData(
				FeatureSet.Dali102.PowerOnLevel
			);

			// Field<byte> throws InvalidCastException if the column is not byte or the cell is
			// DBNull, since byte is not nullable.
			TempModelData.PowerOnLevel.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.PowerOnLevel
			);
		}

		if (TempModelData.IsSystemFailureLevel && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.SystemFailureLevel
			);

			TempModelData.SystemFailureLevel.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.SystemFailureLevel
			);
		}

		if (TempModelData.IsMinLevel && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.MinLevel
			);

			TempModelData.MinLevel.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.MinLevel
			);
		}

		if (TempModelData.IsMaxLevel && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.MaxLevel
			);

			TempModelData.MaxLevel.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.MaxLevel
			);
		}

		if (TempModelData.IsFadeRate && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.FadeRate
			);

			TempModelData.FadeRate.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.FadeRate
			);
		}

		if (TempModelData.IsFadeTime && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.FadeTime
			);

			TempModelData.FadeTime.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.FadeTime
			);
		}

		if (TempModelData.IsExtendedFadeTimeBase && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet
					.Dali102
					.ExtendedFadeTimeBase
			);

			TempModelData.ExtendedFadeTimeBase.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.ExtendedFadeTimeBase
			);
		}

		if (TempModelData.IsExtendedFadeTimeMultiplier && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script
				.GetData(
					FeatureSet
						.Dali102
						.ExtendedFadeTimeMultiplier
				);

			TempModelData.ExtendedFadeTimeMultiplier.Value = data.Rows[0].Field<byte>(
				FeatureSet
					.Dali102
					.ExtendedFadeTimeMultiplier
			);
		}

		// OperatingMode is taken before ShortAddress here, the reverse of the other methods. Each
		// block reads and writes only its own item, so the order does not change which values end
		// up copied.
		if (TempModelData.IsOperatingMode && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.OperatingMode
			);

			TempModelData.OperatingMode.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.OperatingMode
			);
		}

		if (TempModelData.IsShortAddress && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.ShortAddress
			);

			TempModelData.ShortAddress.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.ShortAddress
			);
		}

		// GearGroups is read as Field<ushort>, matching its 16-bit storage elsewhere in this
		// class.
		if (TempModelData.IsGearGroups && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.GearGroups
			);

			TempModelData.GearGroups.Value = data.Rows[0].Field<ushort>(
				FeatureSet.Dali102.GearGroups
			);
		}

		// The sixteen scene blocks use the same gate with their own IsSceneN flag.
		if (TempModelData.IsScene0 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene0
			);

			TempModelData.Scene0.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene0
			);
		}

		if (TempModelData.IsScene1 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene1
			);

			TempModelData.Scene1.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene1
			);
		}

		if (TempModelData.IsScene2 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene2
			);

			TempModelData.Scene2.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene2
			);
		}

		if (TempModelData.IsScene3 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene3
			);

			TempModelData.Scene3.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene3
			);
		}

		if (TempModelData.IsScene4 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene4
			);

			TempModelData.Scene4.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene4
			);
		}

		if (TempModelData.IsScene5 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene5
			);

			TempModelData.Scene5.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene5
			);
		}

		if (TempModelData.IsScene6 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene6
			);

			TempModelData.Scene6.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene6
			);
		}

		if (TempModelData.IsScene7 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene7
			);

			TempModelData.Scene7.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene7
			);
		}

		if (TempModelData.IsScene8 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene8
			);

			TempModelData.Scene8.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene8
			);
		}

		if (TempModelData.IsScene9 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene9
			);

			TempModelData.Scene9.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene9
			);
		}

		if (TempModelData.IsScene10 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene10
			);

			TempModelData.Scene10.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene10
			);
		}

		if (TempModelData.IsScene11 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene11
			);

			TempModelData.Scene11.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene11
			);
		}

		if (TempModelData.IsScene12 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene12
			);

			TempModelData.Scene12.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene12
			);
		}

		if (TempModelData.IsScene13 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene13
			);

			TempModelData.Scene13.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene13
			);
		}

		if (TempModelData.IsScene14 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene14
			);

			TempModelData.Scene14.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene14
			);
		}

		if (TempModelData.IsScene15 && TempModelData.IsPartialWrite || !TempModelData.IsReadingDuringPartialWrite)
		{
			DataTable data = Script.GetData(
				FeatureSet.Dali102.Scene15
			);

			TempModelData.Scene15.Value = data.Rows[0].Field<byte>(
				FeatureSet.Dali102.Scene15
			);
		}
	}

	/// <summary>
	/// Returns true only when the loaded data holds all 27 Dali102 item names. An empty ItemData,
	/// or one lacking any single item, gives false.
	/// </summary>
	private static bool HasAllItems(
		FeatureData data
	)
	{
		// The list order has no effect on the result. It must hold the same 27 names that
		// GetFeatureData writes.
		string[] fields =
		{
			FeatureSet.Dali102.ExtendedFadeTimeBase,
			FeatureSet.Dali102.ExtendedFadeTimeMultiplier,
			FeatureSet.Dali102.FadeRate,
			FeatureSet.Dali102.FadeTime,

			FeatureSet.Dali102.GearGroups,

			FeatureSet.Dali102.MaxLevel,
			FeatureSet.Dali102.MinLevel,

			FeatureSet.Dali102.OperatingMode,
			FeatureSet.Dali102.PowerOnLevel,

			FeatureSet.Dali102.Scene0,
			FeatureSet.Dali102.Scene1,

			FeatureSet.Dali102.Scene2,
			FeatureSet.Dali102.Scene3,

			FeatureSet.Dali102.Scene4,
			FeatureSet.Dali102.Scene5,

			FeatureSet.Dali102.Scene6,
			FeatureSet.Dali102.Scene7,

			FeatureSet.Dali102.Scene8,
			FeatureSet.Dali102.Scene9,

			FeatureSet.Dali102.Scene10,
			FeatureSet.Dali102.Scene11,

			FeatureSet.Dali102.Scene12,
			FeatureSet.Dali102.Scene13,

			FeatureSet.Dali102.Scene14,
			FeatureSet.Dali102.Scene15,

			FeatureSet.Dali102.ShortAddress,
			FeatureSet.Dali102.SystemFailureLevel
		};

		// ContainsKey is passed as the predicate, and All stops at the first name that is not
		// found.
		return fields.All
		(
			data.ItemData.ContainsKey
		);
	}
}
