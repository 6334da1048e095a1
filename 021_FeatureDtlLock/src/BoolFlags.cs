using System;

/// <summary>
/// Lookup of hidden numbers (memory bank, address and length of the lock flag). It holds no
/// table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class BoolFlags
{
	internal static int lj(int index)
	{
		throw new NotSupportedException($"BoolFlags.lj({index})");
	}
}
