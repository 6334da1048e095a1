using System;

/// <summary>
/// Lookup of hidden numbers (the short address and operating mode bounds the validator checks).
/// It holds no table: every lookup throws, naming the lookup and its number.
/// </summary>
internal static class DaliKeyMapper
{
	internal static int mt(int index)
	{
		throw new NotSupportedException($"DaliKeyMapper.mt({index})");
	}
}
