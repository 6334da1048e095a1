/*
 * Names the DtlUnlock feature, using the class name as id and both names, with Values,
 * UnlockCommand and LockStatus keys. The display names add spaces, for example "Unlock Command".
 */
using Utility;

namespace Utility
{
    public class DtlUnlock : BaseFeatures, IFeatures
    {
        public string FeatureId => "DtlUnlock";
        public string LongName => "DtlUnlock";
        public string ShortName => "DtlUnlock";
        public string Values => "Values";
        public string UnlockCommand => "UnlockCommand";
        public string LockStatus => "LockStatus";

        public string GetUnlockCommandDisplayLongName() => "Unlock Command";
        public string GetLockStatusDisplayLongName() => "Lock Status";
    }
}
