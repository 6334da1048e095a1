using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureLumiStep;
using Utility;
using System.Data;

#region Data Handler
/// <summary>
/// This class inherits FeatureDataHandlerBase class and handles save/load operation on lumi step feature
/// </summary>
class LumiStepDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructors
    /// <summary>
    /// The base handler is tied to FeatureSet.LumiStep, which supplies FeatureId for the item names
    /// and error messages.
    /// </summary>
    public LumiStepDataHandler(FeatureViewModel model) : base(model, FeatureSet.LumiStep) { }
    #endregion

    #region Private Properties

    /// <summary>
    /// This function returns the type specific model data which contains data model for all the sub features
    /// </summary>
    private LumiStepViewModelData tModel { get { return (LumiStepViewModelData)base.Model; } }

    /// <summary>
    /// This function returns the type specific temp model data which contains latest data received from device
    /// of model data for all the sub features
    /// </summary>
    private LumiStepViewModelData tTempModel { get { return (LumiStepViewModelData)base.TempModel; } }
    #endregion
    #region Public Methods

    /// <summary>
    ///  This function calculate and return true or false depending upon Model data is valid or not
    /// </summary>
    /// <returns></returns>
    public bool IsDataValidForSaving()
    {
        //If all sub features are valid then main feature is valid
        return Model.IsValid;
    }

    /// <summary>
    /// This function returns the data containing main feature id's FeatureData which contain tables with
    /// key/value pair.
    /// This function persists tables for all sub properties and create the data to be persisted for
    /// the feature in accordance with the FeatureData Class.
    /// </summary>
    /// <param name="allowSaving">false when called to create backup data</param>
    /// <returns>FeatureData containing LumiStep FeatureData</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The data is created up front so that an invalid model still returns an empty container
        // with id, extension and version rather than null.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        //If main feature is not valid, function returns empty and provides error to user
        if (!Model.IsValid)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string informativeText = null;
            InvokeErrorMessage(message, informativeText);
            return featureData;
        }
        // When allowSaving is false, only the empty header is returned and no item tables are
        // added.
        if (allowSaving == true)
        {
            //If enabled sub feature is present, store tables in FeatureData.ItemData-Dictionary
            if (Model.HasEnabled)
            {
                #region Enabled

                //Creating data item for enabled parameter
                DataTable enable = new DataTable(FeatureSet.LumiStep.Enabled);
                // Each item is a one-column, one-row table whose table name, column name and item
                // key are the same constant, so SetFeatureData can look it up by that key.
                enable.Columns.Add(FeatureSet.LumiStep.Enabled, typeof(bool));
                // The cast assumes FeatureEnabled holds a value whenever HasEnabled is true.
                enable.Rows.Add((bool)Model.FeatureEnabled);
                FeatureItemData item = new FeatureItemData();
                item.ItemName = FeatureSet.LumiStep.Enabled;
                item.FeatureData = enable;
                featureData.ItemData.Add(item.ItemName, item);

                #endregion Enabled
            }

            #region LumiStep
            // Dim period and dim level are always saved, whether or not the enabled item is
            // present.
            DataTable command = new DataTable(FeatureSet.LumiStep.DimPeriod);
            command.Columns.Add(FeatureSet.LumiStep.DimPeriod, typeof(int));
            command.Rows.Add(tModel.DimPeriod.Value);
            FeatureItemData itemCommand = new FeatureItemData();
            itemCommand.ItemName = FeatureSet.LumiStep.DimPeriod;
            itemCommand.FeatureData = command;
            featureData.ItemData.Add(itemCommand.ItemName, itemCommand);


            DataTable offTime = new DataTable(FeatureSet.LumiStep.DimLevel);
            offTime.Columns.Add(FeatureSet.LumiStep.DimLevel, typeof(int));
            offTime.Rows.Add(tModel.DimLevel.Value);
            FeatureItemData itemOffTime = new FeatureItemData();
            itemOffTime.ItemName = FeatureSet.LumiStep.DimLevel;
            itemOffTime.FeatureData = offTime;
            featureData.ItemData.Add(itemOffTime.ItemName, itemOffTime);
            #endregion LumiStep
        }

        return featureData;
    }

    /// <summary>
    /// This function sets the feature's data
    /// Checks for validity of supplied data
    /// Sets the data in a copy of the model
    /// </summary>
    /// <param name="data">Data model contains FeatureData including main feature id with FeatureData tables for sub features</param>
    /// <param name="allowLoadingEnabled">Allow to load enabled data</param>
    /// <param name="allowLoadingConfiguration">Allow to load configuration data</param>
    /// <returns>FeatureViewModel which contain sub features type specific model data</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        //Checks whether the components of data are valid. Necessary and sufficient.
        if ((Model.HasEnabled && data.ItemData.ContainsKey(FeatureSet.LumiStep.Enabled) == false) ||
            data.ItemData.ContainsKey(FeatureSet.LumiStep.DimPeriod) == false ||
            data.ItemData.ContainsKey(FeatureSet.LumiStep.DimLevel) == false)
        {
            //If any of the above data is not present, provide error to user and return
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string informativeText = null;
            InvokeErrorMessage(message, informativeText);
            return null;
        }

        // Loading works on a clone, so the live model only changes once the caller takes the
        // returned model.
        LumiStepViewModelData updatedModel = (LumiStepViewModelData)Model.Clone();

        // When the model has an enabled sub-feature, the Enabled key must exist in the file even
        // when enabled loading is off, because the check above requires it.
        if (allowLoadingEnabled == true && data.ItemData.ContainsKey(FeatureSet.LumiStep.Enabled))
        {
            //Get tables for sub features
            DataTable enabled = data.ItemData[FeatureSet.LumiStep.Enabled].FeatureData;
            initializeEnabledProperty(enabled, updatedModel);
        }
        if (allowLoadingConfiguration == true)
        {
            DataTable dimPeriod = data.ItemData[FeatureSet.LumiStep.DimPeriod].FeatureData;
            // Only the first row is read; an empty table throws here, and a non-int cell fails the
            // unboxing cast.
            updatedModel.DimPeriod.Value = (int)dimPeriod.Rows[0][FeatureSet.LumiStep.DimPeriod];
            DataTable dimLevel = data.ItemData[FeatureSet.LumiStep.DimLevel].FeatureData;
            updatedModel.DimLevel.Value = (int)dimLevel.Rows[0][FeatureSet.LumiStep.DimLevel];

        }

        //Call Validate function to invoke required logic like dependencies
        updatedModel.Validate();

        return updatedModel;
    }

    #endregion Public Methods

    /// <summary>
    /// This function reads the enabled value of the current feature from the device
    /// </summary>
    public override void ReadEnabled()
    {
        if (Model.HasEnabled == true)
        {
            // Reading and writing need Script to be a SceneScheduleFeature, otherwise the cast
            // throws.
            SceneScheduleFeature lumiStepScriptV1 = (SceneScheduleFeature)Script;
            ExecuteReadWriteFunction(delegate () { lumiStepScriptV1.ResetNodeEnabled(ReadNode); }, FeatureSet.LumiStep.Enabled);
        }
    }

    /// <summary>
    /// This function reads the configuration values of the current feature from the device
    /// </summary>
    public override void ReadConfiguration()
    {
        SceneScheduleFeature lumiStepScriptV1 = (SceneScheduleFeature)Script;
        // The configuration is read under the Scenes name, which HandleFeatureDataReceived routes
        // to initializeRestDataProperties.
        ExecuteReadWriteFunction(delegate () { lumiStepScriptV1.RefreshSceneNode(ReadNode); }, FeatureSet.LumiStep.Scenes);
    }


    /// <summary>
    /// This function writes the enabled value of the current feature to the device
    /// </summary>
    public override void WriteEnabled()
    {
        if (Model.HasEnabled == true)
        {
            SceneScheduleFeature lumiStepScriptV1 = (SceneScheduleFeature)Script;
            ExecuteReadWriteFunction(delegate () { lumiStepScriptV1.RefreshNodeEnabled(tModel.FeatureEnabled, WriteNode); }, FeatureSet.LumiStep.Enabled);
        }
    }

    /// <summary>
    /// This function writes the configuration values of the current feature to the device
    /// </summary>
    public override void WriteConfiguration()
    {
        SceneScheduleFeature lumiStepScriptV1 = (SceneScheduleFeature)Script;
        // Period and level are written together in one call, using the values in the working
        // model.
        ExecuteReadWriteFunction(delegate () { lumiStepScriptV1.ReapplyDimming(tModel.DimPeriod.Value, tModel.DimLevel.Value, WriteNode); }, FeatureSet.LumiStep.Scenes);
    }

    /// <summary>
    /// Function to handle feature data received from device
    /// Two feature data been receieved from device:
    /// 1. Read enabled value
    /// 2. Read Configuration values
    /// </summary>
    /// <param name="featureName">Feature Name which configuration was read</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        System.Data.DataTable data = Script.GetData(featureName);

        #region Enabled

        if (featureName == FeatureSet.LumiStep.Enabled)
        {
            // Device reads fill the temp model, not Model, so the values from the device stay
            // separate from the user's edits.
            initializeEnabledProperty(data, tTempModel);
        }

        #endregion

        #region LumiStep Configurations

        else if (featureName == FeatureSet.LumiStep.Scenes)
        {
            initializeRestDataProperties(data, tTempModel);
        }

        #endregion
    }

    #region Private Functions

    /// <summary>
    /// Function to handle 'enabled' property model from Data sent
    /// </summary>
    /// <param name="data">Data to initialize property from</param>
    /// <param name="model">Lumi step property to populate</param>
    void initializeEnabledProperty(System.Data.DataTable data, FeatureViewModel model)
    {
        //Make sure 'enabled' was actually read from device and exactly one row is present
        if (data.Columns.Contains(FeatureSet.LumiStep.Enabled) && data.Rows.Count == 1)
        {
            // With a missing column or a row count other than one, FeatureEnabled is left
            // unchanged.
            model.FeatureEnabled = (bool)data.Rows[0][FeatureSet.LumiStep.Enabled];
        }
    }

    /// <summary>
    /// Function to handle model from Data sent
    /// </summary>
    /// <param name="data">Data to initialize property from</param>
    /// <param name="model">Lumi step property to populate</param>
    void initializeRestDataProperties(System.Data.DataTable data, LumiStepViewModelData model)
    {
        bool isDataValid = true;

        // Read all property values from the first row
        if (data.Rows.Count > 0)
        {
            model.DimPeriod.Value = (int)data.Rows[0][FeatureSet.LumiStep.DimPeriod];
            model.DimLevel.Value = (int)data.Rows[0][FeatureSet.LumiStep.DimLevel];
            // The row must also hold the dataValidity_1006 column; when it reads false, the values
            // are kept but the read is marked as a recoverable error.
            isDataValid = (bool)data.Rows[0][FeatureSet.LumiStep.dataValidity_1006];
        }
        else
        {
            // An empty result resets both values to zero and counts as valid.
            model.DimPeriod.Value = 0;
            model.DimLevel.Value = 0;
        }

        // This is set on every configuration read, so an earlier error flag is cleared by a later
        // valid read.
        RecoverableErrorDetectedDuringRead = isDataValid == false;
    }

    #endregion Private
}
#endregion Data Handler
