/*
 * Moves stored SR power-supply feature data between versions 1 and 2. ConversionPossible is the
 * check to make first: it accepts only versions 1 and 2, and a downgrade to 1 only when
 * HasIncludedFields holds. ConvertData then either upgrades, adding any missing version-2 items,
 * or downgrades by changing the version number alone.
 */
using System;
using System.Collections.Generic;
using Utility;
using System.Data;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;

class SrPowerSupplyConverter : IFeatureConversion
{
    private static SrPowerSupplyFeatures FeatureSet => Utility.FeatureSet.SrPowerSupply;

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        int featureVersion = data.FeatureVersion;
        // Both the source and the target version must lie in 1..2, so 3 to 2 or 1 to 0 is refused.
        bool ret = featureVersion >= 1 && featureVersion <= 2 && targetVersion >= 1 && targetVersion <= 2;

        // Same-version requests and upgrades need no further check.
        if (featureVersion > targetVersion && targetVersion == 1)
        {
            ret &= HasIncludedFields(data);
        }

        return ret;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<String> warnings)
    {
        // Equal versions fall through to Convert. At version 2 this re-adds any missing items, and
        // at version 1 it changes nothing.
        if (data.FeatureVersion > targetVersion)
        {
            ConvertBack(data, targetVersion);
            return;
        }

        Convert(data, targetVersion);
    }

    private static bool HasIncludedFields(FeatureData data)
    {
        bool hasToAdd = false;
        // A downgrade is acceptable if the feature is disabled, as read from row 0 of its Enabled
        // table. A missing Enabled item does not count.
        hasToAdd |= (data.ItemData.ContainsKey(FeatureSet.Enabled) && ((bool)data.ItemData[FeatureSet.Enabled].FeatureData.Rows[0][FeatureSet.Enabled] == false));
        // A downgrade is also acceptable when none of the four version-2 items exist. For example,
        // version-2 data with Enabled true and a SrPsuHeartBeat item returns false.
        hasToAdd |= (!data.ItemData.ContainsKey(FeatureSet.SrPsuCurrentSelect) && !data.ItemData.ContainsKey(FeatureSet.SrPsuAutoDisable) && !data.ItemData.ContainsKey(FeatureSet.SrPsuHeartBeat) && !data.ItemData.ContainsKey(FeatureSet.SrPsuLastGasp));
        return hasToAdd;
    }
    private static void Convert(FeatureData data, int targetVersion)
    {
        if (targetVersion > 1)
        {
            ConvertToVersion2(data);
        }
    }
    private static void ConvertBack(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 2 && targetVersion < 2)
        {
            Convert2To1(data);
        }
    }

    /// <summary>
    /// Sets the version, then adds each version-2 item only if it is absent, so existing values are
    /// kept and a repeated call adds nothing twice.
    /// </summary>
    private static void ConvertToVersion2(FeatureData data)
    {
        data.FeatureVersion = 2;

        if (!data.ItemData.ContainsKey(FeatureSet.SrPsuCurrentSelect))
        {
            data.ItemData.Add(FeatureSet.SrPsuCurrentSelect, new FeatureItemData
            {
                ItemName = FeatureSet.SrPsuCurrentSelect,
                FeatureData = new DataTable(FeatureSet.SrPsuCurrentSelect)
            });
            // Each new item is a table with one bool column of the same name and a single row
            // holding false.
            data.ItemData[FeatureSet.SrPsuCurrentSelect].FeatureData.Columns.Add(FeatureSet.SrPsuCurrentSelect, typeof(bool));
            data.ItemData[FeatureSet.SrPsuCurrentSelect].FeatureData.Rows.Add(false);
        }

        if (!data.ItemData.ContainsKey(FeatureSet.SrPsuAutoDisable))
        {
            data.ItemData.Add(FeatureSet.SrPsuAutoDisable, new FeatureItemData
            {
                ItemName = FeatureSet.SrPsuAutoDisable,
                FeatureData = new DataTable(FeatureSet.SrPsuAutoDisable)
            });
            data.ItemData[FeatureSet.SrPsuAutoDisable].FeatureData.Columns.Add(FeatureSet.SrPsuAutoDisable, typeof(bool));
            data.ItemData[FeatureSet.SrPsuAutoDisable].FeatureData.Rows.Add(false);
        }

        if (!data.ItemData.ContainsKey(FeatureSet.SrPsuHeartBeat))
        {
            data.ItemData.Add(FeatureSet.SrPsuHeartBeat, new FeatureItemData
            {
                ItemName = FeatureSet.SrPsuHeartBeat,
                FeatureData = new DataTable(FeatureSet.SrPsuHeartBeat)
            });
            data.ItemData[FeatureSet.SrPsuHeartBeat].FeatureData.Columns.Add(FeatureSet.SrPsuHeartBeat, typeof(bool));
            data.ItemData[FeatureSet.SrPsuHeartBeat].FeatureData.Rows.Add(false);
        }

        if (!data.ItemData.ContainsKey(FeatureSet.SrPsuLastGasp))
        {
            data.ItemData.Add(FeatureSet.SrPsuLastGasp, new FeatureItemData
            {
                ItemName = FeatureSet.SrPsuLastGasp,
                FeatureData = new DataTable(FeatureSet.SrPsuLastGasp)
            });
            data.ItemData[FeatureSet.SrPsuLastGasp].FeatureData.Columns.Add(FeatureSet.SrPsuLastGasp, typeof(bool));
            data.ItemData[FeatureSet.SrPsuLastGasp].FeatureData.Rows.Add(false);
        }
    }

    /// <summary>
    /// Only the version number changes; the version-2 items stay in ItemData.
    /// </summary>
    private static void Convert2To1(FeatureData data)
    {
        data.FeatureVersion = 1;
    }
}
