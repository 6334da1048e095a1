/*
 * Checks and applies feature-data version conversion; ConversionPossible gates on the version's
 * sign, and ConvertData assigns the version only when it already equals the target.
 */
using System.Collections.Generic;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;

internal class FeatureVersionConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // A negative version, e.g. -1, accepts only targets of zero or below.
        if (data.FeatureVersion < 0)
        {
            if(targetVersion <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Other version pairs fall through, leaving data and warnings unchanged.
        if(data.FeatureVersion == 0)
        {
            if(targetVersion == 0)
            {
                data.FeatureVersion = 0;
                return;
            }
        }

        if(data.FeatureVersion == 2)
        {
            if(targetVersion == 2)
            {
                data.FeatureVersion = 2;
                return;
            }
        }
    }
}
