using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Working hours script that stores the value in hours
/// </summary>
internal class DirectWorkingHoursSync : WorkingHoursScript
{
	public DirectWorkingHoursSync(ICommunicationManager commManager) : base(commManager) { }

	#region Generic

	/// <summary>
	/// Sets the working hours given in hours and the node
	/// </summary>
	/// <param name="workingHours">The new working hours</param>
	/// <param name="node">The node</param>
	public override void ApplyWorkingHours(int workingHours, NetworkNode node)
	{
		// Range is checked before the stored feature data is cleared, so a rejected value leaves
		// earlier read results untouched.
		if (workingHours > ConstantTable.lb(3))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(16713), ResourceStrings.LookupString(16702)));
		if (workingHours < ConstantTable.lb(2))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(16713), ResourceStrings.LookupString(16702)));

		// Drops previously read rows so stale values are not shown while the write is queued.
		FeatureData[FeatureSet.WorkingHours.Value].Clear();

		// The write is only queued here; the lambda captures the node and the already checked
		// value.
		QueueAction(() => ApplyWorkingHoursToNode(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.OffieDevice, node);
	}

	/// <summary>
	/// The memory banks used in the script
	/// </summary>
	/// <returns>List of used memory banks</returns>
	public override List<ushort> UsedMemoryBanks() => new List<ushort>() { (ushort)ConstantTable.lb(5) };

	protected override void RequestWorkingHours(NetworkNode node) =>
		ReadMemoryBank((ushort)ConstantTable.lb(5), (byte)ConstantTable.lb(6), (byte)ConstantTable.lb(4), HandleMessage, node);

	protected override void ApplyWorkingHoursToNode(int workingHours, NetworkNode node)
	{
		// Convert.ToUInt32 throws on a negative value, so the lower range check must stay ahead of
		// this call.
		byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
		// BitConverter gives the platform byte order; reversing on a little-endian host puts the
		// most significant byte first.
		Array.Reverse(data);
		// The bank is unlocked around the write and locked again afterwards, always in this order.
		UnlockMemoryBank((ushort)ConstantTable.lb(5), node);
		WriteMemoryBank((ushort)ConstantTable.lb(5), (byte)ConstantTable.lb(6), data, node);
		LockMemoryBank((ushort)ConstantTable.lb(5), node);
	}

	protected override void HandleMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;
		Array.Reverse(data);
		// Reversal is done in place on the received buffer, so the offset passed here counts from
		// the reversed end.
		AddWorkingHoursRow(BitConverter.ToInt32(data, ConstantTable.lb(2)));
	}
	#endregion Generic
}
