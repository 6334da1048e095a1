/*
 * Names the load-side energy feature, using the class name as id, long name and short name, with
 * one Values key.
 */
using Utility;

namespace Utility
{
    public class DiiALoadSideEnergy : BaseFeatures, IFeatures
    {
        public string FeatureId => "DiiALoadSideEnergy";
        public string LongName => "DiiALoadSideEnergy";
        public string ShortName => "DiiALoadSideEnergy";
        public string Values => "Values";
    }
}
