/*
 * Converts tunable-white feature data within the Split2Groups to Split2GroupsWithSwitchIcons
 * version range; only downward conversion from the switch-icons version changes anything, by
 * lowering the version number.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using ProtocolLib.Features.FeatureTunableWhite;

internal class FeatureVersionConverter : IFeatureConversion
{
    /// <summary>
    /// Both the stored version and the target must lie inside this inclusive range.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion) =>
        data.FeatureVersion >= (int)FeatureDefinitionTunableWhite.Version.Split2Groups &&
        data.FeatureVersion <= (int)FeatureDefinitionTunableWhite.Version.Split2GroupsWithSwitchIcons &&
        targetVersion >= (int)FeatureDefinitionTunableWhite.Version.Split2Groups &&
        targetVersion <= (int)FeatureDefinitionTunableWhite.Version.Split2GroupsWithSwitchIcons;

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal or higher targets return without changes and add no warnings.
        if (data.FeatureVersion > targetVersion)
        {
            ConvertDown(data, targetVersion);
        }
    }

    private static void ConvertDown(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == (int)FeatureDefinitionTunableWhite.Version.Split2GroupsWithSwitchIcons && 
            targetVersion < (int)FeatureDefinitionTunableWhite.Version.Split2GroupsWithSwitchIcons)
        {
            ConvertFromSwitchIconsTo2Groups(data);
        }
    }

    private static void ConvertFromSwitchIconsTo2Groups(FeatureData data)
    {
        // Only the version number is rewritten here; no other field of the data is altered.
        data.FeatureVersion = (int)FeatureDefinitionTunableWhite.Version.Split2Groups;
    }
}
