/*
 * Names an apparent energy feature whose id, long name and short name are all the literal
 * "DiiAAppartenEnergy", which differs from the class name. It has one Values key.
 */
using Utility;

namespace Utility
{
    public class DiiAApparentEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiAAppartenEnergy";
        public string LongName => "DiiAAppartenEnergy";
        public string ShortName => "DiiAAppartenEnergy";
        public string Values => "Values";
    }
}
