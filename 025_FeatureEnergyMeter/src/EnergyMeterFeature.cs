/*
 * Moves energy-meter data between a device script, a stored FeatureData record and two view
 * models. LoadFeature and SaveFeature exchange only the ResetEnabled flag, stored as a one-row
 * DataTable. ReadConfiguration chooses which reads to queue from the runtime type of Script.
 * HandleFeatureDataReceived copies each returned table into TempData, then rebuilds
 * TempData.Values with a builder chosen by ScriptVersion. WriteConfiguration writes a zeroed
 * energy counter when auto-reset and ResetEnabled are both set.
 */
using System.Data;
using Utility;
using NetworkLayout;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureEnergyMeter;

internal class EnergyMeterFeature : EnergyMeterDataHandlerBase
{
    /// <summary>
    /// The script version is passed to the base and is read back as ScriptVersion when the values
    /// builder is created.
    /// </summary>
    public EnergyMeterFeature(EnergyMeterViewModel viewModel, int scriptVersion)
        : base(viewModel, FeatureSet.EnergyMeter, scriptVersion)
    {}
    
    /// <summary>
    /// Both properties cast on every access, so the base must hold EnergyMeterViewModelData in
    /// Model and TempModel or an InvalidCastException follows. Data is what save and write use, and
    /// TempData is what received data fills.
    /// </summary>
    private EnergyMeterViewModelData Data  => (EnergyMeterViewModelData)Model;
    private EnergyMeterViewModelData TempData => (EnergyMeterViewModelData)TempModel;

    #region Public
    public bool HasValidModel()
    {
        return Model.IsValid;
    }

    public FeatureViewModel LoadFeature(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Without a ResetEnabled item the record cannot be loaded, so an error is raised and null
        // is returned, which callers must handle.
        if (data.ItemData.ContainsKey(FeatureSet.EnergyMeter.ResetEnabled) == false)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage);
            return null;
        }

        // Generate a new configuration model, containing the loaded data.
        EnergyMeterViewModelData loadedModel = (EnergyMeterViewModelData)Model.Clone();
        // The clone leaves Model untouched. When configuration loading is off, the clone keeps the
        // current values and is still validated and returned.
        if(allowLoadingConfiguration)
        {
            // Reads row 0 of the item's table, so an empty table throws, and the cell must hold a
            // boxed bool for the cast to succeed.
            loadedModel.ResetEnabled.Value = (bool)data.ItemData[FeatureSet.EnergyMeter.ResetEnabled]
                .FeatureData.Rows[0][FeatureSet.EnergyMeter.ResetEnabled];
        }

        loadedModel.Validate();
        return loadedModel;
    }

    public FeatureData SaveFeature(bool allowSaving)
    {
        FeatureItemData item = null;
        // The record is built before the validity check, so the invalid path still returns ids and
        // version, but with no items.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Data.IsValid == false)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage);
            return data;
        }

        // With saving off, the record has no ResetEnabled item, and LoadFeature rejects such a
        // record with an error.
        if (allowSaving)
        {
            // The table and its single column share the ResetEnabled key, and the one row matches
            // what LoadFeature reads back at row 0.
            DataTable resetEnabled = new DataTable(FeatureSet.EnergyMeter.ResetEnabled);
            resetEnabled.Columns.Add(FeatureSet.EnergyMeter.ResetEnabled, typeof(bool));
            resetEnabled.Rows.Add(Data.ResetEnabled.Value);

            item = new FeatureItemData()
            {
                ItemName = FeatureSet.EnergyMeter.ResetEnabled,
                FeatureData = resetEnabled
            };

            data.ItemData.Add(item.ItemName, item);
        }
        return data;
    }
    #endregion

    #region Script Read
    public override void ReadConfiguration()
    {
        // A values-based script queues the Values read only when it is an EnergyValuesScript;
        // other EnergyValuesBaseScript types queue nothing. Any other script is cast to
        // EnergyConsumptionScript, which throws if it is neither.
        if (Script is EnergyValuesBaseScript valuesScript)
        {
            if (valuesScript is EnergyValuesScript energyScriptV5)
            {
                ExecuteReadWriteFunction(() => energyScriptV5.RefreshValues(ReadNode), FeatureSet.EnergyMeter.Values);
            }
        }
        else
        {
            EnergyConsumptionScript script = (EnergyConsumptionScript)Script;
            ExecuteReadWriteFunction(() => script.RefreshEnergyConsumedTotal(ReadNode), FeatureSet.EnergyMeter.EnergyConsumedTotal);
            ExecuteReadWriteFunction(() => script.RefreshEnergyConsumed(ReadNode), FeatureSet.EnergyMeter.EnergyConsumed);

            // These checks are independent, so a script of both types queues both the power read
            // and the two unit reads.
            if (script is ActualPowerDevice energyScriptV2)
            {
                ExecuteReadWriteFunction(() => energyScriptV2.ScheduleActualPowerRead(ReadNode), FeatureSet.EnergyMeter.ActualPowerConsumption);
            }

            if (script is UnitEnergyDevice energyScriptV4)
            {
                ExecuteReadWriteFunction(() => energyScriptV4.ScheduleUnitOfEnergyConsumedRead(ReadNode), FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
                ExecuteReadWriteFunction(() => energyScriptV4.ScheduleUnitOfEnergyConsumedTotalRead(ReadNode), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
            }
        }
    }
    #endregion
    #region Script Write
    public override void WriteConfiguration()
    {
        // A reset needs both flags set. Energy is zeroed in the model before the write runs, and
        // ResetEnabled is cleared afterwards, so a later WriteConfiguration does not reset again.
        if (Data.AutoResetEnergy == true)
        {
            if (Data.ResetEnabled.Value == true)
            {
                Data.Energy.Value = 0;
                ExecuteReadWriteFunction(() => WriteEnergyConsumedToScript(), FeatureSet.EnergyMeter.EnergyConsumed);
                Data.ResetEnabled.Value = 0 != 0;
            }
        }
    }

    /// <summary>
    /// Throws InvalidCastException if Script is not an EnergyConsumptionScript.
    /// </summary>
    private void WriteEnergyConsumedToScript()
    {
        ((EnergyConsumptionScript)Script).RefreshEnergyCounters(WriteNode);
    }
    #endregion

    #region Data Receive
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Both handlers run for every feature name and filter internally, so at most the matching
        // setters change TempData.
        DataTable data = Script.GetData(featureName);

        HandleConsumptionData(featureName, data);
        HandleValuesData(featureName);
        // Values are rebuilt after every receipt, whatever the name, from the TempData state just
        // updated.
        TempData.Values = EnergyMeterValueBuilderFactory.CreateBuilder(ScriptVersion).BuildValues(TempData);
    }

    private void HandleValuesData(string featureName)
    {
        // One Values table carries all twelve columns in row 0, and each setter reads its own
        // column, so a missing column throws.
        if (Script is EnergyValuesBaseScript)
        {
            if (featureName == FeatureSet.EnergyMeter.Values)
            {
                DataTable data = Script.GetData(featureName);

                SetActiveEnergyData(data);
                SetActiveEnergyResettableData(data);
                SetUnitForPowerData(data);
                SetActivePowerData(data);
                SetUnitForEnergyData(data);
                SetUnitForEnergyResettableData(data);
                SetApparentEnergyData(data);
                SetApparentEnergyResettableData(data);
                SetApparentPowerData(data);
                SetActiveEnergyLoadsideData(data);
                SetActiveEnergyLoadsideResettableData(data);
                SetActivePowerLoadsideData(data);
            }
        }
    }

    private void HandleConsumptionData(string featureName, DataTable data)
    {
        // Each setter compares featureName with its own key, so at most one acts per call.
        if (Script is EnergyConsumptionScript)
        {
            SetEnergyConsumedTotalData(featureName, data);
            SetEnergyConsumedData(featureName, data);
            SetActualPowerConsumptionData(featureName, data);
            SetEnergyConsumedTotalUnitData(featureName, data);
            SetEnergyConsumedUnitData(featureName, data);
        }
    }

    private void SetEnergyConsumedTotalData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.EnergyConsumedTotal)
        {
            // Unboxing needs the cell to be exactly a ulong, or the cast throws. A new total also
            // clears ResetEnabled in TempData.
            ulong energyConsumption = (ulong)data.Rows[0][FeatureSet.EnergyMeter.EnergyConsumedTotal];
            TempData.EnergyTotal.Value = energyConsumption;
            TempData.ResetEnabled.Value = 0 != 0;
        }
    }

    private void SetEnergyConsumedData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.EnergyConsumed)
        {
            // Clearing ResetEnabled here drops any pending reset shown in TempData once a fresh
            // counter arrives.
            ulong energyConsumption = (ulong)data.Rows[0][FeatureSet.EnergyMeter.EnergyConsumed];
            TempData.Energy.Value = energyConsumption;
            TempData.ResetEnabled.Value = 0 != 0;
        }
    }

    private void SetActualPowerConsumptionData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.ActualPowerConsumption)
        {
            // Power readings leave ResetEnabled unchanged in the consumption path.
            ulong powerConsumption = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActualPowerConsumption];
            TempData.ActualPowerConsumption.Value = powerConsumption;
        }
    }

    private void SetEnergyConsumedUnitData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.UnitOfEnergyConsumed)
        {
            // The unit arrives as a boxed sbyte and is handed to the model setter unchanged.
            sbyte unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitOfEnergyConsumed];
            TempData.SetEnergyConsumedUnit(unit);
        }
    }

    private void SetEnergyConsumedTotalUnitData(string featureName, DataTable data)
    {
        if (featureName == FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal)
        {
            // Handled like the consumed unit, but stored through the total-unit setter.
            sbyte unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal];
            TempData.SetEnergyConsumedTotalUnit(unit);
        }
    }

    private void SetActiveEnergyData(DataTable data)
    {
        // Active energy clears ResetEnabled, as do active power, apparent energy, apparent power
        // and both load-side non-resettable values.
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergy];
        TempData.ActiveEnergyConsumption.Value = energy;
        TempData.ResetEnabled.Value = 0 != 0;
    }

    private void SetActiveEnergyResettableData(DataTable data)
    {
        // Resettable counters leave ResetEnabled as it is.
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyResettable];
        TempData.ActiveEnergyResettableConsumption.Value = energy;
    }

    private void SetUnitForPowerData(DataTable data)
    {
        // Unit columns hold sbyte values; a cell of another integer type makes the unboxing cast
        // throw.
        sbyte unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForPower];
        TempData.SetUnitForPower(unit);
    }

    private void SetActivePowerData(DataTable data)
    {
        ulong power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActivePower];
        TempData.ActivePowerConsumption.Value = power;
        TempData.ResetEnabled.Value = 0 != 0;
    }

    private void SetUnitForEnergyData(DataTable data)
    {
        sbyte unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForEnergy];
        // The resettable energy unit is read from its own column and may differ from this one.
        TempData.SetUnitForEnergy(unit);
    }

    private void SetUnitForEnergyResettableData(DataTable data)
    {
        sbyte unit = (sbyte)data.Rows[0][FeatureSet.EnergyMeter.UnitForEnergyResettable];
        TempData.SetUnitForEnergyResettable(unit);
    }

    private void SetApparentEnergyData(DataTable data)
    {
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentEnergy];
        // Clears ResetEnabled just as active energy does.
        TempData.ApparentEnergyConsumption.Value = energy;
        TempData.ResetEnabled.Value = 0 != 0;
    }

    private void SetApparentEnergyResettableData(DataTable data)
    {
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentEnergyResettable];
        // Stored without touching ResetEnabled, like the active resettable counter.
        TempData.ApparentEnergyResettableConsumption.Value = energy;
    }

    private void SetApparentPowerData(DataTable data)
    {
        ulong power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ApparentPower];
        TempData.ApparentPowerConsumption.Value = power;
        TempData.ResetEnabled.Value = 0 != 0;
    }

    private void SetActiveEnergyLoadsideData(DataTable data)
    {
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyLoadside];
        // The load-side total clears ResetEnabled, while its resettable twin below does not.
        TempData.ActiveEnergyLoadsideConsumption.Value = energy;
        TempData.ResetEnabled.Value = 0 != 0;
    }

    private void SetActiveEnergyLoadsideResettableData(DataTable data)
    {
        ulong energy = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActiveEnergyLoadsideResettable];
        TempData.ActiveEnergyLoadsideResettableConsumption.Value = energy;
    }

    private void SetActivePowerLoadsideData(DataTable data)
    {
        ulong power = (ulong)data.Rows[0][FeatureSet.EnergyMeter.ActivePowerLoadside];
        TempData.ActivePowerLoadsideConsumption.Value = power;
        // This is the last setter called in HandleValuesData, so after a Values receipt
        // ResetEnabled in TempData is false.
        TempData.ResetEnabled.Value = 0 != 0;
    }
    #endregion
}
