using System;
using System.Data;
using System.Linq;
using System.Text;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// DataHandler that handles the data for the datatype DiiADiagnosticsLuminaireMaintenance.
    /// </summary>
    internal class LuminaireMaintenanceDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Fields

        #region Constants
        /// <summary>
        /// Added to the signed temperature before it is written and subtracted after it is read, so
        /// the stored byte is temperature + 60. For example, -60 is sent as 0, 25 as 85 and 190 as
        /// 250.
        /// </summary>
        internal const int INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET = 60;
        #endregion
        #endregion

        #region Properties

        #region ViewModelData
        /// <summary>
        /// Shortcut to the view model data with the correct type (<see cref="DiiADiagnosticsLuminaireMaintenanceViewModelData"/>).
        /// </summary>
        private DiiADiagnosticsLuminaireMaintenanceViewModelData ViewModelData
        {
            get { return (DiiADiagnosticsLuminaireMaintenanceViewModelData)Model; }
        }

        /// <summary>
        /// Shortcut to the temporary view model data with the correct type (<see cref="DiiADiagnosticsLuminaireMaintenanceViewModelData"/>).
        /// </summary>
        private DiiADiagnosticsLuminaireMaintenanceViewModelData TempModel
        {
            get { return (DiiADiagnosticsLuminaireMaintenanceViewModelData)base.TempModel; }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Create a new instance of <see cref="LuminaireMaintenanceDataHandler" />.
        /// </summary>
        /// <param name="viewModel">Instance of the <see cref="DiiADiagnosticsLuminaireMaintenanceViewModel"/>, which contains the corresponding data.</param>
        public LuminaireMaintenanceDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.DiiADiagnosticsLuminaireMaintenance) { }
        #endregion

        #region Methods

        #region Public
        /// <summary>
        /// Validates the data in the view model for invalid fields.
        /// In this case it just return if the field was validit, stored in the model.
        /// </summary>
        /// <returns><c>true</c> if the data is valid, otherwise <c>false</c>.</returns>
        public bool IsDataValidForSaving()
        {
            // This reports the stored validity of the model as it stands and does not validate
            // again here.
            return Model.IsValid;
        }

        /// <summary>
        /// Sets the data in the <see cref="ViewModelData"/> according to <paramref name="data"/>.
        /// </summary>
        /// <param name="data">Data to set.</param>
        /// <param name="allowLoadingEnabled">Indicator whether the enabled state of the device support features can be changed or not. Used when loading a configuration (disable features) or luminaire data (enable features).</param>
        /// <param name="allowLoadingConfiguration">Indicator whether luminaire behavior settings should be adopted from loaded folder or ignored.</param>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Execute on a deep clone to avoid PropertyChanged events to cancel the execution of this code
            DiiADiagnosticsLuminaireMaintenanceViewModelData clonedViewModelData = (DiiADiagnosticsLuminaireMaintenanceViewModelData)ViewModelData.Clone();

            // Only continue if loading of configuration is allowed and the data holds items
            if (allowLoadingConfiguration && data.ItemData.Count > 0)
            {
                // Disable validaiton during loading
                clonedViewModelData.SuspendEvents();

                // Get the data for the internal control gear reference temperature

                FeatureItemData internalControlGearReferenceTemperature = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature];
                // The casts here must match the column types that GetFeatureData writes: short,
                // byte and ushort. Unboxing to any other type throws InvalidCastException. Only
                // the first row is read, so the table must not be empty.
                clonedViewModelData.InternalControlGearReferenceTemperature.Value = (short)internalControlGearReferenceTemperature.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature];

                // Get the data for the rated median useful life of the luminaire
                FeatureItemData ratedMedianUsefulLifeOfLuminaire = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire];
                clonedViewModelData.RatedMedianUsefulLifeOfLuminaire.Value = (byte)ratedMedianUsefulLifeOfLuminaire.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire];

                // Get the data for the rated median useful light source starts
                FeatureItemData ratedMedianUsefulLightSourceStarts = data.ItemData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts];
                clonedViewModelData.RatedMedianUsefulLightSourceStarts.Value = (ushort)ratedMedianUsefulLightSourceStarts.FeatureData.Rows[0][FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts];

                // Enable the validation again
                clonedViewModelData.ResumeEvents();
            }

            // Validate the model completely
            clonedViewModelData.Validate();

            // Return the clone
            return clonedViewModelData;
        }

        /// <summary>
        /// Checks if the data in the <see cref="ViewModelData"/> is valid and if so, creates a FeatureData object with features and their data.
        /// </summary>
        /// <param name="allowSaving">Indicator whether the saving should or should not be performed.</param>
        /// <returns>Feature data if the data in the <see cref="ViewModelData"/> is valid, otherwise a feature data object without item data.</returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            FeatureData retVal = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            // Check for valid data
            if (!ViewModelData.IsValid)
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                string logMessage = null;
                InvokeErrorMessage(errorMessage, logMessage);

                // Data is not valid, so leave the execution
                return retVal;
            }

            // Only save if it is allowed
            if (allowSaving)
            {
                // Get the Rated Median Useful Life of Luminaire
                DataTable ratedMedianUsefulLifeOfLuminaireTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
                FeatureItemData ratedMedianUsefulLifeOfLuminaire = new FeatureItemData() { ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, FeatureData = ratedMedianUsefulLifeOfLuminaireTable };
                ratedMedianUsefulLifeOfLuminaireTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire, typeof(byte));
                ratedMedianUsefulLifeOfLuminaireTable.Rows.Add(new object[] { ViewModelData.RatedMedianUsefulLifeOfLuminaire.Value });

                // Get the Rated Median Useful Light Source Starts
                DataTable ratedMedianUsefulLightSourceStartsTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
                FeatureItemData ratedMedianUsefulLightSourceStarts = new FeatureItemData() { ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, FeatureData = ratedMedianUsefulLightSourceStartsTable };
                ratedMedianUsefulLightSourceStartsTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts, typeof(ushort));
                ratedMedianUsefulLightSourceStartsTable.Rows.Add(new object[] { ViewModelData.RatedMedianUsefulLightSourceStarts.Value });

                // Get the Internal Control Gear Reference Temperature
                DataTable internalControlGearReferenceTemperatureTable = new DataTable(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
                FeatureItemData internalControlGearReferenceTemperature = new FeatureItemData() { ItemName = FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, FeatureData = internalControlGearReferenceTemperatureTable };
                internalControlGearReferenceTemperatureTable.Columns.Add(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature, typeof(short));
                internalControlGearReferenceTemperatureTable.Rows.Add(new object[] { ViewModelData.InternalControlGearReferenceTemperature.Value });

                // Add all of the above data to our return
                retVal.ItemData.Add(ratedMedianUsefulLifeOfLuminaire.ItemName, ratedMedianUsefulLifeOfLuminaire);
                retVal.ItemData.Add(internalControlGearReferenceTemperature.ItemName, internalControlGearReferenceTemperature);
                retVal.ItemData.Add(ratedMedianUsefulLightSourceStarts.ItemName, ratedMedianUsefulLightSourceStarts);
            }

            return retVal;
        }
        #endregion

        #region IDataHandler
        /// <summary>
        /// Reads all data from the ballast and stores it in the view model.
        /// </summary>
        public override void ReadConfiguration()
        {
            LuminaireDataScript script = (LuminaireDataScript)Script;
            ExecuteReadWriteFunction(() => script.ScheduleReads(ReadNode), FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values);
        }

        /// <summary>
        /// Writes data from the view model to the ballast.
        /// </summary>
        public override void WriteConfiguration()
        {
            LuminaireDataScript script = (LuminaireDataScript)Script;

            // The data for the mutli-byte values (16 bit data) need to be transferred in the correct order, therefore we need to transform the data accordingly
            byte[] ratedMedianUsefulLightSourceStartsBytes = BitConverter.GetBytes(ViewModelData.RatedMedianUsefulLightSourceStarts.Value);

            // Check what is the order in BitConverter (together with the machine)
            if (BitConverter.IsLittleEndian)
            {
                // Here it is [LSB, MSB], but we need it to be [MSB, LSB]
                // Mirror the order within the array
                Array.Reverse(ratedMedianUsefulLightSourceStartsBytes);
            }

            // Build the data for the feature
            byte[] values = new byte[4];
            // 0-7     Rated Median Useful Life of Luminaire
            values[0] = ViewModelData.RatedMedianUsefulLifeOfLuminaire.Value;
            // 8-15    Internal Control Gear Reference Temperature
            // The value is ranging from -60 to 190 and the protocol defines (for whathever reason) the values 0 to 250.
            // -> We have to convert it here before transfering
            // so -60 will be 0 for the protocol
            values[1] = Convert.ToByte(ViewModelData.InternalControlGearReferenceTemperature.Value + INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET);
            // 16-31   Rated Median Useful Light Source Starts
            values[2] = ratedMedianUsefulLightSourceStartsBytes[0];
            values[3] = ratedMedianUsefulLightSourceStartsBytes[1];

            // The same single key, Values, covers both reads and writes, so all three items always
            // travel together as one block.
            ExecuteReadWriteFunction(() => script.ScheduleWrites(values, WriteNode), FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values);
        }



        /// <summary>
        /// Only the Values key is handled; other feature names are ignored. The results go to
        /// TempModel, not the live model.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if (featureName == FeatureSet.DiiADiagnosticsLuminaireMaintenance.Values)
            {
                DataTable dataTable;

                dataTable = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);
                // Each of these tables is expected to hold at least one row. Rows[0] throws if
                // ProcessReadData has not added a row yet.
                TempModel.RatedMedianUsefulLifeOfLuminaire.Value = dataTable.Rows[0].Field<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire);

                // The value is ranging from -60 to 190 and the protocol defines (for whathever reason) the values 0 to 250.
                // -> We have to reconvert it here after receiving the data
                // so the protocol value 0 becomes -60 again
                dataTable = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature);
                // Field<byte> expects the column to hold a byte, and the read script stores
                // message.Data[1] as one. Subtracting the offset gives an int, which is cast back
                // to short. For example, a raw 85 becomes 25.
                TempModel.InternalControlGearReferenceTemperature.Value = (short)(dataTable.Rows[0].Field<byte>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature) - INTERNAL_CONTROL_GEAR_REFERENCE_TEMPERATURE_OFFSET);

                dataTable = Script.GetData(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
                // Field<UInt16> needs the stored object to be a ushort or a column that converts
                // it. The read script puts the int result of a shift into the row, so the column
                // type decides whether this unboxes.
                TempModel.RatedMedianUsefulLightSourceStarts.Value = dataTable.Rows[0].Field<UInt16>(FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts);
            }
        }
        #endregion

        #endregion

    }
}
