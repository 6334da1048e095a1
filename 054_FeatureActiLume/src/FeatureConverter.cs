/*
 * Converts a feature's stored data between versions 1 and 2 by rebuilding its general-values
 * table, adding a RetentionTime column when upgrading and dropping it when downgrading.
 * ConvertData picks the direction from the data's current FeatureVersion and the target version.
 * Each helper sets the new version, takes the old item out of ItemData, copies the five shared int
 * fields of its first row into a new table and adds a new item under the same GeneralValues key.
 * The old item is removed before the new one is added, so the key is free when the new item goes
 * in.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;
using System.Data;
using static Utility.FeatureSet;

internal class FeatureConverter:IFeatureConversion
{
    /// <summary>
    /// Reports every conversion as possible, whatever the data or the target version.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return true;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Only stored versions 1 and 2 are handled; any other version, or a target that needs no
        // change, leaves the data as it is. For example, version 1 with target 3 is upgraded only
        // to 2.
        switch (data.FeatureVersion)
        {
            case 1:
                if (targetVersion > 1)
                {
                    // convert from old version to current version
                    Version1to2(data);
                }
                break;
            case 2:
                if (targetVersion < 2)
                {
                    // convert from current version back to old version
                    Version2to1(data);
                }
                break;
        }
    }

    static void Version1to2(FeatureData data)
    {
        data.FeatureVersion = 2;

        //add column RetentionTime
        //first extract feature data
        FeatureItemData feature = data.ItemData[ActiLumeWirelessMode.GeneralValues];

        //delete feature item from item data dictionary
        data.ItemData.Remove(ActiLumeWirelessMode.GeneralValues);

        //create general values table
        DataTable table = new DataTable(ActiLumeWirelessMode.GeneralValues);
        table.Columns.Add(ActiLumeWirelessMode.HoldTimer, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.ProlongTimer, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.RetentionTime, typeof(int));

        // Only the first row of the old table is read, so any further rows are dropped, and an
        // empty table makes Rows[0] throw. Values go in column order, and the new RetentionTime
        // starts at 0.
        table.Rows.Add(
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.HoldTimer),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.ProlongTimer),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.ProlongTimeBackgroundLevel),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.LightStatusOnPowerUp),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.CalibratedSetpoint),
                0);

        //store new feature item in item data dictionary
        FeatureItemData item = new FeatureItemData()
        {
            FeatureData = table,
            ItemName = ActiLumeWirelessMode.GeneralValues
        };

        // ItemName was set to GeneralValues, so the rebuilt item replaces the removed one under
        // the same key.
        data.ItemData.Add(item.ItemName, item);
    }

    static void Version2to1(FeatureData data)
    {
        // convert from version 2 to version 1
        data.FeatureVersion = 1;

        //remove column RetentionTime
        //first extract feature data
        FeatureItemData feature = data.ItemData[ActiLumeWirelessMode.GeneralValues];

        //delete feature item from item data dictionary
        data.ItemData.Remove(ActiLumeWirelessMode.GeneralValues);

        //create general values table
        DataTable table = new DataTable(ActiLumeWirelessMode.GeneralValues);
        table.Columns.Add(ActiLumeWirelessMode.HoldTimer, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.ProlongTimer, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        table.Columns.Add(ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));

        // Values go in column order, and the version 2 RetentionTime value is discarded because
        // the table has no column for it.
        table.Rows.Add(
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.HoldTimer),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.ProlongTimer),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.ProlongTimeBackgroundLevel),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.LightStatusOnPowerUp),
                feature.FeatureData.Rows[0].Field<int>(ActiLumeWirelessMode.CalibratedSetpoint));

        //store new feature item in item data dictionary
        FeatureItemData item = new FeatureItemData()
        {
            FeatureData = table,
            ItemName = ActiLumeWirelessMode.GeneralValues
        };

        data.ItemData.Add(item.ItemName, item);
    }
}
