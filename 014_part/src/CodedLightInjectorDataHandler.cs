/*
 * Moves the coded light injector settings between a view model, saved feature records and a device
 * script. GetFeatureData packs each setting of a valid Model into its own one-row DataTable keyed
 * by item name. SetFeatureData converts a loaded record to the current version, checks its items
 * and copies them into a clone of Model. ReadEnabled and ReadConfiguration ask the script for each
 * item through ExecuteReadWriteFunction, and HandleFeatureDataReceived copies each answer, by item
 * name, into TempModel. WriteEnabled and WriteConfiguration send Model values to the script, and
 * the configuration ends with a Crc item that this class neither saves nor reads back.
 */
using FeatureCodedLightInjector;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics.Interfaces;

class CodedLightInjectorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor
    /// <summary>
    /// Binds the handler to the given view model and to the CodedLightInjector feature set.
    /// FeatureId, Model, TempModel, Script and ExecuteReadWriteFunction used below are base
    /// members.
    /// </summary>
    public CodedLightInjectorDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.CodedLightInjector)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Typed view of the base Model. The cast throws InvalidCastException if the base holds any
    /// other model type, so every method here assumes a CodedLightInjectorViewModelData.
    /// </summary>
    private CodedLightInjectorViewModelData Model
    {
        get
        {
            return (CodedLightInjectorViewModelData)base.Model;
        }
    }

    /// <summary>
    /// Typed view of the base TempModel. HandleFeatureDataReceived fills this object with values
    /// read from the device, apart from Model.
    /// </summary>
    private CodedLightInjectorViewModelData TempModel
    {
        get { return (CodedLightInjectorViewModelData)base.TempModel; }
    }
    #endregion

    #region Data to file operations
    /// <summary>
    /// Saving is allowed exactly when the model reports itself valid, which is the same check
    /// GetFeatureData applies.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Builds a record that always carries the feature id, extension and version, but carries items
    /// only when Model is valid and allowSaving is true. With an invalid model an error is raised
    /// and the record comes back with no items. With allowSaving false it also comes back empty,
    /// but with no error.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(base.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
       
        if (!Model.IsValid)
        {
            string message = FeatureGenericStrings.DataHandler_Error_InvalidValuesEntered;
            base.InvokeErrorMessage(message, null);
            return featureData;
        }
        else if (allowSaving)
        {
            // Each item follows one pattern: a table named after the item, one column of that name
            // with a fixed type, and one row holding the value, wrapped in a FeatureItemData under
            // the same name. SetFeatureData reads Rows[0] of the column with this name, so names
            // and column types here must match the casts there.
            var useCrcDataTable = new DataTable(FeatureSet.CodedLightInjector.UseCrc);
            useCrcDataTable.Columns.Add(FeatureSet.CodedLightInjector.UseCrc, typeof(bool));
            useCrcDataTable.Rows.Add(Model.UseCrc.Value);
            var useCrcData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.UseCrc , FeatureData = useCrcDataTable };
            featureData.ItemData.Add(useCrcData.ItemName, useCrcData);

            var crcPreloadValueDataTable = new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue);
            // The byte column type matters on load. SetFeatureData unboxes with (byte), which
            // throws InvalidCastException unless the stored object is exactly a byte.
            crcPreloadValueDataTable.Columns.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(byte));
            crcPreloadValueDataTable.Rows.Add(Model.CrcPreloadValue.Value);
            var crcPreloadValueData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.CrcPreloadValue, FeatureData = crcPreloadValueDataTable };
            featureData.ItemData.Add(crcPreloadValueData.ItemName, crcPreloadValueData);

            var imiDataTable = new DataTable(FeatureSet.CodedLightInjector.Imi);
            imiDataTable.Columns.Add(FeatureSet.CodedLightInjector.Imi, typeof(byte));
            imiDataTable.Rows.Add(Model.Imi.Value);
            var imiData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Imi, FeatureData = imiDataTable };
            featureData.ItemData.Add(imiData.ItemName, imiData);

            var ipiDataTable = new DataTable(FeatureSet.CodedLightInjector.Ipi);
            ipiDataTable.Columns.Add(FeatureSet.CodedLightInjector.Ipi, typeof(byte));
            ipiDataTable.Rows.Add(Model.Ipi.Value);
            var ipiData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Ipi, FeatureData = ipiDataTable };
            featureData.ItemData.Add(ipiData.ItemName, ipiData);

            var useRandomDataDataTable = new DataTable(FeatureSet.CodedLightInjector.UseRandomData);
            useRandomDataDataTable.Columns.Add(FeatureSet.CodedLightInjector.UseRandomData, typeof(bool));
            useRandomDataDataTable.Rows.Add(Model.UseRandomData.Value);
            var useRandomData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.UseRandomData, FeatureData = useRandomDataDataTable };
            featureData.ItemData.Add(useRandomData.ItemName, useRandomData);

            // The enabled item is stored only when the model has one. The load path reads this
            // item only when the record contains it.
            if (Model.HasEnabled)
            {
                var enabledDataTable = new DataTable(FeatureSet.CodedLightInjector.Enabled);
                enabledDataTable.Columns.Add(FeatureSet.CodedLightInjector.Enabled, typeof(bool));
                enabledDataTable.Rows.Add(Model.FeatureEnabled);
                var enabledData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.Enabled, FeatureData = enabledDataTable };
                featureData.ItemData.Add(enabledData.ItemName, enabledData);
            }

            var symbolRateDataTable = new DataTable(FeatureSet.CodedLightInjector.SymbolRate);
            // SymbolRate is the only ushort item. Both the (ushort) cast in SetFeatureData and
            // Field<ushort> in HandleFeatureDataReceived rely on this type.
            symbolRateDataTable.Columns.Add(FeatureSet.CodedLightInjector.SymbolRate, typeof(ushort));
            symbolRateDataTable.Rows.Add(Model.SymbolRate.Value);
            var symbolRateData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.SymbolRate, FeatureData = symbolRateDataTable };
            featureData.ItemData.Add(symbolRateData.ItemName, symbolRateData);

            var modulationDepthDataTable = new DataTable(FeatureSet.CodedLightInjector.ModulationDepth);
            modulationDepthDataTable.Columns.Add(FeatureSet.CodedLightInjector.ModulationDepth, typeof(byte));
            modulationDepthDataTable.Rows.Add(Model.ModulationDepth.Value);
            var modulationDepthData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.ModulationDepth, FeatureData = modulationDepthDataTable };
            featureData.ItemData.Add(modulationDepthData.ItemName, modulationDepthData);

            var absRelDataTable = new DataTable(FeatureSet.CodedLightInjector.AbsRel);
            absRelDataTable.Columns.Add(FeatureSet.CodedLightInjector.AbsRel, typeof(byte));
            absRelDataTable.Rows.Add(Model.AbsRel.Value);
            var absRelData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.AbsRel, FeatureData = absRelDataTable };
            featureData.ItemData.Add(absRelData.ItemName, absRelData);

            var dataLengthDataTable = new DataTable(FeatureSet.CodedLightInjector.DataLength);
            dataLengthDataTable.Columns.Add(FeatureSet.CodedLightInjector.DataLength, typeof(byte));
            dataLengthDataTable.Rows.Add(Model.DataLength.Value);
            var dataLengthData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.DataLength, FeatureData = dataLengthDataTable };
            featureData.ItemData.Add(dataLengthData.ItemName, dataLengthData);

            var codedLightDataDataTable = new DataTable(FeatureSet.CodedLightInjector.CodedLightData);
            // CodedLightData is kept as a string column, unlike the numeric and boolean items.
            codedLightDataDataTable.Columns.Add(FeatureSet.CodedLightInjector.CodedLightData, typeof(string));
            codedLightDataDataTable.Rows.Add(Model.CodedLightData.Value);
            var codedLightData = new FeatureItemData { ItemName = FeatureSet.CodedLightInjector.CodedLightData, FeatureData = codedLightDataDataTable };
            featureData.ItemData.Add(codedLightData.ItemName, codedLightData);
        }
        // Reached both after the items are added and when allowSaving is false; in the second case
        // the record has no items.
        return featureData;
    }

    /// <summary>
    /// Returns a new model built from a loaded record. It returns null after raising an error when
    /// the record cannot be converted, fails during conversion or lacks a required item. The flags
    /// choose which parts are taken from the record; parts not loaded keep the values of the object
    /// returned by Model.Clone().
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The current model's version is the target that the loaded record is converted to.
        int version = Model.FeatureVersion;

        IFeatureConversion conversion = new CodedLightConverter();
        // ConversionPossible decides for this record and target version. When it answers false,
        // the error names the record's own id and version.
        if (conversion.ConversionPossible(data, version))
        {
            var messages = new List<string>();

            try
            {
                // Conversion is given data itself, and every later check and read uses that same
                // object.
                conversion.ConvertData(data, version, messages);
            }
            catch (Exception)
            {
                // Any exception from conversion becomes this error and a null result, so a record
                // that fails to convert never reaches the item reads.
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }

        if (!IsLoadedDataValid(data))
        {
            // Unlike the conversion errors above, this message names the handler's FeatureId
            // rather than the record's.
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, base.FeatureId), null);
            return null;
        }

        // All loaded values are set on the object returned by Clone, and that object is what the
        // caller receives.
        var loadedOrDefaultModel = Model.Clone() as CodedLightInjectorViewModelData;

        // Besides the presence check, allowLoadingEnabled must be true. Otherwise the enabled
        // state of the clone is left as cloned.
        if (allowLoadingEnabled && data.ItemData.ContainsKey(FeatureSet.CodedLightInjector.Enabled))
        {
            var enabledData = data.ItemData[FeatureSet.CodedLightInjector.Enabled];
            // Only the first row is read, and the cast is an unboxing, so the stored value must be
            // a bool.
            loadedOrDefaultModel.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Enabled];
        }

        if (allowLoadingConfiguration)
        {
            // These lookups have no presence check because IsLoadedDataValid has already confirmed
            // every configuration item. They sit outside the try block, so a failing cast here
            // propagates to the caller instead of producing null.
            var useCrcData = data.ItemData[FeatureSet.CodedLightInjector.UseCrc];
            loadedOrDefaultModel.UseCrc.Value = (bool)useCrcData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseCrc];

            var crcPreloadValueData = data.ItemData[FeatureSet.CodedLightInjector.CrcPreloadValue];
            loadedOrDefaultModel.CrcPreloadValue.Value = (byte)crcPreloadValueData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CrcPreloadValue];

            var imiData = data.ItemData[FeatureSet.CodedLightInjector.Imi];
            loadedOrDefaultModel.Imi.Value = (byte)imiData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Imi];

            var ipiData = data.ItemData[FeatureSet.CodedLightInjector.Ipi];
            loadedOrDefaultModel.Ipi.Value = (byte)ipiData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Ipi];

            var useRandomDataData = data.ItemData[FeatureSet.CodedLightInjector.UseRandomData];
            loadedOrDefaultModel.UseRandomData.Value = (bool)useRandomDataData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseRandomData];

            var symbolRateData = data.ItemData[FeatureSet.CodedLightInjector.SymbolRate];
            loadedOrDefaultModel.SymbolRate.Value = (ushort)symbolRateData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.SymbolRate];

            var modulationDepthData = data.ItemData[FeatureSet.CodedLightInjector.ModulationDepth];
            loadedOrDefaultModel.ModulationDepth.Value = (byte)modulationDepthData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.ModulationDepth];

            var absRelData = data.ItemData[FeatureSet.CodedLightInjector.AbsRel];
            loadedOrDefaultModel.AbsRel.Value = (byte)absRelData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.AbsRel];

            var dataLengthData = data.ItemData[FeatureSet.CodedLightInjector.DataLength];
            loadedOrDefaultModel.DataLength.Value = (byte)dataLengthData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.DataLength];

            var codedLightDataData = data.ItemData[FeatureSet.CodedLightInjector.CodedLightData];
            loadedOrDefaultModel.CodedLightData.Value = (string)codedLightDataData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CodedLightData];
        }

        // Validate is called on every successful path, even when both flags are false and nothing
        // was changed.
        loadedOrDefaultModel.Validate();
        return loadedOrDefaultModel;
    }

    public override void ReadEnabled()
    {
        // Only the enabled item is requested, and HandleFeatureDataReceived has a branch for this
        // same name.
        base.ExecuteReadWriteFunction(ReadEnabledValue, FeatureSet.CodedLightInjector.Enabled); ;
    }

    /// <summary>
    /// Requests every configuration item in a fixed order, one ExecuteReadWriteFunction call per
    /// item. Each call is tagged with the item name that HandleFeatureDataReceived matches on, and
    /// Crc is not requested.
    /// </summary>
    public override void ReadConfiguration()
    {
        base.ExecuteReadWriteFunction(ReadUseCrc, FeatureSet.CodedLightInjector.UseCrc);
        base.ExecuteReadWriteFunction(ReadCrcPreloadValue, FeatureSet.CodedLightInjector.CrcPreloadValue);
        base.ExecuteReadWriteFunction(ReadImi, FeatureSet.CodedLightInjector.Imi);
        base.ExecuteReadWriteFunction(ReadIpi, FeatureSet.CodedLightInjector.Ipi);
        base.ExecuteReadWriteFunction(ReadUseRandomData, FeatureSet.CodedLightInjector.UseRandomData);
        base.ExecuteReadWriteFunction(ReadSymbolsPerSec, FeatureSet.CodedLightInjector.SymbolRate);
        base.ExecuteReadWriteFunction(ReadModulationDepth, FeatureSet.CodedLightInjector.ModulationDepth);
        base.ExecuteReadWriteFunction(ReadAbsRel, FeatureSet.CodedLightInjector.AbsRel);
        base.ExecuteReadWriteFunction(ReadDataLength, FeatureSet.CodedLightInjector.DataLength);
        base.ExecuteReadWriteFunction(ReadCodedLightData, FeatureSet.CodedLightInjector.CodedLightData);
    }        
    #endregion

    #region File/data operations, Read/Write related
    /// <summary>
    /// Each Read helper asks the script for one item and passes the base ReadNode. They take no
    /// arguments, so they can be passed as method groups where the write methods pass an Action.
    /// </summary>
    private void ReadEnabledValue()
    {
        ((CodedLightInjectorScript)Script).RequestEnabled(ReadNode);
    }

    private void ReadUseCrc()
    {
        ((CodedLightInjectorScript)Script).RequestUseCrc(ReadNode);
    }

    private void ReadCrcPreloadValue()
    {
        ((CodedLightInjectorScript)Script).RequestCrcPreloadValue(ReadNode);
    }

    private void ReadImi()
    {
        ((CodedLightInjectorScript)Script).RequestImi(ReadNode);
    }

    private void ReadIpi()
    {
        ((CodedLightInjectorScript)Script).RequestIpi(ReadNode);
    }

    private void ReadUseRandomData()
    {
        ((CodedLightInjectorScript)Script).RequestUseRandomData(ReadNode);
    }

    private void ReadDataLength()
    {
        ((CodedLightInjectorScript)Script).RequestDataLength(ReadNode);
    }

    private void ReadSymbolsPerSec()
    {
        ((CodedLightInjectorScript)Script).RequestSymbolRate(ReadNode);
    }

    private void ReadModulationDepth()
    {
        ((CodedLightInjectorScript)Script).RequestModulationDepth(ReadNode);
    }

    private void ReadAbsRel()
    {
        ((CodedLightInjectorScript)Script).RequestAbsRel(ReadNode);
    }

    private void ReadCodedLightData()
    {
        ((CodedLightInjectorScript)Script).RequestCodedLightData(ReadNode);
    }

    /// <summary>
    /// Writes Model.FeatureEnabled through the script. Unlike WriteConfiguration, it first calls
    /// script.Initialize(), outside ExecuteReadWriteFunction.
    /// </summary>
    public override void WriteEnabled()
    {
        var script = (CodedLightInjectorScript)Script;
        script.Initialize();
        // The lambda reads Model.FeatureEnabled when it runs, not when it is created, so the value
        // current at execution is the one written.
        Action action = () => { script.SetEnabled(Model.FeatureEnabled, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.Enabled);
    }

    /// <summary>
    /// Sends each configuration item from Model in the same order as ReadConfiguration, then a
    /// final SetCrc. Each step is wrapped by ExecuteReadWriteFunction under its item name.
    /// </summary>
    public override void WriteConfiguration()
    {
        var script = (CodedLightInjectorScript)Script;

        // action is reassigned for each item. Each ExecuteReadWriteFunction call receives the
        // delegate current at that point, and every lambda reads its Model value only when
        // invoked.
        Action action = () => { script.SetUseCrc(Model.UseCrc.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.UseCrc);

        action = () => { script.SetCrcPreloadValue((byte)Model.CrcPreloadValue.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.CrcPreloadValue);

        action = () => { script.SetImi((byte)Model.Imi.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.Imi);

        action = () => { script.SetIpi(Model.Ipi.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.Ipi);

        action = () => { script.SetUseRandomData(Model.UseRandomData.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.UseRandomData);

        action = () => { script.SetSymbolRate(Model.SymbolRate.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.SymbolRate);

        action = () => { script.SetModulationDepth(Model.ModulationDepth.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.ModulationDepth);

        action = () => { script.SetAbsRel(Model.AbsRel.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.AbsRel);

        action = () => { script.SetDataLength(Model.DataLength.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.DataLength);

        action = () => { script.SetCodedLightData(Model.CodedLightData.Value, WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.CodedLightData);

        // SetCrc takes no model value, only WriteNode, and is issued after every other
        // configuration item.
        action = () => { script.SetCrc(WriteNode); };
        ExecuteReadWriteFunction(action, FeatureSet.CodedLightInjector.Crc);
    }

    /// <summary>
    /// Copies a value the script returned for featureName into TempModel, not Model. Only the first
    /// row is read, and Field&lt;T&gt; throws InvalidCastException if the stored type differs from
    /// the one named here. Names with no branch, such as Crc, change nothing.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The branches below assume the table from GetData has at least one row; an empty table
        // makes Rows[0] throw.
        var featureData = base.Script.GetData(featureName);

        if (featureName == FeatureSet.CodedLightInjector.Enabled)
        {
            // Enabled writes the plain FeatureEnabled property, while the other items write the
            // Value of their model item.
            this.TempModel.FeatureEnabled = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.Enabled);
        }
        else if (featureName == FeatureSet.CodedLightInjector.UseCrc)
        {
            this.TempModel.UseCrc.Value = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseCrc);
        }
        else if (featureName == FeatureSet.CodedLightInjector.CrcPreloadValue)
        {
            this.TempModel.CrcPreloadValue.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.CrcPreloadValue);
        }
        else if (featureName == FeatureSet.CodedLightInjector.Imi)
        {
            this.TempModel.Imi.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Imi);
        }
        else if (featureName == FeatureSet.CodedLightInjector.Ipi)
        {
            this.TempModel.Ipi.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Ipi);
        }
        else if (featureName == FeatureSet.CodedLightInjector.UseRandomData)
        {
            this.TempModel.UseRandomData.Value = featureData.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseRandomData);
        }
        else if (featureName == FeatureSet.CodedLightInjector.SymbolRate)
        {
            this.TempModel.SymbolRate.Value = featureData.Rows[0].Field<ushort>(FeatureSet.CodedLightInjector.SymbolRate);
        }
        else if (featureName == FeatureSet.CodedLightInjector.DataLength)
        {
            this.TempModel.DataLength.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.DataLength);
        }
        else if (featureName == FeatureSet.CodedLightInjector.CodedLightData)
        {
            // For this string item, a DBNull cell yields null rather than an exception, unlike the
            // value-type branches.
            this.TempModel.CodedLightData.Value = featureData.Rows[0].Field<string>(FeatureSet.CodedLightInjector.CodedLightData);
        }
        else if (featureName == FeatureSet.CodedLightInjector.ModulationDepth)
        {
            this.TempModel.ModulationDepth.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.ModulationDepth);
        }
        else if (featureName == FeatureSet.CodedLightInjector.AbsRel)
        {
            this.TempModel.AbsRel.Value = featureData.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.AbsRel);
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// True only when every item that SetFeatureData reads is present, except the enabled item,
    /// which is saved only when the model has one. The Crc item is written to
    /// devices but is never stored, so it is not required here.
    /// </summary>
    private static bool IsLoadedDataValid(FeatureData data)
    {
        // Ten names besides Enabled must be present, matching the ten configuration items that
        // SetFeatureData reads.
        var loadedItems = new[]
        {
            FeatureSet.CodedLightInjector.AbsRel,
            FeatureSet.CodedLightInjector.CodedLightData,
            FeatureSet.CodedLightInjector.CrcPreloadValue,
            FeatureSet.CodedLightInjector.DataLength,
            FeatureSet.CodedLightInjector.Enabled,
            FeatureSet.CodedLightInjector.Imi,
            FeatureSet.CodedLightInjector.Ipi,
            FeatureSet.CodedLightInjector.ModulationDepth,
            FeatureSet.CodedLightInjector.SymbolRate,
            FeatureSet.CodedLightInjector.UseCrc,
            FeatureSet.CodedLightInjector.UseRandomData,
        };

        // All stops at the first missing item. For example, a record lacking only DataLength gives
        // false, and SetFeatureData then returns null with an error.
        return loadedItems.All(item => item == FeatureSet.CodedLightInjector.Enabled || data.ItemData.ContainsKey(item));
    }        
    #endregion
}
