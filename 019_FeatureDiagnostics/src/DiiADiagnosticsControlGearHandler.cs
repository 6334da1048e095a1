using System.Collections.Generic;
using CommLayer;
using System;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureDiagnostics;

/// <summary>
/// The class for handling Control Gear diagnostics messages with diiA protocol
/// </summary>
internal class DiiADiagnosticsControlGearHandler : DiagnosticsValueScript
{
    /// <summary>
    /// Memory bank holding the diiA diagnostics data; it is both listed by UsedMemoryBanks and read
    /// by ReadControlGearCommand, so both change together if the bank moves.
    /// </summary>
    private const UInt16 DIAGNOSTICS_MB = 0xCD00;

    /* The 4th byte from the message payload is the starting byte address for Control Gear information */
    private const byte CONTROL_GEAR_START_ADDRESS = 0X04;

    /* 25 bytes are returned in the message payload from byte address 4th to 28th */
    private const int NUMBER_OF_BYTES_TO_READ = 0X19;

    /// <summary>
    /// Initialize a new instance of the DiiADiagnosticsControlGearHandler class
    /// </summary>
    /// <param name="commManager">Connect the basic communication manager. The
    /// implementation of this class gets the communication manager from the
    /// Communicate() function which is provided in the interface class that this
    /// object has access to.  This communication manager is then stored in this
    /// parameter. The handler class also does some initialization on the received
    /// communication manager (i.e. removing the CommunicationStatusChangedEvent
    /// handler).  After initialization this object has sole ownership of the 
    /// CommManager.</param>
    public DiiADiagnosticsControlGearHandler(ICommunicationManager commManager)
            : base(commManager)
    {
    }

    /// <summary>
    /// Returns the memory banks that are read by this handler.
    /// </summary>
    /// <returns>The used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {

        // A new list is built on every call, so callers may modify the result without affecting
        // this handler.
        return new List<ushort> { DIAGNOSTICS_MB };
    }

    /// <summary>
    /// This function should request the appropriate memory banks based on the
    /// feature set the handler class is associated with.
    /// </summary>
    protected override void RefreshNode(NetworkNode node)
    {
        //request the Control Gear information from MB0xCD00, the starting byte address
        //is 0x04 and ending byte address is 0x1C
        base.QueueAction(() => ReadControlGearCommand(node), FeatureSet.DiiADiagnosticsControlGear.Values, ReadWriteStatus.MemoryBankIdle, node);

    }

    /// <summary>
    /// Request the Control Gear information from MB0xCD00, the starting byte address
    /// is 0x04 and ending byte address is 0x1C
    /// </summary>
    /// <param name="node">The node</param>
    protected void ReadControlGearCommand(NetworkNode node)
    {
        //request the Control Gear information from MB0xCD00, the starting byte address
        //is 0x04 and ending byte address is 0x1C
        base.ReadMemoryBank(DIAGNOSTICS_MB,
            CONTROL_GEAR_START_ADDRESS,
            NUMBER_OF_BYTES_TO_READ, ReadControlGearResponse, node);
    }

    /// <summary>
    /// The call back function when receive the Control Gear information from MB0xCD00
    /// </summary>
    /// <param name="message">The received CommunicationMessage</param>
    protected void ReadControlGearResponse(CommunicationMessage message)
    {
        DiagnosticsValues.Add(new TimeDiagnosticsValue()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOperatingTime,

            DisplayUnit = DiagnosticsTextResource.Unit.Seconds,

            DriverValue = (uint)message.Data[0] << 24 | (uint)message.Data[1] << 16 |
                    (uint)message.Data[2] << 8 | message.Data[3],

            NumberOfBytes = 4,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Start Counter
        DiagnosticsValues.Add(new SingleDiagnosticsValue()
        {

            DisplayName = DiagnosticsTextResource.ControlGearStartCounter,

            DriverValue = (long)(message.Data[4] << 16 | message.Data[5] << 8 |
                    message.Data[6]),
            NumberOfBytes = 3,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Voltage
        DiagnosticsValues.Add(new SingleDiagnosticsValue()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyVoltage,

            DriverValue = (long)(message.Data[7] << 8 | message.Data[8]),

            NumberOfBytes = 2,

            DisplayUnit = DiagnosticsTextResource.Unit.VoltsRms,

            DisplayValueScalingFactor = 10,

            DisplayNumberOfDecimalDigits = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Voltage Frequency
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyVoltageFrequency,

            DriverValue = message.Data[9],

            Value = message.Data[9],

            DisplayUnit = DiagnosticsTextResource.Unit.Hertz,

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Power Factor
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearPowerFactor,

            Value = message.Data[10],

            DisplayValueScalingFactor = 100,

            DisplayNumberOfDecimalDigits = 2,

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Overall Failure Condition
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOverallFailureCondition,

            Value = message.Data[11],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Overall Failure Condition Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOverallFailureConditionCounter,

            DriverValue = message.Data[12],

            Value = message.Data[12],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Under Voltage
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyUnderVoltage,

            Value = message.Data[13],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Under Voltage Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyUnderVoltageCounter,

            DriverValue = message.Data[14],

            Value = message.Data[14],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Over Voltage
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyOverVoltage,

            Value = message.Data[15],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear External Supply Over Voltage Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearExternalSupplyOverVoltageCounter,

            DriverValue = message.Data[16],

            Value = message.Data[16],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Output Power Limitation
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOutputPowerLimitation,

            Value = message.Data[17],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Output Power Limitation Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOutputPowerLimitationCounter,

            DriverValue = message.Data[18],

            Value = message.Data[18],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Thermal De-Rating
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearThermalDeRating,

            Value = message.Data[19],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Thermal Derating Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearThermalDeRatingCounter,

            DriverValue = message.Data[20],

            Value = message.Data[20],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Thermal Shutdown
        DiagnosticsValues.Add(new GenericBitDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearThermalShutdown,

            Value = message.Data[21],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Thermal Shutdown Counter
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearThermalShutdownCounter,

            DriverValue = message.Data[22],

            Value = message.Data[22],

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Temperature
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearTemperature,

            DriverValue = message.Data[23],

            Value = message.Data[23],

            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,

            DisplayValueOffset = 40,

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });

        //Control Gear Output Current Percent
        DiagnosticsValues.Add(new GenericSingleDiagnosticsValue<byte>()
        {

            DisplayName = DiagnosticsTextResource.ControlGearOutputCurrentPercent,

            Value = message.Data[24],

            DisplayUnit = DiagnosticsTextResource.Unit.Percent,

            NumberOfBytes = 1,

            Availability = (ValueAvailability)CommLayerInterface.ReadWriteStatus.DataReady

        });
    }
}
