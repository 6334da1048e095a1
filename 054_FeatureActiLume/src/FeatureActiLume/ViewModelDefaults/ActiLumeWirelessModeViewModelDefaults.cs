using System.Collections.Generic;

namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// This class holds option lists and numeric limits for the mode settings. Each getter
    /// recomputes its value on every access.
    /// </summary>
    public static class ActiLumeWirelessModeViewModelDefaults
    {
        /// <summary>
        /// LightStatusValues contains a mapping of Refresh indicator "Light Status" values.
        /// </summary>
        public static Dictionary<int, string> LightStatusValues
        {
            get
            {
                // Keys come from ConstantTable and labels from ResourceStrings, so a caller that
                // keeps the dictionary sees the labels in the culture active when it was built.
                Dictionary<int, string> d = new Dictionary<int, string>();
                d.Add(ConstantTable.GetValue(0), ResourceStrings.GetString(22313));
                d.Add(ConstantTable.GetValue(2), ResourceStrings.GetString(22323));
                return d;
            }
        }

        /// <summary>
        /// Each read builds a new three-entry dictionary. Add throws if two of the ConstantTable
        /// keys are equal.
        /// </summary>
        public static Dictionary<int, string> OccupancyModes
        {
            get
            {
                Dictionary<int, string> d = new Dictionary<int, string>();
                d.Add(ConstantTable.GetValue(0), ResourceStrings.GetString(22345));
                d.Add(ConstantTable.GetValue(2), ResourceStrings.GetString(22308));
                d.Add(ConstantTable.GetValue(4), ResourceStrings.GetString(22396));
                return d;
            }
        }

        /// <summary>
        /// RetentionTime indicates the amount of time the driver holds off shutting off (or raising to setpoint)
        /// once controller first detects no activity in a space.
        /// </summary>
        public static Dictionary<int, string> RetentionTime
        {
            get
            {
                // The collection initializer calls Add for each entry, so a repeated key throws
                // ArgumentException when the property is read. Entries are listed in display
                // order, not key order.
                Dictionary<int, string> result = new Dictionary<int, string>
                {
                    {
                        ConstantTable.GetValue(0),
                        ResourceStrings.GetString(22375)
                    },
                    {
                        ConstantTable.GetValue(2),
                        ResourceStrings.GetString(22373)
                    },
                    {
                        ConstantTable.GetValue(4),
                        ResourceStrings.GetString(21656)
                    },
                    {
                        ConstantTable.GetValue(5),
                        ResourceStrings.GetString(21663)
                    },
                    {
                        ConstantTable.GetValue(8),
                        ResourceStrings.GetString(21650)
                    },
                    {
                        ConstantTable.GetValue(7),
                        ResourceStrings.GetString(21649)
                    },
                    {
                        ConstantTable.GetValue(10),
                        ResourceStrings.GetString(21653)
                    },
                    {
                        ConstantTable.GetValue(9),
                        ResourceStrings.GetString(21641)
                    }
                };
                return result;
            }
        }

        /// <summary>
        /// The minimum value of the hold timer (or minimal onboard time).
        /// </summary>
        public static int MinHoldTimer
        {
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of the hold timer (or maximum onboard time).
        /// </summary>
        public static int MaxHoldTimer
        {
            // The hold and prolong maxima are read from separate ConstantTable entries, so each
            // limit can change independently.
            get { return ConstantTable.GetValue(22); }
        }

        /// <summary>
        /// The minimum value of the Prolong timer.
        /// </summary>
        public static int MinProlongTimer
        {
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of the Prolong timer.
        /// </summary>
        public static int MaxProlongTimer
        {
            get { return ConstantTable.GetValue(23); }
        }

        /// <summary>
        /// The minimum value of background lighting level (Now in percent).
        /// </summary>
        public static int MinBackgroundLevel
        {
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of background lighting level (Now in percent).
        /// </summary>
        public static int MaxBackgroundLevel
        {
            // Shares its maximum entry with MaxSetpointCorrectionFactor in the general defaults.
            get { return ConstantTable.GetValue(21); }
        }

        /// <summary>
        /// The minimum value of lighting user setpoint.
        /// </summary>
        public static int MinCalibratedSetpoint
        {
            // These setpoint limits repeat the ones in ActiLumeWirelessGeneralViewModelDefaults
            // and must stay in step with them.
            get { return ConstantTable.GetValue(0); }
        }

        /// <summary>
        /// The maximum value of lighting user setpoint.
        /// </summary>
        public static int MaxCalibratedSetpoint
        {
            get { return ConstantTable.GetValue(19); }
        }
    }
}
