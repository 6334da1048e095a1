/*
 * Names an active energy feature with one Values key. The FeatureId literal differs from the
 * LongName and ShortName literals, so a lookup by id must use FeatureId's exact string.
 */
using Utility;

namespace Utility
{
    public class DiiAActiveEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiAActiveEngergy";
        public string LongName => "DiiAActiveEnergy";
        public string ShortName => "DiiAActiveEnergy";
        public string Values => "Values";
    }
}
