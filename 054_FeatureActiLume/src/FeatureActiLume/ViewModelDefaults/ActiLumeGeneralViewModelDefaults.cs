using System.Collections.Generic;
using System.Globalization;

namespace FeatureActiLume.ViewModelDefaults
{
	/// <summary>
	/// Every member rebuilds its values from ConstantTable and ResourceStrings on each call.
	/// Nothing is cached, so resource text is looked up again each time.
	/// </summary>
	public static class ActiLumeGeneralViewModelDefaults
	{
		#region Dictionaries

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different configurations
		/// to be used as source for the different combo boxes on the many views.
		/// </summary>
		public static Dictionary<int, string> Configurations
		{
			// Each key is the value stored for the setting, and each value is the text shown for
			// it.
			get
			{
				// Collection initializers call Add, so two indices that resolve to the same value
				// throw ArgumentException on every read of this property.
				var configurations = new Dictionary<int, string>
				{
					{ ConstantTable.arr(0), ResourceStrings.GetString(21324) },
					{ ConstantTable.arr(2), ResourceStrings.GetString(21362) },
					{ ConstantTable.arr(4), ResourceStrings.GetString(21356) }
				};

				// A new dictionary is returned on every access, so edits made by one combo box
				// never reach another or later reads.
				return configurations;
			}
		}

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different IR channel configurations
		/// to be used as a source for the different combo boxes on the many views.
		/// </summary>
		public static Dictionary<int, string> IrChannels => new Dictionary<int, string>
			{
				{ ConstantTable.arr(0), ResourceStrings.GetString(20636) },
				{ ConstantTable.arr(2), ResourceStrings.GetString(20632) },
				{ ConstantTable.arr(4), ResourceStrings.GetString(21344) },
				{ ConstantTable.arr(5), ResourceStrings.GetString(20634) },
				{ ConstantTable.arr(8), ResourceStrings.GetString(21350) },
				{ ConstantTable.arr(7), ResourceStrings.GetString(20638) },
				{ ConstantTable.arr(10), ResourceStrings.GetString(21348) }
			};

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different regions to be
		/// used as a source for a combo box control.
		/// </summary>
		public static Dictionary<int, string> Regions => new Dictionary<int, string>
			{
				{ ConstantTable.arr(0), ResourceStrings.GetString(20625) },
				{ ConstantTable.arr(2), ResourceStrings.GetString(20626) }
			};

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different fade time values
		/// to be used as a source for a combo box control.
		/// </summary>
		public static Dictionary<int, string> FadeTimes => new Dictionary<int, string>
			{
				{ ConstantTable.arr(0), ResourceStrings.GetString(20697) },
				{ ConstantTable.arr(2), ResourceStrings.GetString(20649) },
				{ ConstantTable.arr(4), ResourceStrings.GetString(20616) },
				{ ConstantTable.arr(5), ResourceStrings.GetString(20661) },
				{ ConstantTable.arr(8), ResourceStrings.GetString(20622) },
				{ ConstantTable.arr(7), ResourceStrings.GetString(20643) },
				{ ConstantTable.arr(10), ResourceStrings.GetString(20665) },
				{ ConstantTable.arr(9), ResourceStrings.GetString(20628) },
				{ ConstantTable.arr(11), ResourceStrings.GetString(20653) },
				{ ConstantTable.arr(12), ResourceStrings.GetString(20612) },
				{ ConstantTable.arr(13), ResourceStrings.GetString(20620) },
				{ ConstantTable.arr(14), ResourceStrings.GetString(20656) },
				{ ConstantTable.arr(15), ResourceStrings.GetString(20647) },
				{ ConstantTable.arr(3), ResourceStrings.GetString(20611) },
				{ ConstantTable.arr(16), ResourceStrings.GetString(20698) },
				{ ConstantTable.arr(17), ResourceStrings.GetString(20671) }
			};

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different operation modes to be used
		/// as a source for the different combo boxes on the many views.
		/// </summary>
		public static Dictionary<int, string> Modes
		{
			// Labels are the numbers themselves, not resource strings, so they are never
			// translated.
			get
			{
				// Add throws on a repeated key, so the stepped values must stay distinct, which a
				// positive step guarantees.
				var modes = new Dictionary<int, string>();

				// Keys run from arr(2) up to and including arr(18), stepping by arr(2), so the
				// step must be positive for the loop to end. Invariant culture keeps each label
				// free of locale-specific digit formatting.
				for (int mode = ConstantTable.arr(2);
						mode <= ConstantTable.arr(18);
						mode += ConstantTable.arr(2))
					modes.Add(mode, mode.ToString(CultureInfo.InvariantCulture));

				// An empty dictionary comes back when arr(2) is already above arr(18).
				return modes;
			}
		}

		/// <summary>
		/// Gets the configuration identifiers and text dictionary of the different occupancy modes to be
		/// used as a source for the different combo boxes on the many views.
		/// </summary>
		public static Dictionary<int, string> OccupancyModes => new Dictionary<int, string>
			{
				{ ConstantTable.arr(0), ResourceStrings.GetString(20682) },
				{ ConstantTable.arr(2), ResourceStrings.GetString(20703) },
				{ ConstantTable.arr(4), ResourceStrings.GetString(20685) }
			};

		#endregion Dictionaries

		#region Integers

		/// <summary>
		/// Gets the minimum constant for a calibrated setpoint.
		/// </summary>
		public static int MinCalibratedSetpoint => ConstantTable.arr(0);

		/// <summary>
		/// Gets the maximum constant for a calibrated setpoint.
		/// </summary>
		public static int MaxCalibratedSetpoint => ConstantTable.arr(19);

		#endregion Integers
	}
}
