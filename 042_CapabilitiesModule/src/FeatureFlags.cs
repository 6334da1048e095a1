/*
 * ModeMask selects the low three bits, which hold Mode1 to Mode6, and the bits from 16 to 128 are
 * independent flags.
 */
using System;

[Flags]
internal enum FeatureFlags
{
	ModeMask = 7,
	None = 0,
	Mode1 = 1,
	Mode2 = 2,
	Mode3 = 3,
	Mode4 = 4,
	Mode5 = 5,
	Mode6 = 6,
	Flag16 = 16,
	Flag32 = 32,
	Flag64 = 64,
	Flag128 = 128
}
