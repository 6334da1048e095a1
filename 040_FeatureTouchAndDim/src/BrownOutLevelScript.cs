using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class BrownOutLevelScript : BrownOutScriptBase
{
	protected new const ushort FEATURE_MB = 25617;

	protected const byte BROWN_OUT_LEVEL_ADDR = 4;

	protected new const ushort CONTROLS_CMD_MB = 25602;

	protected new const byte TOUCH_AND_DIM_CMD = 117;

	public BrownOutLevelScript(CommLayer.ICommunicationManager commManager)
	: 
	base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			FEATURE_MB
		};
	}

	protected override void ReadBrownOutLevel(NetworkNode node)
	{
		ReadMemoryBank(FEATURE_MB, BROWN_OUT_LEVEL_ADDR, 1, HandleBrownOutLevelMessage, node);
	}

	protected override void WriteBrownOutLevel(int brownOutLevel, NetworkNode node)
	{
		byte[] data;
		data = new byte[2];
		data[0] = (byte)brownOutLevel;
		// The level is stored in bank 25617 at address 4 first, and the command entry that follows
		// is written only after it.
		WriteMemoryBank(FEATURE_MB, BROWN_OUT_LEVEL_ADDR, data, node);
		// The command entry gets its own buffer, command code 117 and a zero byte: the level write
		// above may still be queued and holds the first one.
		data = new byte[] { 117, 0 };
		WriteCommandEntry(CONTROLS_CMD_MB, TOUCH_AND_DIM_CMD, data, node, lockMembank: true);
	}

	protected void HandleBrownOutLevelMessage(CommunicationMessage message)
	{
		AddBrownOutRow(message.Data[0]);
	}
}
