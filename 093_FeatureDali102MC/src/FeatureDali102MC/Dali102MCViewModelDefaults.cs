/*
 * Supplies three fixed tables that map integer keys to descriptive labels for configuration
 * entries, fade-rate entries and extended fade-time multiplier entries. Each property getter
 * builds and fills a new Dictionary on every access. Callers therefore receive an independent
 * instance they can change without affecting later reads, at the cost of a rebuild on each read.
 * The keys in the first two tables have gaps, so code that walks them should enumerate the
 * dictionary rather than count from 0 up to its size.
 */
using System.Collections.Generic;

namespace FeatureDali102MC
{
    public static class Dali102MCViewModelDefaults
	{
		/// <summary>
		/// Keys run from 0 to 16 with 6 absent, giving 16 entries. Reading key 6 through the
		/// indexer throws KeyNotFoundException, while TryGetValue returns false.
		/// </summary>
		public static Dictionary<int, string> DefaultConfigurations 
        {
			get
			{
				// Add throws ArgumentException on a repeated key, so each new entry needs a key
				// not already used in this getter.
				var defaultConfigurationsDict = new Dictionary<int, string>();
				defaultConfigurationsDict.Add(0, "User Access");
				defaultConfigurationsDict.Add(1, "Application Extension");
				defaultConfigurationsDict.Add(2, "500 kHz PWM frequency");
				defaultConfigurationsDict.Add(3, "253/254 dimming levels");
				defaultConfigurationsDict.Add(4, "Circadian feedback speed");
				defaultConfigurationsDict.Add(5, "Delay to move towards circadian");
				defaultConfigurationsDict.Add(7, "Circadian target illuminance");
				defaultConfigurationsDict.Add(8, "Circadian sunrise");
				defaultConfigurationsDict.Add(9, "Circadian sunset");
				defaultConfigurationsDict.Add(10, "Circadian output power efficacy");
				defaultConfigurationsDict.Add(11, "Circadian target color temperature");
				defaultConfigurationsDict.Add(12, "No response to Output power longer than 100% for more than 7 seconds");
				defaultConfigurationsDict.Add(13, "Circadian use 100% target illuminance");
				defaultConfigurationsDict.Add(14, "Surrounding light compensation");
				defaultConfigurationsDict.Add(15, "Maintenance factor");
				defaultConfigurationsDict.Add(16, "Ignore fade time after position change");

				return defaultConfigurationsDict;
			}
		}

		/// <summary>
		/// Keys start at 1 rather than 0 and skip 6, leaving 15 entries between 1 and 16.
		/// </summary>
		public static Dictionary<int, string> FadeRateConfigurations
		{
			get
			{
				var fadeRateConfigurationsDict = new Dictionary<int, string>();
				fadeRateConfigurationsDict.Add(1, "Direct Arc Power Control to -5% and off-to-on transitions of Circadian, manual illumination");
				fadeRateConfigurationsDict.Add(2, "Manual illumination and DT8 off-to-on and off-to-on-arc transitions");
				fadeRateConfigurationsDict.Add(3, "Sunrise (DT8 A/DT8 E detected)");
				fadeRateConfigurationsDict.Add(4, "Sunset (DT8 A/DT8 E detected)");
				fadeRateConfigurationsDict.Add(5, "Circadian transitions");
				fadeRateConfigurationsDict.Add(7, "All processes on -5% to Impulse/Sunrise (Immediate)");
				fadeRateConfigurationsDict.Add(8, "All processes on Sunrise to -5% (Stop On White)");
				fadeRateConfigurationsDict.Add(9, "All processes on -5% to normal Surrounding light compensation (Stop On White)");
				fadeRateConfigurationsDict.Add(10, "All processes: Extinguishing action");
				fadeRateConfigurationsDict.Add(11, "Off-to-on transitions and off-to-on-arc transitions");
				fadeRateConfigurationsDict.Add(12, "Circadian to normal Surrounding light compensation (DT8 A/DT8 E detected)");
				fadeRateConfigurationsDict.Add(13, "Circadian to extended Surrounding light compensation (DT8 A/DT8 E detected)");
				fadeRateConfigurationsDict.Add(14, "Sunrise to -5% (DT8 A/DT8 E detected)");
				fadeRateConfigurationsDict.Add(15, "Adjust Minimum/Maximum Level");
				fadeRateConfigurationsDict.Add(16, "√Lux detection height");

				return fadeRateConfigurationsDict;
			}
		}

		/// <summary>
		/// Unlike the two tables above, these keys run contiguously from 0 to 4, giving five
		/// entries with no gaps.
		/// </summary>
		public static Dictionary<int, string> ExtendedFadeTimeMultiplierConfigurations
		{
			get
			{
				var extendedFadeTimeMultiplierDictionary = new Dictionary<int, string>();
				extendedFadeTimeMultiplierDictionary.Add(0, "Off-to-on Reaction Properties");
				extendedFadeTimeMultiplierDictionary.Add(1, "Normal Surrounding light compensation : Circadian to normal");
				extendedFadeTimeMultiplierDictionary.Add(2, "Normal Surrounding light compensation : Circadian to extended");
				extendedFadeTimeMultiplierDictionary.Add(3, "Extended Surrounding light compensation : Circadian to normal");
				extendedFadeTimeMultiplierDictionary.Add(4, "Extended Surrounding light compensation : Circadian to extended");

				return extendedFadeTimeMultiplierDictionary;
			}
		}
    }
}
