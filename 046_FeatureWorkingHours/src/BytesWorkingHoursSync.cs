/*
 * Writes the minutes value that the inherited ApplyWorkingHours queues straight into the memory
 * bank that the base class reads. It unlocks the bank, writes, then relocks it.
 */
using CommLayer;
using NetworkLayout;

/// <summary>
/// Working hours script that writes the minutes as three bytes to a memory bank
/// </summary>
internal class BytesWorkingHoursSync : ScaledWorkingHoursSync
{
	public BytesWorkingHoursSync(ICommunicationManager commManager) : base(commManager) { }

	protected override void ApplyWorkingHoursToNode(int workingHours, NetworkNode node)
	{
		byte[] data = EncodeValue(workingHours);
		UnlockMemoryBank((ushort)ConstantTable.lb(9), node);
		WriteMemoryBank((ushort)ConstantTable.lb(9), (byte)ConstantTable.lb(10), data, node);
		LockMemoryBank((ushort)ConstantTable.lb(9), node);
	}

	/// <summary>
	/// Uses the same indexes and shifts that the base HandleMessage decodes, so values written here
	/// read back unchanged.
	/// </summary>
	private byte[] EncodeValue(int value)
	{
		byte[] data = new byte[ConstantTable.lb(6)];
		data[ConstantTable.lb(2)] = (byte)(value >> ConstantTable.lb(13));
		data[ConstantTable.lb(1)] = (byte)(value >> ConstantTable.lb(14));
		data[ConstantTable.lb(0)] = (byte)value;
		return data;
	}
}
