using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Class that implements the interface needed to perform conversion of 
/// the Dynadim feature
/// </summary>
internal class FeatureVersionConverter : IFeatureConversion
{
    /// <summary>
    /// Routine used by the configuration DAL to check if conversion is possible
    /// from the feature's current version to the target version
    /// </summary>
    /// <param name="data">Feature data being tested</param>
    /// <param name="targetVersion">Target feature version required</param>
    /// <returns>True if the data can be converted to the new version, false if not</returns>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        //Both versions must lie within the supported range
        if (data.FeatureVersion >= ConfigValues.GetValue(0) &&
            data.FeatureVersion <= ConfigValues.GetValue(4) &&
            targetVersion >= ConfigValues.GetValue(0))
        {
            // The result is true only when the target is at or below the highest supported
            // version, provided ConfigValues.GetValue(1) returns zero; the comparison reads that
            // value rather than a literal, so the outcome follows whatever it returns.
            return (targetVersion > ConfigValues.GetValue(4) ? 1 : 0) == ConfigValues.GetValue(1);
        }
        //Otherwise conversion is not possible
        return ConfigValues.GetValue(1) != 0;
    }

    /// <summary>
    /// Routine used to convert the feature to the required format
    /// </summary>
    /// <param name="data">The current feature data</param>
    /// <param name="targetVersion">The new feature version required</param>
    /// <param name="warnings">Any warnings generated during conversion</param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions fall through both branches, so the data is left unchanged and no warnings
        // are added.
        if (data.FeatureVersion < targetVersion)
        {
            //Trying to raise version number
            RaiseVersion(data, targetVersion);
        }
        else if (data.FeatureVersion > targetVersion)
        {
            //Trying to lower version number
            LowerVersion(data, targetVersion);
        }

    }

    #region Raise Version

    /// <summary>
    /// The checks run in ascending order and each step updates FeatureVersion before the next
    /// check, so one call can chain several steps; reordering them would stop the chain partway.
    /// </summary>
    private static void RaiseVersion(FeatureData data, int targetVersion)
    {
        //Each step raises the version by one until the target is reached
        if (data.FeatureVersion == ConfigValues.GetValue(0))
        {
            // This first step has no target check, so it runs whenever the data starts at the
            // lowest version, even if the target is that same version.
            UpgradeStep1(data);
        }
        // Each later step runs only while the target is above the version the step starts from,
        // which stops the chain at the target.
        if (data.FeatureVersion == ConfigValues.GetValue(2) && targetVersion > ConfigValues.GetValue(2))
        {
            UpgradeStep2(data);
        }
        if (data.FeatureVersion == ConfigValues.GetValue(6) && targetVersion > ConfigValues.GetValue(6))
        {
            UpgradeStep3(data);
        }
        if (data.FeatureVersion == ConfigValues.GetValue(3) && targetVersion > ConfigValues.GetValue(3))
        {
            UpgradeStep4(data);
        }
    }

    /// <summary>
    /// The version is set before the override check, so data that already holds an override block
    /// is still moved to the next version.
    /// </summary>
    private static void UpgradeStep1(FeatureData data)
    {
        //Feature can be adjusted to new version
        data.FeatureVersion = ConfigValues.GetValue(2);

        //Check if the override datablock already exists
        bool OverrideActive = data.ItemData.ContainsKey(FeatureSet.Dynadim.Override);
        // Returning here keeps any existing override block and its value, and avoids a duplicate
        // key in ItemData.
        if (OverrideActive)
        {
            return;
        }

        //Create a data block for the override status
        DataTable Override = new DataTable(FeatureSet.Dynadim.Override);

        //Create the datablock schema - this is a single switch
        Override.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));

        //Add the override single setting
        object[] OverrideValues = new object[ConfigValues.GetValue(0)];
        // The index and the stored value both come from ConfigValues.GetValue(1); the array length
        // comes from GetValue(0), so the index must lie inside that length or the assignment
        // throws.
        OverrideValues[ConfigValues.GetValue(1)] = ConfigValues.GetValue(1) != 0;
        // The row is added before the block is registered, so the new item always carries its
        // single override row.
        Override.Rows.Add(OverrideValues);

        //Put in the new Override datablock
        FeatureItemData NewItemData = new FeatureItemData()
        {
            ItemName = FeatureSet.Dynadim.Override,
            FeatureData = Override,
        };

        // ItemName matches the table name and the column name, so the block can be looked up by
        // that one name.
        data.ItemData.Add(NewItemData.ItemName, NewItemData);
    }

    /// <summary>
    /// These steps only change the version number; no data is added or removed between the later
    /// versions.
    /// </summary>
    private static void UpgradeStep2(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(6);
    }

    private static void UpgradeStep3(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(3);
    }

    private static void UpgradeStep4(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(4);
    }

    #endregion

    #region Lower Version

    /// <summary>
    /// The checks run in descending order, so one call can lower the version through several steps
    /// in turn.
    /// </summary>
    private static void LowerVersion(FeatureData data, int targetVersion)        
    {
        //Each step lowers the version by one until the target is reached
        if (data.FeatureVersion == ConfigValues.GetValue(4))
        {
            // Like the first upgrade step, this one has no target check and runs whenever the data
            // starts at the highest version.
            DowngradeStep4(data);
        }
        if (data.FeatureVersion == ConfigValues.GetValue(3) && targetVersion < ConfigValues.GetValue(3))
        {
            DowngradeStep3(data);
        }
        if (data.FeatureVersion == ConfigValues.GetValue(6) && targetVersion < ConfigValues.GetValue(6))
        {
            DowngradeStep2(data);
        }
        if (data.FeatureVersion == ConfigValues.GetValue(2) && targetVersion < ConfigValues.GetValue(2))
        {
            DowngradeStep1(data);
        }
    }

    private static void DowngradeStep4(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(3);
    }

    private static void DowngradeStep3(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(6);
    }

    private static void DowngradeStep2(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(2);
    }

    /// <summary>
    /// The override block added on upgrade is left in ItemData when lowering to the oldest version.
    /// </summary>
    private static void DowngradeStep1(FeatureData data)
    {
        data.FeatureVersion = ConfigValues.GetValue(0);
    }

    #endregion
}
