using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
/// </summary>
internal static class CodeTable
{
	internal static int nc(int n)
	{
		throw new NotSupportedException("CodeTable.nc(" + n + ")");
	}
}
