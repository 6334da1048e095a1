/*
 * Moves a Zenmetix feature's nine configuration items, plus an optional Enabled flag, between
 * saved FeatureData, view models and a device script. Loading runs ZenmetixFeatureConversion,
 * checks the item keys with IsDataAgree, and then copies row 0 of each item into a clone of Model.
 * Saving builds one single-row, single-column DataTable per item from Model. Device reads put
 * received values into TempModel through HandleFeatureDataReceived, while device writes take their
 * values from Model. HasEnabled on Model decides whether Enabled is saved, required on load, and
 * read from or written to the device.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// This handler moves one Zenmetix feature between saved FeatureData, the view models and device
/// scripts. All item names come from FeatureSet.Zenmetix.
/// </summary>
internal class ZenmetixDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// The view model goes to the base together with FeatureSet.Zenmetix, and the constructor body
    /// adds nothing else.
    /// </summary>
    public ZenmetixDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Zenmetix){  
    }

    #endregion
    #region Private property

    /// <summary>
    /// Model is cast on each access, so a Model that is not ZenmetixViewModelData throws when it is
    /// used.
    /// </summary>
    private ZenmetixViewModelData _zenmetixViewModel
    {
        get { return (ZenmetixViewModelData)Model; }
    }

    /// <summary>
    /// Same cast as above, but on TempModel. Values received from the device are written here, so a
    /// device read never assigns Model's properties through this handler.
    /// </summary>
    private ZenmetixViewModelData _tempZenmetixViewModel
    {
        get { return (ZenmetixViewModelData)TempModel; }
    }
    #endregion

    #region Methods incoming data

    /// <summary>
    /// Returns a new view model built from a clone of Model, or null after reporting an error
    /// through InvokeErrorMessage. The two flags only choose which values are copied onto the
    /// clone. With both flags false the result is a validated clone of Model, but the version and
    /// key checks still run first and can still return null.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The model's FeatureVersion is given to the conversion both for the possibility check and
        // for ConvertData, so data is judged against the version this handler expects.
        int version = base.Model.FeatureVersion;
        IFeatureConversion featureConversion = new ZenmetixFeatureConversion();
        bool isConversionPossible = featureConversion.ConversionPossible(data, version);
        if (isConversionPossible)
        {
            List<string> messages = new List<string>();
            try
            {
                // Any exception thrown by the conversion is reported as invalid loaded data using
                // the data's own FeatureId, and loading stops with null.
                featureConversion.ConvertData(data, version, messages);
            }
            catch (Exception)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                return null;
            }
        }
        else
        {
            //feature version not supported.. Loading not possible!
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion));
            // The unsupported-version message carries the data's FeatureId and FeatureVersion, not
            // the model's.
            return null;
        }

        // Loading fails if any of the nine configuration keys is missing. Enabled is also required
        // when the model has it. For example, data without Enabled passes for a model with
        // HasEnabled false but fails when HasEnabled is true. This message uses the handler's
        // FeatureId rather than the data's.
        if (IsDataAgree(data) == false || (base.Model.HasEnabled == true && data.ItemData.ContainsKey(FeatureSet.Zenmetix.Enabled) == false))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        ZenmetixViewModelData viewModel = (ZenmetixViewModelData)_zenmetixViewModel.Clone();
        // Enabled is copied whenever the key exists, even for a model whose HasEnabled is false.
        // An empty table throws IndexOutOfRangeException, and a non-bool cell throws
        // InvalidCastException. Neither exception is caught here.
        if (allowLoadingEnabled && data.ItemData.ContainsKey(FeatureSet.Zenmetix.Enabled))
        {
            FeatureItemData itemData = data.ItemData[FeatureSet.Zenmetix.Enabled];
            viewModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.Zenmetix.Enabled];
        }
        if (allowLoadingConfiguration)
        {
            //read all the configuration which can changed by the user
            FeatureItemData modeItem = data.ItemData[FeatureSet.Zenmetix.Mode];
            FeatureItemData activeDimLevelItem = data.ItemData[FeatureSet.Zenmetix.ActiveDimLevel];
            FeatureItemData inActiveDimLevelItem = data.ItemData[FeatureSet.Zenmetix.InactiveDimLevel];
            FeatureItemData polarityItem = data.ItemData[FeatureSet.Zenmetix.Polarity];
            FeatureItemData fadeOnItem = data.ItemData[FeatureSet.Zenmetix.FadeOnTime];
            FeatureItemData fadeOffItem = data.ItemData[FeatureSet.Zenmetix.FadeOffTime];
            FeatureItemData holdOffDelaykItem = data.ItemData[FeatureSet.Zenmetix.HoldOffDelay];
            FeatureItemData switchOffDelayItem = data.ItemData[FeatureSet.Zenmetix.SwitchOffDelay];
            FeatureItemData enableOutputOff = data.ItemData[FeatureSet.Zenmetix.EnableOutputOff];

            // These are unboxing casts, so each cell must hold exactly an int; a long or DBNull
            // cell throws. That matches the typeof(int) columns GetFeatureData writes. Every key
            // read here was already confirmed by IsDataAgree, so the dictionary lookups above
            // cannot miss.
            viewModel.Mode.Value = (int)modeItem.FeatureData.Rows[0][FeatureSet.Zenmetix.Mode];
            viewModel.ActiveDimLevel.Value = (int)activeDimLevelItem.FeatureData.Rows[0][FeatureSet.Zenmetix.ActiveDimLevel];
            viewModel.InactiveDimLevel.Value = (int)inActiveDimLevelItem.FeatureData.Rows[0][FeatureSet.Zenmetix.InactiveDimLevel];
            viewModel.Polarity.Value = (int)polarityItem.FeatureData.Rows[0][FeatureSet.Zenmetix.Polarity];
            viewModel.FadeOnTime.Value = (int)fadeOnItem.FeatureData.Rows[0][FeatureSet.Zenmetix.FadeOnTime];
            viewModel.FadeOffTime.Value = (int)fadeOffItem.FeatureData.Rows[0][FeatureSet.Zenmetix.FadeOffTime];
            viewModel.HoldOffDelay.Value = (int)holdOffDelaykItem.FeatureData.Rows[0][FeatureSet.Zenmetix.HoldOffDelay];
            viewModel.SwitchOffDelay.Value = (int)switchOffDelayItem.FeatureData.Rows[0][FeatureSet.Zenmetix.SwitchOffDelay];
            // EnableOutputOff is the only configuration item stored as bool; the other eight are
            // int.
            viewModel.EnableOutputOff.Value = (bool)enableOutputOff.FeatureData.Rows[0][FeatureSet.Zenmetix.EnableOutputOff];
        }

        // The result is returned even if Validate finds it invalid, so callers must check its
        // validity themselves.
        viewModel.Validate();
        return viewModel;
    }
    #endregion

    #region Methods outgoing data

    /// <summary>
    /// Always returns a FeatureData stamped with the model's id, extension and version, never null.
    /// Items are added only when Model is valid and allowSaving is true. Otherwise the result has
    /// no items, and an invalid model also raises an error message. Each item is a DataTable named
    /// after the item, with one column of that same name and one row. This is the exact shape
    /// SetFeatureData and HandleFeatureDataReceived read back at row 0.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData ret = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        if (_zenmetixViewModel.IsValid == false)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return ret;
        }

        if (allowSaving == true)
        {
            // The Enabled item is written only for models that have it. Loading requires it
            // only for such models.
            if (base.Model.HasEnabled == true)
            {
                //enabled
                DataTable dataTableEnabled = new DataTable(FeatureSet.Zenmetix.Enabled);
                dataTableEnabled.Columns.Add(FeatureSet.Zenmetix.Enabled, typeof(bool));
                dataTableEnabled.Rows.Add(_zenmetixViewModel.FeatureEnabled);
                FeatureItemData featureItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.Zenmetix.Enabled,
                    FeatureData = dataTableEnabled
                };
                ret.ItemData.Add(featureItemData.ItemName, featureItemData);
            }

            // Items are added in a different order than IsDataAgree lists them. Loading looks each
            // one up by name, so the order does not matter.
            DataTable dataTableMode = new DataTable(FeatureSet.Zenmetix.Mode);
            dataTableMode.Columns.Add(FeatureSet.Zenmetix.Mode, typeof(int));
            dataTableMode.Rows.Add(_zenmetixViewModel.Mode.Value);
            FeatureItemData itemDataMode = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.Mode,
                FeatureData = dataTableMode
            };
            ret.ItemData.Add(itemDataMode.ItemName, itemDataMode);

            // The int column type here and in the tables below matters, because loading unboxes
            // each cell with (int) and would throw on any other numeric type.
            DataTable dataTableActiveDimLevel = new DataTable(FeatureSet.Zenmetix.ActiveDimLevel);
            dataTableActiveDimLevel.Columns.Add(FeatureSet.Zenmetix.ActiveDimLevel, typeof(int));
            dataTableActiveDimLevel.Rows.Add(_zenmetixViewModel.ActiveDimLevel.Value);
            FeatureItemData itemDataActiveDimLevel = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.ActiveDimLevel,
                FeatureData = dataTableActiveDimLevel
            };
            ret.ItemData.Add(itemDataActiveDimLevel.ItemName, itemDataActiveDimLevel);

            DataTable dataTableInactiveDimLevel = new DataTable(FeatureSet.Zenmetix.InactiveDimLevel);
            dataTableInactiveDimLevel.Columns.Add(FeatureSet.Zenmetix.InactiveDimLevel, typeof(int));
            dataTableInactiveDimLevel.Rows.Add(_zenmetixViewModel.InactiveDimLevel.Value);
            FeatureItemData itemDataInactiveDimLevel = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.InactiveDimLevel,
                FeatureData = dataTableInactiveDimLevel
            };
            ret.ItemData.Add(itemDataInactiveDimLevel.ItemName, itemDataInactiveDimLevel);

            DataTable dataTablePolarity = new DataTable(FeatureSet.Zenmetix.Polarity);
            dataTablePolarity.Columns.Add(FeatureSet.Zenmetix.Polarity, typeof(int));
            dataTablePolarity.Rows.Add(_zenmetixViewModel.Polarity.Value);
            FeatureItemData itemDataPolarity = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.Polarity,
                FeatureData = dataTablePolarity
            };
            ret.ItemData.Add(itemDataPolarity.ItemName, itemDataPolarity);

            DataTable dataTableFadeOn = new DataTable(FeatureSet.Zenmetix.FadeOnTime);
            dataTableFadeOn.Columns.Add(FeatureSet.Zenmetix.FadeOnTime, typeof(int));
            dataTableFadeOn.Rows.Add(_zenmetixViewModel.FadeOnTime.Value);
            FeatureItemData itemDataFadeOn = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.FadeOnTime,
                FeatureData = dataTableFadeOn
            };
            ret.ItemData.Add(itemDataFadeOn.ItemName, itemDataFadeOn);

            DataTable dataTableHoldOff = new DataTable(FeatureSet.Zenmetix.HoldOffDelay);
            dataTableHoldOff.Columns.Add(FeatureSet.Zenmetix.HoldOffDelay, typeof(int));
            dataTableHoldOff.Rows.Add(_zenmetixViewModel.HoldOffDelay.Value);
            FeatureItemData itemDataHoldOff = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.HoldOffDelay,
                FeatureData = dataTableHoldOff
            };
            ret.ItemData.Add(itemDataHoldOff.ItemName, itemDataHoldOff);

            DataTable dataTableFadeOff = new DataTable(FeatureSet.Zenmetix.FadeOffTime);
            dataTableFadeOff.Columns.Add(FeatureSet.Zenmetix.FadeOffTime, typeof(int));
            dataTableFadeOff.Rows.Add(_zenmetixViewModel.FadeOffTime.Value);
            FeatureItemData itemDataFadeOff = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.FadeOffTime,
                FeatureData = dataTableFadeOff
            };
            ret.ItemData.Add(itemDataFadeOff.ItemName, itemDataFadeOff);

            DataTable dataTableSwitchDelay = new DataTable(FeatureSet.Zenmetix.SwitchOffDelay);
            dataTableSwitchDelay.Columns.Add(FeatureSet.Zenmetix.SwitchOffDelay, typeof(int));
            dataTableSwitchDelay.Rows.Add(_zenmetixViewModel.SwitchOffDelay.Value);
            FeatureItemData itemDataSwitchOff = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.SwitchOffDelay,
                FeatureData = dataTableSwitchDelay
            };
            ret.ItemData.Add(itemDataSwitchOff.ItemName, itemDataSwitchOff);

            // Stored with a bool column so that the (bool) cast in SetFeatureData succeeds on
            // reload.
            DataTable datatableEnableOutputOff = new DataTable(FeatureSet.Zenmetix.EnableOutputOff);
            datatableEnableOutputOff.Columns.Add(FeatureSet.Zenmetix.EnableOutputOff, typeof(bool));
            datatableEnableOutputOff.Rows.Add(_zenmetixViewModel.EnableOutputOff.Value);
            FeatureItemData itemDataEnableOutputOff = new FeatureItemData
            {
                ItemName = FeatureSet.Zenmetix.EnableOutputOff,
                FeatureData = datatableEnableOutputOff
            };
            ret.ItemData.Add(itemDataEnableOutputOff.ItemName, itemDataEnableOutputOff);
        }

        // When allowSaving is false, the FeatureData still comes back with its header but without
        // any items.
        return ret;
    }

    /// <summary>
    /// This is the same IsValid test that GetFeatureData uses, so callers can check it first and
    /// avoid the error message that GetFeatureData raises for invalid data.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return _zenmetixViewModel.IsValid;
    }

    #endregion

    #region Methods script

    /// <summary>
    /// Fetches the table for the given item name from Script and copies its row 0 value into the
    /// matching TempModel property. A name that matches no branch is ignored after the GetData
    /// call. Enabled is accepted here whatever HasEnabled says. The same row and type rules as
    /// loading apply: an empty table or a wrong cell type throws.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable dataTable = Script.GetData(featureName);

        if (featureName == FeatureSet.Zenmetix.Enabled)
        {
            bool featureEnabled = (bool)dataTable.Rows[0][FeatureSet.Zenmetix.Enabled];
            _tempZenmetixViewModel.FeatureEnabled = featureEnabled;
        }
        else if (featureName == FeatureSet.Zenmetix.Mode)
        {
            int mode = (int)dataTable.Rows[0][FeatureSet.Zenmetix.Mode];
            _tempZenmetixViewModel.Mode.Value = mode;
        }
        else if (featureName == FeatureSet.Zenmetix.ActiveDimLevel)
        {
            int activeLvl = (int)dataTable.Rows[0][FeatureSet.Zenmetix.ActiveDimLevel];
            _tempZenmetixViewModel.ActiveDimLevel.Value = activeLvl;
        }
        else if (featureName == FeatureSet.Zenmetix.InactiveDimLevel)
        {
            int inActiveLevel = (int)dataTable.Rows[0][FeatureSet.Zenmetix.InactiveDimLevel];
            _tempZenmetixViewModel.InactiveDimLevel.Value = inActiveLevel;
        }
        else if (featureName == FeatureSet.Zenmetix.Polarity)
        {
            int polarity = (int)dataTable.Rows[0][FeatureSet.Zenmetix.Polarity];
            _tempZenmetixViewModel.Polarity.Value = polarity;
        }
        else if (featureName == FeatureSet.Zenmetix.FadeOnTime)
        {
            int fadeOnTime = (int)dataTable.Rows[0][FeatureSet.Zenmetix.FadeOnTime];
            _tempZenmetixViewModel.FadeOnTime.Value = fadeOnTime;
        }
        else if (featureName == FeatureSet.Zenmetix.FadeOffTime)
        {
            int fadeOffTime = (int)dataTable.Rows[0][FeatureSet.Zenmetix.FadeOffTime];
            _tempZenmetixViewModel.FadeOffTime.Value = fadeOffTime;
        }
        else if (featureName == FeatureSet.Zenmetix.HoldOffDelay)
        {
            int holdOffDelay = (int)dataTable.Rows[0][FeatureSet.Zenmetix.HoldOffDelay];
            _tempZenmetixViewModel.HoldOffDelay.Value = holdOffDelay;
        }
        else if (featureName == FeatureSet.Zenmetix.SwitchOffDelay)
        {
            int switchOffDelay = (int)dataTable.Rows[0][FeatureSet.Zenmetix.SwitchOffDelay];
            _tempZenmetixViewModel.SwitchOffDelay.Value = switchOffDelay;
        }
        else if (featureName == FeatureSet.Zenmetix.EnableOutputOff)
        {
            bool enableOutputOff = (bool)dataTable.Rows[0][FeatureSet.Zenmetix.EnableOutputOff];
            _tempZenmetixViewModel.EnableOutputOff.Value = enableOutputOff;
        }
    }

    #region Receive methods

    /// <summary>
    /// Queues one read per configuration item, each passing ReadNode and tagged with its item name
    /// through ExecuteReadWriteFunction. Enabled is left to ReadEnabled. Script must be a
    /// LightingFeatureScript, or the cast throws InvalidCastException before anything is queued.
    /// </summary>
    public override void ReadConfiguration()
    {
        LightingFeatureScript zenmetixScript = (LightingFeatureScript)Script;
        ExecuteReadWriteFunction(() => zenmetixScript.QueueModeReset(ReadNode), FeatureSet.Zenmetix.Mode);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueActiveDimLevelReset(ReadNode), FeatureSet.Zenmetix.ActiveDimLevel);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueInactiveDimLevelReset(ReadNode), FeatureSet.Zenmetix.InactiveDimLevel);
        ExecuteReadWriteFunction(() => zenmetixScript.QueuePolarityReset(ReadNode), FeatureSet.Zenmetix.Polarity);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueFadeOnTimeReset(ReadNode), FeatureSet.Zenmetix.FadeOnTime);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueHoldOffDelayReset(ReadNode), FeatureSet.Zenmetix.HoldOffDelay);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueFadeOffTimeReset(ReadNode), FeatureSet.Zenmetix.FadeOffTime);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueSwitchOffDelayReset(ReadNode), FeatureSet.Zenmetix.SwitchOffDelay);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueEnableOutputOffReset(ReadNode), FeatureSet.Zenmetix.EnableOutputOff);
    }

    /// <summary>
    /// Each lambda reads its value from Model through the property getter when the lambda runs, not
    /// when it is built. A change made to Model before ExecuteReadWriteFunction invokes it will
    /// therefore be the value sent. Values come from Model, not from TempModel.
    /// </summary>
    public override void WriteConfiguration()
    {
        LightingFeatureScript zenmetixScript = (LightingFeatureScript)Script;
        ExecuteReadWriteFunction(() => zenmetixScript.QueueModeApply(_zenmetixViewModel.Mode.Value, WriteNode), FeatureSet.Zenmetix.Mode);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueActiveDimLevelApply(_zenmetixViewModel.ActiveDimLevel.Value, WriteNode), FeatureSet.Zenmetix.ActiveDimLevel);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueInactiveDimLevelApply(_zenmetixViewModel.InactiveDimLevel.Value, WriteNode), FeatureSet.Zenmetix.InactiveDimLevel);
        ExecuteReadWriteFunction(() => zenmetixScript.QueuePolarityApply(_zenmetixViewModel.Polarity.Value, WriteNode), FeatureSet.Zenmetix.Polarity);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueFadeOnTimeApply(_zenmetixViewModel.FadeOnTime.Value, WriteNode), FeatureSet.Zenmetix.FadeOnTime);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueHoldOffDelayApply(_zenmetixViewModel.HoldOffDelay.Value, WriteNode), FeatureSet.Zenmetix.HoldOffDelay);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueFadeOffTimeApply(_zenmetixViewModel.FadeOffTime.Value, WriteNode), FeatureSet.Zenmetix.FadeOffTime);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueSwitchOffDelayApply(_zenmetixViewModel.SwitchOffDelay.Value, WriteNode), FeatureSet.Zenmetix.SwitchOffDelay);
        ExecuteReadWriteFunction(() => zenmetixScript.QueueEnableOutputOffApply(_zenmetixViewModel.EnableOutputOff.Value, WriteNode), FeatureSet.Zenmetix.EnableOutputOff);
    }

    /// <summary>
    /// For a model without Enabled nothing is queued, and the Script cast is not attempted.
    /// </summary>
    public override void ReadEnabled()
    {
        if (base.Model.HasEnabled == true)
        {
            LightingFeatureScript zenmetixScript = (LightingFeatureScript)Script;
            ExecuteReadWriteFunction(() => zenmetixScript.QueueEnabledReset(ReadNode), FeatureSet.Zenmetix.Enabled);
        }
    }

    /// <summary>
    /// Mirrors ReadEnabled, sending Model's FeatureEnabled with WriteNode only when HasEnabled is
    /// true.
    /// </summary>
    public override void WriteEnabled()
    {
        if (base.Model.HasEnabled == true)
        {
            LightingFeatureScript zenmetixScript = (LightingFeatureScript)Script;
            ExecuteReadWriteFunction(() => zenmetixScript.QueueEnabledApply(_zenmetixViewModel.FeatureEnabled, WriteNode), FeatureSet.Zenmetix.Enabled);
        }
    }

    #endregion
    #endregion

    #region Private methods

    /// <summary>
    /// Loading goes ahead only if every one of these nine item names is present in the data. The
    /// check looks only at the keys, not at the rows or value types inside each item. Enabled is
    /// not required here; it is checked by the caller only for models that have an Enabled item.
    /// </summary>
    private static bool IsDataAgree(FeatureData data)
    {
        // The names are in alphabetical order, which has no effect because All tests each one
        // independently.
        string[] items = new[] {
                FeatureSet.Zenmetix.ActiveDimLevel,
                FeatureSet.Zenmetix.EnableOutputOff,
                FeatureSet.Zenmetix.FadeOffTime,
                FeatureSet.Zenmetix.FadeOnTime,
                FeatureSet.Zenmetix.HoldOffDelay,
                FeatureSet.Zenmetix.InactiveDimLevel,
                FeatureSet.Zenmetix.Mode,
                FeatureSet.Zenmetix.Polarity,
                FeatureSet.Zenmetix.SwitchOffDelay
            };
        // All stops at the first missing key and returns false.
        return items.All(data.ItemData.ContainsKey);
    }


    #endregion       
}
