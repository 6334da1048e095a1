/*
 * Supplies the scene dim-level limits and the dim behaviour choices, reading each value from
 * ConstantTable.arr and each label from ResourceStrings on every access.
 */
using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeWiredSceneViewModelDefaults
    {
        /// <summary>
        /// Also used as a key in DimBehaviors, so it must differ from the other two keys or that
        /// getter throws ArgumentException.
        /// </summary>
        public static int ManualDimLevelValue { get => ConstantTable.arr(4); }

        public static int MinDimLevel { get => ConstantTable.arr(0); }
        public static int MaxDimLevel { get => ConstantTable.arr(21); }

        public static Dictionary<int, string> DimBehaviors { get => new Dictionary<int, string>
        {
            { ConstantTable.arr(0), ResourceStrings.GetString(22474) },
            { ConstantTable.arr(2), ResourceStrings.GetString(22521) },
            { ManualDimLevelValue, ResourceStrings.GetString(22512) },
        };}
    }
}
