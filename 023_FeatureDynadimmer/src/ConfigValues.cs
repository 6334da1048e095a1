using System;

/// <summary>
/// Lookup of hidden numbers (memory banks, offsets, lengths, limits, versions and scale factors of
/// the dynadimmer). It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class ConfigValues
{
	internal static int vc(int index)
	{
		throw new NotSupportedException($"ConfigValues.vc({index})");
	}

	internal static int GetValue(int index)
	{
		throw new NotSupportedException($"ConfigValues.GetValue({index})");
	}

	internal static double abu(int index)
	{
		throw new NotSupportedException($"ConfigValues.abu({index})");
	}
}
