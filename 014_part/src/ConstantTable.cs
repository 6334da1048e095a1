using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends the job that needs the number.
/// </summary>
internal static class ConstantTable
{
	internal static int pk(int n)
	{
		throw new NotSupportedException("ConstantTable.pk(" + n + ")");
	}
}
