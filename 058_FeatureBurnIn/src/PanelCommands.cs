using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;

class PanelCommands : BurnInScriptBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Communication manager class</param>
    public PanelCommands(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Returns the list of memory banks used within this feature
    /// </summary>
    /// <returns>List of all used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantTable.mo(9),
        };
    }

    /// <summary>
    /// Reads whether burn-in is enabled on a specific board
    /// </summary>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyBurnInEnabled(NetworkLayout.NetworkNode node)
    {
        // All three reads target the same memory bank listed in UsedMemoryBanks. If the bank
        // changes, both places must change together.
        base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(5), (byte)ConstantTable.mo(1), BurnInModeResponse, node);
    }

    /// <summary>
    /// Reads the burn-in level on a specific board
    /// </summary>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyBurnInLevel(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(2), (byte)ConstantTable.mo(1), BurnInLevelResponse, node);
    }

    /// <summary>
    /// Reads the burn-in time on a specific board
    /// </summary>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyBurnInTime(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.mo(9), (byte)ConstantTable.mo(10), (byte)ConstantTable.mo(3), BurnInTimeResponse, node);
    }

    /// <summary>
    /// Reports the default burn-in time
    /// </summary>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyDefaultBurnInTime(NetworkLayout.NetworkNode node)
    {
        // The node is not used. No board is queried for the default.
        ReportDefaultBurnInTime();
    }

    /// <summary>
    /// Reports the default burn-in level
    /// </summary>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyDefaultBurnInLevel(NetworkLayout.NetworkNode node)
    {
        ReportDefaultBurnInLevel();
    }

    /// <summary>
    /// Sets the burn-in level
    /// </summary>
    /// <param name="burnInLevel">Burn-in level to write</param>
    /// <param name="node">Node the board sits on</param>
    protected override void StoreBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node)
    {
        byte[] commandPayload = new byte[ConstantTable.mo(3)];
        // Convert.ToByte throws OverflowException for a level below 0 or above 255, so no
        // truncated level is ever sent.
        commandPayload[ConstantTable.mo(0)] = Convert.ToByte(burnInLevel);
        commandPayload[ConstantTable.mo(1)] = (byte)ConstantTable.mo(5);

        // All writes share one command address, one command code and the same final flag. Only the
        // payload tells the board which setting is meant, so the payload layout here and in the
        // other write methods must stay distinct.
        WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), commandPayload, node, ConstantTable.mo(1) != 0);
    }

    /// <summary>
    /// Sets the burn-in time
    /// </summary>
    /// <param name="burnInTime">Time to spend burning in</param>
    /// <param name="node">Node the board sits on</param>
    protected override void StoreBurnInTime(int burnInTime, NetworkLayout.NetworkNode node)
    {
        byte[] commandPayload = new byte[ConstantTable.mo(4)];
        // The time is split into a quotient and a remainder by ConstantTable.mo(13), sent in the
        // first two payload slots. Convert.ToByte throws OverflowException if either part falls
        // outside 0 to 255, and also for a negative time, so the caller must keep the time within
        // what two byte slots can carry.
        commandPayload[ConstantTable.mo(0)] = Convert.ToByte(burnInTime / ConstantTable.mo(13));
        commandPayload[ConstantTable.mo(1)] = Convert.ToByte(burnInTime % ConstantTable.mo(13));
        commandPayload[ConstantTable.mo(3)] = (byte)ConstantTable.mo(0);

        WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), commandPayload, node, ConstantTable.mo(1) != 0);
    }

    /// <summary>
    /// Enables or disables the burn-in feature
    /// </summary>
    /// <param name="featureEnabled">Enables or disables the burn-in feature</param>
    /// <param name="node">Node the board sits on</param>
    protected override void StoreBurnInEnabled(bool featureEnabled, NetworkLayout.NetworkNode node)
    {
        byte[] commandPayload = new byte[ConstantTable.mo(1)];

        if (featureEnabled)
        {
            commandPayload[ConstantTable.mo(0)] = (byte)ConstantTable.mo(3);
        }
        else
        {
            commandPayload[ConstantTable.mo(0)] = (byte)ConstantTable.mo(4);
        }

        // Uses the same command entry as the level and time writes, so the single payload value
        // alone selects enable or disable.
        WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), commandPayload, node, ConstantTable.mo(1) != 0);
    }

    /// <summary>
    /// Sends the default burn-in level command to a specific board
    /// </summary>
    /// <param name="value">Not used</param>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyDefaultBurnInLevelFlag(bool value, NetworkLayout.NetworkNode node)
    {
        // The value argument is ignored. The same single byte command is sent whether the flag is
        // true or false.
        byte[] commandPayload = new byte[ConstantTable.mo(1)];
        commandPayload[ConstantTable.mo(0)] = (byte)ConstantTable.mo(2);

        WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), commandPayload, node, ConstantTable.mo(1) != 0);
    }

    /// <summary>
    /// Sends the default burn-in time command to a specific board
    /// </summary>
    /// <param name="value">Not used</param>
    /// <param name="node">Node the board sits on</param>
    protected override void ApplyDefaultBurnInTimeFlag(bool value, NetworkLayout.NetworkNode node)
    {
        // The value argument is ignored, as in ApplyDefaultBurnInLevelFlag. Only the payload byte
        // differs between the two default commands.
        byte[] commandPayload = new byte[ConstantTable.mo(1)];
        commandPayload[ConstantTable.mo(0)] = (byte)ConstantTable.mo(1);

        WriteCommandEntry((ushort)ConstantTable.mo(11), (byte)ConstantTable.mo(12), commandPayload, node, ConstantTable.mo(1) != 0);
    }

    /// <summary>
    /// Provides whether burn-in is enabled on a specific board, using a 1 byte response
    /// </summary>
    /// <param name="message">Packet containing feature data</param>
    private void BurnInModeResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Reads only the first data byte. A response with an empty Data array would throw here.
        byte burnInMode = message.Data[ConstantTable.mo(0)];

        // Only the one byte value equal to ConstantTable.mo(1) counts as enabled. Any other value,
        // including unexpected ones, is reported as disabled.
        AddBurnInEnabledRow((burnInMode == ConstantTable.mo(1)));
    }

    /// <summary>
    /// Provides burn-in level for a specific board, using a 1 byte response
    /// </summary>
    /// <param name="message">Packet containing feature data</param>
    private void BurnInLevelResponse(CommLayerInterface.CommunicationMessage message)
    {
        byte burnInLevel = message.Data[ConstantTable.mo(0)];

        AddBurnInLevelRow(burnInLevel);
    }

    /// <summary>
    /// Provides burn-in time for a specific board, built from the high and low byte of the response
    /// </summary>
    /// <param name="message">Packet containing feature data</param>
    private void BurnInTimeResponse(CommLayerInterface.CommunicationMessage message)
    {
        // The time is rebuilt as first byte times the same divisor plus second byte, mirroring the
        // split in StoreBurnInTime, so both must keep using ConstantTable.mo(13) or read-back
        // values will not match what was written.
        int burnInTime = message.Data[ConstantTable.mo(0)] * ConstantTable.mo(13) + message.Data[ConstantTable.mo(1)];

        AddBurnInTimeRow(burnInTime);
    }

    /// <summary>
    /// Reports the default burn-in time
    /// </summary>
    private void ReportDefaultBurnInTime()
    {
        // The reported flag comes from a constant, not from the board, so every node gets the same
        // default time row.
        AddDefaultBurnInTimeRow((ConstantTable.mo(0) != 0));
    }

    /// <summary>
    /// Reports the default burn-in level
    /// </summary>
    private void ReportDefaultBurnInLevel()
    {
        // The reported flag comes from a constant, not from the board, so every node gets the same
        // default level row.
        AddDefaultBurnInLevelRow((ConstantTable.mo(0) != 0));
    }
}
