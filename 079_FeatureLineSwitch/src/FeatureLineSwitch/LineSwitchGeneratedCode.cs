/*
 * Defines a line-switch feature script that reads and writes a device's active level, inactive
 * level and polarity, and reads its minimum dimming level, plus a view model that rewires its
 * events when copied. Public entry points clear the matching FeatureData table and queue a read or
 * write action for a node. Replies arrive through callbacks that fill those tables. The level read
 * keeps partial results in fields until the polarity reply completes a row. The minimum dimming
 * level is read first by command, with a memory-bank read as a fallback when the command gets no
 * response.
 */
#region Auto generated code, don't modify!
using System;
using System.Collections.Generic;
using FeatureGenerics.Scripts;
using Utility;

internal abstract class LineSwitchScript : FeatureScript
{
    const ushort LINESWITCHMB = 0x6405;
    const byte ACTIVE_LEVEL = 0x04;
    const byte INACTIVE_LEVEL = 0x06;
    const byte POLARITY = 0x08;
    const byte MIN_DIMLEVEL_COMMAND = 154;
    const ushort PRODUCT_PROPERTIES_MB = 0x6432;
    const byte MIN_DIM_LEVEL_ADDR = 65;
    private int _activeLevel;
    private int _inactiveLevel;
    private int _polarity;
    /// <summary>
    /// Derived scripts perform the actual write; the levels are already scaled by
    /// Constants.DALI_MAX_LEVEL and ordered by polarity.
    /// </summary>
    protected abstract void ApplyLevels(int activeLevel, int inactiveLevel, int polarity, NetworkLayout.NetworkNode node);
    protected LineSwitchScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Values holds one row of two int columns, high then low; MinDimLevel holds a single int
        // column.
        var valuesFs = new System.Data.DataTable(FeatureSet.LineSwitch.Values);
        valuesFs.Columns.Add(FeatureSet.LineSwitch.HighVoltageLevel, typeof(int));
        valuesFs.Columns.Add(FeatureSet.LineSwitch.LowVoltageLevel, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.Values, valuesFs);

        var MinDimLevelFs = new System.Data.DataTable(FeatureSet.LineSwitch.MinDimLevel);
        MinDimLevelFs.Columns.Add(FeatureSet.LineSwitch.MinDimLevel, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.MinDimLevel, MinDimLevelFs);

    }
    internal void RefreshValues(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.Values].Clear();
        // The table stays empty until the polarity reply arrives and UpdateDeviceValues adds the
        // row.
        QueueAction(() => ReadValues(node), FeatureSet.LineSwitch.Values, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    internal void SetLevelRange(int highVoltLevel, int lowVoltLevel, NetworkLayout.NetworkNode node)
    {
        int polarity;
        this.FeatureData[FeatureSet.LineSwitch.Values].Clear();
        // Both inputs must lie within DALI_OFF_LEVEL..DALI_MAX_LEVEL inclusive, or an
        // ArgumentException is thrown before anything is queued.
        if( highVoltLevel > Constants.DALI_MAX_LEVEL || highVoltLevel < Constants.DALI_OFF_LEVEL)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "activeLevel", "LineSwitch"));
        if( lowVoltLevel > Constants.DALI_MAX_LEVEL || lowVoltLevel < Constants.DALI_OFF_LEVEL)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "inactiveLevel", "LineSwitch"));
        int highLevel = highVoltLevel * Constants.DALI_MAX_LEVEL;
        int lowLevel = lowVoltLevel * Constants.DALI_MAX_LEVEL;
        // Equal levels give inverse polarity, because the comparison is strict.
        polarity = highLevel > lowLevel ? Constants.POLARITY_NORMAL : Constants.POLARITY_INVERSE;
        int _activeLevel;
        int _inactiveLevel;
        // The larger scaled level always becomes the active one. For example, high=0 and
        // low=DALI_MAX_LEVEL give inverse polarity, active=DALI_MAX_LEVEL*DALI_MAX_LEVEL and
        // inactive=0.
        if (polarity == Constants.POLARITY_NORMAL)
        {
            _activeLevel = highLevel;
            _inactiveLevel = lowLevel;
        }
        else
        {
            _activeLevel = lowLevel;
            _inactiveLevel = highLevel;
        }
        // The lambda captures these locals, so the values are fixed at queue time.
        QueueAction(() => ApplyLevels(_activeLevel, _inactiveLevel, polarity, node), FeatureSet.LineSwitch.Values, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    internal void RefreshMinDimLevel(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.MinDimLevel].Clear();
        QueueAction(() => RequestLineSwitchStatus(node), FeatureSet.LineSwitch.MinDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    protected virtual void RequestLineSwitchStatus(NetworkLayout.NetworkNode node)
    {
        this.ReadCommand(MIN_DIMLEVEL_COMMAND, (message) => InternalResponseReadMinDimmingLevel(message, node), node);
    }
    protected void AddMinDimLevelRow(int minDimLevel)
    {
        // Here we update our internal representation of the minimum dimming level.
        this.FeatureData[FeatureSet.LineSwitch.MinDimLevel].Rows.Add(new object[] { minDimLevel });
    }
    void UpdateDeviceValues(int activeLevel, int inactiveLevel, int polarity)
    {
        // Rows are always ordered HighVoltageLevel, then LowVoltageLevel. With inverse polarity the
        // active and inactive levels are swapped back, so the high level comes first.
        if (polarity == Constants.POLARITY_NORMAL)
        {
            this.FeatureData[FeatureSet.LineSwitch.Values].Rows.Add(new object[] { activeLevel, inactiveLevel });
        }
        else
        {
            this.FeatureData[FeatureSet.LineSwitch.Values].Rows.Add(new object[] { inactiveLevel, activeLevel });
        }
    }
	private void InternalResponseProductProperties(CommLayerInterface.CommunicationMessage message)
    {
        // Each two-byte reply is big-endian and divided by DALI_MAX_LEVEL, which reverses the
        // scaling in SetLevelRange with integer division. For example, Data {0x01, 0x02} gives 258
        // / DALI_MAX_LEVEL.
        if (message.Addr == ACTIVE_LEVEL)
        {
            _activeLevel = (((message.Data[0] << 8) + message.Data[1]) / Constants.DALI_MAX_LEVEL);
            return;
        }
        if (message.Addr == INACTIVE_LEVEL)
        {
            _inactiveLevel = (((message.Data[0] << 8) + message.Data[1]) / Constants.DALI_MAX_LEVEL);
            return;
        }
        // The row is only built here. It relies on the active and inactive replies having already
        // set the fields, as queued in ReadValues.
        if (message.Addr == POLARITY)
        {
            _polarity = message.Data[0];
            UpdateDeviceValues(_activeLevel, _inactiveLevel, _polarity);
        }
	}
	
    private void ReadValues(NetworkLayout.NetworkNode node)
    {
        const byte DALI_ADDR_LEN_1 = 1;
        const byte DALI_ADDR_LEN_2 = 2;

        // The three reads are issued in this order so that polarity is handled last.
        this.ReadMemoryBank(LINESWITCHMB, ACTIVE_LEVEL, DALI_ADDR_LEN_2, InternalResponseProductProperties, node);
        this.ReadMemoryBank(LINESWITCHMB, INACTIVE_LEVEL, DALI_ADDR_LEN_2, InternalResponseProductProperties, node);
        this.ReadMemoryBank(LINESWITCHMB, POLARITY, DALI_ADDR_LEN_1, InternalResponseProductProperties, node);
    }

    private void InternalResponseReadMinDimmingLevel(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        // Only a failed command with no response triggers the fallback. The read status is set
        // again and the memory-bank read joins the existing MinDimLevel sub-queue rather than a
        // new one.
        if (message.Result != Constants.COMM_RESULT_OK && message.Type == CommLayerInterface.MessageType.NoResponse)
        {
            this.SetReadWriteStatus(true);
            this.QueueActionsToExistingSubQueue(new List<Action>(new Action[]{() => ReadMinDimLevelFromMemoryBank(node)}), FeatureSet.LineSwitch.MinDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
            return;
        }
        // Any other failure leaves the table empty.
        if (message.Result != Constants.COMM_RESULT_OK)
            return;
        int minDimLevel = message.Data[0];
        // A successful reply whose type is NoResponse is treated as an arc power and converted to
        // a light level. Other replies are stored as received.
        if (message.Type == CommLayerInterface.MessageType.NoResponse)
            minDimLevel = Dali.ArcPowerToLightLevel(minDimLevel);
        AddMinDimLevelRow(minDimLevel);
    }

    private void ReadMinDimLevelFromMemoryBank(NetworkLayout.NetworkNode node)
    {
        const byte DALI_ADDR_LEN_1 = 1;

        // This read reuses the same handler. Its reply is a memory-bank read, not a command
        // reply, so a failed one is dropped there and no further fallback read is queued.
        this.ReadMemoryBank(PRODUCT_PROPERTIES_MB, MIN_DIM_LEVEL_ADDR, DALI_ADDR_LEN_1, (message) => InternalResponseReadMinDimmingLevel(message, node), node);
    }
}

namespace FeatureLineSwitch
{
    public sealed class LineSwitchViewModel : LineSwitchViewModelData
    {
        public LineSwitchViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Handlers are attached at construction, so every instance starts subscribed.
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached while the base copy runs and attached again afterwards, so the
            // copy finishes before change notification is raised with false.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
#endregion
