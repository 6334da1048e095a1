/*
 * Moves the multi-channel CCT settings between the view model, a saved FeatureData container of
 * DataTables, and the device. GetFeatureData turns Model into three named tables, and
 * SetFeatureData checks and version-converts such a container, then copies it into a clone of
 * Model and returns that clone. ReadConfiguration and WriteConfiguration go through
 * ExecuteReadWriteFunction to the script. Device replies arrive in HandleFeatureDataReceived,
 * which fills TempModel, not Model. Writes send Model as a byte array built by GetValues, with
 * each 16-bit value sent high byte first.
 */
namespace FeatureCctMultiChannel
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Utility;

    using CommLayerInterface;

    using DeviceLayerInterface;

    using FeatureGenerics.ViewModel;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics;

    public class CctMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Constants

        /// <summary>
        /// Shifting right by 8 gives bits 8-15 of a value. With the low byte that makes two bytes
        /// per value, so any bits above 0xFFFF are dropped in GetValues.
        /// </summary>
        private const int FIRST_BYTE_SHIFT = 8;

        #endregion

        #region Private properties

        /// <summary>
        /// Data and TempData cast the base-class Model and TempModel to this feature's view model
        /// type; the cast throws if the model is of another type.
        /// </summary>
        private CctMultiChannelViewModelData Data
        {
            get
            {
                return ((CctMultiChannelViewModelData)this.Model);
            }
        }

        private CctMultiChannelViewModelData TempData
        {
            get
            {
                return ((CctMultiChannelViewModelData)this.TempModel);
            }
        }

        #endregion Private properties

        #region Constructor

        public CctMultiChannelDataHandler(FeatureViewModel viewModel)
            : base(viewModel, Utility.FeatureSet.CctMultiChannel)
        {
        }

        #endregion Constructor

        #region IDataHandler Members

        /// <summary>
        /// This method is called before a device specific write operation. It simply returns the result of <code>Model.IsValid</code>.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            return (this.Model.IsValid);
        }

        /// <summary>
        /// This method creates a <code>FeatureData</code> data container and fills up all different data items.
        /// </summary>
        /// <param name="allowSaving">If set to false the container is returned without any values.</param>
        /// <returns>Data container for various values.</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The container is built before the validity check, so the invalid path still returns
            // a container carrying the id and version, but no items.
            FeatureData featureData = new FeatureData(FeatureSet.CctMultiChannel.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

            if (!this.Data.IsValid)
            {
                this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
                return featureData;
            }

            // When saving is not allowed, the container goes back with no items and no error is
            // reported.
            if (allowSaving)
            {
                // Cct curve
                DataTable curvesRecords = new DataTable(FeatureSet.CctMultiChannel.CurveRecords);
                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.CurveValue, typeof(Int32));
                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.WarmPercentage, typeof(byte));
                curvesRecords.Columns.Add(FeatureSet.CctMultiChannel.ColdPercentage, typeof(byte));
                ((ContainerParameter<CctCurves>)(this.Data.CctCurves)).Parameters.ForEach(
                    delegate(CctCurves x)
                    {
                        // Rows follow the container's order, so row i is curve i. SetFeatureData
                        // and ParseCurves read them back by position (0 value, 1 warm, 2 cold),
                        // which relies on the column order above. Every curve in the container is
                        // saved, not only the active ones.
                        curvesRecords.Rows.Add(
                            x.CctCurveValueParameter.Value,
                            x.WarmPercentageParameter.Value,
                            x.ColdPercentageParameter.Value);
                    });

                FeatureItemData itemData3 = new FeatureItemData
                {
                    ItemName = FeatureSet.CctMultiChannel.CurveRecords,
                    FeatureData = curvesRecords,
                };

                // NumberOfActiveCurves
                DataTable numberOfCurvesDataTable = new DataTable(FeatureSet.CctMultiChannel.NumberOfCctCurves);
                numberOfCurvesDataTable.Columns.Add(FeatureSet.CctMultiChannel.NumberOfCctCurves, typeof(Int32));
                // The count table always holds one row, and readers take row 0.
                numberOfCurvesDataTable.Rows.Add(this.Data.NumberOfActiveCurves.Value);

                FeatureItemData itemData1 = new FeatureItemData()
                {
                    ItemName = FeatureSet.CctMultiChannel.NumberOfCctCurves,
                    FeatureData = numberOfCurvesDataTable
                };

                // DefaultValues
                DataTable defaultValues = new DataTable(FeatureSet.CctMultiChannel.DefaultValues);
                defaultValues.Columns.Add(FeatureSet.CctMultiChannel.MinCctValue, typeof(Int32));
                defaultValues.Columns.Add(FeatureSet.CctMultiChannel.MaxCctValue, typeof(Int32));
                defaultValues.Columns.Add(FeatureSet.CctMultiChannel.CctValue, typeof(Int32));
                defaultValues.Columns.Add(FeatureSet.CctMultiChannel.WarmEfficacy, typeof(byte));
                defaultValues.Columns.Add(FeatureSet.CctMultiChannel.ColdEfficacy, typeof(byte));
                defaultValues.Rows.Add(
                    this.Data.MinCctValue.Value,
                    this.Data.MaxCctValue.Value,
                    this.Data.CctValue.Value,
                    this.Data.WarmEfficacy.Value,
                    this.Data.ColdEfficacy.Value);

                FeatureItemData itemData2 = new FeatureItemData()
                {
                    ItemName = FeatureSet.CctMultiChannel.DefaultValues,
                    FeatureData = defaultValues
                };


                // The item names are dictionary keys, and Add throws on a duplicate key; each name
                // is added once here.
                featureData.ItemData.Add(itemData2.ItemName, itemData2);
                featureData.ItemData.Add(itemData1.ItemName, itemData1);
                featureData.ItemData.Add(itemData3.ItemName, itemData3);
            }

            return (featureData);
        }

        /// <summary>
        /// Reads the configuration of the current feature from device.
        /// </summary>
        public override void ReadConfiguration()
        {
            // The read is issued under the Values feature name, and HandleFeatureDataReceived only
            // acts on replies with that same name.
            this.ExecuteReadWriteFunction(this.ReadConfigFromDevice, FeatureSet.CctMultiChannel.Values);
        }

        /// <summary>
        /// This method writes the configuration of the current feature to the device.
        /// </summary>
        public override void WriteConfiguration()
        {
            this.ExecuteReadWriteFunction(this.WriteConfigToDevice, FeatureSet.CctMultiChannel.Values);
        }

        /// <summary>
        /// This method is called by the network layer when the device has returned some data.
        /// Converts the data stored inside the device into readable <code>DataTable</code>s.
        /// </summary>
        /// <param name="featureName">Returned feature.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Replies for any other feature name are ignored.
            if (featureName == FeatureSet.CctMultiChannel.Values)
            {
                DataTable numCurvesTable = this.Script.GetData(FeatureSet.CctMultiChannel.NumberOfCctCurves);
                DataTable defaultTable = this.Script.GetData(FeatureSet.CctMultiChannel.DefaultValues);
                DataTable curveRecordTable = this.Script.GetData(FeatureSet.CctMultiChannel.CurveRecords);

                // Only row 0 is read, so an empty table throws. Field<T> throws if the column's
                // stored type is not exactly int or byte.
                TempData.NumberOfActiveCurves.Value = numCurvesTable.Rows[0].Field<int>(FeatureSet.CctMultiChannel.NumberOfCctCurves);
                TempData.CctValue.Value = defaultTable.Rows[0].Field<int>(FeatureSet.CctMultiChannel.CctValue);
                TempData.MinCctValue.Value = defaultTable.Rows[0].Field<int>(FeatureSet.CctMultiChannel.MinCctValue);
                TempData.MaxCctValue.Value = defaultTable.Rows[0].Field<int>(FeatureSet.CctMultiChannel.MaxCctValue);
                TempData.ColdEfficacy.Value = defaultTable.Rows[0].Field<byte>(FeatureSet.CctMultiChannel.ColdEfficacy);
                TempData.WarmEfficacy.Value = defaultTable.Rows[0].Field<byte>(FeatureSet.CctMultiChannel.WarmEfficacy);

                // The loop runs over the device's row count, not the size of the curve container,
                // so a reply with more rows than curves goes past Parameters. Columns are read by
                // position.
                for (int i = 0; i < curveRecordTable.Rows.Count; i++)
                {
                    TempData.CctCurves.Parameters[i].CctCurveValueParameter.Value = (int)curveRecordTable.Rows[i][0];
                    TempData.CctCurves.Parameters[i].WarmPercentageParameter.Value = (byte)curveRecordTable.Rows[i][1];
                    TempData.CctCurves.Parameters[i].ColdPercentageParameter.Value = (byte)curveRecordTable.Rows[i][2];
                }
            }
        }

        /// <summary>
        /// This method creates a new ViewModel type containing all data to be used in by the GUI.
        /// </summary>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            FeatureItemData parameterData;
            int featureVersion;
            CctMultiChannelViewModelData tmpData;

            // All three items must be present, or loading fails with an error and null.
            if (!data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.DefaultValues) ||
                !data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.NumberOfCctCurves) ||
                !data.ItemData.ContainsKey(FeatureSet.CctMultiChannel.CurveRecords))
            {
                this.InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId),
                    null);
                return null;
            }
            else
            {
                // Loading works on a clone, so a failure at any later step leaves Model unchanged.
                tmpData = (CctMultiChannelViewModelData)Data.Clone();
            }

            parameterData = data.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves];
            // Only the upper bound is checked here, on the raw count before conversion. For
            // example, with Max 10, a stored count of 11 is rejected; other range rules are left
            // to Validate.
            if ((int)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves] > tmpData.NumberOfActiveCurves.Max)
            {
                this.InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId),
                    null);
                return null;
            }

            // Version comparison
            featureVersion = this.Model.FeatureVersion;
            // ConvertData is handed the container and the model's version, and is expected to
            // convert the data to that version. Any exception it throws is reported as invalid
            // data, and a version it cannot convert is reported as unsupported; both return null.
            IFeatureConversion converter = new FeatureDataConverter();
            if (converter.ConversionPossible(data, featureVersion))
            {
                try
                {
                    converter.ConvertData(data, featureVersion, new List<string>());
                }
                catch (Exception)
                {
                    this.InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId),
                        null);
                    return null;
                }
            }
            else
            {
                this.InvokeErrorMessage(
                    string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, this.FeatureId, data.FeatureVersion),
                    null);
                return null;
            }

            // When configuration loading is not allowed, the clone keeps the current Model values,
            // and only the checks above apply.
            if (allowLoadingConfiguration)
            {
                // ParseCurves builds a filled copy of the curve container, and Copy moves those
                // values into tmpData's own container.
                parameterData = data.ItemData[FeatureSet.CctMultiChannel.CurveRecords];
                ((ContainerParameter<CctCurves>)tmpData.CctCurves).Copy(this.ParseCurves(parameterData.FeatureData));

                parameterData = data.ItemData[FeatureSet.CctMultiChannel.NumberOfCctCurves];
                tmpData.NumberOfActiveCurves.Value = (int)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.NumberOfCctCurves];

                parameterData = data.ItemData[FeatureSet.CctMultiChannel.DefaultValues];
                tmpData.CctValue.Value = (int)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.CctValue];
                tmpData.ColdEfficacy.Value = (byte)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.ColdEfficacy];
                tmpData.MinCctValue.Value = (int)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.MinCctValue];
                tmpData.MaxCctValue.Value = (int)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.MaxCctValue];
                tmpData.WarmEfficacy.Value = (byte)parameterData.FeatureData.Rows[0][FeatureSet.CctMultiChannel.WarmEfficacy];
            }

            // Validate runs on the loaded values or on the unchanged clone. The model is returned
            // after the call either way.
            tmpData.Validate();

            return (tmpData);
        }

        #endregion IDataHandler Members

        /// <summary>
        /// The number of curves comes from the clone of the current container, not from the table.
        /// A table with fewer rows throws, and extra rows are ignored. Convert.ToByte accepts any
        /// numeric cell but throws above 255, while the curve value cell must hold an int to unbox.
        /// </summary>
        private ContainerParameter<CctCurves> ParseCurves(DataTable data)
        {
            ContainerParameter<CctCurves> curves = (ContainerParameter<CctCurves>)this.Data.CctCurves.Clone();

            for (int i = 0; i < curves.Parameters.Count; i++)
            {
                curves.Parameters[i].CctCurveValueParameter.Value = (int)data.Rows[i][0];
                curves.Parameters[i].WarmPercentageParameter.Value = Convert.ToByte(data.Rows[i][1]);
                curves.Parameters[i].ColdPercentageParameter.Value = Convert.ToByte(data.Rows[i][2]);
            }

            return (curves);
        }

        /// <summary>
        /// Builds the write payload: a 9-byte header, then 4 bytes per active curve. The header
        /// holds min, max and CCT (high byte, low byte each), then cold efficacy, warm efficacy and
        /// the count. Each curve is value high, value low, warm, cold. Note that the header puts
        /// cold before warm, while each curve puts warm before cold. For example, with 2 active
        /// curves the payload is 9 + 2*4 = 17 bytes, and a MinCctValue of 2700 (0x0A8C) is sent as
        /// 0x0A, 0x8C.
        /// </summary>
        private byte[] GetValues(CctMultiChannelViewModelData model)
        {
            byte[] values;
            int startIndex;
            int j;
            int curveValue;

            // A negative count gives a negative length, and new byte[] throws for it.
            values = new byte[9 + model.NumberOfActiveCurves.Value * 4];

            j = 0;
            values[j++] = (byte)((model.MinCctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            values[j++] = (byte)((model.MinCctValue.Value >> 0) & 0xFF);
            values[j++] = (byte)((model.MaxCctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            values[j++] = (byte)((model.MaxCctValue.Value >> 0) & 0xFF);
            values[j++] = (byte)((model.CctValue.Value >> FIRST_BYTE_SHIFT) & 0xFF);
            values[j++] = (byte)((model.CctValue.Value >> 0) & 0xFF);
            values[j++] = model.ColdEfficacy.Value;
            values[j++] = model.WarmEfficacy.Value;
            // The count is cut to one byte, so a count above 255 would not match the number of
            // curve records written after it.
            values[j++] = (byte)model.NumberOfActiveCurves.Value;
            startIndex = j;

            // Only the first NumberOfActiveCurves entries of the container are sent, so the
            // container must hold at least that many.
            for (int i = 0; i < model.NumberOfActiveCurves.Value; i++)
            {
                curveValue = model.CctCurves.Parameters[i].CctCurveValueParameter.Value;

                values[startIndex + 0] = (byte)((curveValue >> FIRST_BYTE_SHIFT) & 0xFF);
                values[startIndex + 1] = (byte)((curveValue >> 0) & 0xFF);
                values[startIndex + 2] = model.CctCurves.Parameters[i].WarmPercentageParameter.Value;
                values[startIndex + 3] = model.CctCurves.Parameters[i].ColdPercentageParameter.Value;
                startIndex += 4;
            }

            return (values);
        }

        /// <summary>
        /// The script's ReadValues is given ReadNode, and the reply comes back to
        /// HandleFeatureDataReceived.
        /// </summary>
        private void ReadConfigFromDevice()
        {
            ((CctMultiChannelScript)this.Script).ReadValues(this.ReadNode);
        }

        /// <summary>
        /// The payload comes from Data (Model), so values read into TempData are not written unless
        /// they have first been moved into Model.
        /// </summary>
        private void WriteConfigToDevice()
        {
            ((CctMultiChannelScript)this.Script).WriteValues(this.GetValues(this.Data), this.WriteNode);
        }
    }
}
