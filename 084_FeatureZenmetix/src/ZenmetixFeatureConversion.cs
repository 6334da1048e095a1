/*
 * Migrates stored Zenmetix feature data between versions, answering whether a conversion is
 * allowed and upgrading version 1 data to version 2. That upgrade halves the active and inactive
 * dim levels and stores each as a new single-row integer table.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

#nullable disable
internal class ZenmetixFeatureConversion : IFeatureConversion
{
  /// <summary>
  /// Downgrading from version 2 to 1 and any source version outside 1 to 2 are refused; the target
  /// is only checked against 1.
  /// </summary>
  public bool ConversionPossible(FeatureData data, int targetVersion)
  {
    if (data.FeatureVersion > 1 && targetVersion == 1)
      return false;
    if (data.FeatureVersion < 1)
      return false;
    return data.FeatureVersion <= 2;
  }

  public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
  {
    // Data already at or past the target is left unchanged, and no warnings are ever added.
    if (data.FeatureVersion >= targetVersion)
      return;
    if (data.FeatureVersion == 1 && targetVersion > 1)
      ZenmetixFeatureConversion.ConvertFrom1(data);
  }

  private static void ConvertFrom1(FeatureData data)
  {
    data.FeatureVersion = 2;
    FeatureItemData oldActiveDimLevelItem = data.ItemData[FeatureSet.Zenmetix.ActiveDimLevel];
    // Only the first row is read, and it must hold a boxed double. For example, 150.0 becomes 75,
    // while 5.0 becomes 2.5, which Convert.ToInt32 rounds to the even value 2.
    int activeDimLevel = Convert.ToInt32((double) oldActiveDimLevelItem.FeatureData.Rows[0][FeatureSet.Zenmetix.ActiveDimLevel] * 0.5);
    FeatureItemData oldInactiveDimLevelItem = data.ItemData[FeatureSet.Zenmetix.InactiveDimLevel];
    int inactiveDimLevel = Convert.ToInt32((double) oldInactiveDimLevelItem.FeatureData.Rows[0][FeatureSet.Zenmetix.InactiveDimLevel] * 0.5);
    // The old items are removed first so the later Add calls do not meet an existing key.
    data.ItemData.Remove(FeatureSet.Zenmetix.ActiveDimLevel);
    data.ItemData.Remove(FeatureSet.Zenmetix.InactiveDimLevel);
    DataTable activeDimLevelTable = new DataTable(FeatureSet.Zenmetix.ActiveDimLevel);
    activeDimLevelTable.Columns.Add(FeatureSet.Zenmetix.ActiveDimLevel, typeof (int));
    activeDimLevelTable.Rows.Add(activeDimLevel);
    FeatureItemData activeDimLevelItem = new FeatureItemData();
    activeDimLevelItem.ItemName = FeatureSet.Zenmetix.ActiveDimLevel;
    activeDimLevelItem.FeatureData = activeDimLevelTable;
    data.ItemData.Add(activeDimLevelItem.ItemName, activeDimLevelItem);
    DataTable inactiveDimLevelTable = new DataTable(FeatureSet.Zenmetix.InactiveDimLevel);
    inactiveDimLevelTable.Columns.Add(FeatureSet.Zenmetix.InactiveDimLevel, typeof (int));
    inactiveDimLevelTable.Rows.Add(inactiveDimLevel);
    FeatureItemData inactiveDimLevelItem = new FeatureItemData();
    inactiveDimLevelItem.ItemName = FeatureSet.Zenmetix.InactiveDimLevel;
    inactiveDimLevelItem.FeatureData = inactiveDimLevelTable;
    data.ItemData.Add(inactiveDimLevelItem.ItemName, inactiveDimLevelItem);
  }
}
