using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class RandomSource
{
	internal static int rn(int n)
	{
		throw new NotSupportedException("RandomSource.rn(" + n + ")");
	}

	internal static int GetValue(int n)
	{
		throw new NotSupportedException("RandomSource.GetValue(" + n + ")");
	}
}
