/*
 * Extends the curve-selection handler with a three-field dim-to-off block: an enabled flag, a
 * fade-on time and a fade-off time, read and written at one offset in the same bank. Refresh and
 * save clear the table and queue the bank read or write, and the parser turns each reply into one
 * row.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;


internal class DimToOffFeature : CurveSelectionFeature
{
    private static readonly MinDimLevelOneToTenVoltFeatures Key = FeatureSet.MinDimLevelOneToTenVolt;

	#region Public Members

	#region Constructors

	public DimToOffFeature(ICommunicationManager commManager) :
		base(commManager)
	{
		var dimToOffValues = new DataTable(Key.DimToOffValues);

		dimToOffValues.Columns.Add(Key.EnabledDimToOff, typeof(bool));
		dimToOffValues.Columns.Add(Key.FadeOnTime, typeof(byte));
		dimToOffValues.Columns.Add(Key.FadeOffTime, typeof(byte));

		FeatureData.Add(Key.DimToOffValues, dimToOffValues);
	}

	#endregion Constructors

	#region Methods

	internal void RefreshDimToOffValues(NetworkNode node)
	{
		FeatureData[Key.DimToOffValues].Clear();

		QueueAction(
			() => ReadDimToOffBank(node),
			Key.DimToOffValues,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>
	/// The values are written unchanged from the offset the read uses, so values[0], values[1] and
	/// values[2] land where the parser reads enabled, fade-on and fade-off.
	/// </summary>
	internal void SaveDimToOffValues(
		byte[] values,
		NetworkNode node)
	{
		FeatureData[Key.DimToOffValues].Clear();

		QueueAction(
			() => WriteDimToOffBank(values, node),
			Key.DimToOffValues,
			ReadWriteStatus.Write,
			node);
	}

	#endregion Methods

	#endregion Public Members

	#region Protected Members

	protected void ReadDimToOffBank(NetworkNode node)
	{
		// The unit count is 3 here, not 1, to match the three fields AppendDimToOffRow reads.
		ReadMemoryBank(
			(ushort)ConstantResolver.qd(22),	// bank
			(byte)ConstantResolver.qd(8),		// offset
			3,									// unit
			AppendDimToOffRow,					// parser
			node);
	}

	protected void WriteDimToOffBank(
		byte[] values,
		NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);

		WriteMemoryBank(
			(ushort)ConstantResolver.qd(22),	// bank
			(byte)ConstantResolver.qd(8),		// offset
			values,								// data
			node);

		LockMemoryBank((ushort)ConstantResolver.qd(22), node);
	}

	#region BitBoard Parsers

	/// <summary>
	/// A reply of {1, 5, 10} becomes the row (true, 5, 10); any first byte other than 1 gives
	/// false.
	/// </summary>
	protected void AppendDimToOffRow(CommunicationMessage message)
	{
		var rows = FeatureData[Key.DimToOffValues].Rows;

		rows.Add(new object[] {
			message.Data[0] == 1,
			message.Data[1],
			message.Data[2]});
	}

	#endregion BitBoard Parsers

	#endregion Protected Members
}
