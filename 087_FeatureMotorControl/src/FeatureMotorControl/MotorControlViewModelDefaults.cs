/*
 * Supplies the display label for each speed unit, keyed by the unit's byte value.
 */
using System.Collections.Generic;

namespace FeatureMotorControl
{
	public static class MotorControlViewModelDefaults
	{
		#region Properties

		/// <summary>
		/// Each get builds a new dictionary, so a caller that edits the result does not affect
		/// other callers. Keys are SpeedUnit values cast to byte, and a repeated key in this
		/// indexer initializer would overwrite the earlier entry rather than throw.
		/// </summary>
		public static Dictionary<byte, string> SpeedUnitsDefaults
		{
			get
			{
				var items = new Dictionary<byte, string>
				{
					[(byte)SpeedUnit.RevolutionsPerSecond] = Strings.sn,
					[(byte)SpeedUnit.RevolutionsPerMinut] = Strings.so,
					[(byte)SpeedUnit.DegreePerSecond] = Strings.sv,
					[(byte)SpeedUnit.RadianPerSecond] = Strings.sw,
					[(byte)SpeedUnit.MeterPerSecond] = Strings.sx,
					[(byte)SpeedUnit.KilometersPerHour] = Strings.sy,
					[(byte)SpeedUnit.MilesPerHour] = Strings.sz,
					[(byte)SpeedUnit.InchPerSecond] = Strings.ta,
					[(byte)SpeedUnit.FootPerSecond] = Strings.tb,
					[(byte)SpeedUnit.Knots] = Strings.tc,
					[(byte)SpeedUnit.Micro] = Strings.sp,
					[(byte)SpeedUnit.Milli] = Strings.sq,
					[(byte)SpeedUnit.Centi] = Strings.sr,
					[(byte)SpeedUnit.Deci] = Strings.ss,
					[(byte)SpeedUnit.Hecto] = Strings.st,
					[(byte)SpeedUnit.Kilo] = Strings.su,
				};
				return items;
			}
		}
		#endregion
	}
}
