using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Every member is a getter that reads ConstantTable and ResourceStrings on each access, so
    /// nothing here is cached.
    /// </summary>
    public static class ActiLumeWirelessGeneralViewModelDefaults
    {
        /// <summary>
        /// IrChannels contains a mapping between an IR channel ID and a Channel name.
        /// </summary>
        public static Dictionary<int, string> IrChannels
        {
            get
            {
                // A new dictionary is built on every read, so callers may modify the result
                // without affecting other callers. Dictionary.Add throws if two ConstantTable
                // lookups return the same key.
                Dictionary<int, string> d = new Dictionary<int, string>();
                d.Add(ConstantTable.GetValue(0), ResourceStrings.GetString(22497));
                d.Add(ConstantTable.GetValue(2), ResourceStrings.GetString(22503));
                d.Add(ConstantTable.GetValue(4), ResourceStrings.GetString(22297));
                d.Add(ConstantTable.GetValue(5), ResourceStrings.GetString(22303));
                d.Add(ConstantTable.GetValue(8), ResourceStrings.GetString(22501));
                d.Add(ConstantTable.GetValue(7), ResourceStrings.GetString(22299));
                d.Add(ConstantTable.GetValue(10), ResourceStrings.GetString(22301));
                return d;
            }
        }

        /// <summary>
        /// The minimum value of lighting project region (beginning of the building).
        /// </summary>
        public static int MinRegion
        {
            // Region limits come from ConstantTable lookups rather than literals, so the accepted
            // range changes whenever those table entries change.
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of lighting project region (end of the building).
        /// </summary>
        public static int MaxRegion
        {
            get { return ConstantTable.GetValue(2); }
        }

        /// <summary>
        /// The minimum value of lighting user setpoint.
        /// </summary>
        public static int MinCalibratedSetpoint
        {
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of lighting user setpoint.
        /// </summary>
        public static int MaxCalibratedSetpoint
        {
            // Returns the same ConstantTable entries as MaxCalibratedSetpoint in the mode
            // defaults, so the two classes agree as long as both keep using the same indices.
            get { return ConstantTable.GetValue(19); }
        }

        /// <summary>
        /// The minimum value of lighting util factor.
        /// </summary>
        public static int MinSetpointCorrectionFactor
        {
            // The minimum and maximum factors are read from different ConstantTable entries, and
            // nothing here checks that the minimum is below the maximum.
            get { return ConstantTable.GetValue(25); }
        }

        /// <summary>
        /// The maximum value of lighting util factor.
        /// </summary>
        public static int MaxSetpointCorrectionFactor
        {
            get { return ConstantTable.GetValue(21); }
        }

        /// <summary>
        /// OccupancyModeOverrideValues contains a mapping of possible occupancy mode override values.
        /// </summary>
        public static Dictionary<int, string> OccupancyModeOverrideValues
        {
            get
            {
                // A fresh instance is returned on each access. A duplicate key from ConstantTable
                // would make Add throw during the getter.
                Dictionary<int, string> d = new Dictionary<int, string>();
                d.Add(ConstantTable.GetValue(0), ResourceStrings.GetString(22291));
                d.Add(ConstantTable.GetValue(2), ResourceStrings.GetString(22282));
                d.Add(ConstantTable.GetValue(4), ResourceStrings.GetString(22277));
                return d;
            }
        }
    }
}
