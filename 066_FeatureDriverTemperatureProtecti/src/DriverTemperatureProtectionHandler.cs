using FeatureGenerics.DataHandler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureDriverTemperatureProtection;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Handler class for reading/writing feature data from/to the target.
/// </summary>
internal class DriverTemperatureProtectionHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the handler.
    /// </summary>
    /// <param name="viewModel">The view model of the feature.</param>
    public DriverTemperatureProtectionHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.DriverTemperatureProtection)
    {
    }

    #endregion

    #region Properties

    private DriverTemperatureProtectionViewModelData Model
    {
        // base.Model must hold a DriverTemperatureProtectionViewModelData, or this cast throws
        // InvalidCastException.
        get { return (DriverTemperatureProtectionViewModelData)base.Model; }
    }

    private DriverTemperatureProtectionViewModelData TempModel
    {
        // base.TempModel must hold a DriverTemperatureProtectionViewModelData, or this cast throws
        // InvalidCastException.
        get { return (DriverTemperatureProtectionViewModelData)base.TempModel; }
    }

    #endregion

    #region Function

    /// <summary>
    /// Checks whether the loaded feature data is valid for saving.
    /// </summary>
    /// <returns>
    /// Returns true if the data is valid, otherwise false.
    /// </returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Load data from FeatureData to GUI.
    /// </summary>
    /// <param name="data">The feature data.</param>
    /// <param name="allowLoadingEnabled">Specifies if the enabled information shall be loaded.</param>
    /// <param name="allowLoadingConfiguration">Specifies if the configuration shall be loaded.</param>
    /// <returns>The model view model.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        FeatureItemData itemData;

        // Only StartDim and DimLevel are required for every hardware variant; the optional items
        // are checked against the hardware's capabilities below.
        if (!IsValidData(data))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string errorDetails = null;
            InvokeErrorMessage(errorMessage, errorDetails);
            return null;
        }

        // Changes go into a clone so that a rejected or partial load leaves Model untouched; the
        // caller gets the clone back and decides whether to adopt it.
        DriverTemperatureProtectionViewModelData tempModel = (DriverTemperatureProtectionViewModelData)Model.Clone();

        if (!IsEnabledAvailableInFeatureData(data, tempModel))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string errorDetails = null;
            InvokeErrorMessage(errorMessage, errorDetails);

            return null;
        }

        if (!IsShutdownAvailableInFeatureData(data, tempModel))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string errorDetails = null;
            InvokeErrorMessage(errorMessage, errorDetails);

            return null;
        }

        if (!IsStopDimAvailableInFeatureData(data, tempModel))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string errorDetails = null;
            InvokeErrorMessage(errorMessage, errorDetails);

            return null;
        }

        // Do not load enabled information from disk when this hardware does not support enabled.
        if (allowLoadingEnabled && tempModel.HasEnabled)
        {
            itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.Enabled];
            // Each item is a single-row table, so only Rows[0] is read. An empty table throws here
            // instead of reporting an error.
            tempModel.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.Enabled];
        }

        // Do not load GUI data from disk when configuration editing is possible and project is already loaded to device.
        if (allowLoadingConfiguration)
        {
            // Do not propagate any changes to the GUI when updating the view model. This will also disable input validation.
            tempModel.SuspendEvents();

            itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.StartDim];
            // Unboxing with (byte) needs the column to hold byte values, as GetFeatureData writes
            // them. A column of another numeric type, such as int, throws InvalidCastException.
            tempModel.StartDim.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.StartDim];

            if (tempModel.HasStopDim)
            {
                itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.StopDim];
                tempModel.StopDim.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.StopDim];
            }

            if (tempModel.HasShutdown)
            {
                itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.ShutDown];
                tempModel.ShutDown.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.ShutDown];
            }

            itemData = data.ItemData[FeatureSet.DriverTemperatureProtection.DimLevel];
            tempModel.DimLevel.Value = (byte)itemData.FeatureData.Rows[0][FeatureSet.DriverTemperatureProtection.DimLevel];

            // Re-enable property change notifications.
            tempModel.ResumeEvents();
        }

        // Validation runs after ResumeEvents because input validation is disabled while events are
        // suspended. Values loaded from disk are checked only here.
        tempModel.Validate();

        return tempModel;
    }

    /// <summary>
    /// Get the feature data, which shall be saved to disk.
    /// </summary>
    /// <param name="allowSaving">Specifies whether saving is allowed</param>
    /// <returns>The feature data which shall be saved to disk.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Every exit returns this object, never null. When the model is invalid or saving is not
        // allowed, it carries no items.
        var data = new FeatureData(this.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string errorDetails = null;
            InvokeErrorMessage(errorMessage, errorDetails);

            return data;
        }

        // Do not get any values when saving is not allowed.
        if (!allowSaving)
        {
            return data;
        }

        // Do not get values for enabled information when this hardware does not support enabled.
        if (this.Model.HasEnabled)
        {
            // Create enabled data table.
            var table = new DataTable(FeatureSet.DriverTemperatureProtection.Enabled);
            table.Columns.Add(FeatureSet.DriverTemperatureProtection.Enabled, typeof(bool));
            // The column type here must match the cast in SetFeatureData, which reads this value
            // back as bool.
            table.Rows.Add(this.Model.FeatureEnabled);

            // Add enabled data item to the resulting feature dataset.
            var itemEnabled = new FeatureItemData { ItemName = FeatureSet.DriverTemperatureProtection.Enabled, FeatureData = table };
            // ItemData is keyed by item name. Adding the same name twice throws, so each item is
            // added once.
            data.ItemData.Add(itemEnabled.ItemName, itemEnabled);
        }

        DataTable tableStart = new DataTable(FeatureSet.DriverTemperatureProtection.StartDim);
        tableStart.Columns.Add(FeatureSet.DriverTemperatureProtection.StartDim, typeof(byte));
        // The value is stored as byte, which is the type SetFeatureData expects when it unboxes
        // the value on load.
        tableStart.Rows.Add(Model.StartDim.Value);

        FeatureItemData itemStart = new FeatureItemData
        {
            ItemName = FeatureSet.DriverTemperatureProtection.StartDim,
            FeatureData = tableStart
        };

        data.ItemData.Add(itemStart.ItemName, itemStart);

        // Optional items are written only when the hardware supports them. This keeps saved files
        // consistent with the presence checks performed on load.
        if (Model.HasStopDim)
        {
            DataTable tableStop = new DataTable(FeatureSet.DriverTemperatureProtection.StopDim);
            tableStop.Columns.Add(FeatureSet.DriverTemperatureProtection.StopDim, typeof(byte));
            tableStop.Rows.Add(Model.StopDim.Value);

            FeatureItemData itemStop = new FeatureItemData
            {
                ItemName = FeatureSet.DriverTemperatureProtection.StopDim,
                FeatureData = tableStop
            };

            data.ItemData.Add(itemStop.ItemName, itemStop);
        }

        if (Model.HasShutdown)
        {
            DataTable tableShutdown = new DataTable(FeatureSet.DriverTemperatureProtection.ShutDown);
            tableShutdown.Columns.Add(FeatureSet.DriverTemperatureProtection.ShutDown, typeof(byte));
            tableShutdown.Rows.Add(Model.ShutDown.Value);

            FeatureItemData itemShutdown = new FeatureItemData
            {
                ItemName = FeatureSet.DriverTemperatureProtection.ShutDown,
                FeatureData = tableShutdown
            };

            data.ItemData.Add(itemShutdown.ItemName, itemShutdown);
        }

        var tableDimLevel = new DataTable(FeatureSet.DriverTemperatureProtection.DimLevel);
        tableDimLevel.Columns.Add(FeatureSet.DriverTemperatureProtection.DimLevel, typeof(byte));
        tableDimLevel.Rows.Add(Model.DimLevel.Value);

        var itemDimLevel = new FeatureItemData { ItemName = FeatureSet.DriverTemperatureProtection.DimLevel, FeatureData = tableDimLevel };
        data.ItemData.Add(itemDimLevel.ItemName, itemDimLevel);

        return data;
    }

    #region Helper

    /// <summary>
    /// Determines whether the DriverTemperatureProtection signals are valid.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>
    /// 	<c>true</c> if the signals passed to the specified data contains valid DriverTemperatureProtection data; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsValidData(FeatureData data)
    {
        if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StartDim))
        {
            if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.DimLevel))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The Enabled item must be present exactly when the hardware has Enabled. A file that carries
    /// Enabled for hardware without it is rejected as well, so a project file cannot be loaded onto
    /// a variant with different capabilities.
    /// </summary>
    private bool IsEnabledAvailableInFeatureData(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasEnabled)
        {
            if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.Enabled))
            {
                return true;
            }
            else
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                string errorDetails = null;
                InvokeErrorMessage(errorMessage, errorDetails);

                return false;
            }
        }
        else if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.Enabled))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Same two-way rule as for Enabled. ShutDown must be present exactly when HasShutdown is set.
    /// </summary>
    private bool IsShutdownAvailableInFeatureData(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasShutdown)
        {
            if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.ShutDown))
            {
                return true;
            }
            else
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                string errorDetails = null;
                InvokeErrorMessage(errorMessage, errorDetails);

                return false;
            }
        }
        else if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.ShutDown))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Same two-way rule as for Enabled. StopDim must be present exactly when HasStopDim is set.
    /// </summary>
    private bool IsStopDimAvailableInFeatureData(FeatureData data, DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasStopDim)
        {
            if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StopDim))
            {
                return true;
            }
            else
            {
                string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                string errorDetails = null;
                InvokeErrorMessage(errorMessage, errorDetails);

                return false;
            }
        }
        else if (data.ItemData.ContainsKey(FeatureSet.DriverTemperatureProtection.StopDim))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);

            return false;
        }

        return true;
    }
    #endregion

    #endregion

    #region Script Events

    /// <summary>
    /// Handles reception of the feature data from the device.
    /// </summary>
    /// <param name="featureName">Name of the feature whose response data was received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The two response names are checked independently. Each device read in ReadConfiguration
        // answers with one of them.
        if (featureName == FeatureSet.DriverTemperatureProtection.Values)
        {
            // Read enabled information.
            if (TempModel.HasEnabled)
            {
                DataTable table = Script.GetData(FeatureSet.DriverTemperatureProtection.Enabled);
                TempModel.FeatureEnabled = table.Rows[0].Field<bool>(FeatureSet.DriverTemperatureProtection.Enabled);
            }

            // Read specific data.
            DataTable table1 = Script.GetData(FeatureSet.DriverTemperatureProtection.StartDim);
            TempModel.StartDim.Value = table1.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.StartDim);

            table1 = Script.GetData(FeatureSet.DriverTemperatureProtection.StopDim);
            // StopDim and ShutDown are read from the device response without checking HasStopDim
            // or HasShutdown, unlike the load from file.
            TempModel.StopDim.Value = table1.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.StopDim);

            table1 = Script.GetData(FeatureSet.DriverTemperatureProtection.ShutDown);
            TempModel.ShutDown.Value = table1.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.ShutDown);

            table1 = Script.GetData(FeatureSet.DriverTemperatureProtection.DimLevel);
            TempModel.DimLevel.Value = table1.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.DimLevel);
        }

        if (featureName == FeatureSet.DriverTemperatureProtection.TemperatureValues)
        {
            // Read calibration data.
            DataTable table = Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxStart);
            // The temperature limits are stored only in TempModel. They are not part of the saved
            // file data or of WriteConfiguration.
            TempModel.TMaxStartValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxStart);

            // Read calibration data.
            table = Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxStop);
            TempModel.TMaxStopValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxStop);

            // Read calibration data.
            table = Script.GetData(FeatureSet.DriverTemperatureProtection.TMaxShutdown);
            TempModel.TMaxShutdownValue = table.Rows[0].Field<byte>(FeatureSet.DriverTemperatureProtection.TMaxShutdown);
        }
    }

    #endregion

    #region Command Logic

    /// <summary>
    /// Read enabled state off the device
    /// </summary>
    public override void ReadEnabled()
    {
        // Check if read is supported.
        if (!this.Model.HasEnabled)
        {
            // Abort, as read is not supported.
            return;
        }

        // The hard cast throws InvalidCastException when Script is not a
        // TemperatureProtectionBase. ReadConfiguration uses a checked "as" cast instead.
        TemperatureProtectionFeature driverTemperatureProtectionScript = (TemperatureProtectionBase)this.Script;

        // Delegate function execution to device. Use lambda expression instead of a method group to keep access to member variables.
        base.ExecuteReadWriteFunction(delegate { driverTemperatureProtectionScript.ReadEnabledState(this.ReadNode); }, FeatureSet.DriverTemperatureProtection.Enabled);
    }

    /// <summary>
    /// Write enabled state to the device
    /// </summary>
    public override void WriteEnabled()
    {
        // Check for write support.
        if (!this.Model.HasEnabled)
        {
            // Abort, as write is not supported.
            return;
        }

        TemperatureProtectionFeature driverTemperatureProtectionScript = (TemperatureProtectionBase)this.Script;

        // Delegate function execution to device. Use lambda expression instead of a method group to keep access to member variables.
        base.ExecuteReadWriteFunction(delegate { driverTemperatureProtectionScript.WriteEnabledState(this.Model.FeatureEnabled, this.WriteNode); }, FeatureSet.DriverTemperatureProtection.Enabled);
    }

    /// <summary>
    /// Read the configuration from the device
    /// </summary>
    public override void ReadConfiguration()
    {
        TemperatureProtectionFeature driverTemperatureProtectionScript;

        // With "as", a script of another type yields null, and the settings read is skipped
        // without any error.
        var script = this.Script as TemperatureProtectionBase;

        if (script != null)
        {
            driverTemperatureProtectionScript = script;
            base.ExecuteReadWriteFunction(delegate { driverTemperatureProtectionScript.ReadAllSettings(this.ReadNode); }, FeatureSet.DriverTemperatureProtection.Values);
        }

        // This check is independent of the one above. A script that is both types issues two
        // reads, one answered as Values and one as TemperatureValues.
        if (this.Script is TemperatureProtectionLayer)
        {
            driverTemperatureProtectionScript = (TemperatureProtectionLayer)this.Script;
            base.ExecuteReadWriteFunction(delegate { driverTemperatureProtectionScript.ReadTemperatureValues(this.ReadNode); }, FeatureSet.DriverTemperatureProtection.TemperatureValues);
        }
    }

    /// <summary>
    /// Write the configuration to the device
    /// </summary>
    public override void WriteConfiguration()
    {
        // The byte values are copied into the dictionary now, so later model edits do not change
        // what is sent. All four values are sent even when HasStopDim or HasShutdown is false.
        var values = new Dictionary<string, byte>
        {
            { FeatureSet.DriverTemperatureProtection.StartDim, this.Model.StartDim.Value},
            { FeatureSet.DriverTemperatureProtection.StopDim, this.Model.StopDim.Value},
            { FeatureSet.DriverTemperatureProtection.ShutDown, this.Model.ShutDown.Value},
            { FeatureSet.DriverTemperatureProtection.DimLevel, this.Model.DimLevel.Value}
        };

        // The hard cast throws InvalidCastException when Script is not a
        // TemperatureProtectionBase.
        TemperatureProtectionFeature driverTemperatureProtectionScript = (TemperatureProtectionBase)this.Script;

        // Delegate function execution to device. Use lambda expression instead of a method group to keep access to member variables.
        base.ExecuteReadWriteFunction(delegate { driverTemperatureProtectionScript.WriteTemperatureValues(values, this.WriteNode); }, FeatureSet.DriverTemperatureProtection.Values);
    }

    #endregion
}
