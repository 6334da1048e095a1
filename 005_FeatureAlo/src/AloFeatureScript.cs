/*
 * Abstract base for the Alo feature script. It registers one single-column DataTable per Alo
 * property in the inherited FeatureData collection, and exposes internal send methods that empty
 * the matching tables and queue delegates through QueueAction. Subclasses supply the apply, set
 * and message-handling hooks that those delegates invoke. Each send method indexes FeatureData by
 * keys the constructor adds, so it depends on that registration having run.
 */
using System;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

internal abstract class AloFeatureScript : FeatureScript {
	/// <summary>
	/// Each queued delegate below calls one of these hooks with the node, and any values, captured
	/// from the send call that queued it.
	/// </summary>
	protected abstract void ApplyAocEnabled(NetworkNode node);

	protected abstract void ApplyAocValue(NetworkNode node);

	protected abstract void ApplyPwmControl(NetworkNode node);

	protected abstract void SetValue(bool enabled, int value, NetworkNode node);

	protected abstract void ApplyPwmWidth(bool featureEnabled, int pwmWidthValue, NetworkNode node);

	protected abstract void HandleAocMessage(CommunicationMessage message);

	protected abstract void HandlePwmMessage(CommunicationMessage message);

	protected abstract void HandleValueMessage(CommunicationMessage message);

	protected abstract void HandleEnabledMessage(CommunicationMessage message);

	protected abstract void ApplyValue(NetworkNode node);

	protected abstract void ApplyEnabled(NetworkNode node);

	protected abstract void HandleUpdateMessage(CommunicationMessage message);

	protected AloFeatureScript(ICommunicationManager commManager)
	: base(commManager) {
		// The Enabled and Value tables are both named with the feature id, while every other table
		// is named after its own property key. Every table is stored under the key its column
		// uses.
		DataTable enabledTable = new DataTable(FeatureSet.Alo.FeatureId);
		enabledTable.Columns.Add(FeatureSet.Alo.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.Alo.Enabled, enabledTable);
		DataTable valueTable = new DataTable(FeatureSet.Alo.FeatureId);
		valueTable.Columns.Add(FeatureSet.Alo.Value, typeof(int));
		base.FeatureData.Add(FeatureSet.Alo.Value, valueTable);
		DataTable pwmPulseWidthTable = new DataTable(FeatureSet.Alo.PwmPulseWidth);
		pwmPulseWidthTable.Columns.Add(FeatureSet.Alo.PwmPulseWidth, typeof(int));
		base.FeatureData.Add(FeatureSet.Alo.PwmPulseWidth, pwmPulseWidthTable);
		DataTable pwmPeriodTable = new DataTable(FeatureSet.Alo.PwmPeriod);
		pwmPeriodTable.Columns.Add(FeatureSet.Alo.PwmPeriod, typeof(int));
		base.FeatureData.Add(FeatureSet.Alo.PwmPeriod, pwmPeriodTable);
		DataTable pwmEnabledTable = new DataTable(FeatureSet.Alo.PwmEnabled);
		pwmEnabledTable.Columns.Add(FeatureSet.Alo.PwmEnabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.Alo.PwmEnabled, pwmEnabledTable);
		DataTable pwmCtrlTable = new DataTable(FeatureSet.Alo.PwmCtrl);
		pwmCtrlTable.Columns.Add(FeatureSet.Alo.PwmCtrl, typeof(bool));
		base.FeatureData.Add(FeatureSet.Alo.PwmCtrl, pwmCtrlTable);
		DataTable aocValueTable = new DataTable(FeatureSet.Alo.AocValue);
		aocValueTable.Columns.Add(FeatureSet.Alo.AocValue, typeof(int));
		base.FeatureData.Add(FeatureSet.Alo.AocValue, aocValueTable);
		DataTable aocEnabledTable = new DataTable(FeatureSet.Alo.AocEnabled);
		aocEnabledTable.Columns.Add(FeatureSet.Alo.AocEnabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.Alo.AocEnabled, aocEnabledTable);
	}

	/// <summary>
	/// Two separate actions are queued, enabled state first and then value. Each action's table is
	/// emptied just before its action is queued.
	/// </summary>
	internal void SendAocState(NetworkNode node) {
		base.FeatureData[FeatureSet.Alo.AocEnabled].Clear();
		base.QueueAction(delegate {
			ApplyAocEnabled(node);
		}, FeatureSet.Alo.AocEnabled, (ReadWriteStatus)CodeTable.nc(4), node);
		base.FeatureData[FeatureSet.Alo.AocValue].Clear();
		base.QueueAction(delegate {
			ApplyAocValue(node);
		}, FeatureSet.Alo.AocValue, (ReadWriteStatus)CodeTable.nc(4), node);
	}

	/// <summary>
	/// The period, pulse-width and enabled tables are emptied, but the single action is queued
	/// under the PwmCtrl key, and the PwmCtrl table itself is not cleared here.
	/// </summary>
	internal void SendPwmState(NetworkNode node) {
		base.FeatureData[FeatureSet.Alo.PwmPeriod].Clear();
		base.FeatureData[FeatureSet.Alo.PwmPulseWidth].Clear();
		base.FeatureData[FeatureSet.Alo.PwmEnabled].Clear();
		base.QueueAction(delegate {
			ApplyPwmControl(node);
		}, FeatureSet.Alo.PwmCtrl, (ReadWriteStatus)CodeTable.nc(4), node);
	}

	internal void SendValueState(NetworkNode node) {
		base.FeatureData[FeatureSet.Alo.Value].Clear();
		base.QueueAction(delegate {
			ApplyValue(node);
		}, FeatureSet.Alo.Value, (ReadWriteStatus)CodeTable.nc(4), node);
	}

	internal void SendEnabledState(NetworkNode node) {
		base.FeatureData[FeatureSet.Alo.Enabled].Clear();
		base.QueueAction(delegate {
			ApplyEnabled(node);
		}, FeatureSet.Alo.Enabled, (ReadWriteStatus)CodeTable.nc(4), node);
	}

	/// <summary>
	/// The range check runs before anything is cleared or queued, so an out-of-range value throws
	/// ArgumentException and leaves the Value table and the queue unchanged. The message is built
	/// from a format string and two looked-up strings.
	/// </summary>
	internal void SendValueUpdate(bool enabled, int value, NetworkNode node) {
		if (value < CodeTable.nc(1) || value > CodeTable.nc(5)) {
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LookupHelper.mz(6756), LookupHelper.mz(6766)));
		}
		base.FeatureData[FeatureSet.Alo.Value].Clear();
		base.QueueAction(delegate {
			SetValue(enabled, value, node);
		}, FeatureSet.Alo.Value, (ReadWriteStatus)CodeTable.nc(6), node);
	}

	/// <summary>
	/// Unlike SendValueUpdate, this method has no range check and clears no table before queuing.
	/// </summary>
	internal void SendPwmControlUpdate(bool featureEnabled, int pwmWidthValue, NetworkNode node) {
		base.QueueAction(delegate {
			ApplyPwmWidth(featureEnabled, pwmWidthValue, node);
		}, FeatureSet.Alo.PwmCtrl, (ReadWriteStatus)CodeTable.nc(6), node);
	}
}
