using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class ConstantHelper
{
	internal static int mm(int n)
	{
		throw new NotSupportedException("ConstantHelper.mm(" + n + ")");
	}

	internal static int GetInt32(int n)
	{
		throw new NotSupportedException("ConstantHelper.GetInt32(" + n + ")");
	}

	internal static double GetDouble(int n)
	{
		throw new NotSupportedException("ConstantHelper.GetDouble(" + n + ")");
	}
}
