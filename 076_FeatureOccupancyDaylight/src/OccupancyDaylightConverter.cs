/*
 * Converts occupancy-daylight feature data between versions 1 and 2 in place. ConversionPossible
 * accepts only source and target versions within 1 to 2. ConvertData picks the direction: the
 * upgrade adds OccupancyMode and EcoLevel items, and the downgrade removes them. Both paths set
 * FeatureVersion before touching the items.
 */
using System.Collections.Generic;
using Utility;
using System.Data;
using FeatureGenerics.DataHandler;

class OccupancyDaylightConverter : FeatureGenerics.Interfaces.IFeatureConversion
{
    public bool ConversionPossible(FeatureGenerics.DataHandler.FeatureData data, int targetVersion)
    {
        // we support v1 -> v2 and v2 -> v1
        if (data.FeatureVersion >= 1 && data.FeatureVersion <= 2 && targetVersion >= 1 && targetVersion <= 2)
        {
            return true;
        }
        return false;
    }

    public void ConvertData(FeatureGenerics.DataHandler.FeatureData data, int targetVersion, List<string> warnings)
    {
        // When the versions are equal, for example 2 to 2, neither branch runs and the data stays
        // unchanged.
        if (data.FeatureVersion < targetVersion)
        {
            // 1 -> 2
            if (data.FeatureVersion == 1 && targetVersion > 1)
            {
                Upgrade_v1_to_v2(data);
            }
            return;
        }
        // 2 -> 1
        if (data.FeatureVersion > targetVersion && data.FeatureVersion == 2)
        {
            Downgrade_v2_to_v1(data);
        }
    }



    static void Downgrade_v2_to_v1(FeatureData data)
    {
        data.FeatureVersion = 1;

        // Only the two items that the upgrade adds are dropped, and every other item is kept as it
        // is.
        data.ItemData.Remove(FeatureSet.OccupancyDaylight.OccupancyMode);

        data.ItemData.Remove(FeatureSet.OccupancyDaylight.EcoLevel);
    }


    static void Upgrade_v1_to_v2(FeatureData data)
    {
        data.FeatureVersion = 2;

        DataTable occupancyMode = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        occupancyMode.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        // Each new item is a one-column byte table named after the item, holding a single row set
        // to 0.
        occupancyMode.Rows.Add(new object[] { 0 });
        FeatureItemData occupancyModeData = new FeatureItemData()
        {
            ItemName = FeatureSet.OccupancyDaylight.OccupancyMode,
            FeatureData = occupancyMode
        };

        data.ItemData.Add(occupancyModeData.ItemName, occupancyModeData);

        DataTable ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        ecoLevel.Rows.Add(new object[] { 0 });
        FeatureItemData ecoLevelData = new FeatureItemData()
        {
            ItemName = FeatureSet.OccupancyDaylight.EcoLevel,
            FeatureData = ecoLevel
        };

        data.ItemData.Add(ecoLevelData.ItemName, ecoLevelData);
    }
}
