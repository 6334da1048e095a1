/*
 * Moves OEM traceability values between three places: a stored feature-data record, a view model,
 * and a device script. SetFeatureData converts an incoming record to the model's version, checks
 * that the required items are present, and copies them into a clone of the live model.
 * GetFeatureData does the reverse, building one single-row table per item from the live model.
 * WriteConfiguration queues device writes from the live model, while ReadConfiguration queues
 * reads whose results arrive through HandleFeatureDataReceived into the temporary model. The
 * additional info field always passes through a codec that FieldCodecFactory picks from the format
 * identifier, so that identifier must be set before the additional info is imported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureOemTraceability;
using Utility;
using FeatureGenerics.Interfaces;

internal class OemTraceabilityDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Typed view of the base Model. It holds the live values that cloning, saving and device
    /// writes read from.
    /// </summary>
    private OemTraceabilityViewModelData ModelData
    {
        get { return (OemTraceabilityViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of the base TempModel. Device read results are written into it by
    /// HandleFeatureDataReceived, not into the live model.
    /// </summary>
    private OemTraceabilityViewModelData TempModelData
    {
        get { return (OemTraceabilityViewModelData)TempModel; }
    }

    /// <summary>
    /// Creates a new instance of the OemTraceabilityDataHandler class.
    /// </summary>
    /// <param name="viewModel">The OemTraceability viewmodel.</param>
    public OemTraceabilityDataHandler(OemTraceabilityViewModel viewModel)
        : base(viewModel, FeatureSet.OemTraceability)
    {
    }

    /// <summary>
    /// Checks whether the model is currently in a valid state (meaning that saving the data 
    /// is allowed and no further user input is required).
    /// </summary>
    /// <returns>A bool that indicated whether the featuredata is valid or not.</returns>
    public bool IsDataValidForSaving()
    {
        // Returns whatever the last Validate call left on the live model; nothing is recomputed
        // here.
        return Model.IsValid;
    }

    /// <summary>
    /// Sets a featuredata object to the viewmodel, creating a new model in the process.
    /// </summary>
    /// <param name="data">The featuredata object that contains all data that needs to be set.</param>
    /// <param name="allowLoadingEnabled">Specifies whether it's allowed to load the 'enabled' value or not.</param>
    /// <param name="allowLoadingConfiguration">Specifies whether it's allowed to load the 'configuration' values or not.</param>
    /// <returns>The created OemTraceabilityViewModelData instance with the new values, or null when something went wrong.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The incoming data is converted in place to the live model's version before any item is
        // read, so the row lookups below assume the current layout.
        int version = Model.FeatureVersion;
        IFeatureConversion converter = new FeatureConverter();

        if (converter.ConversionPossible(data, version))
        {
            List<string> messages = new List<string>();
            try
            {
                converter.ConvertData(data, version, messages);
            }
            catch (Exception)
            {
                // Any exception during conversion is reported as invalid loaded data and ends the
                // load with null, leaving the live model untouched.
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                return null;
            }
        }
        else
        {
            // No conversion path exists, so the message reports the incoming record's ID and
            // version rather than the model's.
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion));
            return null;
        }

        // These four items are required; if any key is absent, an error is reported and null is
        // returned.
        if (!data.ItemData.ContainsKey(FeatureSet.OemTraceability.OemGtin)
            || !data.ItemData.ContainsKey(FeatureSet.OemTraceability.OemIdentificationNumber)
            || !data.ItemData.ContainsKey(FeatureSet.OemTraceability.AdditionalInfo)
            || !data.ItemData.ContainsKey(FeatureSet.OemTraceability.FormatIdentifier))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        // Work on a clone so that a load that fails halfway through discards its partial values
        // instead of leaving them in the live model.
        OemTraceabilityViewModelData result = (OemTraceabilityViewModelData)ModelData.Clone();

        // When configuration loading is not allowed, the clone is returned with the live values
        // and only gets validated.
        if (allowLoadingConfiguration)
        {
            FeatureItemData gtinData = data.ItemData[FeatureSet.OemTraceability.OemGtin];
            // Only row 0 of each item table is read. A DBNull GTIN aborts with null without
            // raising an error message, and the same applies to the identification number and
            // additional info below.
            if (gtinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemGtin] == DBNull.Value)
            {
                result = null;
                return result;
            }
            result.Gtin.Value = (string)gtinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemGtin];

            FeatureItemData oinData = data.ItemData[FeatureSet.OemTraceability.OemIdentificationNumber];
            if (oinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemIdentificationNumber] == DBNull.Value)
            {
                result = null;
                return result;
            }
            result.IdentificationNumber.Value = (string)oinData.FeatureData.Rows[0][FeatureSet.OemTraceability.OemIdentificationNumber];

            FeatureItemData formatIdentifierData = data.ItemData[FeatureSet.OemTraceability.FormatIdentifier];
            // Unboxing to ushort needs the cell to hold a boxed ushort exactly; any other integer
            // type throws InvalidCastException here.
            result.FormatIdentifier.Value = (ushort)formatIdentifierData.FeatureData.Rows[0][FeatureSet.OemTraceability.FormatIdentifier];

            FeatureItemData dynamicDateData = data.ItemData[FeatureSet.OemTraceability.UseDynamicDateIndicator];
            result.UseDynamicDateIndicator.Value = (bool)dynamicDateData.FeatureData.Rows[0][FeatureSet.OemTraceability.UseDynamicDateIndicator];

            FeatureItemData additionalInfoData = data.ItemData[FeatureSet.OemTraceability.AdditionalInfo];
            if (additionalInfoData.FeatureData.Rows[0][FeatureSet.OemTraceability.AdditionalInfo] == DBNull.Value)
            {
                result = null;
                return result;
            }
            // The format identifier is assigned above before the codec is chosen from it. The
            // format 0 codec turns the text into ASCII bytes, trims NUL characters, and sets the
            // format back to 0.
            FieldCodecFactory.CreateCodec(result.FormatIdentifier.Value).ImportText((string)additionalInfoData.FeatureData.Rows[0][FeatureSet.OemTraceability.AdditionalInfo], result);

            // The capability flag is checked on the live model, which the clone was copied from.
            if (ModelData.HasUseDeviceUid)
            {
                FeatureItemData deviceUidData = data.ItemData[FeatureSet.OemTraceability.UseDeviceUid];
                result.UseDeviceUid.Value = (bool)deviceUidData.FeatureData.Rows[0][FeatureSet.OemTraceability.UseDeviceUid];
            }
        }

        // Validate sets the clone's validity so the caller can inspect it; an invalid result is
        // still returned rather than null.
        result.Validate();

        return result;
    }
    /// <summary>
    /// Check if the additional info is valid. Valid characters are the regex "[!\d-_.~]".
    /// </summary>
    /// <param name="additionalInfo">The additional info to check.</param>
    /// <returns>True if the additional info is valid or not.</returns>
    public bool IsAdditionalInfoValid(string additionalInfo)
    {
        // An empty string is accepted without running the regex. A null input is not equal to
        // Empty, so it reaches Regex.IsMatch, which throws ArgumentNullException for null.
        if (additionalInfo != string.Empty)
        {
            // Anchored with ^ and $ and using *, so every character must belong to the class.
            return Regex.IsMatch(additionalInfo, @"^[!\d-_.~]*$");
        }
        return true;
    }

    /// <summary>
    /// Gets a featuredata object to contain the requested data.
    /// </summary>
    /// <param name="allowSaving">Specifies whether the data items are added to the featuredata object.</param>
    /// <returns>A featuredata object containing all data requested.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData result = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // For an invalid model the error is reported and the returned record carries only the ID,
        // extension and version, with no items. The same empty record is returned without an error
        // when allowSaving is false.
        if (!ModelData.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string errorSupplement = null;

            InvokeErrorMessage(errorMessage, errorSupplement);
        }
        else if (allowSaving)
        {
            // Each item becomes its own table named after the item key, with one column of that
            // same name and one row. SetFeatureData reads back exactly this layout, using row 0
            // and the item-key column.
            DataTable oemGtinDataTable = new DataTable(FeatureSet.OemTraceability.OemGtin);
            oemGtinDataTable.Columns.Add(FeatureSet.OemTraceability.OemGtin, typeof(string));
            oemGtinDataTable.Rows.Add(ModelData.Gtin.Value);
            FeatureItemData oemGtinData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.OemGtin, FeatureData = oemGtinDataTable };
            result.ItemData.Add(oemGtinData.ItemName, oemGtinData);

            DataTable oemIdentificationNumberDataTable = new DataTable(FeatureSet.OemTraceability.OemIdentificationNumber);
            oemIdentificationNumberDataTable.Columns.Add(FeatureSet.OemTraceability.OemIdentificationNumber, typeof(string));
            oemIdentificationNumberDataTable.Rows.Add(ModelData.IdentificationNumber.Value);
            FeatureItemData oemIdentificationNumberData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.OemIdentificationNumber, FeatureData = oemIdentificationNumberDataTable };
            result.ItemData.Add(oemIdentificationNumberData.ItemName, oemIdentificationNumberData);

            DataTable additionalInfoTypeDataTable = new DataTable(FeatureSet.OemTraceability.FormatIdentifier);
            additionalInfoTypeDataTable.Columns.Add(FeatureSet.OemTraceability.FormatIdentifier, typeof(ushort));
            additionalInfoTypeDataTable.Rows.Add(ModelData.FormatIdentifier.Value);
            FeatureItemData additionalInfoTypeData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.FormatIdentifier, FeatureData = additionalInfoTypeDataTable };
            result.ItemData.Add(additionalInfoTypeData.ItemName, additionalInfoTypeData);

            DataTable additionalInfoDataTable = new DataTable(FeatureSet.OemTraceability.AdditionalInfo);
            additionalInfoDataTable.Columns.Add(FeatureSet.OemTraceability.AdditionalInfo, typeof(string));

            // The stored text comes from the codec for the current format, so loading it later
            // with the same format identifier feeds ImportText the form ExportText produced.
            additionalInfoDataTable.Rows.Add(
                FieldCodecFactory.CreateCodec(ModelData.FormatIdentifier.Value)
                                 .ExportText(ModelData));

            FeatureItemData additionalInfoData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.AdditionalInfo, FeatureData = additionalInfoDataTable };
            result.ItemData.Add(additionalInfoData.ItemName, additionalInfoData);

            // Written only when the model supports it, which matches the conditional read in
            // SetFeatureData.
            if (ModelData.HasUseDeviceUid)
            {
                DataTable useDeviceUidTable = new DataTable(FeatureSet.OemTraceability.UseDeviceUid);
                useDeviceUidTable.Columns.Add(FeatureSet.OemTraceability.UseDeviceUid, typeof(bool));
                useDeviceUidTable.Rows.Add(ModelData.UseDeviceUid.Value);
                FeatureItemData useDeviceUidData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.UseDeviceUid, FeatureData = useDeviceUidTable };
                result.ItemData.Add(useDeviceUidData.ItemName, useDeviceUidData);
            }

            DataTable useDynamicDateDataTable = new DataTable(FeatureSet.OemTraceability.UseDynamicDateIndicator);
            useDynamicDateDataTable.Columns.Add(FeatureSet.OemTraceability.UseDynamicDateIndicator, typeof(bool));
            useDynamicDateDataTable.Rows.Add(ModelData.UseDynamicDateIndicator.Value);
            FeatureItemData useDynamicDateData = new FeatureItemData() { ItemName = FeatureSet.OemTraceability.UseDynamicDateIndicator, FeatureData = useDynamicDateDataTable };
            result.ItemData.Add(useDynamicDateData.ItemName, useDynamicDateData);
        }

        return result;
    }

    /// <summary>
    /// Reads all data from the script that is needed for this feature.
    /// </summary>
    public override void ReadConfiguration()
    {
        // Each call queues a script operation tagged with an item name, and its result later comes
        // back under that name to HandleFeatureDataReceived. The format identifier is queued ahead
        // of the additional info because decoding the additional info reads
        // TempModelData.FormatIdentifier.
        OemTraceabilityFeature script = (OemTraceabilityFeature)Script;
        ExecuteReadWriteFunction(() => { script.QueueResetOemGtin(ReadNode); }, FeatureSet.OemTraceability.OemGtin);
        ExecuteReadWriteFunction(() => { script.QueueResetOemIdentificationNumber(ReadNode); }, FeatureSet.OemTraceability.OemIdentificationNumber);
        ExecuteReadWriteFunction(() => { script.QueueResetFormatIdentifier(ReadNode); }, FeatureSet.OemTraceability.FormatIdentifier);
        ExecuteReadWriteFunction(() => { script.QueueReadAdditionalInfo(ReadNode); }, FeatureSet.OemTraceability.AdditionalInfo);
        if (TempModelData.HasUseDeviceUid)
        {
            // The script is cast to OemMemoryTag only on this branch, when the temporary model
            // supports the device UID.
            ExecuteReadWriteFunction(() => { ((OemMemoryTag)script).QueueUseDeviceUidRead(ReadNode); }, FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    /// <summary>
    /// Saves all data to the script that is needed for this feature.
    /// </summary>
    public override void WriteConfiguration()
    {
        OemTraceabilityFeature script = (OemTraceabilityFeature)Script;
        ExecuteReadWriteFunction(() => { script.QueueWriteOemGtin(ModelData.Gtin.Value, WriteNode); }, FeatureSet.OemTraceability.OemGtin);
        ExecuteReadWriteFunction(() => { script.QueueWriteOemIdentificationNumber(ModelData.IdentificationNumber.Value, WriteNode); }, FeatureSet.OemTraceability.OemIdentificationNumber);
        ExecuteReadWriteFunction(() => { script.QueueWriteFormatIdentifier(ModelData.FormatIdentifier.Value, WriteNode); }, FeatureSet.OemTraceability.FormatIdentifier);
        // The codec is picked from the live model's format, and the bytes come from the live
        // model.
        ExecuteReadWriteFunction(() =>
        {
            // For format 0, ExportBytes pads the text with NUL characters to AdditionalInfoLength.
            // For example, "AB" with a length of 5 becomes the bytes A, B, 0, 0, 0.
            script.QueueWriteAdditionalInfo(
                FieldCodecFactory.CreateCodec(ModelData.FormatIdentifier.Value).ExportBytes(ModelData),
                WriteNode);
        }, FeatureSet.OemTraceability.AdditionalInfo);
        if (ModelData.HasUseDeviceUid)
        {
            ExecuteReadWriteFunction(() => { ((OemMemoryTag)script).QueueUseDeviceUidWrite(ModelData.UseDeviceUid.Value, WriteNode); }, FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    /// <summary>
    /// Dispatches on the item name and reads only row 0 of the script's result table. Names not
    /// listed here are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable resultData = Script.GetData(featureName);

        if (featureName == FeatureSet.OemTraceability.OemGtin)
        {
            TempModelData.Gtin.Value = resultData.Rows[0].Field<string>(FeatureSet.OemTraceability.OemGtin);
        }
        else if (featureName == FeatureSet.OemTraceability.OemIdentificationNumber)
        {
            TempModelData.IdentificationNumber.Value = resultData.Rows[0].Field<string>(FeatureSet.OemTraceability.OemIdentificationNumber);
        }
        else if (featureName == FeatureSet.OemTraceability.FormatIdentifier)
        {
            // Field<ushort> expects the column to hold a ushort. This value must arrive before the
            // additional info result, because that result is decoded with the codec for this
            // format.
            TempModelData.FormatIdentifier.Value = resultData.Rows[0].Field<ushort>(FeatureSet.OemTraceability.FormatIdentifier);
        }
        else if (featureName == FeatureSet.OemTraceability.AdditionalInfo)
        {
            // Decodes the raw device bytes with the codec for the format already stored. With
            // format 0, padded bytes A, B, 0, 0, 0 become "AB", and the format identifier is set
            // to 0.
            FieldCodecFactory.CreateCodec(TempModelData.FormatIdentifier.Value).ImportBytes(resultData.Rows[0].Field<byte[]>(FeatureSet.OemTraceability.AdditionalInfo), TempModelData);
        }
        else if (featureName == FeatureSet.OemTraceability.UseDeviceUid)
        {
            TempModelData.UseDeviceUid.Value = resultData.Rows[0].Field<bool>(FeatureSet.OemTraceability.UseDeviceUid);
        }
    }

    /// <summary>
    /// UseOemBank is switched on only when the live model supports the device UID and the script is
    /// an OemMemoryTag; otherwise the script is left as it is.
    /// </summary>
    protected override void SetAdditionalScriptRequirements()
    {
        if (ModelData.HasUseDeviceUid)
        {
            if (Script is OemMemoryTag script)
            {
                script.UseOemBank = true;
            }
        }
    }
}
