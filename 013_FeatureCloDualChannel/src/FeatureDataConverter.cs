using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;

//ConversionPossible checks if a conversion between a stored settings version and a target version is possible.
//ConvertData updates the settings version of the stored data.
internal class FeatureDataConverter : IFeatureConversion
{
    /* Check if a upgrade/downgrade between two versions is possible:
    * 
    * The initial version has to lie within the known versions,
    * and the target version must not be lower than the base version.
    */
    /// <inheritdoc/>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        bool result;

        //Initial version is a known version and target version is not below the base version
        if (data.FeatureVersion >= FeatureVersionLookup.ld(0)
            && data.FeatureVersion <= FeatureVersionLookup.ld(1)
            && targetVersion >= FeatureVersionLookup.ld(0))
        {
            // The comparison is turned into 1 or 0 so it can be matched against the integer from
            // ld(2); the result is true only when "target above ld(1)" agrees with that value.
            result = (targetVersion > FeatureVersionLookup.ld(1) ? 1 : 0) == FeatureVersionLookup.ld(2);
        }
        //Catch-all.
        else
        {
            // Outside the known range, the result depends only on whether ld(2) is nonzero.
            result = FeatureVersionLookup.ld(2) != 0;
        }

        return result;
    }

    /* Conversion steps
    * 
    * When initial and target version are the same known version,
    * the settings version of the data is set to that version.
    */
    /// <inheritdoc/>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        //Base version kept as base version
        if ((data.FeatureVersion == FeatureVersionLookup.ld(0)) && (targetVersion == FeatureVersionLookup.ld(0)))
        {
            // The early return keeps the second version check from running once the base case has
            // matched.
            data.FeatureVersion = FeatureVersionLookup.ld(0);
            return;
        }

        //Update data-version
        if ((data.FeatureVersion == FeatureVersionLookup.ld(1)) && (targetVersion == FeatureVersionLookup.ld(1)))
            data.FeatureVersion = FeatureVersionLookup.ld(1);
    }
}
