/*
 * Reads a PowerBox device's serial number, two commercial designations and software version from
 * one memory bank and loads them into a view model. The plugin class supplies the script, the view
 * model and the data handler. The handler's ReadConfiguration queues a read on the script, which
 * clears its DeviceInfo table and issues four memory bank reads. Each reply is decoded as ASCII
 * into a field chosen by its address, and the software version reply writes all four fields as one
 * table row. HandleFeatureDataReceived then copies the first row of that table into the handler's
 * temporary model.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics.ViewModel;
using FeaturePowerBox;

namespace FeaturePowerBox
{
    public class FeaturePowerBox : IFeaturePlugin
    {
        /// <summary>Returns the featureID of the PowerBox feature.</summary>
        public string FeatureId => FeatureSet.PowerBox.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // Only this script id yields a script; any other id gets null.
                case PowerBoxScript.GET_POWERBOX_DATA_SCRIPT_ID:
                    return new DeviceInfoScript(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The view model always gets the PowerBox feature id and short name; the featureId,
            // readableName and special parameter arguments are not used.
            return new PowerBoxViewModel(FeatureSet.PowerBox.FeatureId, FeatureSet.PowerBox.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // No custom initialization needed for PowerBox
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new PowerBoxDataHandler(viewModel);
        }
    }
}

internal class PowerBoxDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>Initializes the ps config datahandler.</summary>
    /// <param name="viewModel">The viewModel className.</param>
    internal PowerBoxDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.PowerBox)
    { }

    /// <summary>
    /// Both properties cast the base models, so the view model passed to the constructor must be a
    /// PowerBoxViewModelData, such as the PowerBoxViewModel that GetViewModel builds.
    /// </summary>
    private PowerBoxViewModelData TempPsData
    {
        get { return (PowerBoxViewModelData)TempModel; }
    }
    private PowerBoxViewModelData PsData
    {
        get { return (PowerBoxViewModelData)Model; }
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Returns a clone of the current model; the incoming data and loading flags are not read.
        return (PowerBoxViewModelData)PsData.Clone();
    }


    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The returned object carries only the id, extension and version, with no field values. It
        // is returned whether or not the model is valid, and an error message is raised first when
        // the model is invalid.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Model.IsValid)
            return data;
        else
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }

        return data;
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public override void ReadConfiguration()
    {
        var powerBoxScript = (PowerBoxScript)Script;
        // The cast needs Script to be a PowerBoxScript, as the DeviceInfoScript from GetScript is,
        // and throws otherwise; the DeviceInfo key names the table this read fills.
        ExecuteReadWriteFunction(() => powerBoxScript.QueueDeviceInfoRead(ReadNode), FeatureSet.PowerBox.DeviceInfo);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable reply = Script.GetData(featureName);

        // Only row 0 is read, so the table must already hold the row added on the software version
        // reply. Columns are looked up by name, and the values go to the temporary model rather
        // than Model.
        TempPsData.SwVersion.Value = (string)reply.Rows[0][FeatureSet.PowerBox.SwVersion];
        TempPsData.SerialNumber.Value = (string)reply.Rows[0][FeatureSet.PowerBox.SerialNumber];
        TempPsData.CommercialDesignationLlc.Value = (string)reply.Rows[0][FeatureSet.PowerBox.CommercialDesignationLlc];
        TempPsData.CommercialDesignation10Nc.Value = (string)reply.Rows[0][FeatureSet.PowerBox.CommercialDesignation10Nc];

    }
}
internal abstract partial class PowerBoxScript : FeatureScript
{
    /// <summary> Protected constructor to prevent instantiation of abstract class</summary>
    /// <param name="commManager">Communication layer ICommunicationManager interface instance</param>
    protected PowerBoxScript(ICommunicationManager commManager) : base(commManager)
    {
        // The column order must match the argument order of AddDeviceInfoRow, because Rows.Add
        // with values fills columns by position: serial number, 10Nc, Llc, then software version.
        DataTable data = new DataTable(FeatureSet.PowerBox.FeatureId);
        data.Columns.Add(FeatureSet.PowerBox.SerialNumber, typeof(string));
        data.Columns.Add(FeatureSet.PowerBox.CommercialDesignation10Nc, typeof(string));
        data.Columns.Add(FeatureSet.PowerBox.CommercialDesignationLlc, typeof(string));
        data.Columns.Add(FeatureSet.PowerBox.SwVersion, typeof(string));
        FeatureData.Add(FeatureSet.PowerBox.DeviceInfo, data);
    }

    /// <summary>
    /// Queues reading of the device info
    /// </summary>
    /// <param name="node">The device to read from</param>
    internal void QueueDeviceInfoRead(NetworkNode node)
    {
        // Rows from an earlier read are removed before the new read is queued, so row 0 belongs to
        // the current read.
        FeatureData[FeatureSet.PowerBox.DeviceInfo].Clear();
        QueueAction(() => GetPowerBoxDataInternal(node), FeatureSet.PowerBox.DeviceInfo, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Abstract method for reading the device info
    /// </summary>
    /// <param name="node">The device to use the script on</param>
    protected abstract void GetPowerBoxDataInternal(NetworkNode node);

    /// <summary>
    /// Adds values to the table
    /// </summary>
    protected void AddDeviceInfoRow(string serialNumber, string commercialDesignation10Nc, string commercialDesignationLlc, string swVersion)
    {
        FeatureData[FeatureSet.PowerBox.DeviceInfo].Rows.Add(serialNumber, commercialDesignation10Nc, commercialDesignationLlc, swVersion);
    }
}

/// <summary>
/// The PowerBox device info script class.
/// </summary>
internal class DeviceInfoScript : PowerBoxScript
{
    /// <summary>
    /// Data that needs to be known for gen2 version
    /// </summary>
    
    private const byte SERIAL_NUMBER_ADDRESS = 0x04;
    private const byte COMMERCIAL_DESIGNATION10_NC_ADDRESS = 0x10;
    private const byte COMMERCIAL_DESIGNATIONLLC_ADDRESS = 0x20;
    private const byte SWVERSION_ADDRESS = 0x39;

    /// <summary>
    /// This memory bank is used by all four reads and is the only bank UsedMemoryBanks reports.
    /// </summary>
    private const ushort POWERBOX_MB = 0x5400;

    private string _serialNumber;
    private string _10Nc;
    private string _llc;
    private string _swVersion;

    #region Constructors
    /// <summary>
    /// Initializes a new PowerBox device info script instance.
    /// </summary>
    /// <param name="commManager">Communication layer ICommunicationManager interface instance</param>
    internal DeviceInfoScript(ICommunicationManager commManager) : base(commManager) {}
    #endregion

    /// <summary>
    /// Gets the list of memorybanks used in this script
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { POWERBOX_MB };
    }

    protected override void GetPowerBoxDataInternal(NetworkNode node)
    {
        // Resetting to empty strings makes any field whose reply has not been handled when the row
        // is written appear empty, rather than null or a value from the previous read.
        ResetFields();
        // The four reads of 6, 16, 16 and 6 bytes share one callback, which tells the replies
        // apart by their address.
        ReadMemoryBank(POWERBOX_MB, SERIAL_NUMBER_ADDRESS, 6, HandleDeviceInfoMessage, node);
        ReadMemoryBank(POWERBOX_MB, COMMERCIAL_DESIGNATION10_NC_ADDRESS, 16, HandleDeviceInfoMessage, node);
        ReadMemoryBank(POWERBOX_MB, COMMERCIAL_DESIGNATIONLLC_ADDRESS, 16, HandleDeviceInfoMessage, node);
        ReadMemoryBank(POWERBOX_MB, SWVERSION_ADDRESS, 6, HandleDeviceInfoMessage, node);
    }

    private void HandleDeviceInfoMessage(CommunicationMessage message)
    {
        byte address = message.Addr;

        // A reply whose address matches none of the four constants is ignored.
        switch (address)
        {
            case COMMERCIAL_DESIGNATION10_NC_ADDRESS:
                _10Nc = System.Text.Encoding.ASCII.GetString(message.Data);
                break;
            case COMMERCIAL_DESIGNATIONLLC_ADDRESS:
                _llc = System.Text.Encoding.ASCII.GetString(message.Data);
                break;
            case SERIAL_NUMBER_ADDRESS:
                _serialNumber = System.Text.Encoding.ASCII.GetString(message.Data);
                break;
            case SWVERSION_ADDRESS:
                _swVersion = System.Text.Encoding.ASCII.GetString(message.Data);
                // The row is written only here, on the software version reply, and carries
                // whatever the other three fields hold at that moment.
                AddDeviceInfoRow(_serialNumber, _10Nc, _llc, _swVersion);
                break;
        }
    }

    private void ResetFields()
    {
        _10Nc = string.Empty;
        _llc = string.Empty;
        _serialNumber = string.Empty;
        _swVersion = string.Empty;
    }

}
