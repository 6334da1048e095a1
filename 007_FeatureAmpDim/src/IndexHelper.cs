using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
/// </summary>
internal static class IndexHelper
{
	internal static int mr(int n)
	{
		throw new NotSupportedException("IndexHelper.mr(" + n + ")");
	}

	internal static double ss(int n)
	{
		throw new NotSupportedException("IndexHelper.ss(" + n + ")");
	}
}
