/*
 * Holds six device-info values (device model, device label, order code, LED reference bin code,
 * LED color code, LED bin code), each in its own one-column string DataTable in FeatureData.
 * Subclasses supply the per-value read (Process*), write (Apply*) and message (On*Message) logic.
 * Every public Refresh* or Set* call first empties that value's table and then hands a closure
 * over the matching abstract method to QueueAction, tagged with the value's key and a status.
 * Subclasses refill a table through the Add*Row helpers.
 */
using System;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using FeatureDeviceInfo;
using Utility;
using System.Data;
using System.Linq;

internal abstract class DeviceInfoFeature : FeatureScript
{
    /// <summary>
    /// Registers one table per value under its FeatureSet.DeviceInfo key. Each table and its single
    /// string column share that key's name, so every later lookup by the same key must find an
    /// entry.
    /// </summary>
    protected DeviceInfoFeature(ICommunicationManager commManager): base(commManager)
    {
        this.FeatureData.Add(FeatureSet.DeviceInfo.DeviceModel, new DataTable(FeatureSet.DeviceInfo.DeviceModel).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.DeviceModel, typeof(String))));
        this.FeatureData.Add(FeatureSet.DeviceInfo.DeviceLabel, new DataTable(FeatureSet.DeviceInfo.DeviceLabel).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.DeviceLabel, typeof(String))));
		this.FeatureData.Add(FeatureSet.DeviceInfo.OrderCode, new DataTable(FeatureSet.DeviceInfo.OrderCode).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.OrderCode, typeof(String))));
		this.FeatureData.Add(FeatureSet.DeviceInfo.LedReferenceBinCode, new DataTable(FeatureSet.DeviceInfo.LedReferenceBinCode).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.LedReferenceBinCode, typeof(String))));
		this.FeatureData.Add(FeatureSet.DeviceInfo.LedColorCode, new DataTable(FeatureSet.DeviceInfo.LedColorCode).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.LedColorCode, typeof(String))));
		this.FeatureData.Add(FeatureSet.DeviceInfo.LedBinCode, new DataTable(FeatureSet.DeviceInfo.LedBinCode).Void(p => p.Columns.Add(FeatureSet.DeviceInfo.LedBinCode, typeof(String))));
    }

    /// <summary>
    /// Read hooks. Each Refresh* method wraps one of these for its node, so they are not called
    /// directly from here.
    /// </summary>
    protected abstract void ProcessDeviceModel(NetworkNode node);

	protected abstract void ProcessDeviceLabel(NetworkNode node);

	protected abstract void ProcessOrderCode(NetworkNode node);

	protected abstract void ProcessLedReferenceBinCode(NetworkNode node);

	protected abstract void ProcessLedColorCode(NetworkNode node);

	protected abstract void ProcessLedBinCode(NetworkNode node);

    /// <summary>
    /// Write hooks. Each receives the value exactly as its Set* method captured it; for the order
    /// code, that value is already trimmed and checked.
    /// </summary>
    protected abstract void ApplyDeviceModel(string deviceModel, NetworkNode node);

	protected abstract void ApplyDeviceLabel(string deviceLabel, NetworkNode node);

	protected abstract void ApplyOrderCode(string orderCode, NetworkNode node);

	protected abstract void ApplyLedReferenceBinCode(string ledRefBinCode, NetworkNode node);

	protected abstract void ApplyLedColorCode(string ledColorCode, NetworkNode node);

	protected abstract void ApplyLedBinCode(string ledBinCode, NetworkNode node);

    /// <summary>
    /// Per-value handlers for incoming CommunicationMessage objects, one for each of the six
    /// values.
    /// </summary>
    protected abstract void OnDeviceModelMessage(CommunicationMessage message);

	protected abstract void OnDeviceLabelMessage(CommunicationMessage message);

	protected abstract void OnOrderCodeMessage(CommunicationMessage message);

	protected abstract void OnLedReferenceBinCodeMessage(CommunicationMessage message);

	protected abstract void OnLedColorCodeMessage(CommunicationMessage message);

	protected abstract void OnLedBinCodeMessage(CommunicationMessage message);

    /// <summary>
    /// Clearing comes before queueing, so until the queued read adds a row the table holds no
    /// model. Readers then see an empty table rather than an old value.
    /// </summary>
    internal void RefreshDeviceModel(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceModel].Clear();
		// Reads are queued with ReadWriteStatus.ReadWriteFail. The Set* methods use WriteFail
		// instead, so the status tells read work apart from write work.
		QueueAction(() => ProcessDeviceModel(node), FeatureSet.DeviceInfo.DeviceModel, ReadWriteStatus.ReadWriteFail, node);
    }

	internal void RefreshDeviceLabel(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceLabel].Clear();
		QueueAction(() => ProcessDeviceLabel(node), FeatureSet.DeviceInfo.DeviceLabel, ReadWriteStatus.ReadWriteFail, node);
    }

	internal void RefreshOrderCode(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.OrderCode].Clear();
		QueueAction(() => ProcessOrderCode(node), FeatureSet.DeviceInfo.OrderCode, ReadWriteStatus.ReadWriteFail, node);
    }

	internal void RefreshLedReferenceBinCode(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedReferenceBinCode].Clear();
		QueueAction(() => ProcessLedReferenceBinCode(node), FeatureSet.DeviceInfo.LedReferenceBinCode, ReadWriteStatus.ReadWriteFail, node);
    }

	internal void RefreshLedColorCode(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedColorCode].Clear();
		QueueAction(() => ProcessLedColorCode(node), FeatureSet.DeviceInfo.LedColorCode, ReadWriteStatus.ReadWriteFail, node);
    }

	internal void RefreshLedBinCode(NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedBinCode].Clear();
		QueueAction(() => ProcessLedBinCode(node), FeatureSet.DeviceInfo.LedBinCode, ReadWriteStatus.ReadWriteFail, node);
    }

    /// <summary>
    /// Same clear-then-queue pattern as the refreshes. The lambda captures deviceModel and node at
    /// call time.
    /// </summary>
    internal void SetDeviceModel(string deviceModel, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceModel].Clear();
		QueueAction(() => ApplyDeviceModel(deviceModel, node), FeatureSet.DeviceInfo.DeviceModel, ReadWriteStatus.WriteFail, node);
    }

	internal void SetDeviceLabel(string deviceLabel, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceLabel].Clear();
		QueueAction(() => ApplyDeviceLabel(deviceLabel, node), FeatureSet.DeviceInfo.DeviceLabel, ReadWriteStatus.WriteFail, node);
    }

	internal void SetOrderCode(string orderCode, NetworkNode node)
    {
        // The table is emptied before validation, so an order code that is rejected below still
        // leaves the table empty. A null orderCode throws from Trim only after this clear.
        this.FeatureData[FeatureSet.DeviceInfo.OrderCode].Clear();
		string orderCodeNumber = orderCode.Trim();
		// Only digit characters may remain after trimming. For example, " 0123 " becomes "0123"
		// and passes, while "12-3" throws with the Strings.ReservedText message. An all-blank
		// input trims to "", which passes because All is true on an empty sequence.
		if (!orderCodeNumber.All(char.IsDigit)) throw new ArgumentException(string.Format(Strings.ReservedText));
		// The closure captures the trimmed orderCodeNumber, not the raw orderCode, so
		// ApplyOrderCode never sees the surrounding whitespace.
		QueueAction(() => ApplyOrderCode(orderCodeNumber, node), FeatureSet.DeviceInfo.OrderCode, ReadWriteStatus.WriteFail, node);
    }

	internal void SetLedReferenceBinCode(string ledBinCode, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedReferenceBinCode].Clear();
		QueueAction(() => ApplyLedReferenceBinCode(ledBinCode, node), FeatureSet.DeviceInfo.LedReferenceBinCode, ReadWriteStatus.WriteFail, node);
    }

	internal void SetLedColorCode(string ledColorCode, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedColorCode].Clear();
		QueueAction(() => ApplyLedColorCode(ledColorCode, node), FeatureSet.DeviceInfo.LedColorCode, ReadWriteStatus.WriteFail, node);
    }

	internal void SetLedBinCode(string ledBinCode, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedBinCode].Clear();
		QueueAction(() => ApplyLedBinCode(ledBinCode, node), FeatureSet.DeviceInfo.LedBinCode, ReadWriteStatus.WriteFail, node);
    }

    /// <summary>
    /// Appends one row holding the value in the table's single column. Nothing here clears the
    /// table first, so two calls without a Refresh* or Set* in between leave two rows.
    /// </summary>
    protected void AddDeviceModelRow(string deviceModel)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceModel].Rows.Add(deviceModel);
    }

	protected void AddDeviceLabelRow(string deviceLabel)
    {
        this.FeatureData[FeatureSet.DeviceInfo.DeviceLabel].Rows.Add(deviceLabel);
    }

	protected void AddOrderCodeRow(string orderCode)
    {
        this.FeatureData[FeatureSet.DeviceInfo.OrderCode].Rows.Add(orderCode);
    }

	protected void AddLedReferenceBinCodeRow(string ledReferenceBinCode)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedReferenceBinCode].Rows.Add(ledReferenceBinCode);
    }

	protected void AddLedColorCodeRow(string ledColorCode)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedColorCode].Rows.Add(ledColorCode);
    }

	/// <summary>
	/// Like the other row helpers, this writes only to the table under the matching key.
	/// </summary>
	protected void AddLedBinCodeRow(string ledBinCode)
    {
        this.FeatureData[FeatureSet.DeviceInfo.LedBinCode].Rows.Add(ledBinCode);
    }
}
