/*
 * Supplies three lookup tables for the DALI-1/2 DC feature, each mapping integer keys to display
 * texts: default configurations, fade rate configuration sets and extended fade time multiplier
 * configurations. Every property builds its dictionary anew on each read. Keys come from
 * ConstantValues.nf and texts come from StringResources.GetResourceString, so the properties share
 * no state and need no call order.
 */
using System.Collections.Generic;

namespace FeatureDali102DC
{
    /// <summary>
    /// A cache for all default configurations of the DALI-1 and DALI-2 DC feature
    /// </summary>
    public static class Dali102DCViewModelDefaults
    {
        /// <summary>
        /// Gets the default configurations for this feature
        /// </summary>
        public static Dictionary<int, string> DefaultConfigurations
        {
            // Each read makes a new dictionary. A caller may change the one it gets without
            // touching later reads, but every read repeats all the resource lookups.
            get
            {
                // The collection initializer calls Add for each pair. If nf ever returns the same
                // key for two of these inputs, the getter throws ArgumentException and returns
                // nothing. There are 16 entries, for inputs 1, 0 and 4 through 17.
                Dictionary<int, string> ret = new Dictionary<int, string>
                {
                    { ConstantValues.nf(1), StringResources.GetResourceString(35760) },
                    { ConstantValues.nf(0), StringResources.GetResourceString(35766) },
                    { ConstantValues.nf(4), StringResources.GetResourceString(35762) },
                    { ConstantValues.nf(5), StringResources.GetResourceString(35727) },
                    { ConstantValues.nf(6), StringResources.GetResourceString(35774) },
                    { ConstantValues.nf(7), StringResources.GetResourceString(35764) },
                    { ConstantValues.nf(8), StringResources.GetResourceString(35743) },
                    { ConstantValues.nf(9), StringResources.GetResourceString(35720) },
                    { ConstantValues.nf(10), StringResources.GetResourceString(35719) },
                    { ConstantValues.nf(11), StringResources.GetResourceString(35729) },
                    { ConstantValues.nf(12), StringResources.GetResourceString(35725) },
                    { ConstantValues.nf(13), StringResources.GetResourceString(35741) },
                    { ConstantValues.nf(14), StringResources.GetResourceString(35712) },
                    { ConstantValues.nf(15), StringResources.GetResourceString(35717) },
                    { ConstantValues.nf(16), StringResources.GetResourceString(35736) },
                    { ConstantValues.nf(17), StringResources.GetResourceString(35772) },
                };
                return ret;
            }
        }

        /// <summary>
        /// Gets the fade rate configuration sets for this feature
        /// </summary>
        public static Dictionary<int, string> FadeRateConfigurations
        {
            // Built on every read like DefaultConfigurations, so each caller gets its own
            // dictionary.
            get
            {
                // There are 15 entries, for input 0 and 4 through 17; unlike the default table,
                // input 1 has no entry. Duplicate keys from nf would make Add throw here too.
                Dictionary<int, string> ret = new Dictionary<int, string>
                {
                    { ConstantValues.nf(0), StringResources.GetResourceString(35750) },
                    { ConstantValues.nf(4), StringResources.GetResourceString(35803) },
                    { ConstantValues.nf(5), StringResources.GetResourceString(35754) },
                    { ConstantValues.nf(6), StringResources.GetResourceString(35797) },
                    { ConstantValues.nf(7), StringResources.GetResourceString(35801) },
                    { ConstantValues.nf(8), StringResources.GetResourceString(35756) },
                    { ConstantValues.nf(9), StringResources.GetResourceString(35799) },
                    { ConstantValues.nf(10), StringResources.GetResourceString(35758) },
                    { ConstantValues.nf(11), StringResources.GetResourceString(35806) },
                    { ConstantValues.nf(12), StringResources.GetResourceString(35748) },
                    { ConstantValues.nf(13), StringResources.GetResourceString(35747) },
                    { ConstantValues.nf(14), StringResources.GetResourceString(35771) },
                    { ConstantValues.nf(15), StringResources.GetResourceString(35804) },
                    { ConstantValues.nf(16), StringResources.GetResourceString(35795) },
                    { ConstantValues.nf(17), StringResources.GetResourceString(35752) },
                };
                return ret;
            }
        }

        /// <summary>
        /// Gets the extended fade time multiplier configurations for this feature
        /// </summary>
        public static Dictionary<int, string> ExtendedFadeTimeMultiplierConfigurations
        {
            // This table is also built anew on every read.
            get
            {
                // Only five entries, for inputs 1, 0, 4, 5 and 6. Any other key is missing, so a
                // caller using the indexer gets KeyNotFoundException, while TryGetValue returns
                // false.
                Dictionary<int, string> ret = new Dictionary<int, string>
                {
                    { ConstantValues.nf(1), StringResources.GetResourceString(35777) },
                    { ConstantValues.nf(0), StringResources.GetResourceString(35791) },
                    { ConstantValues.nf(4), StringResources.GetResourceString(35781) },
                    { ConstantValues.nf(5), StringResources.GetResourceString(35779) },
                    { ConstantValues.nf(6), StringResources.GetResourceString(35783) },
                };
                return ret;
            }
        }
    }
}
