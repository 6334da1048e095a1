/// <summary>
/// Packs a bank and sub-bank into one ushort: the bank shifted left ConstantTable.aaw(6) bits, plus
/// the sub-bank.
/// </summary>
internal static class MemoryAddress
{
	internal static int DefaultBank => 0;
	internal static int MaxSubBank => ConstantTable.aaw(14);
	internal static int SubBankMask => ConstantTable.aaw(5);


	internal static ushort Compose(int memoryBank, int subMemoryBank)
	{
		return (ushort)((memoryBank << ConstantTable.aaw(6)) + subMemoryBank);
	}
}
