using System;

/// <summary>
/// Hidden number lookup: holds no table, every number throws.
/// </summary>
internal static class az
{
	internal static int kd(int n)
	{
		throw new NotSupportedException("az.kd(" + n + ")");
	}
}
