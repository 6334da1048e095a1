/*
 * Keeps a lighting feature's PWM duty cycles, per-percentage offset tables, calibration values and
 * CRC bytes in named DataTables inside FeatureData, and leaves all device access to abstract hooks
 * that subclasses implement. The constructor registers every table once, and later code finds each
 * one by the same FeatureSet.CodedLightPwm name. The internal entry points check their input,
 * clear the matching table when it is about to be re-read, and pass a lambda that calls a hook to
 * QueueAction, tagged with a table name, a read or write status and the node. The hooks then put
 * results back through the protected Add*Row helpers. LoadAllTables is the one path that calls
 * hooks directly instead of queuing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Node = NetworkLayout.NetworkNode;
using Utility;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.Scripts;

/// <summary>
/// Abstract base: a concrete feature must implement every hook below, and it reaches the tables
/// only through FeatureData keys and the row helpers.
/// </summary>
abstract class PwmFeatureBase : FeatureGenerics.Scripts.FeatureScript {
	#region Constants
	/// <summary>
	/// Percent steps passed as the percent argument: 10 to 50 go to BuildOffsetTable and 60 to 100
	/// go to BuildAltOffsetTable.
	/// </summary>
	const int PERCENT10 = 10;
	const int PERCENT20 = 20;
	const int PERCENT30 = 30;
	const int PERCENT40 = 40;
	const int PERCENT50 = 50;
	const int PERCENT60 = 60;
	const int PERCENT70 = 70;
	const int PERCENT80 = 80;
	const int PERCENT90 = 90;
	const int PERCENT100 = 100;
	/// <summary>
	/// Status the queued reads and writes are reported under.
	/// </summary>
	const CommLayerInterface.ReadWriteStatus READ_TIMEOUT = CommLayerInterface.ReadWriteStatus.Read;
	/// <summary>
	/// Status for queued writes; every Reset* and Load* method uses READ_TIMEOUT instead, including
	/// those whose hook name begins with Write.
	/// </summary>
	const CommLayerInterface.ReadWriteStatus WRITE_TIMEOUT = CommLayerInterface.ReadWriteStatus.Write;
	#endregion Constants

	#region Local Methods

    /// <summary>
    /// Device-side hooks: each one runs inside a lambda handed to QueueAction, except
    /// PrepareTables, LoadCalibrationData and LoadOffsetData, which LoadAllTables calls directly.
    /// </summary>
    protected abstract void UpdateOffsetValues(List<PwmLevel> dutyCycles, Node node);
    protected abstract void ResetDutyCycleTable(Node node);
    protected abstract void WriteOffsetValues(List<CodedLightTable> offsets, Node node);
    /// <summary>
    /// Receives one of PERCENT10 to PERCENT50; BuildAltOffsetTable below receives PERCENT60 to
    /// PERCENT100.
    /// </summary>
    protected abstract void BuildOffsetTable(Node node, int percent);
    protected abstract void BuildAltOffsetTable(Node node, int percent);
    protected abstract void WriteLedCurrent(ushort data, Node node);
    protected abstract void ClearLedCurrentTable(Node node);
    protected abstract void WriteReferenceVoltage(ushort data, Node node);
    protected abstract void ClearReferenceVoltageTable(Node node);
    protected abstract void WriteConfigurationCrcTable(Node node);
    protected abstract void PrepareTables();
    protected abstract void WriteConfigurationCrcValue(Node node);
    protected abstract void WriteOffset10To50Crc(Node node);
    protected abstract void LoadCalibrationData();
    protected abstract void WriteOffset10To50Values(Node node);
    protected abstract void WriteOffset60To100Crc(Node node);
    protected abstract void LoadOffsetData();
    protected abstract void WriteOffset60To100Table(Node node);
	#endregion Local Methods

    #region Public Methods
    /// <summary>
    /// Each table is created with the same name as its FeatureData key, so every indexer lookup
    /// later in the class depends on these registrations.
    /// </summary>
    protected PwmFeatureBase(ICommunicationManager commManager) : base(commManager) {
        #region FeatureData Data Table Declarations
        // Two columns, a byte mode and a ushort value, filled by AddDutyCycleRows; a value that
        // does not fit its column type fails at Rows.Add.
        DataTable pwmDutyCycleValues = new DataTable(FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        pwmDutyCycleValues.Columns.Add(FeatureSet.CodedLightPwm.PwmDutyCycleMode, typeof(byte));
        pwmDutyCycleValues.Columns.Add(FeatureSet.CodedLightPwm.PwmDutyCycleValue, typeof(ushort));
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmDutyCycleValues, pwmDutyCycleValues);

        // The ten offset tables, 10 to 100 percent, share one five-column short layout built by
        // AddOffsetColumns, so SetAddPwmOffsets can fill any of them.
        DataTable offset10PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets10Percent);
        AddOffsetColumns(offset10PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets10Percent, offset10PercentDataTable);

        DataTable offset20PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets20Percent);
        AddOffsetColumns(offset20PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets20Percent, offset20PercentDataTable);

        DataTable offset30PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets30Percent);
        AddOffsetColumns(offset30PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets30Percent, offset30PercentDataTable);

        DataTable offset40PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets40Percent);
        AddOffsetColumns(offset40PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets40Percent, offset40PercentDataTable);

        DataTable offset50PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets50Percent);
        AddOffsetColumns(offset50PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets50Percent, offset50PercentDataTable);

        DataTable offset60PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets60Percent);
        AddOffsetColumns(offset60PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets60Percent, offset60PercentDataTable);

        DataTable offset70PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets70Percent);
        AddOffsetColumns(offset70PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets70Percent, offset70PercentDataTable);

        DataTable offset80PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets80Percent);
        AddOffsetColumns(offset80PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets80Percent, offset80PercentDataTable);

        DataTable offset90PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets90Percent);
        AddOffsetColumns(offset90PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets90Percent, offset90PercentDataTable);

        DataTable offset100PercentDataTable = new DataTable(FeatureSet.CodedLightPwm.PwmOffsets100Percent);
        AddOffsetColumns(offset100PercentDataTable);
        FeatureData.Add(FeatureSet.CodedLightPwm.PwmOffsets100Percent, offset100PercentDataTable);

        // Single-column tables name their only column after the table itself; the ushort columns
        // take the values from SetLedCurrent and SetReferenceVoltage readings.
        DataTable referenceVoltageDataTable = new DataTable(FeatureSet.CodedLightPwm.ReferenceVoltage);
        referenceVoltageDataTable.Columns.Add(FeatureSet.CodedLightPwm.ReferenceVoltage, typeof(ushort));
        FeatureData.Add(FeatureSet.CodedLightPwm.ReferenceVoltage, referenceVoltageDataTable);
        
        DataTable calibratedLedCurrentDataTable = new DataTable(FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        calibratedLedCurrentDataTable.Columns.Add(FeatureSet.CodedLightPwm.CalibratedLedCurrent, typeof(ushort));
        FeatureData.Add(FeatureSet.CodedLightPwm.CalibratedLedCurrent, calibratedLedCurrentDataTable);
        
        // The three CRC tables hold one byte column each and are filled by the Add*CrcRow helpers.
        DataTable configurationCrcDataTable = new DataTable(FeatureSet.CodedLightPwm.ConfigurationCrc);
        configurationCrcDataTable.Columns.Add(FeatureSet.CodedLightPwm.ConfigurationCrc, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightPwm.ConfigurationCrc, configurationCrcDataTable);
        
        DataTable offset10To50CrcDataTable = new DataTable(FeatureSet.CodedLightPwm.Offset10To50Crc);
        offset10To50CrcDataTable.Columns.Add(FeatureSet.CodedLightPwm.Offset10To50Crc, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightPwm.Offset10To50Crc, offset10To50CrcDataTable);
        
        DataTable offset60To100CrcDataTable = new DataTable(FeatureSet.CodedLightPwm.Offset60To100Crc);
        offset60To100CrcDataTable.Columns.Add(FeatureSet.CodedLightPwm.Offset60To100Crc, typeof(byte));
        FeatureData.Add(FeatureSet.CodedLightPwm.Offset60To100Crc, offset60To100CrcDataTable);
        #endregion FeatureData Data Table Declarations
    }

    #region Interface Methods
    /// <summary>
    /// Rejects the whole list if any Value exceeds 100, before anything is queued: 100 passes and
    /// 101 throws. An empty list passes and still queues the hook, and a null list throws from Any.
    /// The duty-cycle table is not cleared here.
    /// </summary>
    internal void SetDutyCycles(List<PwmLevel> dutyCycles, Node node) {
        if (dutyCycles.Any(dutyCycle => dutyCycle.Value > 100)) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.CodedLightPwm.PwmDutyCycleValue, FeatureSet.CodedLightPwm.PwmDutyCycleValues));
        QueueAction(() => UpdateOffsetValues(dutyCycles, node), FeatureSet.CodedLightPwm.PwmDutyCycleValues, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Local rows are dropped at once, then the reset hook is queued under read status so that it
    /// can refill the table through AddDutyCycleRows.
    /// </summary>
    internal void ClearDutyCycles(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmDutyCycleValues].Clear();
        QueueAction(() => ResetDutyCycleTable(node), FeatureSet.CodedLightPwm.PwmDutyCycleValues, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Each Level must be at most 100 and a multiple of 10: 35 throws and 40 passes, and 0 or -10
    /// also pass because C# remainder keeps the sign and gives 0.
    /// </summary>
    internal void SetDutyCycles(List<CodedLightTable> offsetvalues, Node node) {
        if (offsetvalues.Any(offset => (offset.Level > 100 || offset.Level % 10 != 0))) throw new ArgumentException(FeatureCodedLightPwm.Strings.ResourceText32);
        QueueAction(() => WriteOffsetValues(offsetvalues, node), FeatureSet.CodedLightPwm.PwmOffsetsValues, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Same queued write as the validated overload but without the Level check; overload resolution
    /// separates it from the abstract UpdateOffsetValues by its list element type.
    /// </summary>
    internal void UpdateOffsetValues(List<CodedLightTable> offsetvalues, Node node) {
        QueueAction(() => WriteOffsetValues(offsetvalues, node), FeatureSet.CodedLightPwm.PwmOffsetsValues, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Load pattern shared by all ten methods: clear the local table first so that rows added by
    /// the hook are not appended to stale ones, then queue the build for that percentage.
    /// </summary>
    internal void LoadPwmOffsets10Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets10Percent].Clear();
        QueueAction(() => BuildOffsetTable(node, PERCENT10), FeatureSet.CodedLightPwm.PwmOffsets10Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets20Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets20Percent].Clear();
        QueueAction(() => BuildOffsetTable(node, PERCENT20), FeatureSet.CodedLightPwm.PwmOffsets20Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets30Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets30Percent].Clear();
        QueueAction(() => BuildOffsetTable(node, PERCENT30), FeatureSet.CodedLightPwm.PwmOffsets30Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets40Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets40Percent].Clear();
        QueueAction(() => BuildOffsetTable(node, PERCENT40), FeatureSet.CodedLightPwm.PwmOffsets40Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets50Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets50Percent].Clear();
        QueueAction(() => BuildOffsetTable(node, PERCENT50), FeatureSet.CodedLightPwm.PwmOffsets50Percent, READ_TIMEOUT, node);
    }
    /// <summary>
    /// From 60 percent up the build switches to BuildAltOffsetTable; the clear-then-queue order is
    /// unchanged.
    /// </summary>
    internal void LoadPwmOffsets60Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets60Percent].Clear();
        QueueAction(() => BuildAltOffsetTable(node, PERCENT60), FeatureSet.CodedLightPwm.PwmOffsets60Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets70Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets70Percent].Clear();
        QueueAction(() => BuildAltOffsetTable(node, PERCENT70), FeatureSet.CodedLightPwm.PwmOffsets70Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets80Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets80Percent].Clear();
        QueueAction(() => BuildAltOffsetTable(node, PERCENT80), FeatureSet.CodedLightPwm.PwmOffsets80Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets90Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets90Percent].Clear();
        QueueAction(() => BuildAltOffsetTable(node, PERCENT90), FeatureSet.CodedLightPwm.PwmOffsets90Percent, READ_TIMEOUT, node);
    }
    internal void LoadPwmOffsets100Table(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.PwmOffsets100Percent].Clear();
        QueueAction(() => BuildAltOffsetTable(node, PERCENT100), FeatureSet.CodedLightPwm.PwmOffsets100Percent, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Write methods only queue the hook and leave the local table as it is; a fresh value appears
    /// only after the matching Reset* reloads it.
    /// </summary>
    internal void SetLedCurrent(ushort data, Node node) {
        QueueAction(() => WriteLedCurrent(data, node), FeatureSet.CodedLightPwm.CalibratedLedCurrent, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Clearing first keeps ClearLedCurrentTable from stacking a new reading under old rows, since
    /// AddCalibratedLedCurrentRow only appends.
    /// </summary>
    internal void ResetLedCurrent(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.CalibratedLedCurrent].Clear();
        QueueAction(() => ClearLedCurrentTable(node), FeatureSet.CodedLightPwm.CalibratedLedCurrent, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Queues the reference voltage write; like SetLedCurrent, the ushort is captured by the lambda
    /// and not checked here.
    /// </summary>
    internal void SetReferenceVoltage(ushort data, Node node) {
        QueueAction(() => WriteReferenceVoltage(data, node), FeatureSet.CodedLightPwm.ReferenceVoltage, WRITE_TIMEOUT, node);
    }
    internal void ResetReferenceVoltage(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.ReferenceVoltage].Clear();
        QueueAction(() => ClearReferenceVoltageTable(node), FeatureSet.CodedLightPwm.ReferenceVoltage, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Takes no value: the CRC the subclass writes comes from WriteConfigurationCrcValue itself.
    /// </summary>
    internal void SetConfigurationCrc(Node node) {
        QueueAction(() => WriteConfigurationCrcValue(node), FeatureSet.CodedLightPwm.ConfigurationCrc, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// The hook queued under read status here is WriteConfigurationCrcTable, which refills the
    /// configuration CRC table after the clear.
    /// </summary>
    internal void ResetConfigurationCrc(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.ConfigurationCrc].Clear();
        QueueAction(() => WriteConfigurationCrcTable(node), FeatureSet.CodedLightPwm.ConfigurationCrc, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Tagged with the Offset10To50Crc table name even though the hook writes offset values.
    /// </summary>
    internal void SetOffset10To50Values(Node node) {
        QueueAction(() => WriteOffset10To50Values(node), FeatureSet.CodedLightPwm.Offset10To50Crc, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Clears the 10–50 CRC table, then queues WriteOffset10To50Crc under read status so that it
    /// can add a row through AddOffset10To50CrcRow.
    /// </summary>
    internal void ResetOffset10To50Crc(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.Offset10To50Crc].Clear();
        QueueAction(() => WriteOffset10To50Crc(node), FeatureSet.CodedLightPwm.Offset10To50Crc, READ_TIMEOUT, node);
    }
    /// <summary>
    /// Like SetOffset10To50Values, this queued write is tagged with the matching CRC table name.
    /// </summary>
    internal void SetOffset60To100Table(Node node) {
        QueueAction(() => WriteOffset60To100Table(node), FeatureSet.CodedLightPwm.Offset60To100Crc, WRITE_TIMEOUT, node);
    }
    /// <summary>
    /// Clears the 60–100 CRC table, then queues WriteOffset60To100Crc under read status.
    /// </summary>
    internal void ResetOffset60To100Crc(Node node) {
        FeatureData[FeatureSet.CodedLightPwm.Offset60To100Crc].Clear();
        QueueAction(() => WriteOffset60To100Crc(node), FeatureSet.CodedLightPwm.Offset60To100Crc, READ_TIMEOUT, node);
    }
    #endregion Interface Methods
    #region Update Methods
    /// <summary>
    /// Runs the three hooks synchronously in this fixed order, with PrepareTables first, and clears
    /// no table itself, so any clearing is left to the hooks.
    /// </summary>
    internal void LoadAllTables() {
        PrepareTables();
        LoadCalibrationData();
        LoadOffsetData();
    }
    /// <summary>
    /// Adds one row per level, Percent into the byte mode column and Value into the ushort value
    /// column; rows are appended, and only ClearDutyCycles empties the table.
    /// </summary>
    protected void AddDutyCycleRows(List<PwmLevel> dutyCycles) {
        foreach (PwmLevel dutyCycle in dutyCycles) {
            FeatureData[FeatureSet.CodedLightPwm.PwmDutyCycleValues].Rows.Add(dutyCycle.Percent, dutyCycle.Value);
        }
    }
    /// <summary>
    /// Forwards to SetAddPwmOffsets, so a single call adds five rows to tableName.
    /// </summary>
    protected void AddOffsetRow(string tableName, CodedLightTable offset)
    {
        SetAddPwmOffsets(tableName, offset);
    }
    /// <summary>
    /// Appends and does not replace: calling it twice without ResetReferenceVoltage leaves two
    /// rows.
    /// </summary>
    protected void AddReferenceVoltageRow(ushort data) {
        FeatureData[FeatureSet.CodedLightPwm.ReferenceVoltage].Rows.Add(data);
    }
    protected void AddCalibratedLedCurrentRow(ushort data) {
        FeatureData[FeatureSet.CodedLightPwm.CalibratedLedCurrent].Rows.Add(data);
    }
    protected void AddConfigurationCrcRow(byte data) {
        FeatureData[FeatureSet.CodedLightPwm.ConfigurationCrc].Rows.Add(data);
    }
    protected void AddOffset10To50CrcRow(byte data) {
        FeatureData[FeatureSet.CodedLightPwm.Offset10To50Crc].Rows.Add(data);
    }
    protected void AddOffset60To100CrcRow(byte data) {
        FeatureData[FeatureSet.CodedLightPwm.Offset60To100Crc].Rows.Add(data);
    }

    /// <summary>
    /// Five short columns: a mode column followed by 10 to 40 percent slots. Each row therefore
    /// holds exactly five values, which matches the five indexes read per array in
    /// SetAddPwmOffsets.
    /// </summary>
    static void AddOffsetColumns(DataTable offsetDataTable)
    {
        offsetDataTable.Columns.Add(FeatureSet.CodedLightPwm.PwmOffsetMode, typeof(short));
        offsetDataTable.Columns.Add(FeatureSet.CodedLightPwm.PwmOffset10Percent, typeof(short));
        offsetDataTable.Columns.Add(FeatureSet.CodedLightPwm.PwmOffset20Percent, typeof(short));
        offsetDataTable.Columns.Add(FeatureSet.CodedLightPwm.PwmOffset30Percent, typeof(short));
        offsetDataTable.Columns.Add(FeatureSet.CodedLightPwm.PwmOffset40Percent, typeof(short));
    }
    /// <summary>
    /// Writes five rows in a fixed order: Phases, Gammas, Ramps, Thresholds, Frames. Element 0 of
    /// each goes into the mode column and elements 1 to 4 into the 10 to 40 percent columns, so
    /// Phases {1,2,3,4,5} gives mode 1, 10% = 2 and 40% = 5. A collection shorter than five fails
    /// on indexing, and values must convert to short.
    /// </summary>
    void SetAddPwmOffsets(string tableName, CodedLightTable offset) {
        FeatureData[tableName].Rows.Add(offset.Phases[0], offset.Phases[1], offset.Phases[2], offset.Phases[3], offset.Phases[4]);
        FeatureData[tableName].Rows.Add(offset.Gammas[0], offset.Gammas[1], offset.Gammas[2], offset.Gammas[3], offset.Gammas[4]);
        FeatureData[tableName].Rows.Add(offset.Ramps[0], offset.Ramps[1], offset.Ramps[2], offset.Ramps[3], offset.Ramps[4]);
        FeatureData[tableName].Rows.Add(offset.Thresholds[0], offset.Thresholds[1], offset.Thresholds[2], offset.Thresholds[3], offset.Thresholds[4]);
        FeatureData[tableName].Rows.Add(offset.Frames[0], offset.Frames[1], offset.Frames[2], offset.Frames[3], offset.Frames[4]);
    }
    #endregion Update Methods
    #endregion Public Methods
}
