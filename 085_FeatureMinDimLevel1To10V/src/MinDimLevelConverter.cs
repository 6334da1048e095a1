using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureMinDimLevel1To10V;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Converts min-dim-level data one version step per call; the versions come from
/// ConstantResolver.qd, so they are compared only by their resolved values and never by position.
/// </summary>
internal class MinDimLevelConverter : IFeatureConversion
{
	private const byte ONE_TO_NINE_REVERSED_LINEAR_INDEX = 4;
	private const byte ZERO_TO_FIVE_REVERSED_LINEAR_INDEX = 5;

	public bool ConversionPossible(FeatureData data, int targetVersion)
	{
		if (!CheckIfConvert(data, targetVersion))
			return false;

		// Both the source and the target must lie between qd(7) and qd(8) inclusive, and
		// CheckIfConvert must find that no enabled setting would be lost.
		if (data.FeatureVersion < ConstantResolver.qd(7) || data.FeatureVersion > ConstantResolver.qd(8))
			return false;

		if (targetVersion < ConstantResolver.qd(7))
			return false;

		return targetVersion <= ConstantResolver.qd(8);
	}

	/// <summary>
	/// Updates the data for a new target version.
	/// </summary>
	/// <param name="data">The old feature data structure.</param>
	/// <param name="targetVersion">The target version.</param>
	/// <param name="warnings">The conversion warnings.</param>
	public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
	{
		// Upgrading returns here, so a single call never both raises and lowers the version; equal
		// versions leave the data untouched.
		if (data.FeatureVersion < targetVersion)
		{
			IncrementVersion(data, targetVersion);
			return;
		}

		if (data.FeatureVersion > targetVersion)
		{
			DecrementVersion(data, targetVersion);
		}
	}

	/// <summary>
	/// Checks if the data can be converted without losing settings.
	/// </summary>
	/// <param name="data"></param>
	/// <param name="targetVersion"></param>
	/// <returns>True if the conversion loses no enabled setting, FALSE otherwise.</returns>
	private static bool CheckIfConvert(FeatureData data, int targetVersion)
	{
		// Converting to qd(8) is refused while a stored Enabled flag is false, because the qd(8)
		// layout would drop a disabled state. When there is no Enabled item, this check passes.
		if (targetVersion == ConstantResolver.qd(8))
		{
			// do we have the local property?
			if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
			{
				var featureItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.Enabled];

				// Row 0 is assumed to exist; an Enabled table with no rows throws here rather than
				// refusing the conversion.
				if (!featureItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
					return false;
			}
		}

		// Dropping below qd(10) removes dim-to-off and fast fade, so an enabled value in either of
		// them blocks the conversion. A missing table counts as disabled.
		if (data.FeatureVersion >= ConstantResolver.qd(10) && targetVersion < ConstantResolver.qd(10))
		{
			// if the dimmode is not off/on then the data row does not exist.
			if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
			{
				var dimOnOffItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];

				// if the dim to off mode is enabled, return false.
				if (dimOnOffItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
					return false;
			}

			//if we have the FastFadeValues
			if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues))
			{
				var fastFadeItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues];
				if (fastFadeItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade))
					return false;
			}
		}

		// Only qd(11) stores curve indexes 4 and 5, so downgrading from it with either index would
		// leave a curve that older versions cannot hold.
		if (data.FeatureVersion == ConstantResolver.qd(11) && targetVersion < ConstantResolver.qd(11))
		{
			// No ContainsKey guard is used, so a qd(11) record must contain a CurveSelection item
			// or this lookup throws.
			var curveSelectionItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];

			byte curve = curveSelectionItem.FeatureData.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

			// the reversed linear curves do not exist in older versions.
			if (curve == ONE_TO_NINE_REVERSED_LINEAR_INDEX || curve == ZERO_TO_FIVE_REVERSED_LINEAR_INDEX)
				return false;
		}

		// Going from qd(10) or qd(11) up to qd(12) or higher is refused while dim-to-off is
		// enabled.
		if (data.FeatureVersion == ConstantResolver.qd(10) || data.FeatureVersion == ConstantResolver.qd(11))
		{
			if (targetVersion >= ConstantResolver.qd(12))
			{
				// if the dimmode is not off/on then the data row does not exist.
				if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
				{
					var dimModeItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];

					// if the dim to off mode is enabled, return false.
					if (dimModeItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
						return false;
				}
			}
		}

		// At qd(12) the DimToOffValues item is required, because it is read without a ContainsKey
		// check.
		if (data.FeatureVersion == ConstantResolver.qd(12) && targetVersion < ConstantResolver.qd(12))
		{
			var dimOnOffItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];

			// if the dim to off mode is enabled, return false.
			if (dimOnOffItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
				return false;

			//if we have the FastFadeValues
			if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues))
			{
				var fastFadeItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues];
				if (fastFadeItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade))
					return false;
			}
		}

		// Going below qd(8) drops MinDimCurrentLevel, so any non-null value blocks the conversion;
		// a null value is treated as unset and allows it.
		if (data.FeatureVersion == ConstantResolver.qd(8) && targetVersion < ConstantResolver.qd(8))
		{
			var MinDimCurrentItem = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel];

			// read the feature value.
			int? minDimCurrent = MinDimCurrentItem.FeatureData.Rows[0].Field<int?>(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel.ToString());

			// the newer feature value exists, so it would be lost.
			if (minDimCurrent.HasValue)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Increments the version number and adds the new data.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <param name="targetVersion">The target version.</param>
	private static void IncrementVersion(FeatureData data, int targetVersion)
	{
		// The checks run in upgrade order, and each step sets FeatureVersion so the next check can
		// match. For example, qd(7) goes to qd(13), then to qd(14) and on to qd(10) while the
		// target is above each step. If the checks are reordered, the chain stops early.
		if (data.FeatureVersion == ConstantResolver.qd(7))
			IncrementToEnabledVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(13) && targetVersion > ConstantResolver.qd(13))
			IncrementToCurveSelectionVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(14) && targetVersion > ConstantResolver.qd(14))
			IncrementToDimToOffVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(10) && targetVersion > ConstantResolver.qd(10))
			IncrementToReversedCurveVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(11) && targetVersion > ConstantResolver.qd(11))
			IncrementToDimToOffRevision(data);

		// This step runs only when the target is above qd(12), so qd(8) is reached after the curve
		// and dim-to-off steps.
		if (data.FeatureVersion == ConstantResolver.qd(12) && targetVersion > ConstantResolver.qd(12))
			IncrementToMinDimCurrentVersion(data);
	}

	/// <summary>
	/// Decreases the version number and removes the newer data.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <param name="targetVersion">The target version.</param>
	private static void DecrementVersion(FeatureData data, int targetVersion)
	{
		// The checks run in the reverse of the upgrade chain: qd(8) to qd(12) to qd(11) to qd(10) to qd(14)
		// to qd(13) to qd(7). Each step must lower FeatureVersion before the next check runs.
		if (data.FeatureVersion == ConstantResolver.qd(8) && targetVersion < ConstantResolver.qd(8))
			DecrementFromMinDimCurrentVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(12) && targetVersion < ConstantResolver.qd(12))
			DecrementFromDimToOffRevision(data);

		if (data.FeatureVersion == ConstantResolver.qd(11) && targetVersion < ConstantResolver.qd(11))
			DecrementFromReversedCurveVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(10) && targetVersion < ConstantResolver.qd(10))
			DecrementFromDimToOffVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(14) && targetVersion < ConstantResolver.qd(14))
			DecrementFromCurveSelectionVersion(data);

		if (data.FeatureVersion == ConstantResolver.qd(13) && targetVersion < ConstantResolver.qd(13))
			DecrementFromEnabledVersion(data);
	}

	/// <summary>
	/// Adds the enabled setting.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void IncrementToEnabledVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(13);
		AddEnabledValue(data);
	}

	/// <summary>
	///   <para>New curve selection parameter added.</para>
	/// </summary>
	/// <param name="data">The data.</param>
	private static void IncrementToCurveSelectionVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(14);

		// If Enabled already exists, it is kept as it is, which avoids a
		// duplicate-key Add on Enabled.
		if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
			AddEnabledValue(data);

		DataTable curveSelectionTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

		curveSelectionTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
		// New curve selection tables start at index 0.
		curveSelectionTable.Rows.Add(0);

		FeatureItemData curveSelectionItem = new FeatureItemData() { ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, FeatureData = curveSelectionTable };

		data.ItemData.Add(curveSelectionItem.ItemName, curveSelectionItem);
	}

	/// <summary>
	///   <para>Dim to off and fast fade values added.</para>
	/// </summary>
	/// <param name="data">The data.</param>
	private static void IncrementToDimToOffVersion(FeatureData data)
	{
		// Fast fade and the dim-off threshold are added together, and AddFastFadeValues skips both
		// when FastFadeValues already exists.
		data.FeatureVersion = ConstantResolver.qd(10);
		AddDimToOffValues(data);
		AddFastFadeValues(data);
	}

	/// <summary>
	/// This step and the next two only raise the version number; their data tables are added or
	/// kept by other steps.
	/// </summary>
	private static void IncrementToReversedCurveVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(11);
	}

	private static void IncrementToDimToOffRevision(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(12);
	}

	private static void IncrementToMinDimCurrentVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(8);
	}

	private static void DecrementFromMinDimCurrentVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(12);
	}

	/// <summary>
	///   <para>Removes the curve selection and keeps the enabled setting.</para>
	/// </summary>
	/// <param name="data">The data.</param>
	private static void DecrementFromCurveSelectionVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(13);

		//remove added value.
		data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
		// Enabled belongs to qd(13) too, so it is kept as it is and only added, as true, when
		// missing.
		if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
			AddEnabledValue(data);
	}

	/// <summary>
	/// Removes the enabled setting.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void DecrementFromEnabledVersion(FeatureData data)
	{
		//always drop the new featurevalue.
		data.FeatureVersion = ConstantResolver.qd(7);
		// The Enabled item is removed unconditionally; Remove does nothing when the key is absent.
		data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
	}

	/// <summary>
	/// Removes the dim to off values.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void DecrementFromDimToOffVersion(FeatureData data)
	{
		// Only DimToOffValues is removed here. Fast fade and threshold tables stay in the data.
		data.FeatureVersion = ConstantResolver.qd(14);
		//remove added value
		data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
	}

	private static void DecrementFromReversedCurveVersion(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(10);

		// A downgrade must still leave a DimToOffValues table, because versions from qd(10) on
		// expect one. The table is rebuilt with its defaults only when it is missing.
		if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
			AddDimToOffValues(data);
	}

	private static void DecrementFromDimToOffRevision(FeatureData data)
	{
		data.FeatureVersion = ConstantResolver.qd(11);

		if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
			AddDimToOffValues(data);

		// if the FastFadeValues is not part of the par file, the data needs to be added.
		if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues))
			AddFastFadeValues(data);
	}

	/// <summary>
	/// Adds the fast fade values and the dim off threshold values.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void AddFastFadeValues(FeatureData data)
	{
		// Adding is skipped when FastFadeValues already exists, because Dictionary.Add throws on a
		// duplicate key. The threshold table is assumed to be present together with it.
		if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues))
			return;

		DataTable fastFadeMinDimValueTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);

		fastFadeMinDimValueTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));

		fastFadeMinDimValueTable.Rows.Add(false);

		FeatureItemData fastFadeMinDimValueItems = new FeatureItemData()
		{
			ItemName = FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
			FeatureData = fastFadeMinDimValueTable
		};

		data.ItemData.Add(fastFadeMinDimValueItems.ItemName, fastFadeMinDimValueItems);

		DataTable dimOffThresholdTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues);

		dimOffThresholdTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues, typeof(string));

		// New threshold tables default to DimOff_05.
		dimOffThresholdTable.Rows.Add(FeatureSet.MinDimLevelOneToTenVolt.DimOff_05);

		FeatureItemData dimOffThresholdItems = new FeatureItemData()
		{
			ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimOffThresholdValues,
			FeatureData = dimOffThresholdTable
		};

		data.ItemData.Add(dimOffThresholdItems.ItemName, dimOffThresholdItems);
	}

	/// <summary>
	/// Adds the dim to off values.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void AddDimToOffValues(FeatureData data)
	{
		// No existence check is made here, so callers must check DimToOffValues first or Add
		// throws on a duplicate key.
		DataTable dimmodeValueTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

		dimmodeValueTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
		dimmodeValueTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
		dimmodeValueTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));

		// Dim-to-off defaults to disabled, with the fade-on and fade-off texts taken from Strings.
		dimmodeValueTable.Rows.Add(false, Strings.MinDimTextEighteen, Strings.MinDimTextFifteen);

		FeatureItemData dimmodeValueItems = new FeatureItemData()
		{
			ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues,
			FeatureData = dimmodeValueTable
		};

		data.ItemData.Add(dimmodeValueItems.ItemName, dimmodeValueItems);
	}

	/// <summary>
	/// Adds the enabled setting, set to true.
	/// </summary>
	/// <param name="data">The data.</param>
	private static void AddEnabledValue(FeatureData data)
	{
		DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);

		dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
		// A newly added Enabled flag defaults to true, which keeps the feature active the way it
		// was before the flag existed.
		dataTable.Rows.Add(true);

		FeatureItemData featureItemData = new FeatureItemData() { ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled, FeatureData = dataTable };

		data.ItemData.Add(featureItemData.ItemName, featureItemData);
	}
}
