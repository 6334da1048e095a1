using CommLayer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;

/// <summary>
/// Feature Corridor Mode (COR1) – Levels and Times
/// </summary>
internal class LightingController : CorridorModeFeature
{
    #region Constants

    /// <summary>
    /// The feature memory bank that every read uses. UsedMemoryBanks reports it, and the
    /// subclass repeats the same value for its own read.
    /// </summary>
    private const ushort FEATURE_MB = 25606;
    /// <summary>
    /// Byte addresses inside FEATURE_MB, one per setting. Each read asks for exactly one byte at
    /// one of these addresses.
    /// </summary>
    private const byte NORMAL_LEVEL_ADDR = 4;
    private const byte BACKGROUND_LEVEL_ADDR = 5;
    private const byte FADE_TIME_ADDR = 6;
    private const byte PROLONG_TIME_ADDR = 7;
    private const byte ACTIVATION_TIME_ADDR = 8;

    /// <summary>
    /// Selector values for Data[1] of the values command. The same command entry carries every
    /// setting, so this byte alone decides which setting the node stores.
    /// </summary>
    private const byte NORMAL_LVL_CMD = 0;
    private const byte BACKGROUND_LVL_CMD = 1;
    private const byte FADE_TIME_CMD = 2;
    private const byte PROLONG_TIME_CMD = 3;
    private const byte ACTIVATION_TIME_CMD = 4;

    /// <summary>
    /// Every store goes to this controls bank with command VALUES_CMD, unlike the reads, which go
    /// to FEATURE_MB.
    /// </summary>
    private const ushort CONTROLS_CMD_MB = 25602;
    private const byte VALUES_CMD = 107;

    #endregion

    #region Constructor

    public LightingController(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// The script ID this script is served under.
    /// </summary>
    internal const string FEATURE_NAME = nameof(LightingController);

    #endregion

    #region Public Methods

    /// <summary>
    /// Lists only FEATURE_MB. CONTROLS_CMD_MB is written to but is not reported here.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> memoryBanks = new List<ushort>();
        memoryBanks.Add(FEATURE_MB);
        return memoryBanks;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// This method reads the Normal Level from the feature memory bank
    /// of the network node
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    protected override void ReadNormalLevel(NetworkNode node)
    {
        // Build command entry and have command layer send it
        ReadMemoryBank(FEATURE_MB, NORMAL_LEVEL_ADDR, 1,
                        new Action<CommunicationMessage>(SetDomainNormalLevel), node);
    }

    /// <summary>
    /// This method reads the Fade Time from the feature memory bank
    /// of the network node
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    protected override void ReadFadeTime(NetworkNode node)
    {
        // The fade time is read here, the background level below. The data handler, not the
        // order in this file, sets the sequence: normal, background, fade,
        // prolong, activation.
        ReadMemoryBank(FEATURE_MB, FADE_TIME_ADDR, 1,
                        new Action<CommunicationMessage>(SetDomainFadeTime), node);
    }

    /// <summary>
    /// This method reads the Background Level from the feature memory bank
    /// of the network node
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    protected override void ReadBackgroundLevel(NetworkNode node)
    {
        // Build command entry and have command layer send it
        ReadMemoryBank(FEATURE_MB, BACKGROUND_LEVEL_ADDR, 1,
                        new Action<CommunicationMessage>(SetDomainBackgroundLevel), node);
    }

    /// <summary>
    /// This method reads the Prolong Time from the feature memory bank
    /// of the network node
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    protected override void ReadProlongTime(NetworkNode node)
    {
        // Same single-byte read pattern. The reply is handled by SetDomainProlongTime.
        ReadMemoryBank(FEATURE_MB, PROLONG_TIME_ADDR, 1,
                        new Action<CommunicationMessage>(SetDomainProlongTime), node);
    }

    /// <summary>
    /// This method reads the Activation Time from the feature memory bank
    /// of the network node
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    protected override void ReadActivationTime(NetworkNode node)
    {
        // Last of the five reads. Each sends one independent read with its own
        // callback.
        ReadMemoryBank(FEATURE_MB, ACTIVATION_TIME_ADDR, 1,
                        new Action<CommunicationMessage>(SetDomainActivationTime), node);
    }

    /// <summary>
    /// This method builds and sends the Store Normal Level command 
    /// to the network node
    /// </summary>
    /// <param name="normalLevel">Level to output when unit is powered up</param>
    /// <param name="node">Node which the Store Normal Level command should be sent to</param>
    protected override void ApplyNormalLevel(int normalLevel, NetworkNode node)
    {
        // Payload layout shared by all store commands: [value, selector]. For example, a normal
        // level of 200 is sent as {200, 0}.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Normal Level
        Data[0] = Convert.ToByte(normalLevel);

        // Data[1] = Command
        Data[1] = NORMAL_LVL_CMD;

        // The trailing true is passed unchanged to every store in this class.
        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    /// <summary>
    /// This method builds and sends the Store Background Level command 
    /// to the network node
    /// </summary>
    /// <param name="backgroundLevel">Background Level</param>
    /// <param name="node">Node which the Store Background Level command should be sent to</param>
    protected override void ApplyBackgroundLevel(int backgroundLevel, NetworkNode node)
    {
        // Same two-byte layout, with selector 1. For example, a background level of 30 is sent as
        // {30, 1}.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Background Level
        Data[0] = Convert.ToByte(backgroundLevel);

        // Data[1] = Command
        Data[1] = BACKGROUND_LVL_CMD;

        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    /// <summary>
    /// This method builds and sends the Store Fade Time command 
    /// to the network node
    /// </summary>
    /// <param name="fadeTime">Fade Time</param>
    /// <param name="node">Node which the Store Fade Time command should be sent to</param>
    protected override void ApplyFadeTime(int fadeTime, NetworkNode node)
    {
        // Same two-byte layout, with selector 2. The fade time must lie in 0..255 or
        // Convert.ToByte throws.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Fade Time
        Data[0] = Convert.ToByte(fadeTime);

        // Data[1] = Command
        Data[1] = FADE_TIME_CMD;

        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    /// <summary>
    /// This method builds and sends the Store Prolong Time command 
    /// to the network node
    /// </summary>
    /// <param name="prolongTime">Prolong Time</param>
    /// <param name="node">Node which the Store Prolong Time command should be sent to</param>
    protected override void ApplyProlongTime(int prolongTime, NetworkNode node)
    {
        // Same two-byte layout, with selector 3.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Prolong Time
        Data[0] = Convert.ToByte(prolongTime);

        // Data[1] = Command
        Data[1] = PROLONG_TIME_CMD;

        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    /// <summary>
    /// This method builds and sends the Store Activation Time command 
    /// to the network node
    /// </summary>
    /// <param name="activationTime">Activation Time</param>
    /// <param name="node">Node which the Store Activation Time command should be sent to</param>
    protected override void ApplyActivationTime(int activationTime, NetworkNode node)
    {
        // Same two-byte layout, with selector 4.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Activation Time
        Data[0] = Convert.ToByte(activationTime);

        // Data[1] = Command
        Data[1] = ACTIVATION_TIME_CMD;

        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    #endregion Protected methods

    #region Private Methods

    /// <summary>
    /// Read callback. It takes only the first reply byte as the value, so a reply with empty Data
    /// throws IndexOutOfRangeException.
    /// </summary>
    private void SetDomainNormalLevel(CommunicationMessage message)
    {
        // The byte widens to an int in 0..255.
        int normalLevel = message.Data[0];
        AddNormalLevelRow(normalLevel);
    }

    /// <summary>
    /// Same single-byte handling as the normal level callback, for the background level.
    /// </summary>
    private void SetDomainBackgroundLevel(CommunicationMessage message)
    {
        int backgroundLevel = message.Data[0];
        AddBackgroundLevelRow(backgroundLevel);
    }

    /// <summary>
    /// Same single-byte handling, for the fade time.
    /// </summary>
    private void SetDomainFadeTime(CommunicationMessage message)
    {
        int fadeTime = message.Data[0];
        AddFadeTimeRow(fadeTime);
    }

    /// <summary>
    /// Same single-byte handling, for the prolong time.
    /// </summary>
    private void SetDomainProlongTime(CommunicationMessage message)
    {
        int prolongTime = message.Data[0];
        AddProlongTimeRow(prolongTime);
    }

    /// <summary>
    /// Same single-byte handling, for the activation time.
    /// </summary>
    private void SetDomainActivationTime(CommunicationMessage message)
    {
        int activationTime = message.Data[0];
        AddActivationTimeRow(activationTime);
    }

    #endregion Private Methods

}
