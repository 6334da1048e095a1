using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class ConfigValues
{
	internal static int my(int n)
	{
		throw new NotSupportedException("ConfigValues.my(" + n + ")");
	}
}
