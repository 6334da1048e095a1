using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Working hours script that stores the value in minutes
/// </summary>
internal class ScaledWorkingHoursSync : WorkingHoursScript
{
	public ScaledWorkingHoursSync(ICommunicationManager commManager) : base(commManager) { }

	#region Generic

	/// <summary>
	/// Sets the working hours given in minutes and the node
	/// </summary>
	/// <param name="workingHours">The new working hours</param>
	/// <param name="node">The node</param>
	public override void ApplyWorkingHours(int workingHours, NetworkNode node)
	{
		// Range limits apply to the scaled value, not to the hours the caller passed.
		var workingHoursInMinutes = workingHours * ConstantTable.lb(7);
		if (workingHoursInMinutes > ConstantTable.lb(8))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(16689), ResourceStrings.LookupString(16678)));

		if (workingHoursInMinutes < ConstantTable.lb(2))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(16689), ResourceStrings.LookupString(16678)));

		FeatureData[FeatureSet.WorkingHours.Value].Clear();

		// The scaled value is queued, so ApplyWorkingHoursToNode receives minutes, not hours.
		QueueAction(() => ApplyWorkingHoursToNode(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.OffieDevice, node);
	}

	/// <summary>
	/// The memory banks used in the script
	/// </summary>
	/// <returns>List of used memory banks</returns>
	public override List<ushort> UsedMemoryBanks() => new List<ushort>() { (ushort)ConstantTable.lb(9) };

	protected override void RequestWorkingHours(NetworkNode node) =>
		ReadMemoryBank((ushort)ConstantTable.lb(9), (byte)ConstantTable.lb(10), (byte)ConstantTable.lb(6), HandleMessage, node);

	protected override void ApplyWorkingHoursToNode(int workingHours, NetworkNode node)
	{
		byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
		Array.Reverse(data);
		// After reversal the most significant byte is first; shifting drops it and appends a zero,
		// keeping the three low bytes.
		byte[] shifted = ShiftBytes(data);
		// The payload is written as a command entry instead of through an unlocked memory bank.
		WriteCommandEntry((ushort)ConstantTable.lb(11), (byte)ConstantTable.lb(12), shifted, node, ConstantTable.lb(1) != 0);
	}

	protected override void HandleMessage(CommunicationMessage message)
	{
		// Three received bytes are combined into one value using the shift amounts from the
		// constant table.
		int value = (message.Data[ConstantTable.lb(2)] << ConstantTable.lb(13)) + (message.Data[ConstantTable.lb(1)] << ConstantTable.lb(14)) + message.Data[ConstantTable.lb(0)];
		// Integer division drops any remainder below a whole unit.
		int workingHours = value / ConstantTable.lb(7);
		AddWorkingHoursRow(workingHours);
	}

	/// <summary>
	/// Moves every byte one position to the front and clears the last one
	/// </summary>
	protected byte[] ShiftBytes(byte[] param)
	{
		byte[] result = new byte[param.Length];
		for (int i = ConstantTable.lb(1); i < param.Length; i += ConstantTable.lb(1))
			result[i - ConstantTable.lb(1)] = param[i];
		result[result.Length - ConstantTable.lb(1)] = (byte)ConstantTable.lb(0);
		return result;
	}
	#endregion Generic
}
