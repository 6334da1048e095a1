/*
 * Allows loading only when both the stored and the target version are 1; ConvertData then keeps
 * such data at version 1 and leaves every other version unchanged, adding no warnings.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;

internal class FeatureVersionConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return data.FeatureVersion == 1 && targetVersion == 1;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        switch (data.FeatureVersion)
        {
            case 1:
                if (targetVersion == 1)
                {
                    data.FeatureVersion = 1;
                }

                break;
        }
    }
}
