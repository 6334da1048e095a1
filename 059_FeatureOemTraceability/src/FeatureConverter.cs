/*
 * Migrates OEM traceability feature data between numbered format versions in place and reports
 * which migrations are allowed. ConversionPossible allows any change within versions 1 to 6 except
 * 4 to 5, and allows only the downgrades 5→3, 5→4 and 6→4, and only when the stored UseDeviceUid
 * flag is false. ConvertData first rewrites version-1 numeric items as strings and makes sure a
 * dynamic-date item exists, then steps the version forward through a chain of helpers or sets it
 * back directly. Most steps only change FeatureVersion; reaching 5 or 6 from 3 or 4 adds a
 * UseDeviceUid item, and downgrades remove it.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Utility.FeatureSet;

class FeatureConverter : IFeatureConversion
{
    /// <summary>
    /// Values written as the single row of a boolean item when that item is created because it is
    /// missing.
    /// </summary>
    private const bool USE_DEVICE_UID_DEFAULT = false;
    private const bool USE_DYNAMIC_DATE_DEFAULT = false;
    private const bool USE_DEFAULT_CCT_PART_209 = false;

    /// <summary>
    /// Inclusive range checked by AreVersionsSupported for both the stored version and the target.
    /// </summary>
    private const int MIN_VERSION = 1;
    private const int MAX_VERSION = 6;

    // These are the order of the version.
    // 1 - Initial Version
    // 2 - Updating Oem Gtin To 14 digits, Adding Oem Identification Number as ulong data type.
    // 3 - Removing UseDeviceUid

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        bool possible;
        bool versionsSupported = AreVersionsSupported(data, targetVersion);

        // Conversion to an older version
        if (data.FeatureVersion > targetVersion)
        {
            possible = IsDowngradePossible(data, targetVersion);
        }

        // Indicate impossible conversion
        else if (data.FeatureVersion == 4 && targetVersion == 5)
        {
            // Version 4 has no path to 5. The upgrade chain only moves 4 to 6.
            possible = false;
        }

        // Indicate possible conversion
        else
        {
            // This covers upgrades and same-version requests. For example, 2→2 is true and 3→7 is
            // false because 7 exceeds MAX_VERSION.
            possible = versionsSupported;
        }

        return possible;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Version-1 data stores OemGtin as long and OemIdentificationNumber as ulong. This
        // rewrites both as strings before any step changes the version number.
        if (data.FeatureVersion == MIN_VERSION)
        {
            ConvertFeatureDataToNewFormat(data);
        }

        // This runs for every conversion, including same-version ones. It adds the dynamic-date
        // item only if the item is absent.
        ConvertVersionOneToVersionFourWithUseDynamicData(data);

        if (data.FeatureVersion < targetVersion)
        {
            ConvertToNewerVersion(data, targetVersion);
        }

        if (data.FeatureVersion > targetVersion)
        {
            // ConvertToOlderVersion acts only for the pairs 5/6→4 and 5→3. Any other downgrade
            // leaves data unchanged.
            ConvertToOlderVersion(data, targetVersion);
        }
    }

    private static bool AreVersionsSupported(FeatureData data, int targetVersion)
    {
        bool supported;

        // The target is checked against MAX_VERSION only after the stored version and the lower
        // bound pass.
        if (data.FeatureVersion >= MIN_VERSION && data.FeatureVersion <= MAX_VERSION && targetVersion >= MIN_VERSION)
        {
            supported = targetVersion <= MAX_VERSION;
        }
        else
        {
            supported = false;
        }

        return supported;
    }

    private static bool IsDowngradePossible(FeatureData data, int targetVersion)
    {
        bool canConvert;

        // The pairs listed here must match the ones ConvertToOlderVersion handles, or an allowed
        // downgrade would change nothing.
        if ((data.FeatureVersion == 5 && targetVersion == 3) ||
            ((data.FeatureVersion == 6 || data.FeatureVersion == 5) && targetVersion == 4))
        {
            // This assumes the UseDeviceUid item exists and has at least one row. Versions 5 and 6
            // are expected to carry it.
            FeatureItemData useDeviceUidItemData = data.ItemData[OemTraceability.UseDeviceUid];
            // Row 0 of the item's table holds the flag in a column named after the item. A true
            // flag blocks the downgrade because that information would be lost.
            bool useDeviceUidData = (bool)useDeviceUidItemData.FeatureData.Rows[0][OemTraceability.UseDeviceUid];
            canConvert = !useDeviceUidData;
        }
        else
        {
            canConvert = false;
        }

        return canConvert;
    }

    private static void ConvertToNewerVersion(FeatureData data, int targetVersion)
    {
        // The order matters. Each helper acts only on the current version, so one call can move
        // data several steps. For example, 1→6 goes through 2, 3 and 4, then jumps 4→6.
        ConvertVersionOne(data, targetVersion);
        ConvertVersionTwo(data, targetVersion);
        ConvertVersionThree(data, targetVersion);
        ConvertVersionFour(data, targetVersion);
        ConvertVersionFive(data, targetVersion);
    }

    private static void ConvertVersionOne(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 1)
        {
            if (targetVersion > 1)
            {
                ConvertVersionOneToVersionTwo(data);
            }
        }
    }

    private static void ConvertVersionTwo(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 2)
        {
            if (targetVersion > 2)
            {
                ConvertVersionTwoToVersionThree(data);
            }
        }
    }

    private static void ConvertVersionThree(FeatureData data, int targetVersion)
    {
        // Going from 3 to 5 is a single jump. Afterwards FeatureVersion is 5, so the block below
        // is skipped.
        if (data.FeatureVersion == 3 && targetVersion == 5)
        {
            ConvertVersionThreeToVersionFive(data);
        }

        if (data.FeatureVersion == 3)
        {
            if (targetVersion == 4)
            {
                ConvertVersionThreeToVersionFour(data);
            }
            else if (targetVersion > 5)
            {
                ConvertVersionThreeToVersionFour(data);
            }
        }
    }

    private static void ConvertVersionFour(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 4)
        {
            // From 4, the only upgrade is directly to 6, which also adds UseDeviceUid.
            if (targetVersion > 5)
            {
                ConvertVersionFourToVersionSix(data);
            }
        }
    }

    private static void ConvertVersionFive(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 5)
        {
            if (targetVersion > 5)
            {
                ConvertVersionFiveToVersionSix(data);
            }
        }
    }

    private static void ConvertToOlderVersion(FeatureData data, int targetVersion)
    {
        // Both downgrades drop the UseDeviceUid item, which IsDowngradePossible has already
        // required to be false.
        if ((data.FeatureVersion == 6 || data.FeatureVersion == 5) && targetVersion == 4)
        {
            ConvertToVersionFour(data);
        }

        if (data.FeatureVersion == 5 && targetVersion == 3)
        {
            ConvertVersionFiveToVersionThree(data);
        }
    }

    private static void ConvertVersionOneToVersionTwo(FeatureData data)
    {
        data.FeatureVersion = 2;
    }

    private static void ConvertVersionTwoToVersionThree(FeatureData data)
    {
        data.FeatureVersion = 3;
    }

    private static void ConvertVersionThreeToVersionFour(FeatureData data)
    {
        data.FeatureVersion = 4;
    }

    private static void ConvertVersionThreeToVersionFive(FeatureData data)
    {
        data.FeatureVersion = 5;
        ConvertVersionOneToVersionFourWithUseDeviceUid(data);
    }

    private static void ConvertVersionFourToVersionSix(FeatureData data)
    {
        data.FeatureVersion = 6;
        ConvertVersionOneToVersionFourWithUseDeviceUid(data);
    }

    private static void ConvertVersionFiveToVersionSix(FeatureData data)
    {
        data.FeatureVersion = 6;
    }

    private static void ConvertToVersionFour(FeatureData data)
    {
        data.FeatureVersion = 4;
        data.ItemData.Remove(OemTraceability.UseDeviceUid);
    }

    private static void ConvertVersionFiveToVersionThree(FeatureData data)
    {
        data.FeatureVersion = 3;
        data.ItemData.Remove(OemTraceability.UseDeviceUid);
    }

    private static void ConvertFeatureDataToNewFormat(FeatureData data)
    {
        // Each field is converted only if its first column still has the old numeric type. A
        // second call therefore leaves already-converted string data alone.
        ConvertFeatureDataToNewFormatForVersion(data, typeof(long), OemTraceability.OemGtin);
        ConvertFeatureDataToNewFormatForVersion(data, typeof(ulong), OemTraceability.OemIdentificationNumber);
    }

    private static void ConvertFeatureDataToNewFormatForVersion(FeatureData featureData, Type dataType, string fieldName)
    {
        FeatureItemData itemData = featureData.ItemData[fieldName];

        if (itemData != null)
        {
            if (itemData.Data != null)
            {
                if (itemData.Data.Columns.Any<SerializeDataColumn>())
                {
                    // The comparison uses the CLR full type name, for example "System.Int64" for
                    // long.
                    if (itemData.Data.Columns[0].Type == dataType.FullName)
                    {
                        // The old value is read as text before the item is removed, so it survives
                        // the swap.
                        string newValue = itemData.FeatureData.Rows[0][fieldName].ToString();

                        // The item is removed and then added again under the same key, because Add
                        // would fail on an existing key.
                        featureData.ItemData.Remove(fieldName);
                        if (fieldName == OemTraceability.OemGtin)
                        {
                            // GTIN values are padded to 14 digits. For example, 12345678901
                            // becomes "00012345678901". A longer value is kept as it is, because
                            // PadLeft never truncates.
                            newValue = newValue.PadLeft(14, '0');
                        }

                        // The replacement item has the same single-row, one-column shape as the
                        // original, but the column type is string.
                        DataTable convertedData = new DataTable(fieldName);

                        convertedData.Columns.Add(fieldName, typeof(string));
                        convertedData.Rows.Add(newValue);

                        FeatureItemData convertedItemData = new FeatureItemData()
                        {
                            ItemName = fieldName,
                            FeatureData = convertedData
                        };

                        featureData.ItemData.Add(convertedItemData.ItemName, convertedItemData);
                    }
                }
            }
        }
    }

    private static void ConvertVersionOneToVersionFourWithUseDeviceUid(FeatureData data)
    {
        // The existence check makes this safe to call at any point in the chain and never
        // overwrites a flag that is already stored.
        if (!data.ItemData.ContainsKey(OemTraceability.UseDeviceUid))
        {
            DataTable useDevUidTable = new DataTable(OemTraceability.UseDeviceUid);

            useDevUidTable.Columns.Add(OemTraceability.UseDeviceUid, typeof(bool));
            useDevUidTable.Rows.Add(USE_DEVICE_UID_DEFAULT);

            FeatureItemData usedDevUidItemData = new FeatureItemData()
            {
                ItemName = OemTraceability.UseDeviceUid,
                FeatureData = useDevUidTable
            };

            data.ItemData.Add(usedDevUidItemData.ItemName, usedDevUidItemData);
        }
    }

    /// <summary>
    /// This is called on every ConvertData call, whatever the versions. It adds the indicator as
    /// false when the item is missing.
    /// </summary>
    private static void ConvertVersionOneToVersionFourWithUseDynamicData(FeatureData data)
    {
        if (!data.ItemData.ContainsKey(OemTraceability.UseDynamicDateIndicator))
        {
            DataTable useDynamicDateTable = new DataTable(OemTraceability.UseDynamicDateIndicator);

            useDynamicDateTable.Columns.Add(OemTraceability.UseDynamicDateIndicator, typeof(bool));
            useDynamicDateTable.Rows.Add(USE_DYNAMIC_DATE_DEFAULT);

            FeatureItemData usedDevUidItemData = new FeatureItemData()
            {
                ItemName = OemTraceability.UseDynamicDateIndicator,
                FeatureData = useDynamicDateTable
            };

            data.ItemData.Add(usedDevUidItemData.ItemName, usedDevUidItemData);
        }
    }

    private static void ConvertVersionSixToVersionFiveWithUseDynamicData(FeatureData data)
    {
        if (!data.ItemData.ContainsKey(OemTraceability.CCTPart209))
        {
            DataTable cctPart209 = new DataTable(OemTraceability.CCTPart209);

            cctPart209.Columns.Add(OemTraceability.CCTPart209, typeof(bool));
            cctPart209.Rows.Add(USE_DEFAULT_CCT_PART_209);

            FeatureItemData usedDevUidItemData = new FeatureItemData()
            {
                ItemName = OemTraceability.CCTPart209,
                FeatureData = cctPart209
            };

            data.ItemData.Add(usedDevUidItemData.ItemName, usedDevUidItemData);
        }
    }
}
