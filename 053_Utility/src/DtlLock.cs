/*
 * Names the DtlLock feature, using the class name as id, long name and short name, with an Enabled
 * key and a Script key.
 */
using Utility;


namespace Utility
{
    public class DtlLock : BaseFeatures, IFeatures
    {
        public string FeatureId => "DtlLock";
        public string LongName => "DtlLock";
        public string ShortName => "DtlLock";
        public string Enabled => "Enabled";

        public string Script => "Script";
    }
}
