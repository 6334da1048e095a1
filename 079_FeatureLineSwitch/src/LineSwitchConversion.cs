/*
 * Migrates saved line-switch feature data between versions 1 and 4, one version step at a time.
 * ConvertData picks the up or down path by comparing the stored version with the target. Each step
 * rewrites FeatureVersion, so the later checks in the same chain see the new version and carry on
 * until the target is reached. Going up adds item tables with zero defaults: fade values on
 * reaching 2, and three level-two items on reaching 4. Going down removes only the fade values,
 * when dropping to 1.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;

internal class LineSwitchConversion : IFeatureConversion
{
    /// <summary>
    /// Both the stored and the target version must lie in 1 to 4; for example 2 to 4 is allowed,
    /// while 5 to 4 or 4 to 0 is refused.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion >= 1 && data.FeatureVersion <= 4)
        {
            return targetVersion >= 1 && targetVersion <= 4;
        }
        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        int version = data.FeatureVersion;

        // Equal versions take the up path, which changes nothing except at version 4, where
        // missing level-two items are added.
        if (version > targetVersion)
        {
            ConvertDataDown(data, targetVersion);
        }
        else
        {
            ConvertDataUp(data, targetVersion);
        }
    }

    /// <summary>
    /// The checks must stay in ascending order. From 1 to 4 the first step sets version 2, which
    /// lets the second step run, and so on. With target 2 the chain stops after the first step,
    /// because 2 &gt; 2 fails.
    /// </summary>
    private static void ConvertDataUp(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 1 && targetVersion > 1)
        {
            ConvertUpFromOne(data);
        }
        if (data.FeatureVersion == 2 && targetVersion > 2)
        {
            ConvertUpFromTwo(data);
        }
        if (data.FeatureVersion == 3 && targetVersion > 3)
        {
            ConvertUpFromThree(data);
        }
        // Runs both for data already at 4 and for data just raised to 4; after ConvertUpFromThree
        // the items exist, so nothing more is added.
        if (data.FeatureVersion == 4)
        {
            EnsureLevelTwoItems(data);
        }
    }

    /// <summary>
    /// Descending order lets one call go several steps; for example 4 to 1 runs all three steps and
    /// ends with the fade values removed.
    /// </summary>
    private static void ConvertDataDown(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 4 && targetVersion < 4)
        {
            ConvertDownFromFour(data);
        }
        if (data.FeatureVersion == 3 && targetVersion < 3)
        {
            ConvertDownFromThree(data);
        }
        if (data.FeatureVersion == 2 && targetVersion < 2)
        {
            ConvertDownFromTwo(data);
        }
    }

    private static void ConvertUpFromOne(FeatureData data)
    {
        data.FeatureVersion = 2;

        // Builds one table with three integer columns and a single row of zeros, stored under the
        // fade-values item name.
        DataTable offTimes = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);
        offTimes.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOnTime, typeof(int));
        offTimes.Columns.Add(Utility.FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
        offTimes.Columns.Add(Utility.FeatureSet.LineSwitch.FadeOffTime, typeof(int));
        offTimes.Rows.Add(0, 0, 0);

        FeatureItemData itemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.LineSwitch.FadeValues,
            FeatureData = offTimes
        };

        // The item is keyed by its own name, which ConvertDownFromTwo later uses to remove it
        // again.
        data.ItemData.Add(itemData.ItemName, itemData);
    }

    private static void ConvertUpFromTwo(FeatureData data)
    {
        data.FeatureVersion = 3;
    }

    private static void ConvertUpFromThree(FeatureData data)
    {
        data.FeatureVersion = 4;

        // Each level-two setting gets its own one-column, one-row table named like its item, with
        // a zero default.
        DataTable enabled = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoEnabled);
        enabled.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        enabled.Rows.Add(0);

        FeatureItemData itemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.LineSwitch.LevelTwoEnabled,
            FeatureData = enabled
        };

        data.ItemData.Add(itemData.ItemName, itemData);

        DataTable delayTime = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoDelayTime);
        delayTime.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        delayTime.Rows.Add(0);

        itemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.LineSwitch.LevelTwoDelayTime,
            FeatureData = delayTime
        };

        data.ItemData.Add(itemData.ItemName, itemData);

        DataTable value = new DataTable(Utility.FeatureSet.LineSwitch.LevelTwoValue);
        value.Columns.Add(Utility.FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        value.Rows.Add(0);

        itemData = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.LineSwitch.LevelTwoValue,
            FeatureData = value
        };

        data.ItemData.Add(itemData.ItemName, itemData);
    }

    /// <summary>
    /// Only the enabled item is checked; when it is missing, all three level-two items are added
    /// and the version stays 4.
    /// </summary>
    private static void EnsureLevelTwoItems(FeatureData data)
    {
        if (!data.ItemData.ContainsKey(Utility.FeatureSet.LineSwitch.LevelTwoEnabled))
        {
            ConvertUpFromThree(data);
        }
    }

    //DOWN
    /// <summary>
    /// Version 3 changes no items, only the version number. The level-two items stay, because
    /// they are saved for any model with a second level, and loading checks them against the model.
    /// </summary>
    private static void ConvertDownFromFour(FeatureData data)
    {
        data.FeatureVersion = 3;
    }

    private static void ConvertDownFromThree(FeatureData data)
    {
        data.FeatureVersion = 2;
    }

    private static void ConvertDownFromTwo(FeatureData data)
    {
        data.FeatureVersion = 1;
        // Dropping to version 1 removes the fade-values table that ConvertUpFromOne added, so its
        // stored times are lost.
        data.ItemData.Remove(Utility.FeatureSet.LineSwitch.FadeValues);
    }
}
