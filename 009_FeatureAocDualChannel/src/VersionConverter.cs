/*
 * Accepts stored data and target versions only within 1..2, and treats a same-version conversion
 * as a no-op that writes the version back unchanged.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;

internal class VersionConverter : IFeatureConversion
{
    internal const int FirstDataVersion = 1;
    internal const int SecondDataVersion = 2;

    /// <summary>
    /// For example, data at version 2 with target 1 passes this check, because rejecting
    /// cross-version loads is left to the caller.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion >= FirstDataVersion && data.FeatureVersion <= SecondDataVersion && targetVersion >= FirstDataVersion)
        {
            return targetVersion <= SecondDataVersion;
        }

        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        if (data.FeatureVersion == FirstDataVersion && targetVersion == FirstDataVersion)
        {
            data.FeatureVersion = FirstDataVersion;
        }

        if (data.FeatureVersion == SecondDataVersion && targetVersion == SecondDataVersion)
        {
            data.FeatureVersion = SecondDataVersion;
        }
    }
}
