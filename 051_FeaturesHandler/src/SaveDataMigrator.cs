/*
 * Brings stored feature settings from older save-data formats forward to the current format,
 * working in place on one SaveData object. UpgradeSaveData runs a fixed chain of step methods in
 * ascending order. Each step acts only when data.Version equals its own source version; it then
 * raises the version and rewrites feature IDs, item tables or columns. A single call therefore
 * carries data from any older version through every later step in turn. Device name, firmware
 * version and device properties steer some steps, and a final pass raises the MTP indoor minimum
 * dim level on every load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using Utility;

/// <summary>
/// Handles upgrading save data when the utility adds new features and/or changes features.
/// </summary>
internal static class SaveDataMigrator
{
    #region Constants

    /// <summary>
    /// Lower bound of the inclusive version range accepted by IsSaveDataVersionSupported; the upper
    /// bound is SaveData.SAVE_DATA_VERSION.
    /// </summary>
    private const int MIN_SUPPORTED_VERSION = 0;

    /// <summary>
    /// Item and column key strings for lamp selection data as they appear in stored save data.
    /// </summary>
    private const string LAMP_SELECTION = "LampSelection";
    private const string LAMP_SELECTION_SELECTED_LAMP = "SelectedLamp";
    private const string LAMP_SELECTION_AVAILABLE_LAMPS = "AvailableLamps";
    private const string LAMP_SELECTION_NONE = "None";

    /// <summary>
    /// Feature ID strings for temperature protection across successive save-data generations, with
    /// the V2 generation split into outdoor and indoor variants, followed by its item and column
    /// names.
    /// </summary>
    private const string MTP_V0 = "TemperatureProtectionLEDOutdoor";
    private const string MTP_V1 = "TemperatureProtection";
    private const string MTP_V2_OUTDOOR = "MTPOutdoor";
    private const string MTP_V2_INDOOR = "MTPIndoor";
    private const string MTP_VALUES = "Values";
    private const string MTP_HIGH_TEMP_PERC = "HighTempPerc";
    private const string MTP_DIM_START = "DimStart";
    private const string MTP_DIM_STOP = "DimStop";
    private const string MTP_DIM_SWITCH_OFF = "SwitchOff";
    private const string MTP_BETA = "Beta";
    private const string MTP_R = "R";
    private const string MTP_RESISTANCE = "Resistance";
    private const string MTP_CUSTOM_RESISTANCE = "Custom";

    private const string DYNADIM_LED = "DynadimmerLED";
    private const string DYNADIM_LED_SCENES = "Scenes";

    /// <summary>
    /// Scene column names differ between the V0 and V1 layouts of the dimmer scene table.
    /// </summary>
    private const string DYNADIM_LED_SCENE_HOUR_V0 = "SceneHour";
    private const string DYNADIM_LED_SCENE_MINUTE_V0 = "SceneMinute";
    private const string DYNADIM_LED_SCENE_LEVEL_V0 = "SceneLevel";
    private const string DYNADIM_LED_SCENE_HOUR_V1 = "Hour";
    private const string DYNADIM_LED_SCENE_MINUTE_V1 = "Minute";
    private const string DYNADIM_LED_SCENE_LEVEL_V1 = "DimLevel";

    private const string DYNADIM_LED_TIME_BASED = "TimeBased";

    private const string CORRIDOR_MODE = "CorridorMode";
    private const string CORRIDOR_MODE_NORMAL_LEVEL = "NormalLevel";
    private const string CORRIDOR_MODE_BACKGROUND_LEVEL = "BackgroundLevel";

    private const string EMERGENCY = "Emergency";
    private const string EMERGENCY_IN_ARC_POWER = "EmergencyLevelInArcPower";

    /// <summary>
    /// Feature ID strings for the same feature key in the V2 and V3 save formats.
    /// </summary>
    private const string EOL_V2 = "OLI";
    private const string EOL_V3 = "EOL";

    private const string ACTILUME_GENERAL = "ActiLumeGeneral";
    private const string ACTILUME_GENERAL_VALUES = "Values";
    private const string ACTILUME_GENERAL_SEND_HVAC_MESSAGES = "SendHvacMessages";

    /// <summary>
    /// ACTILUME_MODE and ACTILUME_WIRELESS_MODE hold the same string, so both name the same key.
    /// </summary>
    private const string ACTILUME_MODE = "ActiLumeMode";
    private const string ACTILUME_SCENE = "ActiLumeScene";
    private const string ACTILUME_WIRELESS_MODE = "ActiLumeMode";

    private const string ACTILUME_WIRED_MODE = "ActiLumeWiredMode";
    private const string ACTILUME_WIRED_GENERAL_VALUES = "GeneralValues";
    private const string ACTILUME_WIRED_GROUP_VALUES = "GroupValues";
    private const string ACTILUME_WIRED_MODE_GRACE_TIMER = "GraceTimer";
    private const string ACTILUME_WIRED_MODE_GRACE_FADING = "GraceFading";
    private const string ACTILUME_WIRED_MODE_RETENTION_TIME = "RetentionTime";

    private const string ACTILUME_WIRED_SCENE = "ActiLumeWiredScene";
    private const string ACTILUME_WIRED_SCCENE_VALUES = "Values";

    private const string INTERFACE_SELECTION_AVAILABLE_INTERFACES = "AvailableInterfaces";
    private const string INTERFACE_SELECTION_OVERRIDE_INTERFACES = "OverrideInterfaces";
    /// <summary>
    /// Interface names as they appear in stored interface selection lists.
    /// </summary>
    private const string INTERFACE_SELECTION_LINESWITCH = "Line switch";
    private const string INTERFACE_SELECTION_ONETOTENV = "1-10V";

    private const string DALI_POWER_SUPPLY = "DaliPowerSupply";
    private const string SR_POWER_SUPPLY = "SrPowerSupply";

    /// <summary>
    /// Device display names for which RemoveUnwantedDynadimOverrides filters override keys; LINQ
    /// Contains matches them by exact, case-sensitive equality.
    /// </summary>
    private static readonly string[] DYNADIM_OVERRIDE_AFFECTED_DEVICES = { "DynadimmerLED",
                                                                          "Dynado", "Dynadim" };

    #endregion Constants

    #region Internal Methods

    /// <summary>
    /// Determines if the save data can or will be upgraded.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <returns>A value indicating whether the save data version lies within the supported range.</returns>
    internal static bool IsSaveDataVersionSupported(SaveData data)
    {
        // Versions below the minimum or above the current version are not supported.
        if (data.Version < MIN_SUPPORTED_VERSION || data.Version > SaveData.SAVE_DATA_VERSION)
        {
            // Data newer than the running code has no downgrade path, and data below the minimum
            // has no upgrade path. UpgradeSaveData does not repeat this check itself.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Upgrades the save data to be fit for the current version of the utility. Only upgrades data when it comes from an earlier version.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="ledOutdoor">The LED outdoor driver flag.</param>
    /// <param name="device">The device.</param>
    /// <param name="warnings">The warnings list that receives warning messages.</param>
    internal static void UpgradeSaveData(SaveData data, bool ledOutdoor, IDevice device, List<string> warnings)
    {
        // The flag is taken once, before any step runs, so it reflects the version as loaded. The
        // steps raise data.Version as they go, so testing it again later would give a different
        // answer.
        bool upgrade = data.Version < SaveData.SAVE_DATA_VERSION;
        if (upgrade)
        {
            // Each step returns at once unless data.Version equals its source version, then bumps
            // it by one. For example, data loaded at version 3 passes through steps 1 to 3
            // unchanged and is carried through steps 4 to 10 in sequence.
            UpgradeToVersion1(data);
            UpgradeToVersion2(data, ledOutdoor, warnings);
            UpgradeToVersion3(data);
            UpgradeToVersion4(data);
            UpgradeToVersion5(data);
            // Device name and firmware version select the device-specific ActiLume wired defaults
            // used to fill new columns and rows.
            UpgradeToVersion6(data, device.DisplayName, device.Version);
            UpgradeToVersion7(data);
            UpgradeToVersion8(data);
            // The `as` cast hands over the device properties as the interface-selection view,
            // whose AvailableInterfaces the step reads.
            UpgradeToVersion9(data, device.DeviceProperties as IPropertiesInterfaceSelection);
            UpgradeToVersion10(data);
        }

        // Runs outside the upgrade guard because it acts only on version 10 data. That covers data
        // just upgraded to 10 and data stored at 10, and it must run before UpgradeToVersion11
        // moves the version past 10.
        RemoveUnwantedDynadimOverrides(data, device);

        if (upgrade)
        {
            // The last step only bumps 10 to 11, so it stays behind the flag and after the
            // override filtering.
            UpgradeToVersion11(data);
        }

        // Post processing.
        AdjustMtpMinimumDimLevel(data, device.DeviceProperties as IPropertiesMtpIndoor);
    }

    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Upgrades the save data from version 0 to version 1.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion1(SaveData data)
    {
        // The exact-version guard makes the step a no-op for all other versions, which lets the
        // whole chain run in order.
        if (data.Version != 0)
        {
            return;
        }

        // Set data to the new version.
        data.Version = 1;

        // One feature ID is renamed outright, one feature has its dimming-curve table rebuilt, and
        // every other feature is left untouched.
        foreach (FeatureData feature in data.Features)
        {
            if (feature.FeatureId == ResourceStrings.LookupString(36543))
            {
                feature.FeatureId = ResourceStrings.LookupString(36575);
                // The renamed feature needs no table change, so the loop moves on.
                continue;
            }

            if (feature.FeatureId != ResourceStrings.LookupString(36585))
            {
                continue;
            }

            FeatureItemData dimmingCurveData = feature.ItemData[ResourceStrings.LookupString(36603)];
            // A new table with three int columns replaces the old one. Two values are copied per
            // row and the third is computed.
            DataTable newTable = new DataTable(ResourceStrings.LookupString(36603));
            newTable.Columns.Add(ResourceStrings.LookupString(36619), typeof(int));
            newTable.Columns.Add(ResourceStrings.LookupString(36612), typeof(int));
            newTable.Columns.Add(ResourceStrings.LookupString(36594), typeof(int));

            foreach (DataRow drAloExpVal in dimmingCurveData.FeatureData.Rows)
            {
                // The stored value is divided by a provider constant and rounded. Math.Round
                // rounds halves to even by default, so a quotient of exactly 2.5 becomes 2 and 3.5
                // becomes 4.
                int lvl = (int)Math.Round((int)drAloExpVal[ResourceStrings.LookupString(36639)] / ConstantProvider.bhy(0));
                newTable.Rows.Add(drAloExpVal[ResourceStrings.LookupString(36626)],
                               drAloExpVal[ResourceStrings.LookupString(36648)],
                               lvl);
            }

            // Only the table is swapped, so the item object, its name and its dictionary key stay
            // as they were.
            dimmingCurveData.FeatureData = newTable;
        }
    }

    /// <summary>
    /// Upgrades the save data from version 1 to version 2, converting temperatures to resistances.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="ledOutdoor">The LED outdoor value.</param>
    /// <param name="warnings">Receives warnings if needed.</param>
    private static void UpgradeToVersion2(SaveData data, bool ledOutdoor, List<string> warnings)
    {
        if (data.Version != 1)
        {
            return;
        }

        // Set data to the new version.
        data.Version = 2;

        foreach (FeatureData feature in data.Features)
        {
            // The old feature ID is renamed to one of two IDs depending on ledOutdoor. Only the
            // non-outdoor branch converts data and issues a warning.
            if (feature.FeatureId == ResourceStrings.LookupString(36668))
            {
                feature.FeatureId = ledOutdoor ? ResourceStrings.LookupString(36700) : ResourceStrings.LookupString(36678);

                if (!ledOutdoor)
                {
                    // The new columns use the same names as the source columns, and Rows.Add fills
                    // them by position, so the argument order must follow the column order.
                    DataTable newTable = new DataTable();

                    // Create the new columns.
                    newTable.Columns.Add(ResourceStrings.LookupString(36726), typeof(int));
                    newTable.Columns.Add(ResourceStrings.LookupString(36705), typeof(int));
                    newTable.Columns.Add(ResourceStrings.LookupString(36713), typeof(int));
                    newTable.Columns.Add(ResourceStrings.LookupString(36691), typeof(int));

                    foreach (DataRow dr in feature.ItemData[ResourceStrings.LookupString(36747)].FeatureData.Rows)
                    {
                        // Each row keeps its dim level and converts its three temperature
                        // thresholds to resistances. All three conversions use the same two
                        // provider constants, so they share one conversion curve.
                        int dimLevel = (int)dr[ResourceStrings.LookupString(36726)];
                        double tcStart = Convert.ToDouble((int)dr[ResourceStrings.LookupString(36705)]);
                        double tcStop = Convert.ToDouble((int)dr[ResourceStrings.LookupString(36713)]);
                        double tcSwitchOff = Convert.ToDouble((int)dr[ResourceStrings.LookupString(36691)]);

                        // Calculate the resistances.
                        int resistanceStart = Calculation.TemperatureToResistance(tcStart, ConstantProvider.awe(116), ConstantProvider.awe(117), 0);
                        int resistanceStop = Calculation.TemperatureToResistance(tcStop, ConstantProvider.awe(116), ConstantProvider.awe(117), 0);
                        int switchOffResistance = Calculation.TemperatureToResistance(tcSwitchOff, ConstantProvider.awe(116), ConstantProvider.awe(117), 0);

                        // Translate the Tc properties to the R property.
                        newTable.Rows.Add(dimLevel,
                                       resistanceStart,
                                       resistanceStop,
                                       switchOffResistance);
                    }

                    // The converted table replaces the old one on the same item.
                    feature.ItemData[ResourceStrings.LookupString(36747)].FeatureData = newTable;
                    // The warning is added once per converted feature, not once per row.
                    warnings.Add(FeaturesHandler.FileHandler.StringsFileHandler.LocalizedTextTwo);
                }
            }

            // This is a separate if, not an else-if. In the non-outdoor case the feature was just
            // renamed to this very ID, so in the same iteration its freshly converted table is
            // rebuilt here again with two extra columns.
            if (feature.FeatureId == ResourceStrings.LookupString(36678))
            {
                DataTable featureData = new DataTable();

                // Create the new columns.
                featureData.Columns.Add(ResourceStrings.LookupString(36726), typeof(int));
                featureData.Columns.Add(ResourceStrings.LookupString(36705), typeof(int));
                featureData.Columns.Add(ResourceStrings.LookupString(36713), typeof(int));
                featureData.Columns.Add(ResourceStrings.LookupString(36691), typeof(int));
                // The two extra int columns receive, on every row, the same two provider constants
                // that the resistance conversion uses.
                featureData.Columns.Add(ResourceStrings.LookupString(36738), typeof(int));
                featureData.Columns.Add(ResourceStrings.LookupString(36767), typeof(int));

                foreach (DataRow dr in feature.ItemData[ResourceStrings.LookupString(36747)].FeatureData.Rows)
                {
                    int dimLevel = (int)dr[ResourceStrings.LookupString(36726)];
                    int start = (int)dr[ResourceStrings.LookupString(36705)];
                    int stop = (int)dr[ResourceStrings.LookupString(36713)];
                    int switchOff = (int)dr[ResourceStrings.LookupString(36691)];

                    featureData.Rows.Add(dimLevel,
                                         start,
                                         stop,
                                         switchOff,
                                         ConstantProvider.awe(116),
                                         ConstantProvider.awe(117));
                }

                feature.ItemData[ResourceStrings.LookupString(36747)].FeatureData = featureData;
            }

            // A boolean item holding one false row is added only when missing; an existing item
            // keeps its stored value.
            if (feature.FeatureId == ResourceStrings.LookupString(36765))
            {
                if (!feature.ItemData.ContainsKey(ResourceStrings.LookupString(36783)))
                {
                    DataTable timeBasedTable = new DataTable(ResourceStrings.LookupString(36783));
                    timeBasedTable.Columns.Add(ResourceStrings.LookupString(36783), typeof(bool));
                    timeBasedTable.Rows.Add(false);
                    FeatureItemData timeBasedItem = new FeatureItemData
                    {
                        ItemName = ResourceStrings.LookupString(36783),
                        FeatureData = timeBasedTable,
                    };
                    feature.ItemData.Add(ResourceStrings.LookupString(36783), timeBasedItem);
                }
            }

            // Each of the two tables gets one default row only if it is empty. Rows.Add is
            // positional, so the three values must match the existing column layout.
            if (feature.FeatureId == ResourceStrings.LookupString(36773))
            {
                DataTable firstTable = feature.ItemData[ResourceStrings.LookupString(36791)].FeatureData;
                if (firstTable.Rows.Count == 0)
                {
                    firstTable.Rows.Add(0, ResourceStrings.LookupString(36808), 0);
                }

                DataTable secondTable = feature.ItemData[ResourceStrings.LookupString(36805)].FeatureData;
                if (secondTable.Rows.Count == 0)
                {
                    secondTable.Rows.Add(0, ResourceStrings.LookupString(36808), 0);
                }
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 2 to version 3, converting light levels to arc power.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion3(SaveData data)
    {
        if (data.Version != 2)
        {
            return;
        }

        // Set data to the new version.
        data.Version = 3;

        foreach (FeatureData feature in data.Features)
        {
            // Only row 0 of each item table is read, so both tables must hold at least one row.
            // Each is replaced by a fresh one-column table holding the converted value.
            if (feature.FeatureId == ResourceStrings.LookupString(36820))
            {
                // Read the current values.
                int arcPower = Utility.Dali.LightLevelToArcPower((int)feature.ItemData[ResourceStrings.LookupString(36841)].FeatureData.Rows[0][ResourceStrings.LookupString(36841)]);
                // Both stored values pass through LightLevelToArcPower, including the one kept in
                // lightingLevel.
                int lightingLevel = Utility.Dali.LightLevelToArcPower((int)feature.ItemData[ResourceStrings.LookupString(36861)].FeatureData.Rows[0][ResourceStrings.LookupString(36861)]);

                // Define the rows and columns.
                DataTable rows = new DataTable();
                rows.Columns.Add(ResourceStrings.LookupString(36841), typeof(int));
                rows.Rows.Add(arcPower);

                // Set it to the data.
                feature.ItemData[ResourceStrings.LookupString(36841)].FeatureData = rows;

                // The second item is rebuilt the same way; its column name equals its item key.
                rows = new DataTable();
                rows.Columns.Add(ResourceStrings.LookupString(36861), typeof(int));
                rows.Rows.Add(lightingLevel);

                feature.ItemData[ResourceStrings.LookupString(36861)].FeatureData = rows;
            }

            // Renamed in place; the item data is kept.
            if (feature.FeatureId == ResourceStrings.LookupString(35853))
            {
                // Update to the new key.
                feature.FeatureId = ResourceStrings.LookupString(35849);
            }

            // This runs on every iteration, so every feature ends this step with FeatureVersion 1,
            // not only the matched ones. UpgradeToVersion9 later branches on this value.
            feature.FeatureVersion = 1;
        }
    }

    /// <summary>
    /// Upgrades the save data from version 3 to version 4.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion4(SaveData data)
    {
        FeatureItemData dynadimmerLedEnabledKey = null;
        DataTable dynadimmerV2DataTable;

        if (data.Version != 3)
        {
            return;
        }

        // Set data to the new version.
        data.Version = 4;

        foreach (FeatureData feature in data.Features)
        {
            // A boolean item defaulting to true is added only when the feature lacks it.
            if (feature.FeatureId == ResourceStrings.LookupString(35845))
            {
                if (!feature.ItemData.ContainsKey(ResourceStrings.LookupString(35867)))
                {
                    dynadimmerV2DataTable = new DataTable(ResourceStrings.LookupString(35867));
                    dynadimmerV2DataTable.Columns.Add(ResourceStrings.LookupString(35867), typeof(bool));
                    dynadimmerV2DataTable.Rows.Add(true);
                    dynadimmerLedEnabledKey = new FeatureItemData
                    {
                        ItemName = ResourceStrings.LookupString(35867),
                        FeatureData = dynadimmerV2DataTable,
                    };
                    feature.ItemData.Add(ResourceStrings.LookupString(35867), dynadimmerLedEnabledKey);
                }
            }

            if (feature.FeatureId == ResourceStrings.LookupString(35872))
            {
                FeatureItemData itemData = feature.ItemData[ResourceStrings.LookupString(35894)];
                DataTable table = itemData.FeatureData;
                // A new string column is added unconditionally. DataColumnCollection.Add throws on
                // a duplicate name, so the table must not already have it.
                table.Columns.Add(ResourceStrings.LookupString(35889), typeof(string));
                // With zero rows or more than one row, the new column is left empty and the loop
                // moves on to the next feature.
                if (table.Rows.Count != 1)
                {
                    continue;
                }

                table.Rows[0][ResourceStrings.LookupString(35889)] = ResourceStrings.LookupString(35908);
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 4 to version 5.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion5(SaveData data)
    {
        if (data.Version != 4)
        {
            return;
        }

        data.Version = 5;

        foreach (FeatureData feature in data.Features)
        {
            if (feature.FeatureId == ResourceStrings.LookupString(35935))
            {
                // The column is added only if it is missing, so data that already has it is
                // untouched. The default false goes into row 0, which must exist.
                if (!feature.ItemData[ResourceStrings.LookupString(35951)].FeatureData.Columns.Contains(ResourceStrings.LookupString(35942)))
                {
                    // Add the missing setting.
                    feature.ItemData[ResourceStrings.LookupString(35951)].FeatureData.Columns.Add(ResourceStrings.LookupString(35942), typeof(bool));
                    feature.ItemData[ResourceStrings.LookupString(35951)].FeatureData.Rows[0][ResourceStrings.LookupString(35942)] = false;
                }
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 5 to version 6.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="typeName">The device name.</param>
    /// <param name="firmwareVersion">The firmware version.</param>
    private static void UpgradeToVersion6(SaveData data, string typeName, string firmwareVersion)
    {
        if (data.Version != 5)
        {
            return;
        }

        // Both defaults objects are fetched once, before the version bump. They depend only on
        // device name and firmware version, and each feature then queries them by its own instance
        // number.
        IActiLumeWiredModeDeviceSpecificDefaults actilumeWiredModeDefaults = FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredModeDefaultsFactory.GetDefaults(typeName, firmwareVersion);

        IActiLumeWiredSceneDeviceSpecificDefaults actilumeWiredSceneDefaults = FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults.ActiLumeWiredSceneDefaultsFactory.GetDefaults(typeName, firmwareVersion);

        data.Version = 6;

        foreach (FeatureData feature in data.Features)
        {
            // At version 5, these feature IDs carry an instance number after a prefix. An ID made
            // of a prefix followed by 12 yields 12. Four prefixes are tried in an else-if chain,
            // and Int32.Parse throws if the remainder is not an integer.
            if (feature.FeatureId.StartsWith(ResourceStrings.LookupString(35959)))
            {
                int values_id = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(35959), string.Empty));

                // If the settings exist already then ignore them, otherwise create them.
                if (!feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Columns.Contains(ResourceStrings.LookupString(35991)))
                {
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Columns.Add(ResourceStrings.LookupString(35991), typeof(int));
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Columns.Add(ResourceStrings.LookupString(36010), typeof(bool));
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Columns.Add(ResourceStrings.LookupString(36030), typeof(int));
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Rows[0][ResourceStrings.LookupString(35991)] = actilumeWiredModeDefaults.GetGraceTimer(values_id);
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Rows[0][ResourceStrings.LookupString(36010)] = actilumeWiredModeDefaults.GetGraceFading(values_id);
                    feature.ItemData[ResourceStrings.LookupString(35973)].FeatureData.Rows[0][ResourceStrings.LookupString(36030)] = actilumeWiredModeDefaults.GetRetentionTime(values_id);
                }

                // A table with exactly four rows gets a fifth row built from defaults for row
                // index 4. Tables with any other row count are left as they are.
                if (feature.ItemData[ResourceStrings.LookupString(36016)].FeatureData.Rows.Count == 4)
                {
                    feature.ItemData[ResourceStrings.LookupString(36016)].FeatureData.Rows.Add(actilumeWiredModeDefaults.GetOccupancyMode(values_id, 4),
                                                                                               actilumeWiredModeDefaults.GetDaylightOverride(values_id, 4),
                                                                                               actilumeWiredModeDefaults.GetDaylightSwitching(values_id, 4),
                                                                                               actilumeWiredModeDefaults.GetDaylightRegulation(values_id, 4),
                                                                                               actilumeWiredModeDefaults.GetDaylightRegulationOffset(values_id, 4),
                                                                                               actilumeWiredModeDefaults.GetSwitchOnLevel(values_id, 4));
                }

                // Feature ID.
                feature.FeatureIdExtension = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(35959), string.Empty));
                // FeatureId is cut down to the prefix only after FeatureIdExtension has parsed the
                // number from it. Swapping the two lines would parse an empty string and throw.
                feature.FeatureId = ResourceStrings.LookupString(35959);
            }
            else
            {
                if (feature.FeatureId.StartsWith(ResourceStrings.LookupString(36036)))
                {
                    int values_id = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(36036), string.Empty));

                    // Add dim behavior value.
                    if (feature.ItemData[ResourceStrings.LookupString(36051)].FeatureData.Rows.Count == 4)
                    {
                        // Same four-to-five row rule as above, using two scene defaults queried
                        // for row index 4.
                        feature.ItemData[ResourceStrings.LookupString(36051)].FeatureData.Rows.Add(actilumeWiredSceneDefaults.GetDimBehavior(values_id, 4),
                                                                                                   actilumeWiredSceneDefaults.GetDimLevel(values_id, 4));
                    }

                    // Feature ID.
                    feature.FeatureIdExtension = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(36036), string.Empty));
                    feature.FeatureId = ResourceStrings.LookupString(36036);
                }
                else
                {
                    // The last two prefixes only get the ID split into prefix and extension, with
                    // no table changes.
                    if (feature.FeatureId.StartsWith(ResourceStrings.LookupString(36074)))
                    {
                        feature.FeatureIdExtension = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(36074), string.Empty));
                        feature.FeatureId = ResourceStrings.LookupString(36074);
                    }
                    else
                    {
                        if (feature.FeatureId.StartsWith(ResourceStrings.LookupString(36095)))
                        {
                            feature.FeatureIdExtension = Int32.Parse(feature.FeatureId.Replace(ResourceStrings.LookupString(36095), string.Empty));
                            feature.FeatureId = ResourceStrings.LookupString(36095);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 6 to version 7.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion7(SaveData data)
    {
        if (data.Version != 6)
        {
            return;
        }

        data.Version = 7;
        foreach (FeatureData feature in data.Features)
        {
            // Only the two interface-selection features are touched.
            if (feature.FeatureId != Utility.FeatureSet.ControlsInterfaceSelection.FeatureId &&
                feature.FeatureId != Utility.FeatureSet.InterfaceSelection.FeatureId)
            {
                continue;
            }

            // Column 0 of each row is compared by its string form. Two old interface names are
            // replaced by the matching feature IDs.
            if (feature.ItemData.ContainsKey(ResourceStrings.LookupString(36081)))
            {
                foreach (DataRow row in feature.ItemData[ResourceStrings.LookupString(36081)].FeatureData.Rows)
                {
                    if (row[0].ToString() == ResourceStrings.LookupString(36125))
                    {
                        row[0] = Utility.FeatureSet.LineSwitch.FeatureId;
                    }
                    else if (row[0].ToString() == ResourceStrings.LookupString(36113))
                    {
                        row[0] = Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId;
                    }
                }
            }

            // The second item only maps the line-switch name; other values stay as they are.
            if (feature.ItemData.ContainsKey(ResourceStrings.LookupString(36139)))
            {
                foreach (DataRow row in feature.ItemData[ResourceStrings.LookupString(36139)].FeatureData.Rows)
                {
                    if (row[0].ToString() == ResourceStrings.LookupString(36125))
                    {
                        row[0] = Utility.FeatureSet.LineSwitch.FeatureId;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 7 to version 8.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion8(SaveData data)
    {
        if (data.Version != 7)
        {
            return;
        }

        data.Version = 8;

        foreach (FeatureData feature in data.Features)
        {
            if (feature.FeatureId == Utility.FeatureSet.ActiLumeWiredMode.FeatureId)
            {
                // The cutoff column is added only when absent, with default 1 stored in row 0,
                // which must exist.
                if (!feature.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Columns.Contains(Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff))
                {
                    // Add the missing setting.
                    feature.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Columns.Add(Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));
                    feature.ItemData[Utility.FeatureSet.ActiLumeWiredMode.GeneralValues].FeatureData.Rows[0][Utility.FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff] = 1;
                }
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 8 to version 9, adding the Line Switch interface selection.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="properties">The interface selection properties.</param>
    private static void UpgradeToVersion9(SaveData data, IPropertiesInterfaceSelection properties)
    {
        if (data.Version != 8)
        {
            return;
        }

        data.Version = 9;

        // Stored device info counts as an advanced model only when both device name and device
        // version are present.
        bool advancedDeviceModel = data.DeviceInfo.DeviceName != null && data.DeviceInfo.DeviceVersion != null;

        foreach (FeatureData feature in data.Features)
        {
            if (feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId)
            {
                // The old selection is an int index into the interface list. This step turns it
                // into the interface name.
                int index = (int)feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Rows[0][Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface];

                // All available interfaces.
                var availableInterfaces = new List<string>();

                // The interfaces which can be selected.
                var effectiveAvailableInterfaces = new List<string>();

                // Advanced models ask the resolver first and fall back to the device properties if
                // it returns nothing. Other models use the properties only, and the list stays
                // empty when the properties list is null.
                if (advancedDeviceModel)
                {
                    availableInterfaces = DeviceInterfaceResolver.GetDeviceInterfaces(data.DeviceInfo);
                    if (!availableInterfaces.Any() && properties.AvailableInterfaces != null)
                    {
                        availableInterfaces = properties.AvailableInterfaces;
                    }
                }
                else
                {
                    if (properties.AvailableInterfaces != null)
                    {
                        availableInterfaces = properties.AvailableInterfaces;
                    }
                }

                // Construct the available interfaces list which will be written to FeatureData.
                if (feature.FeatureVersion == 1)
                {
                    effectiveAvailableInterfaces.Add(ResourceStrings.LookupString(36150));
                    effectiveAvailableInterfaces.AddRange(availableInterfaces);
                    effectiveAvailableInterfaces.Add(ResourceStrings.LookupString(36173));
                }
                else
                {
                    if (!availableInterfaces.Contains(ResourceStrings.LookupString(36163)))
                    {
                        effectiveAvailableInterfaces.Add(ResourceStrings.LookupString(36150));
                    }
                    effectiveAvailableInterfaces.AddRange(availableInterfaces);
                }

                // Index of interface no longer available.
                if (effectiveAvailableInterfaces.Count - 1 < index)
                {
                    index = 0;
                }

                string selectedInterface = effectiveAvailableInterfaces[index];

                // Clear the current selection and update the selection.
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Clear();
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Columns.Remove(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface);
                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Columns.Add(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, typeof(string));

                feature.ItemData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].FeatureData.Rows.Add(selectedInterface);
            }

            // Plain feature ID rename; item data is kept.
            if (feature.FeatureId == ResourceStrings.LookupString(36188))
            {
                feature.FeatureId = ResourceStrings.LookupString(36204);
            }
        }
    }

    /// <summary>
    /// Upgrades the save data from version 9 to version 10.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion10(SaveData data)
    {
        if (data.Version != 9)
        {
            return;
        }

        data.Version = 10;

        foreach (FeatureData feature in data.Features)
        {
            if (feature.FeatureId == Utility.FeatureSet.OemTraceability.FeatureId)
            {
                // Only FeatureVersion 3 is moved to 5; other versions of this feature are left
                // unchanged.
                if (feature.FeatureVersion == 3)
                {
                    feature.FeatureVersion = 5;
                }
            }

            // Adapt to the new WELVILOR feature.
            if (feature.FeatureId == Utility.FeatureSet.Welvilor.FeatureId)
            {
                if (feature.ItemData.ContainsKey(Utility.FeatureSet.Welvilor.EnabledFeatures))
                {
                    DataTable enabledFeatures = feature.ItemData[Utility.FeatureSet.Welvilor.EnabledFeatures].FeatureData;

                    // Entries in the enabled-features list equal to the DALI power supply feature
                    // ID are replaced in place by the SR power supply feature ID. Order and row
                    // count are kept.
                    for (int i = 0; i < enabledFeatures.Rows.Count; i += 1)
                    {
                        if (enabledFeatures.Rows[i][Utility.FeatureSet.Welvilor.EnabledFeatures].Equals(Utility.FeatureSet.DaliPowerSupply.FeatureId))
                        {
                            enabledFeatures.Rows[i][Utility.FeatureSet.Welvilor.EnabledFeatures] = Utility.FeatureSet.SrPowerSupply.FeatureId;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes override keys that the affected dimmer devices must not show, for save data at version 10.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="device">The device, may be null.</param>
    private static void RemoveUnwantedDynadimOverrides(SaveData data, IDevice device)
    {
        // Acts only at version 10, both for data just upgraded and for data stored at 10.
        if (data.Version != 10)
        {
            return;
        }

        // A null device gives Contains(null), which is false, so nothing is filtered.
        bool fixedVoltageChannels = DYNADIM_OVERRIDE_AFFECTED_DEVICES.Contains(device != null ? device.DisplayName : null);

        if (fixedVoltageChannels)
        {
            if (data.Features.Any(f => f.FeatureId == Utility.FeatureSet.Dynadim.FeatureId))
            {
                // Data written by a tool at or below 3.11 keeps its override key.
                bool newerToolVersion = IsNewerToolVersion(data.ToolVersion);
                if (!newerToolVersion)
                {
                    // This return ends the whole method, so the dual-channel pass below is skipped
                    // too. The same applies to the return at 756.
                    return;
                }

                FeatureData responsibleFeatureDynado = data.Features.FirstOrDefault(f => f.FeatureId == Utility.FeatureSet.Dynadim.FeatureId);
                IDevice associatedDevice = device;

                // The `as` cast gives null when the device properties do not implement the
                // dynadimmer interface, and then nothing is removed.
                IPropertiesDynadimmer dynadimProperties = (associatedDevice != null ? device.DeviceProperties : null) as IPropertiesDynadimmer;
                if (dynadimProperties == null || !responsibleFeatureDynado.ItemKeys.Contains(Utility.FeatureSet.Dynadim.Override))
                {
                    return;
                }

                // Filter the unwanted keys.
                RemoveOverrideKey(dynadimProperties, responsibleFeatureDynado);
            }
        }

        // The second pass repeats the device-name and tool-version checks for the dual-channel
        // dimmer feature.
        if (DYNADIM_OVERRIDE_AFFECTED_DEVICES.Contains(device != null ? device.DisplayName : null))
        {
            if (!data.Features.Any(f => f.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
            {
                return;
            }
            else if (!IsNewerToolVersion(data.ToolVersion))
            {
                return;
            }

            FeatureData responsibleFeatureDynadimA = data.Features.FirstOrDefault(f => f.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId);
            IPropertiesDynadimmerDualChannel dualChannelProperties = (device != null ? device.DeviceProperties : null) as IPropertiesDynadimmerDualChannel;

            // The key is removed only when the properties have the dual-channel interface and the
            // feature's ItemKeys hold the override key.
            if (dualChannelProperties != null && responsibleFeatureDynadimA.ItemKeys.Contains(Utility.FeatureSet.DynadimmerDualChannel.Override))
            {
                RemoveOverrideKey(dualChannelProperties, responsibleFeatureDynadimA);
            }
        }
    }

    /// <summary>
    /// Determines if the save data was generated with a tool version newer than 3.11.
    /// </summary>
    /// <param name="toolVersion">The tool version.</param>
    private static bool IsNewerToolVersion(string toolVersion)
    {
        // The string is split on a provider-defined separator, and the first two parts are parsed
        // as major and minor. It needs at least two numeric parts.
        int major = Convert.ToInt32(toolVersion.Split((char)ConstantProvider.awe(67))[0]);
        int minor = Convert.ToInt32(toolVersion.Split((char)ConstantProvider.awe(67))[1]);

        // For example, major 4 with any minor gives true, major 2 gives false, major 3 minor 12
        // gives true, and major 3 minor 11 gives false.
        if (major != 3)
        {
            return major > 3;
        }

        return minor > 11;
    }

    /// <summary>
    /// Removes unwanted keys in the specific feature data.
    /// </summary>
    /// <param name="dynadimProperties">The device properties.</param>
    /// <param name="featureData"> The feature data.</param>
    private static void RemoveOverrideKey(IPropertiesDynadimmer dynadimProperties, FeatureData featureData)
    {
        // The key is removed only when ShowOverride is explicitly false; null or true leaves the
        // data as stored. It is dropped from ItemData, ItemKeys and ItemValues (matched by
        // ItemName), keeping the three collections consistent.
        if (dynadimProperties.ShowOverride != null && !dynadimProperties.ShowOverride.Value)
        {
            featureData.ItemData.Remove(Utility.FeatureSet.Dynadim.Override);
            featureData.ItemKeys = featureData.ItemKeys.Where(key => key != Utility.FeatureSet.Dynadim.Override).ToArray();
            featureData.ItemValues = featureData.ItemValues.Where(value => value.ItemName != Utility.FeatureSet.Dynadim.Override).ToArray();
        }
    }

    /// <summary>
    /// Removes unwanted keys in the specific feature data.
    /// </summary>
    /// <param name="dynadimProperties">The device properties.</param>
    /// <param name="featureData"> The feature data.</param>
    private static void RemoveOverrideKey(IPropertiesDynadimmerDualChannel dynadimProperties, FeatureData featureData)
    {
        // Same removal as the single-channel overload, using the dual-channel override key.
        if (dynadimProperties.ShowOverride != null && !dynadimProperties.ShowOverride.Value)
        {
            featureData.ItemData.Remove(Utility.FeatureSet.DynadimmerDualChannel.Override);
            featureData.ItemKeys = featureData.ItemKeys.Where(key => key != Utility.FeatureSet.DynadimmerDualChannel.Override).ToArray();
            featureData.ItemValues = featureData.ItemValues.Where(value => value.ItemName != Utility.FeatureSet.DynadimmerDualChannel.Override).ToArray();
        }
    }

    /// <summary>
    /// Upgrades the save data from version 10 to version 11.
    /// </summary>
    /// <param name="data">The save data.</param>
    private static void UpgradeToVersion11(SaveData data)
    {
        // Only the version number changes; no feature data is rewritten.
        if (data.Version != 10)
        {
            return;
        }

        data.Version = 11;
    }

    /// <summary>
    /// Raises the minimum dim level of the MTP features to the minimum the device supports.
    /// </summary>
    /// <param name="data">The save data.</param>
    /// <param name="properties">The device properties.</param>
    private static void AdjustMtpMinimumDimLevel(SaveData data, IPropertiesMtpIndoor properties)
    {
        // When the device properties do not implement the MTP indoor interface, the cast above
        // yields null and nothing is adjusted. It runs on every load, including for data that
        // needed no upgrade.
        int? value = properties != null ? properties.MinimumDimLevel : null;
        // Null means the device reports no minimum, so the stored values are kept.
        if (value != null)
        {
            foreach (FeatureData feature in data.Features)
            {
                // Only MTP indoor features are checked.
                if (!feature.FeatureId.Equals(Utility.FeatureSet.MtpIndoor.FeatureId))
                {
                    continue;
                }

                // Features whose values table lacks the dim-level column are skipped.
                bool contains = feature.ItemData[Utility.FeatureSet.MtpIndoor.Values].FeatureData.Columns.Contains(ResourceStrings.LookupString(36222));
                if (!contains)
                {
                    continue;
                }

                // Only row 0 is compared, and the value is only ever raised. With a stored 5 and a
                // minimum of 10 it becomes 10; a stored 15 stays 15.
                if ((int)feature.ItemData[Utility.FeatureSet.MtpIndoor.Values].FeatureData.Rows[0][ResourceStrings.LookupString(36222)] < value.Value)
                {
                    // Update to the limit of the MTP.
                    feature.ItemData[Utility.FeatureSet.MtpIndoor.Values].FeatureData.Rows[0][ResourceStrings.LookupString(36222)] = value.Value;
                }
            }
        }
    }

    #endregion Private Methods
}
