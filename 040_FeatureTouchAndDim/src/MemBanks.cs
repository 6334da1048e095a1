using System;

/// <summary>
/// Memory banks the code names rather than numbers. No file of the program holds the number of the
/// product info bank, so reading it throws, naming it.
/// </summary>
internal static class MemBanks
{
	internal static ushort ProductInfo => throw new NotSupportedException("MemBanks.ProductInfo");
}
