/*
 * Keeps the last known value of ten lighting settings in separate one-column DataTables and sends
 * every device read or write for a setting through QueueAction. Each Queue...Reset or
 * Queue...Apply call first empties that setting's table. It then hands QueueAction a deferred call
 * to the matching abstract Reset or Apply, along with the setting's key, a Read or Write status
 * and the target node. Subclasses record results through the protected Add...Row helpers, which
 * append to the same table. In this class, only those helpers add rows.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet;

/// <summary>
/// Base for a lighting output feature. Each of the ten settings has its own single-column table in
/// FeatureData, keyed by the same Zenmetix name. That name is used as the table name, the column
/// name and the dictionary key. Subclasses supply the device traffic through the abstract Reset,
/// Apply and Message methods.
/// </summary>
internal abstract class LightingFeatureScript : FeatureScript {
    /// <summary>
    /// Enabled and EnableOutputOff hold Boolean values and the other eight tables hold Int32. The
    /// parameter types of the Add...Row helpers match these column types.
    /// </summary>
    protected LightingFeatureScript(ICommunicationManager commManager) : base(commManager) {
        // To read the value once a row exists, use
        // FeatureData[Zenmetix.Enabled].Rows[0][Zenmetix.Enabled]. If the table is still empty,
        // Rows[0] throws, so readers must check Rows.Count first.
        var enabled = new DataTable(Zenmetix.Enabled);
        enabled.Columns.Add(Zenmetix.Enabled, typeof(Boolean));
        FeatureData.Add(Zenmetix.Enabled, enabled);

        // Mode, polarity and the dim levels are stored as raw Int32, so the table holds whatever
        // number the subclass adds, with no enum or range typing.
        var mode = new DataTable(Zenmetix.Mode);
        mode.Columns.Add(Zenmetix.Mode, typeof(Int32));
        FeatureData.Add(Zenmetix.Mode, mode);

        var activeDimLevel = new DataTable(Zenmetix.ActiveDimLevel);
        activeDimLevel.Columns.Add(Zenmetix.ActiveDimLevel, typeof(Int32));
        FeatureData.Add(Zenmetix.ActiveDimLevel, activeDimLevel);

        var inactiveDimLevel = new DataTable(Zenmetix.InactiveDimLevel);
        inactiveDimLevel.Columns.Add(Zenmetix.InactiveDimLevel, typeof(Int32));
        FeatureData.Add(Zenmetix.InactiveDimLevel, inactiveDimLevel);

        var polarity = new DataTable(Zenmetix.Polarity);
        polarity.Columns.Add(Zenmetix.Polarity, typeof(Int32));
        FeatureData.Add(Zenmetix.Polarity, polarity);

        var fadeOnTime = new DataTable(Zenmetix.FadeOnTime);
        fadeOnTime.Columns.Add(Zenmetix.FadeOnTime, typeof(Int32));
        FeatureData.Add(Zenmetix.FadeOnTime, fadeOnTime);

        var holdOffDelay = new DataTable(Zenmetix.HoldOffDelay);
        holdOffDelay.Columns.Add(Zenmetix.HoldOffDelay, typeof(Int32));
        FeatureData.Add(Zenmetix.HoldOffDelay, holdOffDelay);

        var fadeOffTime = new DataTable(Zenmetix.FadeOffTime);
        fadeOffTime.Columns.Add(Zenmetix.FadeOffTime, typeof(Int32));
        FeatureData.Add(Zenmetix.FadeOffTime, fadeOffTime);

        var switchOffDelay = new DataTable(Zenmetix.SwitchOffDelay);
        switchOffDelay.Columns.Add(Zenmetix.SwitchOffDelay, typeof(Int32));
        FeatureData.Add(Zenmetix.SwitchOffDelay, switchOffDelay);

        // EnableOutputOff is the second Boolean setting, and its column type matches the Boolean
        // argument of AddEnableOutputOffRow.
        var enableOutputOff = new DataTable(Zenmetix.EnableOutputOff);
        enableOutputOff.Columns.Add(Zenmetix.EnableOutputOff, typeof(Boolean));
        FeatureData.Add(Zenmetix.EnableOutputOff, enableOutputOff);
    }

    /// <summary>
    /// The table is cleared now, not inside the deferred call. Any row from an earlier read
    /// vanishes at once, and readers see an empty table while the read waits. The lambda captures
    /// node and runs EnabledReset only when QueueAction invokes it.
    /// </summary>
    internal void QueueEnabledReset(NetworkNode node) {
        FeatureData[Zenmetix.Enabled].Clear();
        QueueAction(() => EnabledReset(node), Zenmetix.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The enabled argument is captured as a parameter copy, so EnabledApply receives the value
    /// passed here. The table is cleared for writes too, so the old recorded value is dropped
    /// rather than kept.
    /// </summary>
    internal void QueueEnabledApply(Boolean enabled, NetworkNode node) {
        FeatureData[Zenmetix.Enabled].Clear();
        QueueAction(() => EnabledApply(enabled, node), Zenmetix.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Every remaining setting repeats this pattern with its own key. Reset is tagged
    /// ReadWriteStatus.Read and Apply is tagged ReadWriteStatus.Write, so a copied pair needs both
    /// its key and its status edited.
    /// </summary>
    internal void QueueModeReset(NetworkNode node) {
        FeatureData[Zenmetix.Mode].Clear();
        QueueAction(() => ModeReset(node), Zenmetix.Mode, ReadWriteStatus.Read, node);
    }

    internal void QueueModeApply(Int32 mode, NetworkNode node) {
        FeatureData[Zenmetix.Mode].Clear();
        QueueAction(() => ModeApply(mode, node), Zenmetix.Mode, ReadWriteStatus.Write, node);
    }

    internal void QueueActiveDimLevelReset(NetworkNode node) {
        FeatureData[Zenmetix.ActiveDimLevel].Clear();
        QueueAction(() => ActiveDimLevelReset(node), Zenmetix.ActiveDimLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueActiveDimLevelApply(Int32 activeDimLevel, NetworkNode node) {
        FeatureData[Zenmetix.ActiveDimLevel].Clear();
        QueueAction(() => ActiveDimLevelApply(activeDimLevel, node), Zenmetix.ActiveDimLevel, ReadWriteStatus.Write, node);
    }

    internal void QueueInactiveDimLevelReset(NetworkNode node) {
        FeatureData[Zenmetix.InactiveDimLevel].Clear();
        QueueAction(() => InactiveDimLevelReset(node), Zenmetix.InactiveDimLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueInactiveDimLevelApply(Int32 inactiveDimLevel, NetworkNode node) {
        FeatureData[Zenmetix.InactiveDimLevel].Clear();
        QueueAction(() => InactiveDimLevelApply(inactiveDimLevel, node), Zenmetix.InactiveDimLevel, ReadWriteStatus.Write, node);
    }

    internal void QueuePolarityReset(NetworkNode node) {
        FeatureData[Zenmetix.Polarity].Clear();
        QueueAction(() => PolarityReset(node), Zenmetix.Polarity, ReadWriteStatus.Read, node);
    }

    internal void QueuePolarityApply(Int32 polarity, NetworkNode node) {
        FeatureData[Zenmetix.Polarity].Clear();
        QueueAction(() => PolarityApply(polarity, node), Zenmetix.Polarity, ReadWriteStatus.Write, node);
    }

    internal void QueueFadeOnTimeReset(NetworkNode node) {
        FeatureData[Zenmetix.FadeOnTime].Clear();
        QueueAction(() => FadeOnTimeReset(node), Zenmetix.FadeOnTime, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// fadeOnTime is forwarded unchanged with no range check, so a negative or out-of-range value
    /// reaches FadeOnTimeApply as given.
    /// </summary>
    internal void QueueFadeOnTimeApply(Int32 fadeOnTime, NetworkNode node) {
        FeatureData[Zenmetix.FadeOnTime].Clear();
        QueueAction(() => FadeOnTimeApply(fadeOnTime, node), Zenmetix.FadeOnTime, ReadWriteStatus.Write, node);
    }

    internal void QueueHoldOffDelayReset(NetworkNode node) {
        FeatureData[Zenmetix.HoldOffDelay].Clear();
        QueueAction(() => HoldOffDelayReset(node), Zenmetix.HoldOffDelay, ReadWriteStatus.Read, node);
    }

    internal void QueueHoldOffDelayApply(Int32 holdOffDelay, NetworkNode node) {
        FeatureData[Zenmetix.HoldOffDelay].Clear();
        QueueAction(() => HoldOffDelayApply(holdOffDelay, node), Zenmetix.HoldOffDelay, ReadWriteStatus.Write, node);
    }

    internal void QueueFadeOffTimeReset(NetworkNode node) {
        FeatureData[Zenmetix.FadeOffTime].Clear();
        QueueAction(() => FadeOffTimeReset(node), Zenmetix.FadeOffTime, ReadWriteStatus.Read, node);
    }

    internal void QueueFadeOffTimeApply(Int32 fadeOffTime, NetworkNode node) {
        FeatureData[Zenmetix.FadeOffTime].Clear();
        QueueAction(() => FadeOffTimeApply(fadeOffTime, node), Zenmetix.FadeOffTime, ReadWriteStatus.Write, node);
    }

    internal void QueueSwitchOffDelayReset(NetworkNode node) {
        FeatureData[Zenmetix.SwitchOffDelay].Clear();
        QueueAction(() => SwitchOffDelayReset(node), Zenmetix.SwitchOffDelay, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The same holds for switchOffDelay: this method neither checks nor converts the value before
    /// queueing it.
    /// </summary>
    internal void QueueSwitchOffDelayApply(Int32 switchOffDelay, NetworkNode node) {
        FeatureData[Zenmetix.SwitchOffDelay].Clear();
        QueueAction(() => SwitchOffDelayApply(switchOffDelay, node), Zenmetix.SwitchOffDelay, ReadWriteStatus.Write, node);
    }

    internal void QueueEnableOutputOffReset(NetworkNode node) {
        FeatureData[Zenmetix.EnableOutputOff].Clear();
        QueueAction(() => EnableOutputOffReset(node), Zenmetix.EnableOutputOff, ReadWriteStatus.Read, node);
    }

    internal void QueueEnableOutputOffApply(Boolean enableOutputOff, NetworkNode node) {
        FeatureData[Zenmetix.EnableOutputOff].Clear();
        QueueAction(() => EnableOutputOffApply(enableOutputOff, node), Zenmetix.EnableOutputOff, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Rows are appended without clearing. For example, AddEnabledRow(true) followed by
    /// AddEnabledRow(false) leaves two rows, and Rows[0] still reads true. Only a Queue...Reset or
    /// Queue...Apply call empties the table again.
    /// </summary>
    protected void AddEnabledRow(Boolean enabled) {
        FeatureData[Zenmetix.Enabled].Rows.Add(enabled);
    }

    /// <summary>
    /// The Int32 helpers follow the same append-only rule. The value is boxed into the single
    /// column through DataRowCollection.Add(params object[]).
    /// </summary>
    protected void AddModeRow(Int32 mode) {
        FeatureData[Zenmetix.Mode].Rows.Add(mode);
    }

    protected void AddActiveDimLevelRow(Int32 activeDimLevel) {
        FeatureData[Zenmetix.ActiveDimLevel].Rows.Add(activeDimLevel);
    }

    protected void AddInactiveDimLevelRow(Int32 inactiveDimLevel) {
        FeatureData[Zenmetix.InactiveDimLevel].Rows.Add(inactiveDimLevel);
    }

    protected void AddPolarityRow(Int32 polarity) {
        FeatureData[Zenmetix.Polarity].Rows.Add(polarity);
    }

    protected void AddFadeOnTimeRow(Int32 fadeOnTime) {
        FeatureData[Zenmetix.FadeOnTime].Rows.Add(fadeOnTime);
    }

    protected void AddHoldOffDelayRow(Int32 holdOffDelay) {
        FeatureData[Zenmetix.HoldOffDelay].Rows.Add(holdOffDelay);
    }

    protected void AddFadeOffTimeRow(Int32 fadeOffTime) {
        FeatureData[Zenmetix.FadeOffTime].Rows.Add(fadeOffTime);
    }

    protected void AddSwitchOffDelayRow(Int32 switchOffDelay) {
        FeatureData[Zenmetix.SwitchOffDelay].Rows.Add(switchOffDelay);
    }

    protected void AddEnableOutputOffRow(Boolean enableOutputOff) {
        FeatureData[Zenmetix.EnableOutputOff].Rows.Add(enableOutputOff);
    }

    /// <summary>
    /// This runs from the action queued by QueueEnabledReset, so an override executes after the
    /// Enabled table was cleared and only when that action is invoked.
    /// </summary>
    protected abstract void EnabledReset(NetworkNode node);

    protected abstract void EnabledApply(Boolean enabled, NetworkNode node);

    /// <summary>
    /// Message handlers receive a CommunicationMessage and no node, so an override that needs a
    /// node must get it from the message or from its own state.
    /// </summary>
    protected abstract void EnabledMessage(CommunicationMessage message);

    protected abstract void ModeReset(NetworkNode node);

    protected abstract void ModeApply(Int32 mode, NetworkNode node);

    protected abstract void ModeMessage(CommunicationMessage message);

    protected abstract void ActiveDimLevelReset(NetworkNode node);

    protected abstract void ActiveDimLevelApply(Int32 activeDimLevel, NetworkNode node);

    protected abstract void ActiveDimLevelMessage(CommunicationMessage message);

    protected abstract void InactiveDimLevelReset(NetworkNode node);

    protected abstract void InactiveDimLevelApply(Int32 inactiveDimLevel, NetworkNode node);

    protected abstract void InactiveDimLevelMessage(CommunicationMessage message);

    protected abstract void PolarityReset(NetworkNode node);

    protected abstract void PolarityApply(Int32 polarity, NetworkNode node);

    protected abstract void PolarityMessage(CommunicationMessage message);

    protected abstract void FadeOnTimeReset(NetworkNode node);

    protected abstract void FadeOnTimeApply(Int32 fadeOnTime, NetworkNode node);

    protected abstract void FadeOnTimeMessage(CommunicationMessage message);

    protected abstract void HoldOffDelayReset(NetworkNode node);

    protected abstract void HoldOffDelayApply(Int32 holdOffDelay, NetworkNode node);

    protected abstract void HoldOffDelayMessage(CommunicationMessage message);

    protected abstract void FadeOffTimeReset(NetworkNode node);

    protected abstract void FadeOffTimeApply(Int32 fadeOffTime, NetworkNode node);

    protected abstract void FadeOffTimeMessage(CommunicationMessage message);

    protected abstract void SwitchOffDelayReset(NetworkNode node);

    protected abstract void SwitchOffDelayApply(Int32 switchOffDelay, NetworkNode node);

    protected abstract void SwitchOffDelayMessage(CommunicationMessage message);

    /// <summary>
    /// There are thirty abstract members in all, three per setting, so a concrete subclass must
    /// override every one to compile.
    /// </summary>
    protected abstract void EnableOutputOffReset(NetworkNode node);

    protected abstract void EnableOutputOffApply(Boolean enableOutputOff, NetworkNode node);

    protected abstract void EnableOutputOffMessage(CommunicationMessage message);
}
