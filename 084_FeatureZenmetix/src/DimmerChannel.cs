/*
 * Reads and writes the settings of one lighting channel kept in a single memory bank of a network
 * node. Each setting has three overrides: Reset asks for a read at a fixed offset and length and
 * passes the matching Message method as the callback. Message decodes the reply bytes into one of
 * the fields and reports it through an Add...Row call. Apply checks the value's range, packs it
 * into a one-byte or two-byte buffer, and writes it with an unlock, write, lock sequence. The
 * fields are the only state, and each holds the last decoded reply for its setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;

/// <summary>
/// Overrides the base class's per-setting hooks. The memory bank helpers and the Add...Row methods
/// it calls are not defined here, so they come from LightingFeatureScript.
/// </summary>
class DimmerChannel : LightingFeatureScript
{
    /// <summary>
    /// The values decoded from the last replies.
    /// </summary>
    private bool _enabled;
    /// <summary>
    /// Each field takes whatever the node returned, with no range check on the way in, so it can
    /// hold a value that the matching Apply method would reject.
    /// </summary>
    private int _mode;
    private int _activeDimLevel;
    private int _inactiveDimLevel;
    private int _polarity;
    private int _fadeOnTime;
    private int _holdOffDelay;
    private int _fadeOffTime;
    private int _switchOffDelay;
    private bool _enableOutputOff;

    public DimmerChannel(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    /// <summary>
    /// Reports the one bank that every read and write in this class addresses. A setting stored in
    /// another bank would need that bank added to this list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)IndexHelper.pd(11) };
    }
    #region Enable / Disable
    /// <summary>
    /// The read length IndexHelper.pd(0) equals the size of the buffer EnabledApply writes. Every
    /// one-byte setting pairs its read length with its buffer size the same way.
    /// </summary>
    protected override void EnabledReset(NetworkNode node)
    {
        // Reads the on/off field back. EnabledMessage handles the reply and rebuilds
        // _enabled from it.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(5), (byte)IndexHelper.pd(0), EnabledMessage, node);
    }

    protected override void EnabledApply(bool enabled, NetworkNode node)
    {
        // The byte written for "enabled" is IndexHelper.pd(0) and for "disabled" is
        // IndexHelper.pd(1). EnabledMessage decodes the stored byte by comparing it against
        // IndexHelper.pd(1).
        byte command = (byte)(enabled ? IndexHelper.pd(0) : IndexHelper.pd(1));
        // The buffer is IndexHelper.pd(0) long and the command goes at index IndexHelper.pd(1),
        // the index each Message method reads its first or only byte from.
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = command;
        // The bank is unlocked just before the write and locked again straight after. Every Apply
        // method in this class keeps this same three-step order.
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(5), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void EnabledMessage(CommunicationMessage message)
    {
        // The flag comes from the data byte at IndexHelper.pd(1), the same slot EnabledApply
        // fills.
        _enabled = message.Data[IndexHelper.pd(1)] > IndexHelper.pd(1);
        // Each Message method ends the same way: it stores the decoded value in its field, then
        // hands it to the matching Add...Row method.
        AddEnabledRow(_enabled);
    }
    #endregion

    #region General Application Mode
    protected override void ModeReset(NetworkNode node)
    {
        // Reads one field at offset IndexHelper.pd(6). ModeMessage keeps the byte unchanged.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(6), (byte)IndexHelper.pd(0), ModeMessage, node);
    }

    protected override void ModeApply(int mode, NetworkNode node)
    {
        // Only the upper limit IndexHelper.pd(12) is tested here. The exception text is built from
        // the string table and the shared out-of-range format.
        if (mode > IndexHelper.pd(12)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19865), StringTable.Lookup(19844)));


        // The mode goes out as a single byte, so any limit above a byte's range would not survive
        // this cast.
        byte msg = (byte)mode;
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = msg;

        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(6), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void ModeMessage(CommunicationMessage message)
    {
        // The byte is read as unsigned, so the stored mode lies between 0 and 255.
        _mode = message.Data[IndexHelper.pd(1)];
        AddModeRow(_mode);
    }
    #endregion

    #region Active Dim Level
    protected override void ActiveDimLevelReset(NetworkNode node)
    {
        // Reads IndexHelper.pd(2) bytes at offset IndexHelper.pd(7), matching the two-byte buffer
        // that ActiveDimLevelApply writes.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(7), (byte)IndexHelper.pd(2), ActiveDimLevelMessage, node);
    }

    protected override void ActiveDimLevelApply(int activeDimLevel, NetworkNode node)
    {
        // Both bounds throw with the same message, and that message shows only the upper limit
        // IndexHelper.pd(13). The lower bound comes from IndexHelper.vj(1).
        if (activeDimLevel > IndexHelper.pd(13)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19852), string.Format(StringTable.Lookup(19837), IndexHelper.pd(13))));
        if (activeDimLevel < IndexHelper.vj(1)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19852), string.Format(StringTable.Lookup(19837), IndexHelper.pd(13))));

        // Two-byte field. The low part goes at index IndexHelper.pd(0) and the high part, shifted
        // by IndexHelper.pd(9), goes at IndexHelper.pd(1). Both are masked with
        // IndexHelper.pd(12). ActiveDimLevelMessage reverses this, so the shift and mask
        // must stay in step with it.
        byte[] msg = new byte[IndexHelper.pd(2)];
        msg[IndexHelper.pd(0)] = (byte)(activeDimLevel & IndexHelper.pd(12));//activeDimLvl
        msg[IndexHelper.pd(1)] = (byte)((activeDimLevel >> IndexHelper.pd(9)) & IndexHelper.pd(12));//activeDimLvl

        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(7), msg, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void ActiveDimLevelMessage(CommunicationMessage message)
    {
        // Rebuilds the value by shifting the byte at IndexHelper.pd(1) up by IndexHelper.pd(9) and
        // adding the byte at IndexHelper.pd(0). This mirrors how ActiveDimLevelApply splits it.
        _activeDimLevel = (message.Data[IndexHelper.pd(1)] << IndexHelper.pd(9)) + message.Data[IndexHelper.pd(0)];
        AddActiveDimLevelRow(_activeDimLevel);
    }
    #endregion

    #region Inactive Dim Level
    protected override void InactiveDimLevelReset(NetworkNode node)
    {
        // Here IndexHelper.pd(9) is used as a bank offset, while the Apply and Message methods use
        // the same call as a shift amount. Changing one use does not change the other.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(9), (byte)IndexHelper.pd(2), InactiveDimLevelMessage, node);
    }

    protected override void InactiveDimLevelApply(int inactiveDimLevel, NetworkNode node)
    {
        // The same two-sided check as the active dim level, but with its own pair of string table
        // entries for the message.
        if (inactiveDimLevel > IndexHelper.pd(13)) throw new ArgumentException(
            string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19813),
            string.Format(StringTable.Lookup(19796), IndexHelper.pd(13))));


        if (inactiveDimLevel < IndexHelper.vj(1))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringTable.Lookup(19813),
                string.Format(StringTable.Lookup(19796), IndexHelper.pd(13))));

        // Split across two bytes the same way as the active dim level.
        // InactiveDimLevelMessage joins them back together.
        byte[] msg = new byte[IndexHelper.pd(2)];
        msg[IndexHelper.pd(0)] = (byte)(inactiveDimLevel & IndexHelper.pd(12)); //inactiveDimLvl
        msg[IndexHelper.pd(1)] = (byte)((inactiveDimLevel >> IndexHelper.pd(9)) & IndexHelper.pd(12)); //inactiveDimLvl
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(9), msg, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void InactiveDimLevelMessage(CommunicationMessage message)
    {
        // Joins the two reply bytes in the same order InactiveDimLevelApply split them, with the
        // high part at index IndexHelper.pd(1).
        _inactiveDimLevel = (message.Data[IndexHelper.pd(1)] << IndexHelper.pd(9)) + message.Data[IndexHelper.pd(0)];
        AddInactiveDimLevelRow(_inactiveDimLevel);
    }

    #endregion


    #region Polarity
    protected override void PolarityReset(NetworkNode node)
    {
        // Polarity is a one-byte field at offset IndexHelper.pd(3).
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(3), (byte)IndexHelper.pd(0), PolarityMessage, node);
    }

    protected override void PolarityApply(int polarity, NetworkNode node)
    {
        // Exactly two values are accepted, 0 and IndexHelper.pd(0). Any other value throws before
        // the bank is unlocked.
        if ((polarity != 0) && (polarity != IndexHelper.pd(0))) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19804), StringTable.Lookup(19783)));

        byte msg = (byte)polarity;
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = msg;
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(3), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void PolarityMessage(CommunicationMessage message)
    {
        // Stored as the raw byte, so a node value outside the two that PolarityApply accepts is
        // kept as it is.
        _polarity = message.Data[IndexHelper.pd(1)];
        AddPolarityRow(_polarity);
    }
    #endregion

    #region FadeOnTime
    protected override void FadeOnTimeReset(NetworkNode node)
    {
        // Fade-on time is a single byte at offset IndexHelper.pd(14).
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(14), (byte)IndexHelper.pd(0), FadeOnTimeMessage, node);
    }

    protected override void FadeOnTimeApply(int fadeOnTime, NetworkNode node)
    {
        // The accepted range is IndexHelper.pd(1) to IndexHelper.pd(15), both inclusive. Unlike
        // the dim levels, the lower bound here comes from pd and not vj.
        if (fadeOnTime > IndexHelper.pd(15)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19789), string.Format(StringTable.Lookup(19766), IndexHelper.pd(15))));
        if (fadeOnTime < IndexHelper.pd(1)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19789), string.Format(StringTable.Lookup(19766), IndexHelper.pd(15))));

        // Written as one byte, so the upper limit IndexHelper.pd(15) has to fit in a byte for the
        // cast to keep the value whole.
        byte msg = (byte)fadeOnTime;
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = msg;
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(14), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void FadeOnTimeMessage(CommunicationMessage message)
    {
        // Read back from the index that FadeOnTimeApply wrote, with no further decoding.
        _fadeOnTime = message.Data[IndexHelper.pd(1)];
        AddFadeOnTimeRow(_fadeOnTime);
    }
    #endregion


    #region HoldOffDelay
    protected override void HoldOffDelayReset(NetworkNode node)
    {
        // Hold-off delay is a two-byte field, so the read length is IndexHelper.pd(2), not the
        // single-byte length.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(16), (byte)IndexHelper.pd(2), HoldOffDelayMessage, node);
    }

    protected override void HoldOffDelayApply(int holdOffDelay, NetworkNode node)
    {
        // The accepted range is IndexHelper.pd(1) to IndexHelper.pd(17), both inclusive.
        // Switch-off delay uses the same limits.
        if (holdOffDelay > IndexHelper.pd(17)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19774), string.Format(StringTable.Lookup(19757), IndexHelper.pd(17))));
        if (holdOffDelay < IndexHelper.pd(1)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19774), string.Format(StringTable.Lookup(19757), IndexHelper.pd(17))));

        // Low and high parts are split with the same shift and mask as the dim levels.
        // HoldOffDelayMessage recombines them in the reverse order.
        byte[] msg = new byte[IndexHelper.pd(2)];
        msg[IndexHelper.pd(0)] = (byte)(holdOffDelay & IndexHelper.pd(12));//holdOffDelay 
        msg[IndexHelper.pd(1)] = (byte)((holdOffDelay >> IndexHelper.pd(9)) & IndexHelper.pd(12));//holdOffDelay
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(16), msg, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void HoldOffDelayMessage(CommunicationMessage message)
    {
        // Shifts the high byte up by IndexHelper.pd(9) and adds the low byte. This is the reverse
        // of the split in HoldOffDelayApply.
        _holdOffDelay = (message.Data[IndexHelper.pd(1)] << IndexHelper.pd(9)) + message.Data[IndexHelper.pd(0)];
        AddHoldOffDelayRow(_holdOffDelay);
    }
    #endregion

    #region FadeOffTime
    protected override void FadeOffTimeReset(NetworkNode node)
    {
        // Fade-off time is a single byte at offset IndexHelper.pd(18), read and written just like
        // fade-on time.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(18), (byte)IndexHelper.pd(0), FadeOffTimeMessage, node);
    }

    protected override void FadeOffTimeApply(int fadeOffTime, NetworkNode node)
    {
        // Shares the upper limit IndexHelper.pd(15) with fade-on time, but uses its own string
        // table entries for the message.
        if (fadeOffTime > IndexHelper.pd(15)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19733), string.Format(StringTable.Lookup(19737), IndexHelper.pd(15))));
        if (fadeOffTime < IndexHelper.pd(1)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19733), string.Format(StringTable.Lookup(19737), IndexHelper.pd(15))));

        byte msg = (byte)fadeOffTime;
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = msg;
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(18), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void FadeOffTimeMessage(CommunicationMessage message)
    {
        // Stored as the raw byte from the reply.
        _fadeOffTime = message.Data[IndexHelper.pd(1)];
        AddFadeOffTimeRow(_fadeOffTime);
    }


    #endregion

    #region SwitchOffDelay
    protected override void SwitchOffDelayReset(NetworkNode node)
    {
        // Switch-off delay spans two bytes at offset IndexHelper.pd(19), so the read length
        // matches the buffer in SwitchOffDelayApply.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(19), (byte)IndexHelper.pd(2), SwitchOffDelayMessage, node);
    }

    protected override void SwitchOffDelayApply(int switchOffDelay, NetworkNode node)
    {
        // Same limits as the hold-off delay: IndexHelper.pd(1) to IndexHelper.pd(17), both
        // inclusive.
        if (switchOffDelay > IndexHelper.pd(17)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19713), string.Format(StringTable.Lookup(19702), IndexHelper.pd(17))));
        if (switchOffDelay < IndexHelper.pd(1)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Lookup(19713), string.Format(StringTable.Lookup(19702), IndexHelper.pd(17))));

        // Low part at index IndexHelper.pd(0) and high part at IndexHelper.pd(1), using the same
        // mask and shift as the other two-byte settings. SwitchOffDelayMessage depends on this
        // layout.
        byte[] msg = new byte[IndexHelper.pd(2)];
        msg[IndexHelper.pd(0)] = (byte)(switchOffDelay & IndexHelper.pd(12));//switchOffDelay 
        msg[IndexHelper.pd(1)] = (byte)((switchOffDelay >> IndexHelper.pd(9)) & IndexHelper.pd(12));//switchoffDelay
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(19), msg, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void SwitchOffDelayMessage(CommunicationMessage message)
    {
        // Rebuilds the delay from the two reply bytes in the layout that SwitchOffDelayApply
        // writes.
        _switchOffDelay = (message.Data[IndexHelper.pd(1)] << IndexHelper.pd(9)) + message.Data[IndexHelper.pd(0)];
        AddSwitchOffDelayRow(_switchOffDelay);
    }


    #endregion

    #region Output off
    /// <summary>
    /// Output-off is a one-byte flag at offset IndexHelper.pd(20).
    /// </summary>
    protected override void EnableOutputOffReset(NetworkNode node)
    {
        // The reply goes straight to EnableOutputOffMessage.
        ReadMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(20), (byte)IndexHelper.pd(0), EnableOutputOffMessage, node);
    }

    protected override void EnableOutputOffApply(bool enableOutputOff, NetworkNode node)
    {
        // Maps true and false to the same two bytes that EnabledApply uses.
        byte command = (byte)(enableOutputOff ? IndexHelper.pd(0) : IndexHelper.pd(1));
        byte[] data = new byte[IndexHelper.pd(0)];
        data[IndexHelper.pd(1)] = command;
        UnlockMemoryBank((ushort)IndexHelper.pd(11), node);
        WriteMemoryBank((ushort)IndexHelper.pd(11), (byte)IndexHelper.pd(20), data, node);
        LockMemoryBank((ushort)IndexHelper.pd(11), node);
    }

    protected override void EnableOutputOffMessage(CommunicationMessage message)
    {
        // Decoded with the same comparison against IndexHelper.pd(1) that EnabledMessage uses, so
        // both flags read a stored byte the same way.
        _enableOutputOff = message.Data[IndexHelper.pd(1)] > IndexHelper.pd(1);
        AddEnableOutputOffRow(_enableOutputOff);
    }
    #endregion


}
