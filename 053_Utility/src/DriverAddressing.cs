/*
 * Names the addressing feature, id "Addressing" and short name "Address", with keys for DMX
 * address, personality and grouping. The "Group Size" and "Group Address" keys contain spaces, and
 * only Personality has a display name method.
 */
using Utility;

namespace Utility
{
    public class DriverAddressing : BaseFeatures, IFeatures
    {
        public string FeatureId => "Addressing";
        public string LongName => "Addressing";
        public string ShortName => "Address";
        public string DmxAddress => "DmxAddress";
        public string Personality => "Personality";
        public string Grouping => "Grouping";
        public string GroupSize => "Group Size";
        public string GroupAddress => "Group Address";

        public string GetPersonalityDisplayLongName() => "Personality";
    }
}
