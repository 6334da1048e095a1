/*
 * Moves the interface selection settings between the view model, saved files and the device. For
 * files, GetFeatureData packs the selected interface and dimming curve into two one-row tables
 * keyed by item name, and SetFeatureData reads them back into a clone of the current model. For
 * the device, ReadConfiguration and WriteConfiguration run script calls through
 * ExecuteReadWriteFunction, each tagged with an item name. HandleFeatureDataReceived branches on
 * those same names to decide which field of the temporary model to fill.
 */
using System.Data;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using FeatureInterfaceSelection;

class InterfaceSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public InterfaceSelectionDataHandler(InterfaceSelectionViewModel model)
        : base(model, Utility.FeatureSet.InterfaceSelection)
    {
    }

    /// <summary>
    /// Model and TempModel are cast to the concrete data type, so a model of another type makes
    /// these getters throw InvalidCastException.
    /// </summary>
    private InterfaceSelectionViewModelData ReadWriteModel
    {
        get { return (InterfaceSelectionViewModelData)Model; }
    }

    private InterfaceSelectionViewModelData TempReadWriteModel
    {
        get { return (InterfaceSelectionViewModelData)TempModel; }
    }

    #region IFileDataHandler Members

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model still returns a FeatureData carrying id, extension and version, but
        // with no items, after raising the error message.
        if (!Model.IsValid)
        {
            string errorText = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorText, null);
            return data;
        }

        // With allowSaving false only the header is returned. The two item names used here are the
        // keys SetFeatureData requires, so a file missing either cannot be loaded back.
        if (allowSaving)
        {
            FeatureItemData itemData = new FeatureItemData
            {
                ItemName = Utility.FeatureSet.InterfaceSelection.SelectedInterface,
                FeatureData = GetSelectedInterfaceFeatureData()
            };
            data.ItemData.Add(itemData.ItemName, itemData);

            itemData = new FeatureItemData
            {
                ItemName = Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve,
                FeatureData = GetSelectedDimmingCurveFeatureData()
            };
            data.ItemData.Add(itemData.ItemName, itemData);
        }
        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve) ||
            !data.ItemData.ContainsKey(Utility.FeatureSet.InterfaceSelection.SelectedInterface))
        {
            string errorText = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorText, null);
            return null;
        }

        if (allowLoadingConfiguration)
        {
            // Work on a clone so the current model is not modified. The capability flags are set
            // from the current model, not the file, so Validate judges the loaded interface
            // against what this device reports.
            InterfaceSelectionViewModelData combinedModel = (InterfaceSelectionViewModelData)ReadWriteModel.Clone();

            combinedModel.HasAmpDim = ReadWriteModel.HasAmpDim;
            combinedModel.Has1To10V = ReadWriteModel.Has1To10V;
            combinedModel.HasLineSwitch = ReadWriteModel.HasLineSwitch;

            FeatureItemData itemData = data.ItemData[Utility.FeatureSet.InterfaceSelection.SelectedInterface];
            // Only row 0 is read. The unboxing cast needs the stored value to be an int, as
            // GetSelectedInterfaceFeatureData writes it; any other stored type throws
            // InvalidCastException.
            combinedModel.SelectedInterface.Value = (int)itemData.FeatureData.Rows[0][Utility.FeatureSet.InterfaceSelection.SelectedInterface];

            itemData = data.ItemData[Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve];
            combinedModel.SelectedDimmingCurve.Value = (int)itemData.FeatureData.Rows[0][Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve];

            combinedModel.Validate();

            return combinedModel;
        }

        // When configuration loading is not allowed the caller gets null, the same result as for a
        // file missing an item.
        return null;
    }

    #endregion IFileDataHandler Members

    #region FeatureDataHandler handlers

    public override void ReadConfiguration()
    {
        // The second argument tags each read with the item name that HandleFeatureDataReceived
        // branches on.
        ExecuteReadWriteFunction(() =>
        {
            ((InterfaceSelectionScript)Script).RefreshInterfaceSelection(ReadNode);
        }, Utility.FeatureSet.InterfaceSelection.SelectedInterface);

        ExecuteReadWriteFunction(() =>
        {
            ((InterfaceSelectionScript)Script).RefreshDimmingCurve(ReadNode);
        }, Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve);
    }

    public override void WriteConfiguration()
    {
        // Values are copied to locals before the lambdas, so each script call writes the value
        // held at this point rather than re-reading the model when the lambda runs.
        InterfacesRosemont selectedInterface = (InterfacesRosemont)ReadWriteModel.SelectedInterface.Value;
        ExecuteReadWriteFunction(() =>
        {
            ((InterfaceSelectionScript)Script).WriteSelectedInterface(selectedInterface, WriteNode);
        }, Utility.FeatureSet.InterfaceSelection.SelectedInterface);

        // The dimming curve is written only when the selected interface value is 0. For any other
        // value only the interface is sent; for example, value 3 produces one write.
        if (ReadWriteModel.SelectedInterface.Value == 0)
        {
            int dimmingCurve = ReadWriteModel.SelectedDimmingCurve.Value;
            ExecuteReadWriteFunction(() =>
            {
                ((InterfaceSelectionScript)Script).WriteDimmingCurve(dimmingCurve, WriteNode);
            }, Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve);
        }
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);
        // Received values go into the temporary model, not Model. A feature name matching neither
        // item is ignored, and only the first row of the table is used.
        if (featureName == Utility.FeatureSet.InterfaceSelection.SelectedInterface)
        {
            InterfacesRosemont selectedInterface = table.Rows[0].Field<InterfacesRosemont>(Utility.FeatureSet.InterfaceSelection.SelectedInterface);
            TempReadWriteModel.SelectedInterface.Value = (int)selectedInterface;
        }
        else if (featureName == Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve)
        {
            TempReadWriteModel.SelectedDimmingCurve.Value = table.Rows[0].Field<int>(Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve);
        }
    }
    #endregion FeatureDataHandler handlers

    #region Helpers

    /// <summary>
    /// Each helper builds a one-column, one-row int table whose column name equals its item name,
    /// which is the column SetFeatureData reads back.
    /// </summary>
    private DataTable GetSelectedInterfaceFeatureData()
    {
        DataTable table = new DataTable();
        table.Columns.Add(Utility.FeatureSet.InterfaceSelection.SelectedInterface, typeof(int));
        table.Rows.Add(ReadWriteModel.SelectedInterface.Value);
        return table;
    }

    private DataTable GetSelectedDimmingCurveFeatureData()
    {
        DataTable table = new DataTable();
        table.Columns.Add(Utility.FeatureSet.InterfaceSelection.DaliDimmingCurve, typeof(int));
        table.Rows.Add(ReadWriteModel.SelectedDimmingCurve.Value);
        return table;
    }

    #endregion Helpers
}
