using System.Data;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLpt
{
    #region Lpt Data Handler class

    /// <summary>
    /// Lpt data handler class. This class derives from FeatureDataHandlerBase class and implements IFileDataHandler interface.
    /// </summary>
    /// <seealso cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase" />
    /// <seealso cref="FeatureGenerics.DataHandler.IFileDataHandler" />
    public class LptDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LptDataHandler"/> class.
        /// </summary>
        /// <param name="viewModel">The lpt feature's view model.</param>
        public LptDataHandler(FeatureViewModel viewModel) :
                            base(viewModel, FeatureSet.Lpt)
        {
        }

        #endregion Constructor

        #region  Properties

        /// <summary>
        /// Gets the view model.
        /// </summary>
        private LptViewModelData ViewModel
        {
            get { return (LptViewModelData)this.Model; }
        }

        /// <summary>
        /// Gets the temporary view model
        /// </summary>
        private LptViewModelData TemporaryViewModel
        {
            get { return (LptViewModelData)this.TempModel; }
        }

        #endregion Properties

        #region  FeatureDataHandlerBase derived functions

        /// <summary>
        /// Determines whether [is data valid for saving].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is data valid for saving]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDataValidForSaving()
        {
            return this.Model.IsValid;
        }

        /// <summary>
        /// Sets the feature data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="allowLoadingEnabled">if set to <c>true</c> [allow loading enabled].</param>
        /// <param name="allowLoadingConfiguration">if set to <c>true</c> [allow loading configuration].</param>
        /// <returns>
        /// The view model.
        /// </returns>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // The edits go to a clone, so a failed load returns null and leaves the current model
            // untouched.
            LptViewModelData viewModelData = (LptViewModelData)this.Model.Clone();

            // if allow to load configuration
            if(allowLoadingConfiguration)
            {
                // if values are not loaded from configuration file 
                if(!data.ItemData.ContainsKey(FeatureSet.Lpt.Values))
                {
                    this.InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId),
                        null);

                    return null;
                }

                FeatureItemData featureData = data.ItemData[FeatureSet.Lpt.Values];

                // Only the first row is read, and the unboxing cast needs a byte cell, which
                // matches the column types written by GetFeatureData; any other stored type throws
                // InvalidCastException.
                viewModelData.ExecutionState.Value = (byte)featureData.FeatureData.Rows[0][FeatureSet.Lpt.ExecutionState];
                viewModelData.TestId.Value = (byte)featureData.FeatureData.Rows[0][FeatureSet.Lpt.TestId];
            }

            // This also runs when configuration loading is off, so the clone always comes back
            // with fresh validity.
            viewModelData.Validate();

            return viewModelData;
        }

        /// <summary>
        /// Gets the feature data.
        /// </summary>
        /// <param name="allowSaving">if set to <c>true</c> [allow saving].</param>
        /// <returns>
        /// The feature data.
        /// </returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // An invalid model still returns this header with no item data, so callers get an
            // empty result instead of null.
            FeatureData data = new FeatureData(this.FeatureId, this.ViewModel.FeatureIdExtension, this.ViewModel.FeatureVersion);

            // if Lpt view model data is not valid
            if(!this.ViewModel.IsValid)
            {
                // invoke error messsage
                this.InvokeErrorMessage(
                  string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId),
                  null);

                // return data
                return data;
            }

            // if allow saving
            if(allowSaving)
            {
                // The table and column names must match the keys SetFeatureData reads, or saved
                // files cannot be loaded again.
                DataTable featureGrid = new DataTable(FeatureSet.Lpt.Values);

                // add columns to data table
                featureGrid.Columns.Add(FeatureSet.Lpt.ExecutionState, typeof(byte));
                // TestResult is not saved; it only comes back from the device in
                // HandleFeatureDataReceived.
                featureGrid.Columns.Add(FeatureSet.Lpt.TestId, typeof(byte));

                // add row to data table and add settings to it
                featureGrid.Rows.Add(this.ViewModel.ExecutionState.Value, this.ViewModel.TestId.Value);

                FeatureItemData featureData = new FeatureItemData()
                {
                    ItemName = FeatureSet.Lpt.Values,
                    FeatureData = featureGrid
                };

                // add item data to data object
                data.ItemData.Add(featureData.ItemName, featureData);
            }

            return data;
        }

        #endregion

        #region IFeatureDataHandler Implementation

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        public override void ReadConfiguration()
        {
            MemoryBankClient scriptV1 = null;

            if(this.Script != null)
            {
                scriptV1 = this.Script as MemoryBankClient;
            }

            // Read Configuration for Lpt
            if(scriptV1 != null)
            {
                // Only a MemoryBankClient script can read; with any other script or none, the read
                // is skipped silently.
                base.ExecuteReadWriteFunction(() => scriptV1.ScheduleNode(this.ReadNode), FeatureSet.Lpt.Values);
            }
        }

        /// <summary>
        /// Sends the configuration.
        /// </summary>
        public override void WriteConfiguration()
        {
            MemoryBankClient scriptV1 = null;

            if(this.Script != null)
            {
                scriptV1 = this.Script as MemoryBankClient;
            }

            // Write Configuration for Lpt
            if(scriptV1 != null)
            {
                // The values sent are taken from the main model at call time, not from the
                // temporary model that device reads fill.
                base.ExecuteReadWriteFunction(() => scriptV1.ScheduleNodeTest(this.ViewModel.ExecutionState.Value, this.ViewModel.TestId.Value, this.WriteNode), FeatureSet.Lpt.Values);
            }
        }

        /// <summary>
        /// Handles the feature data received.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            if(featureName == FeatureSet.Lpt.Values)
            {
                // Device replies go into the temporary model, so the shown model changes only when
                // the base class promotes it.
                DataTable featureData = this.Script.GetData(FeatureSet.Lpt.Values);

                this.TemporaryViewModel.ExecutionState.Value = (byte)featureData.Rows[0][FeatureSet.Lpt.ExecutionState];
                this.TemporaryViewModel.TestId.Value = (byte)featureData.Rows[0][FeatureSet.Lpt.TestId];
                // Each cell is unboxed straight to byte, so the script must supply byte columns
                // and at least one row or this throws.
                this.TemporaryViewModel.TestResult.Value = (byte)featureData.Rows[0][FeatureSet.Lpt.TestResult];
            }
        }

        #endregion IFeatureDataHandler Implementation
    }

    #endregion Lpt Data Handler class
}
