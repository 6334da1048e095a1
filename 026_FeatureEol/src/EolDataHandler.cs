/*
 * Moves the Eol feature's enabled flag and integer value between the view model, single-row
 * DataTables held in a FeatureData, and the feature script. GetFeatureData builds one table per
 * item, but only when saving is allowed. SetFeatureData loads either item into a clone of the
 * model and revalidates it. The Read and Write overrides run script calls through
 * ExecuteReadWriteFunction. Data the script returns arrives in HandleFeatureDataReceived, which
 * loads it into TempModel rather than Model.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;
using System;
using FeatureGenerics;
using FeatureEol;

internal class EolDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region CTORS

    public EolDataHandler(EOLViewModel model) : base(model, FeatureSet.Eol)
    {
    }

    #endregion CTORS

    #region PROPERTIES

    private EOLViewModelData ViewModel => (EOLViewModelData)Model;

    private EOLViewModelData TempViewModel => (EOLViewModelData)TempModel;

    #endregion PROPERTIES

    #region IFILEDATAHANDLER

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData carrying the id, extension and version, but
        // no items, after the error is raised, so callers never receive null here.
        if (!Model.IsValid)
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);

            return featureData;
        }

        // With saving disallowed, the result holds only the identifying fields and no item tables.
        if (allowSaving)
        {
            var enabled = CreateEnabledTable();

            var item = new FeatureItemData
            {
                ItemName = FeatureSet.Eol.Enabled,
                FeatureData = enabled
            };
            featureData.ItemData.Add(item.ItemName, item);

            var value = CreateValueTable();

            var itemValue = new FeatureItemData
            {
                ItemName = FeatureSet.Eol.Value,
                FeatureData = value
            };

            featureData.ItemData.Add(itemValue.ItemName, itemValue);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var containsItemEnabled = data.ItemData.ContainsKey(FeatureSet.Eol.Enabled);
        var containsItemValue = data.ItemData.ContainsKey(FeatureSet.Eol.Value);

        // Both items must be present even when only one of them is allowed to load; if either is
        // missing, the error is raised and null is returned.
        if (!containsItemEnabled || !containsItemValue)
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // Loading goes into a clone, so Model stays unchanged and the caller decides whether to
        // adopt the returned copy.
        var model = (EOLViewModelData)Model.Clone();

        if (allowLoadingEnabled)
        {
            var enabledTable = data.ItemData[FeatureSet.Eol.Enabled].FeatureData;
            LoadEnabledFromTable(enabledTable, model);
        }

        if (allowLoadingConfiguration)
        {
            var valueTable = data.ItemData[FeatureSet.Eol.Value].FeatureData;
            LoadValueFromTable(valueTable, model);
        }

        // Validation runs after loading so the returned model's status reflects the loaded values
        // rather than the cloned ones.
        model.Validate();

        return model;
    }

    public override void ReadEnabled()
    {
        var eolScript = (EolFeatureScript)Script;
        ExecuteReadWriteFunction(() => eolScript.ClearEnabledAndReset(ReadNode), FeatureSet.Eol.Enabled);
    }

    public override void ReadConfiguration()
    {
        var eolScript = (EolFeatureScript)Script;
        ExecuteReadWriteFunction(() => eolScript.RefreshValueNode(ReadNode), FeatureSet.Eol.Value);
    }

    public override void WriteEnabled()
    {
        var eolScript = (EolFeatureScript)Script;
        ExecuteReadWriteFunction(() => eolScript.ApplyEnabledToNode(Model.FeatureEnabled, WriteNode), FeatureSet.Eol.Enabled);
    }

    public override void WriteConfiguration()
    {
        var eolScript = (EolFeatureScript)Script;
        ExecuteReadWriteFunction(() => eolScript.ApplyEolValue(ViewModel.EOLValue.Value, WriteNode), FeatureSet.Eol.Value);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = Script.GetData(featureName);

        // Feature names other than the two Eol items are ignored, and received data updates
        // TempViewModel only.
        if (featureName == FeatureSet.Eol.Enabled)
        {
            LoadEnabledFromTable(data, TempViewModel);
        }
        else if (featureName == FeatureSet.Eol.Value)
        {
            LoadValueFromTable(data, TempViewModel);
        }
    }

    private DataTable CreateEnabledTable()
    {
        var table = new DataTable(FeatureSet.Eol.Enabled);
        table.Columns.Add(FeatureSet.Eol.Enabled, typeof(bool));
        table.Rows.Add(Model.FeatureEnabled);

        return table;
    }

    /// <summary>
    /// The column is typed Int32, so LoadValueFromTable's unboxing cast matches tables produced
    /// here.
    /// </summary>
    private DataTable CreateValueTable()
    {
        var table = new DataTable(FeatureSet.Eol.Value);
        table.Columns.Add(FeatureSet.Eol.Value, typeof(Int32));
        table.Rows.Add(ViewModel.EOLValue.Value);

        return table;
    }

    /// <summary>
    /// A table without the named column or with anything other than exactly one row is skipped
    /// silently, leaving the model's current flag; a DBNull or non-Boolean cell makes the unboxing
    /// cast throw InvalidCastException.
    /// </summary>
    private void LoadEnabledFromTable(DataTable table, EOLViewModelData model)
    {
        if (table.Columns.Contains(FeatureSet.Eol.Enabled) && table.Rows.Count == 1)
        {
            model.FeatureEnabled = (Boolean)table.Rows[0][FeatureSet.Eol.Enabled];
        }
    }

    /// <summary>
    /// Follows the same single-row rule as LoadEnabledFromTable, so an empty or multi-row table
    /// keeps the existing EOLValue.
    /// </summary>
    private void LoadValueFromTable(DataTable table, EOLViewModelData model)
    {
        if (table.Columns.Contains(FeatureSet.Eol.Value) && table.Rows.Count == 1)
        {
            model.EOLValue.Value = (Int32)table.Rows[0][FeatureSet.Eol.Value];
        }
    }

    #endregion IFILEDATAHANDLER
}
