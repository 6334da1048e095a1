/*
 * A plain data holder for one energy value as shown: name, unit, decimal digits, value and factor.
 */
namespace FeatureEnergyMeter
{
	public class EnergyMeterValue
	{
		public string DisplayName { get; set; }

		public string DisplayUnit { get; set; }

		public int DisplayNumberOfDecimalDigits { get; set; }

		public ulong? DisplayValue { get; set; }

		public float? DisplayValueFactor { get; set; }
	}
}
