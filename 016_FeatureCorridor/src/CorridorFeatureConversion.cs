using System;
using System.Collections.Generic;
using System.Data;
using FeatureCorridor;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;

/// <summary>
/// This class provides a means for performing any necessary data conversions that
/// might be necessary to convert data between versions of this corridor feature.
/// </summary>
class CorridorFeatureConversion : IFeatureConversion
{
    const int INFINITE_VALUE = 255;

    #region IFeatureConversion Members

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Needed if current version is 1
        if ((data.FeatureVersion == CorridorFeature.DataVersions.VERSION_1 &&
            targetVersion == CorridorFeature.DataVersions.VERSION_2))
            return true;

        if (data.FeatureVersion < CorridorFeature.DataVersions.VERSION_1 ||
            data.FeatureVersion > CorridorFeature.DataVersions.VERSION_4)
            return false;

        if (targetVersion < CorridorFeature.DataVersions.VERSION_1)
            return false;

        return targetVersion <= CorridorFeature.DataVersions.VERSION_4;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions leave the data unchanged, and warnings are never used.
        if (data.FeatureVersion < targetVersion)
        {
            UpConvertData(data, targetVersion);
        }
        else if (data.FeatureVersion > targetVersion)
        {
            DownConvertData(data, targetVersion);
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// This method converts data up to the "targetVersion" passed in.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="targetVersion"></param>
    private void UpConvertData(FeatureData data, int targetVersion)
    {
        // Version 1 steps to version 2. The checks then run in ascending order, so 1 to 4
        // continues through the version 2 and version 3 steps in the same call.
        if (data.FeatureVersion == CorridorFeature.DataVersions.VERSION_1 &&
            targetVersion > CorridorFeature.DataVersions.VERSION_1)
            UpConvertDataVersion_1(data);

        // Each step updates FeatureVersion, so the following check sees the new version and the
        // steps chain, for example 2 to 3 to 4.
        if (data.FeatureVersion == CorridorFeature.DataVersions.VERSION_2 &&
            targetVersion > CorridorFeature.DataVersions.VERSION_2)
            UpConvertDataVersion_2(data);

        if (data.FeatureVersion == CorridorFeature.DataVersions.VERSION_3 &&
            targetVersion > CorridorFeature.DataVersions.VERSION_3)
            UpConvertDataVersion_3(data);
    }

    /// <summary>
    /// This method converts data down to the "targetVersion" passed in.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="targetVersion"></param>
    private void DownConvertData(FeatureData data, int targetVersion)
    {
        // This step runs first so that version 4 data at version 3 can continue through the next
        // check in the same call. A 4 to 2 request removes Enabled and then sets version 2.
        if (data.FeatureVersion == CorridorFeature.DataVersions.VERSION_4)
            DownConvertDataVersion_4(data);

        // Going to version 2 changes only the version number; the FadeDelayTime entry stays in
        // ItemData.
        if (data.FeatureVersion == CorridorFeature.DataVersions.VERSION_3 &&
            targetVersion < CorridorFeature.DataVersions.VERSION_3)
            DownConvertDataVersion_3(data);
    }


    /// <summary>
    /// Converts data from version 1 to a higher version.
    /// Simply updates the data version number.
    /// </summary>
    /// <param name="data"></param>
    private void UpConvertDataVersion_1(FeatureData data)
    {
        data.FeatureVersion = CorridorFeature.DataVersions.VERSION_2;
    }

    /// <summary>
    /// Converts data from version 2 to a higher version.
    /// Need to add a "FadeDelayTime" key to the data.
    /// </summary>
    /// <param name="data"></param>
    private void UpConvertDataVersion_2(FeatureData data)
    {
        System.Data.DataTable dataTable;
        FeatureItemData itemData;

        data.FeatureVersion = CorridorFeature.DataVersions.VERSION_3;

        // The table name, column name and item key are all FadeDelayTime, and one row with 0 is
        // added as the default delay.
        dataTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.FadeDelayTime);

        dataTable.Columns.Add(Utility.FeatureSet.CorridorMode.FadeDelayTime, typeof(Int32));

        dataTable.Rows.Add(new Object[] { 0 });
        itemData = new FeatureItemData();

        itemData.ItemName = Utility.FeatureSet.CorridorMode.FadeDelayTime;
        itemData.FeatureData = dataTable;
        // Dictionary Add throws if a FadeDelayTime entry already exists.
        data.ItemData.Add(itemData.ItemName, itemData);
    }

    /// <summary>
    /// Converts data from version 3 to a higher version.
    /// Need to add a "Enabled" key to the data.
    /// "Enabled" by default is true unless "ActiveTime" is set to false
    /// (which is called "DimmingActive" now).  We leave "ActiveTime"
    /// key in the data table as well for the associated NetworkLayout devices.
    /// </summary>
    /// <param name="data"></param>
    private void UpConvertDataVersion_3(FeatureData data)
    {
        System.Data.DataTable dataTable;
        FeatureItemData itemData;
        FeatureItemData activationItemData;
        int itemValue;
        bool boolValue;

        data.FeatureVersion = CorridorFeature.DataVersions.VERSION_4;

        dataTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.Enabled);
        dataTable.Columns.Add(Utility.FeatureSet.CorridorMode.Enabled, typeof(Boolean));

        // ActivationTime must exist with at least one row of int data, or the lookup or unboxing
        // cast throws. The entry is kept after conversion.
        activationItemData = data.ItemData[Utility.FeatureSet.CorridorMode.ActivationTime];
        itemValue = (int)activationItemData.FeatureData.Rows[0][Utility.FeatureSet.CorridorMode.ActivationTime];

        // A stored activation value of 5 maps to disabled; every other value maps to enabled. For
        // example, 5 gives false and 3 gives true.
        boolValue = itemValue != 5;
        dataTable.Rows.Add(new Object[] { boolValue });
        itemData = new FeatureItemData { ItemName = Utility.FeatureSet.CorridorMode.Enabled, FeatureData = dataTable };
        // Add throws if an Enabled entry is already present.
        data.ItemData.Add(itemData.ItemName, itemData);
    }

    /// <summary>
    /// Converts data from version 4 to a downgraded version.
    /// Remove the "Enabled" Key.
    /// </summary>
    /// <param name="data"></param>
    private void DownConvertDataVersion_4(FeatureData data)
    {
        data.FeatureVersion = CorridorFeature.DataVersions.VERSION_3;
        // Remove does nothing when Enabled is absent.
        data.ItemData.Remove(Utility.FeatureSet.CorridorMode.Enabled);
    }

    /// <summary>
    /// Converts data from version 3 to a downgraded version.
    /// </summary>
    /// <param name="data"></param>
    private void DownConvertDataVersion_3(FeatureData data)
    {
        data.FeatureVersion = CorridorFeature.DataVersions.VERSION_2;
    }
    #endregion
}
