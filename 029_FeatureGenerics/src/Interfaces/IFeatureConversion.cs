/*
 * Declares a check whether feature data can be converted to a target version, and the conversion
 * itself.
 */
using FeatureGenerics.DataHandler;
using System.Collections.Generic;

namespace FeatureGenerics.Interfaces
{
    public interface IFeatureConversion
    {
        bool ConversionPossible(FeatureData data, int targetVersion);

        void ConvertData(FeatureData data, int targetVersion, List<string> warnings);
    }
}
