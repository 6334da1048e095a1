using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureCodedLightPwm;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Moves the coded light PWM settings between the view model and the device script: duty cycles,
/// offset tables, calibrated LED current and reference voltage. Reads land in TempModel, writes
/// take their values from Model.
/// </summary>
internal class CodedLightPwmDataHandler : FeatureDataHandlerBase
{
    private static readonly byte[] Percents = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

    public CodedLightPwmDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.CodedLightPwm)
    {
    }

    private CodedLightPwmViewModelData Data => (CodedLightPwmViewModelData)Model;

    private CodedLightPwmViewModelData TempData => (CodedLightPwmViewModelData)TempModel;

    private PwmFeatureBase PwmScript => (PwmFeatureBase)Script;

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(() => PwmScript.ClearDutyCycles(ReadNode), FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets10Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets10Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets20Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets20Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets30Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets30Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets40Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets40Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets50Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets50Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets60Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets60Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets70Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets70Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets80Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets80Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets90Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets90Percent);
        ExecuteReadWriteFunction(() => PwmScript.LoadPwmOffsets100Table(ReadNode), FeatureSet.CodedLightPwm.PwmOffsets100Percent);
        ExecuteReadWriteFunction(() => PwmScript.ResetLedCurrent(ReadNode), FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        ExecuteReadWriteFunction(() => PwmScript.ResetReferenceVoltage(ReadNode), FeatureSet.CodedLightPwm.ReferenceVoltage);
    }

    /// <summary>
    /// The CRC lists are started afresh first; each bank's CRC is written after the values it covers.
    /// </summary>
    public override void WriteConfiguration()
    {
        PwmScript.LoadAllTables();
        List<CodedLightTable> offsets = Percents.Select(percent => ToTable(percent, OffsetsOf(Data, percent))).ToList();
        ExecuteReadWriteFunction(() => PwmScript.SetDutyCycles(Percents.Select(percent => new PwmLevel(percent) { Value = DutyCycleOf(Data, percent).Value }).ToList(), WriteNode), FeatureSet.CodedLightPwm.PwmDutyCycleValues);
        ExecuteReadWriteFunction(() => PwmScript.SetLedCurrent(Data.CalibratedLedCurrent.Value, WriteNode), FeatureSet.CodedLightPwm.CalibratedLedCurrent);
        ExecuteReadWriteFunction(() => PwmScript.SetReferenceVoltage(Data.ReferenceVoltage.Value, WriteNode), FeatureSet.CodedLightPwm.ReferenceVoltage);
        ExecuteReadWriteFunction(() => PwmScript.SetConfigurationCrc(WriteNode), FeatureSet.CodedLightPwm.ConfigurationCrc);
        ExecuteReadWriteFunction(() => PwmScript.SetDutyCycles(offsets.Where(o => o.Level <= 50).ToList(), WriteNode), FeatureSet.CodedLightPwm.PwmOffsetsValues);
        ExecuteReadWriteFunction(() => PwmScript.SetOffset10To50Values(WriteNode), FeatureSet.CodedLightPwm.Offset10To50Crc);
        ExecuteReadWriteFunction(() => PwmScript.SetDutyCycles(offsets.Where(o => o.Level > 50).ToList(), WriteNode), FeatureSet.CodedLightPwm.PwmOffsetsValues);
        ExecuteReadWriteFunction(() => PwmScript.SetOffset60To100Table(WriteNode), FeatureSet.CodedLightPwm.Offset60To100Crc);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);
        if (featureName == FeatureSet.CodedLightPwm.PwmDutyCycleValues)
        {
            foreach (DataRow row in table.Rows)
            {
                DutyCycleOf(TempData, (byte)row[0]).Value = (ushort)row[1];
            }
        }
        else if (featureName == FeatureSet.CodedLightPwm.CalibratedLedCurrent)
        {
            TempData.CalibratedLedCurrent.Value = (ushort)table.Rows[0][0];
        }
        else if (featureName == FeatureSet.CodedLightPwm.ReferenceVoltage)
        {
            TempData.ReferenceVoltage.Value = (ushort)table.Rows[0][0];
        }
        else if (TempData.Parameters.ContainsKey(featureName) && TempData.Parameters[featureName] is ContainerParameter<Offset> offsets)
        {
            // Row r of the table fills the r-th offset, its five columns the offset's five values.
            for (int r = 0; r < table.Rows.Count; r++)
            {
                while (offsets.Parameters.Count <= r)
                {
                    offsets.Parameters.Add(new Offset());
                }
                Parameter<short>[] values = ValuesOf(offsets.Parameters[r]);
                for (int c = 0; c < values.Length; c++)
                {
                    values[c].Value = (short)table.Rows[r][c];
                }
            }
        }
    }

    private static Parameter<ushort> DutyCycleOf(CodedLightPwmViewModelData model, byte percent)
    {
        return (Parameter<ushort>)model.Parameters[DutyCycleKey(percent)];
    }

    private static string DutyCycleKey(byte percent)
    {
        string[] keys =
        {
            FeatureSet.CodedLightPwm.DutyCycle10Percent, FeatureSet.CodedLightPwm.DutyCycle20Percent, FeatureSet.CodedLightPwm.DutyCycle30Percent,
            FeatureSet.CodedLightPwm.DutyCycle40Percent, FeatureSet.CodedLightPwm.DutyCycle50Percent, FeatureSet.CodedLightPwm.DutyCycle60Percent,
            FeatureSet.CodedLightPwm.DutyCycle70Percent, FeatureSet.CodedLightPwm.DutyCycle80Percent, FeatureSet.CodedLightPwm.DutyCycle90Percent,
            FeatureSet.CodedLightPwm.DutyCycle100Percent
        };
        return keys[percent / 10 - 1];
    }

    private static ContainerParameter<Offset> OffsetsOf(CodedLightPwmViewModelData model, byte percent)
    {
        ContainerParameter<Offset>[] offsets =
        {
            model.Offset10Percent, model.Offset20Percent, model.Offset30Percent, model.Offset40Percent, model.Offset50Percent,
            model.Offset60Percent, model.Offset70Percent, model.Offset80Percent, model.Offset90Percent, model.Offset100Percent
        };
        return offsets[percent / 10 - 1];
    }

    private static Parameter<short>[] ValuesOf(Offset offset)
    {
        return new[] { offset.MinusOne, offset.MinusH, offset.Zero, offset.PlusH, offset.PlusOne };
    }

    /// <summary>
    /// The same layout the script reads back: the r-th offset's five values are the r-th of the
    /// phases, gammas, ramps, thresholds and frames rows.
    /// </summary>
    private static CodedLightTable ToTable(byte percent, ContainerParameter<Offset> offsets)
    {
        var table = new CodedLightTable(percent);
        short[][] rows = { table.Phases, table.Gammas, table.Ramps, table.Thresholds, table.Frames };
        for (int r = 0; r < rows.Length && r < offsets.Parameters.Count; r++)
        {
            Parameter<short>[] values = ValuesOf(offsets.Parameters[r]);
            for (int c = 0; c < values.Length && c < rows[r].Length; c++)
            {
                rows[r][c] = values[c].Value;
            }
        }
        return table;
    }
}
