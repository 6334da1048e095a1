/*
 * Upgrades stored touch-and-dim feature data forward one version at a time. Each step bumps
 * FeatureVersion and adds one or two items with default values. ConversionPossible accepts only
 * targets at or above the stored version, and Convert chains the steps so one call can cross
 * several versions.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class TouchAndDimConversion : IFeatureConversion
{
    /// <summary>
    /// For example, stored 3 with target 2 gives false, while equal versions give true and then
    /// convert nothing.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return data.FeatureVersion > targetVersion == false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        Convert(data, targetVersion);
    }

    /// <summary>
    /// Each step sets FeatureVersion before the next check runs, so the checks cascade: stored 1
    /// with target 3 runs the version 2 and version 3 steps, then stops because 3 is not below 3.
    /// Versions 4 and above pass through unchanged.
    /// </summary>
    private static void Convert(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 1 && targetVersion > 1)
        {
            UpgradeToVersion2(data);
        }
        if (data.FeatureVersion == 2 && targetVersion > 2)
        {
            UpgradeToVersion3(data);
        }
        if (data.FeatureVersion == 3 && targetVersion > 3)
        {
            UpgradeToVersion4(data);
        }
    }

    private static void UpgradeToVersion2(FeatureData data)
    {
        data.FeatureVersion = 2;
        // Each item is a one-column, one-row DataTable whose column has the item's name, and
        // ItemData keys it by that same name.
        DataTable featureData = new DataTable();
        featureData.Columns.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof(bool));
        featureData.Rows.Add(new object[]
        {
            false
        });
        FeatureItemData featureItemData = new FeatureItemData
        {
            ItemName = FeatureSet.TouchAndDim.IgnoreToggleLimits,
            FeatureData = featureData
        };
        data.ItemData.Add(featureItemData.ItemName, featureItemData);
    }

    private static void UpgradeToVersion3(FeatureData data)
    {
        data.FeatureVersion = 3;
        DataTable featureData3 = new DataTable();
        featureData3.Columns.Add(FeatureSet.TouchAndDim.Enabled, typeof(bool));
        // Data upgraded here gains Enabled already set to true, while the flags added in the other
        // steps start as false.
        featureData3.Rows.Add(new object[]
        {
            true
        });
        FeatureItemData featureItemData3 = new FeatureItemData
        {
            ItemName = FeatureSet.TouchAndDim.Enabled,
            FeatureData = featureData3
        };
        data.ItemData.Add(featureItemData3.ItemName, featureItemData3);
    }

    private static void UpgradeToVersion4(FeatureData data)
    {
        data.FeatureVersion = 4;
        DataTable twEnabledData = new DataTable();
        twEnabledData.Columns.Add(FeatureSet.TouchAndDim.TWEnabled, typeof(bool));
        twEnabledData.Rows.Add(new object[]
        {
            false
        });
        FeatureItemData twEnabledItem = new FeatureItemData
        {
            ItemName = FeatureSet.TouchAndDim.TWEnabled,
            FeatureData = twEnabledData
        };
        data.ItemData.Add(twEnabledItem.ItemName, twEnabledItem);
        // The second version 4 item, PowerOnCCT, holds an int column whose single row takes its
        // value from ConstantLookup.nk(5).
        DataTable featureData2 = new DataTable();
        featureData2.Columns.Add(FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));
        featureData2.Rows.Add(new object[]
        {
            ConstantLookup.nk(5)
        });
        FeatureItemData featureItemData2 = new FeatureItemData
        {
            ItemName = FeatureSet.TouchAndDim.PowerOnCCT,
            FeatureData = featureData2
        };
        data.ItemData.Add(featureItemData2.ItemName, featureItemData2);
    }
}
