/*
 * Upgrades stored Welvilor feature data between versions bounded by ConstantTable.pr(9).
 * ConversionPossible decides whether a conversion is allowed. ConvertData then runs a fixed chain
 * of per-version steps, and each step rewrites FeatureVersion so that the next check can pick it
 * up. The steps from version 1 and version 8 replace the single Enabled item with an
 * EnabledFeatures list, plus a Password item when the feature was disabled.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

internal class WelvilorFeatureConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Version 1 data may not be converted to the pr(8) target, since ConvertData has no step
        // that stops there.
        if (data.FeatureVersion == 1 && targetVersion == ConstantTable.pr(8))
        {
            return false;
        }

        // Downgrades from any supported version are refused.
        if (data.FeatureVersion <= ConstantTable.pr(9) && targetVersion < data.FeatureVersion)
        {
            return false;
        }

        // Any other pair is allowed only when both versions lie in the range 1 to pr(9).
        return data.FeatureVersion >= 1 && data.FeatureVersion <= ConstantTable.pr(9)
            && targetVersion >= 1 && targetVersion <= ConstantTable.pr(9);
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // The ifs are checked in this order against the current FeatureVersion, so one call can
        // walk through several steps. For example, version 1 data becomes pr(11), then pr(12),
        // pr(13), pr(14), pr(15) and finally pr(9), provided each target check passes. Equal or
        // lower targets leave the data unchanged.
        if (data.FeatureVersion < targetVersion)
        {
            if (data.FeatureVersion == 1 && targetVersion > ConstantTable.pr(8))
            {
                ConvertVersion1Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(8) && targetVersion > ConstantTable.pr(8))
            {
                ConvertVersion8Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(11) && targetVersion > ConstantTable.pr(11))
            {
                ConvertVersion11Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(12) && targetVersion > ConstantTable.pr(12))
            {
                ConvertVersion12Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(13) && targetVersion > ConstantTable.pr(13))
            {
                ConvertVersion13Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(14) && targetVersion > ConstantTable.pr(14))
            {
                ConvertVersion14Data(data);
            }

            if (data.FeatureVersion == ConstantTable.pr(15) && targetVersion > ConstantTable.pr(15))
            {
                ConvertVersion15Data(data);
            }
        }
    }

    /// <summary>
    /// The (bool) cast requires an Enabled item whose first row holds a boolean in its Enabled
    /// column. The call throws if that row is missing or holds another type.
    /// </summary>
    private static void ConvertVersion1Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(11);
        var oldEnabledFeatures = new List<string>
        {
            FeatureSet.AloMin.FeatureId,
            FeatureSet.Aoc.FeatureId,
            FeatureSet.MtpIndoor.FeatureId,
            FeatureSet.MtpOutdoor.FeatureId,
            FeatureSet.Clo.FeatureId,
            FeatureSet.CloLite.FeatureId
        };
        ConvertToSafelistData(
            data,
            oldEnabledFeatures,
            (bool)data.ItemData[FeatureSet.Welvilor.Enabled].FeatureData.Rows[0][FeatureSet.Welvilor.Enabled]);
        // Enabled is removed only after its value has been read into the argument above.
        data.ItemData.Remove(FeatureSet.Welvilor.Enabled);
    }

    private static void ConvertVersion8Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(11);
        // This is the version 1 list with the MinDimLevelOneToTenVolt id added.
        var oldEnabledFeatures = new List<string>
        {
            FeatureSet.AloMin.FeatureId,
            FeatureSet.Aoc.FeatureId,
            FeatureSet.MtpIndoor.FeatureId,
            FeatureSet.MtpOutdoor.FeatureId,
            FeatureSet.Clo.FeatureId,
            FeatureSet.CloLite.FeatureId,
            FeatureSet.MinDimLevelOneToTenVolt.FeatureId
        };
        ConvertToSafelistData(
            data,
            oldEnabledFeatures,
            (bool)data.ItemData[FeatureSet.Welvilor.Enabled].FeatureData.Rows[0][FeatureSet.Welvilor.Enabled]);
        data.ItemData.Remove(FeatureSet.Welvilor.Enabled);
    }

    private static void ConvertVersion11Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(12);
    }

    private static void ConvertVersion12Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(13);
    }


    private static void ConvertVersion13Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(14);
    }


    private static void ConvertVersion14Data(FeatureData data)
    {
        data.FeatureVersion = ConstantTable.pr(15);
    }


    private static void ConvertVersion15Data(FeatureData data)
    {
        // This is the last step of the chain and moves the data to pr(9).
        data.FeatureVersion = ConstantTable.pr(9);
    }

    /// <summary>
    /// When the feature was enabled, each id in welvilorFeatures becomes one row of the
    /// EnabledFeatures table. When it was disabled, the table stays empty and a Password item is
    /// added instead.
    /// </summary>
    private static void ConvertToSafelistData(FeatureData data, List<string> welvilorFeatures, bool welvilorEnabled)
    {
        var enabledFeaturesData = new DataTable(FeatureSet.Welvilor.EnabledFeatures);
        enabledFeaturesData.Columns.Add(FeatureSet.Welvilor.EnabledFeatures, typeof(string));
        if (welvilorEnabled)
        {
            foreach (var welvilorFeature in welvilorFeatures)
            {
                enabledFeaturesData.Rows.Add(welvilorFeature);
            }
        }
        else
        {
            var passwordData = new DataTable(FeatureSet.Welvilor.Password);
            passwordData.Columns.Add(FeatureSet.Welvilor.Password, typeof(string));
            passwordData.Rows.Add(string.Empty);
            var passwordItem = new FeatureItemData()
            {
                ItemName = FeatureSet.Welvilor.Password,
                FeatureData = passwordData
            };
            // An existing Password key is not replaced, because Add is used rather than an
            // assignment.
            data.ItemData.Add(passwordItem.ItemName, passwordItem);
        }

        var enabledFeaturesItem = new FeatureItemData()
        {
            ItemName = FeatureSet.Welvilor.EnabledFeatures,
            FeatureData = enabledFeaturesData
        };
        data.ItemData.Add(enabledFeaturesItem.ItemName, enabledFeaturesItem);
    }
}
