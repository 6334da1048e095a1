using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
///     Class implementing the FccRed feature config. Defines various events and callbacks
///     as well as primary tables to be used with the feature.
/// </summary>
internal abstract class DeviceBase : FeatureScript
{
    #region Constructor

    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="commManager">
    ///     <see cref="ICommunicationManager" />
    /// </param>
    protected DeviceBase(ICommunicationManager commManager) : base(commManager)
    {
        // Initialize the table to read FRT Execution state
        DataTable deviceSetting = new DataTable(FeatureSet.FccRed.FRTExecutionState);
        // Each setting gets its own single-column byte table whose table and column name match the
        // key it is stored under in FeatureData. ReadValues relies on these five keys existing.
        deviceSetting.Columns.Add(FeatureSet.FccRed.FRTExecutionState, typeof(byte));
        FeatureData.Add(FeatureSet.FccRed.FRTExecutionState, deviceSetting);

        // Initialize the FRT Test Id Table
        DataTable deviceSetting3 = new DataTable(FeatureSet.FccRed.FRTTestId);
        deviceSetting3.Columns.Add(FeatureSet.FccRed.FRTTestId, typeof(byte));
        FeatureData.Add(FeatureSet.FccRed.FRTTestId, deviceSetting3);

        // Initialize the Wireless Interface Table
        DataTable deviceSetting1 = new DataTable(FeatureSet.FccRed.WirelessInterface);
        deviceSetting1.Columns.Add(FeatureSet.FccRed.WirelessInterface, typeof(byte));
        FeatureData.Add(FeatureSet.FccRed.WirelessInterface, deviceSetting1);

        // Initialize the Wireless Channel Table
        DataTable deviceSetting2 = new DataTable(FeatureSet.FccRed.Channel);
        deviceSetting2.Columns.Add(FeatureSet.FccRed.Channel, typeof(byte));
        FeatureData.Add(FeatureSet.FccRed.Channel, deviceSetting2);

        // Initialize the light level table
        DataTable deviceSetting4 = new DataTable(FeatureSet.FccRed.LightLevel);
        deviceSetting4.Columns.Add(FeatureSet.FccRed.LightLevel, typeof(byte));
        FeatureData.Add(FeatureSet.FccRed.LightLevel, deviceSetting4);
    }

    #endregion Constructor

    #region Protected Methods

    /// <summary>
    ///     Callback action called for asynchronous reading of the feature values from the device.
    /// </summary>
    /// <param name="node">Device on which this feature works</param>
    protected abstract void OnAsyncReadValues(NetworkNode node);

    /// <summary>
    ///     Callback function called for asynchronous writing of the FRT Tests
    /// </summary>
    /// <param name="values">FRT Device Test Id & FRT Test Mask Id</param>
    /// <param name="node">Device on which this feature works</param>
    protected abstract void WriteMemoryBankWithLock(byte[] values, NetworkNode node);

    /// <summary>
    ///     Callback raised when data is read from the device
    /// </summary>
    /// <param name="message"><see cref="CommLayerInterface.CommunicationMessage" /> instance</param>
    protected abstract void OnVirtualDataRead(CommunicationMessage message);

    #endregion Protected Methods

    #region Read Values

    /// <summary>
    ///     This function clears all feature tables and queues the Read action for reading the feature values
    /// </summary>
    /// <param name="node">Device on which this feature works</param>
    internal void ReadValues(NetworkNode node)
    {
        // All five tables are emptied before the read is queued, so values from an earlier read
        // never mix with the new ones.
        FeatureData[FeatureSet.FccRed.FRTExecutionState].Clear();
        FeatureData[FeatureSet.FccRed.FRTTestId].Clear();
        FeatureData[FeatureSet.FccRed.WirelessInterface].Clear();
        FeatureData[FeatureSet.FccRed.Channel].Clear();
        FeatureData[FeatureSet.FccRed.LightLevel].Clear();
        // The read runs later through the action queue under the shared Values key with Reading
        // status. The node is captured in the lambda, so it is used as given when the action
        // finally runs.
        QueueAction(() => OnAsyncReadValues(node), FeatureSet.FccRed.Values, ReadWriteStatus.Reading, node);
    }

    #endregion Read Values

    #region Write FRT Test Id

    /// <summary>
    ///     This function queues the write action for writing FRT Test Id
    /// </summary>
    /// <param name="values">FRT Device Test Id & FRT Test Mask Id</param>
    /// <param name="node">Device on which this feature works</param>
    internal void WriteFrtTestId(byte[] values, NetworkNode node)
    {
        // Writing uses the same Values key as reading, but with Writing status. The byte array is
        // captured by reference, so changing it before the action runs changes what gets written.
        QueueAction(() => WriteMemoryBankWithLock(values, node), FeatureSet.FccRed.Values,
            ReadWriteStatus.Writing, node);
    }

    #endregion
}
