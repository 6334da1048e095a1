/*
 * Reads and writes a node's one-byte curve selection and its enabled flag, each at its own offset
 * in the same memory bank. The refresh and save methods empty the curve table and pass a read or
 * write lambda to QueueAction. Reads hand each reply to a parser that appends a row to the shared
 * FeatureData table. Every write unlocks the bank, writes, then locks it again.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;


internal class CurveSelectionFeature : EnabledFeatureHandler
{
    private static readonly MinDimLevelOneToTenVoltFeatures Key = FeatureSet.MinDimLevelOneToTenVolt;

	#region Public Members

	#region Constructors

	public CurveSelectionFeature(ICommunicationManager commManager) :
		base(commManager)
	{
		// The table, its single byte column and its FeatureData entry all use the same key name,
		// which the refresh, save and parse methods use to find the table.
		var curveSelection = new DataTable(Key.CurveSelection);

		curveSelection.Columns.Add(Key.CurveSelection, typeof(byte));
		
		FeatureData.Add(Key.CurveSelection, curveSelection);
	}

	#endregion Constructors

	#region Methods

	internal void RefreshCurveSelection(NetworkNode node)
	{
		// The table is emptied before queuing, so once the read returns it holds only rows
		// appended by HandleCurveSelectionResponse for this request.
		FeatureData[Key.CurveSelection].Clear();

		QueueAction(
			() => ReadCurveSelection(node),
			Key.CurveSelection,
			ReadWriteStatus.Read,
			node);
	}

	internal void SaveCurveSelection(
		byte curveSelection,
		NetworkNode node)
	{
		// Saving also clears the table, and only a later refresh fills it again.
		FeatureData[Key.CurveSelection].Clear();

		QueueAction(
			() => WriteCurveSelection(curveSelection, node),
			Key.CurveSelection,
			ReadWriteStatus.Write,
			node);
	}

	#endregion Methods

	#endregion Public Members

	#region Protected Members

	#region BitBoard Parsing Methods

	protected override void ReadEnabled(NetworkNode node)
	{
		ReadMemoryBank(
			(ushort)ConstantResolver.qd(22),	// bank
			(byte)ConstantResolver.qd(12),		// offset
			1,									// unit
			OnEnabledRead,						// parser
			node);
	}

	protected override void WriteEnabled(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);

		WriteMemoryBank(
			(ushort)ConstantResolver.qd(22),			// bank
			(byte)ConstantResolver.qd(12),				// offset
			new byte[] { Conversion.ToByte(enabled) },	// data
			node);

		LockMemoryBank((ushort)ConstantResolver.qd(22), node);
	}

	/// <summary>
	/// This is the same bank as the enabled flag, at a different offset.
	/// </summary>
	protected void ReadCurveSelection(NetworkNode node)
	{
		ReadMemoryBank(
			(ushort)ConstantResolver.qd(22),	// bank
			(byte)ConstantResolver.qd(10),		// offset
			1,									// unit
			HandleCurveSelectionResponse,		// parser
			node);
	}

	protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);

		WriteMemoryBank(
			(ushort)ConstantResolver.qd(22),	// bank
			(byte)ConstantResolver.qd(10),		// offset
			new byte[] { curveSelection },		// data
			node);

		LockMemoryBank((ushort)ConstantResolver.qd(22), node);
	}

	/// <summary>
	/// Only a first byte of exactly 1 maps to true; for example 0 or 2 both give false.
	/// </summary>
	protected override void OnEnabledRead(CommunicationMessage message)
	{
		AddEnabledRow(
			message.Data[0] == 1);
	}

	protected void HandleCurveSelectionResponse(CommunicationMessage message)
	{
		AppendCurveRow(message.Data[0]);
	}

	protected void AppendCurveRow(byte curveSelection)
	{
		var rows = FeatureData[Key.CurveSelection].Rows;

		rows.Add(new object[] {
			curveSelection});
	}

	#endregion BitBoard Parsing Methods

	#endregion Protected Members
}
