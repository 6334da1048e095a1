using CommLayer;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using System;
using Constant;

/// <summary>
/// CorridorLightingController extends LightingController 
/// with an additional FadeDelayTime parameter. 
/// </summary>
internal class CorridorLightingController : LightingController
{
    #region Constants

    /// <summary>
    /// The base class constants are private, so they are redeclared here. These values must stay
    /// equal to the base ones, or the fade delay would go to a different bank.
    /// </summary>
    private const ushort FEATURE_MB = 25606;

    /// <summary>
    /// The address follows the base class addresses 4..8.
    /// </summary>
    private const byte FADE_DELAY_TIME_ADDR = 9;

    /// <summary>
    /// The selector follows the base class selectors 0..4 for the same values command.
    /// </summary>
    private const byte FADE_DELAY_TIME_CMD = 5;

    private const ushort CONTROLS_CMD_MB = 25602;
    private const byte VALUES_CMD = 107;

    #endregion

    #region Constructor

    public CorridorLightingController(ICommunicationManager commManager) : base(commManager) { }

    internal new const string FEATURE_NAME = nameof(CorridorLightingController);

    #endregion

    #region Protected Methods

    /// <summary>
    /// This method reads the fade delay time from the feature memory bank
    /// of the network node.
    /// </summary>
    /// <param name="node">Node which the read should be sent to.</param>
    protected virtual void ReadFadeDelayTime(NetworkNode node)
    {
        // One-byte read. The reply is handled by SetDomainFadeDelayTime.
        ReadMemoryBank(FEATURE_MB, FADE_DELAY_TIME_ADDR, 1,
                       new Action<CommunicationMessage>(SetDomainFadeDelayTime), node);
    }

    protected void AppendFadeDelayRow(int fadeDelayTime)
    {
        // Adds one row per reply. The queue methods clear this table first, so after a single read
        // it holds one row.
        FeatureData[FeatureSet.CorridorMode.FadeDelayTime].Rows.Add(fadeDelayTime);
    }

    /// <summary>
    /// This method builds and sends Store fade delay command
    /// to the network node.
    /// </summary>
    /// <param name="fadeDelayTime">Fade Delay Time</param>
    /// <param name="node">Node which the command is sent to.</param>
    protected virtual void WriteFadeDelayTime(int fadeDelayTime, NetworkNode node)
    {
        // Payload is [value, selector 5]. For example, a fade delay of 10 is sent as {10, 5}.
        byte[] Data;
        Data = new byte[2];

        // Data[0] = Fade Delay Time
        Data[0] = Convert.ToByte(fadeDelayTime);

        // Data[1] = Command
        Data[1] = FADE_DELAY_TIME_CMD;

        WriteCommandEntry(CONTROLS_CMD_MB, VALUES_CMD, Data, node, true);
    }

    #endregion Protected methods

    #region Private Methods

    /// <summary>
    /// Uses only the first reply byte, so an empty reply throws.
    /// </summary>
    private void SetDomainFadeDelayTime(CommunicationMessage message)
    {
        int fadeDelayTime = message.Data[0];
        AppendFadeDelayRow(fadeDelayTime);
    }

    #endregion Private Methods
    #region Internal Methods

    /// <summary>
    /// Clears the fade delay data and queues a read of the fade delay time.
    /// </summary>
    /// <param name="node">Node which the read should be sent to</param>
    internal void QueueFadeDelayRead(NetworkNode node)
    {
        // The table is cleared before the read is queued, so the row added by the callback is not
        // mixed with earlier data.
        FeatureData[FeatureSet.CorridorMode.FadeDelayTime].Clear();
        // Queue the Get Fade Time Delay Value function
        QueueAction(() => ReadFadeDelayTime(node), FeatureSet.CorridorMode.FadeDelayTime, ReadWriteStatus.READ, node);
    }

    /// <summary>
    /// Checks the fade delay time, clears the fade delay data and queues
    /// a write of the fade delay time.
    /// </summary>
    /// <param name="fadeDelayTime">Fade Time Delay</param>
    /// <param name="node">Node which the command should be sent to</param>
    internal void QueueFadeDelayWrite(int fadeDelayTime, NetworkNode node)
    {
        // The range 0..255, one byte, is inclusive. A value outside it throws before any data is
        // cleared or any write is queued.
        if (fadeDelayTime < 0 || fadeDelayTime > byte.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, AsciiConstant.FUNC_TYPE_STR, AsciiConstant.FADE_TIME_DELAY_STR));
        }

        // Clear Feature Data
        FeatureData[FeatureSet.CorridorMode.FadeDelayTime].Clear();

        // Queue the Set Fade Time Delay Value function
        QueueAction(() => WriteFadeDelayTime(fadeDelayTime, node), FeatureSet.CorridorMode.FadeDelayTime, ReadWriteStatus.WRITE, node);
    }

    #endregion
}
