/*
 * Translates a controls-interface-selection view model to and from two outer forms: FeatureData
 * tables for saving and loading, and calls on a device script for reading and writing. A
 * dictionary from Interfaces values to strings links the strings held in model parameters to the
 * enum values that scripts take. Loading works on a clone of Model, restores the selected index
 * and override flags, then validates. Device reads and writes go to whichever of three script
 * types is attached, tested in a fixed order. Rows read from the device return through
 * HandleFeatureDataReceived into TempModel, which later supplies the available and override lists
 * for writes and reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using FeatureControlsInterfaceSelection;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Models = FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModelData;
using FeatureStrings = FeatureControlsInterfaceSelection.Strings;

internal class ControlsInterfaceSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler {
    /// <summary>
    /// Maps each interface to the string used for it in model parameters: a feature id for most
    /// entries, a string-table entry for the rest. Reverse lookups in this class search by value
    /// with Single or SingleOrDefault, so they depend on no two entries sharing a string.
    /// </summary>
    private readonly Dictionary<Interfaces, string> _interfacesLookup = new Dictionary<Interfaces, string>();

    public ControlsInterfaceSelectionDataHandler(FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel model)
        : base(
            model,
            FeatureSet
                .ControlsInterfaceSelection) {
        // None and Undefined get display strings rather than feature ids; the out-parameter
        // GetSelectedInterfaceFromModel removes the None string before choosing an interface, and
        // the other overload returns Undefined when nothing matches.
        _interfacesLookup.Add(Interfaces.None, StringTable.SelectInterface);
        _interfacesLookup.Add(Interfaces.Undefined, StringTable.Undefined);
        _interfacesLookup.Add(Interfaces.AmpDim, FeatureSet.AmpDim.FeatureId);
        _interfacesLookup.Add(Interfaces.CodedMains, FeatureSet.CodedMains.FeatureId);
        _interfacesLookup.Add(Interfaces.Dynadim, FeatureSet.Dynadim.FeatureId);
        _interfacesLookup.Add(Interfaces.DynadimmerDualChannel,
            FeatureSet.DynadimmerDualChannel.FeatureId);
        _interfacesLookup.Add(Interfaces.LineSwitch, FeatureSet.LineSwitch.FeatureId);
        _interfacesLookup.Add(Interfaces.LumiStep, FeatureSet.LumiStep.FeatureId);
        _interfacesLookup.Add(Interfaces.MinDim, FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
        _interfacesLookup.Add(Interfaces.Radiodim, StringTable.Radiodim);
        _interfacesLookup.Add(Interfaces.Switch, StringTable.Switch);
        _interfacesLookup.Add(Interfaces.TouchAndDim, FeatureSet.TouchAndDim.FeatureId);
        _interfacesLookup.Add(Interfaces.TriacldE14, StringTable.E14);
        _interfacesLookup.Add(Interfaces.TriacldE27, StringTable.E27);
        _interfacesLookup.Add(Interfaces.TriacldE40, StringTable.E40);
        _interfacesLookup.Add(Interfaces.TriacldReed, StringTable.Reed);
    }

    /// <summary>
    /// Casts the base model to the data type; the cast throws if the base holds another type. Model
    /// feeds saving, the written selection and V3 memory banks.
    /// </summary>
    private ControlsInterfaceSelectionViewModelData Model {
        get { return (ControlsInterfaceSelectionViewModelData) base.Model; }
    }

    /// <summary>
    /// TempModel receives interfaces read from the device and supplies the available and override
    /// lists passed to the scripts.
    /// </summary>
    private ControlsInterfaceSelectionViewModelData TempModel {
        get { return (ControlsInterfaceSelectionViewModelData) base.TempModel; }
    }

    /// <inheritdoc />
    public bool IsDataValidForSaving() {
        return Model.IsValid;
    }

    /// <inheritdoc />
    public FeatureData GetFeatureData(bool allowSaving) {
        // A FeatureData is always returned; when the model is invalid it carries only the id,
        // extension and version, with no items, and an error message is raised.
        var result =
            new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Model.IsValid) {
            var interfaceItem = new FeatureItemData
            {
                ItemName = FeatureSet.ControlsInterfaceSelection.SelectedInterface,
                FeatureData = GetSelectableInterfacesTable()
            };
            result.ItemData.Add(interfaceItem.ItemName, interfaceItem);

            // The override table is added only when the model supports overrides, so a saved file
            // has one item or two.
            if (Model.HasOverrideFunctionality)
            {
                interfaceItem = new FeatureItemData
                {
                    ItemName = FeatureSet.ControlsInterfaceSelection.OverrideInterfaces,
                    FeatureData = GetOverrideInterfacesTable()
                };
                result.ItemData.Add(interfaceItem.ItemName, interfaceItem);
            }
        }
        else
        {
            InvokeErrorMessage(
                FeatureGenericStrings.Handler_Error_ModelNotValid_NoSave, null);
        }

        return result;
    }

    /// <inheritdoc />
    public FeatureViewModel SetFeatureData(
        FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration) {
        // The selected-interface item is required; without it loading fails with an error and
        // returns null.
        if (!data.ItemData.ContainsKey(FeatureSet.ControlsInterfaceSelection.SelectedInterface)
        ) {
            InvokeErrorMessage(
                string.Format(
                    FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid,
                    FeatureId), null);
            return null;
        }

        // Changes go to a clone, so Model stays untouched when loading is rejected further down
        // and null is returned.
        var model = (ControlsInterfaceSelectionViewModelData) Model.Clone();
        string interfaceString;

        // Restore the selected interface from device/file.
        var itemData = data.ItemData[FeatureSet.ControlsInterfaceSelection.SelectedInterface];
        // Only the first row is read, so the stored table must have at least one row.
        interfaceString =
            (string) itemData.FeatureData.Rows[0][FeatureSet.ControlsInterfaceSelection.
                SelectedInterface];
        // The index is -1 when the stored string matches no available interface, and it is passed
        // on unchanged.
        var availableInterface = GetIndexOfAvailableInterfaceFromModel(model, interfaceString);
        model.SetSelectedInterface(availableInterface, null);

        // Restore override interfaces list from device/file.
        model = GetOverrideInterfaceFromString(model, data);
        if (model == null) {
            return null;
        }

        model.Validate();
        return model;
    }

    /// <inheritdoc />
    public override void ReadConfiguration() {
        // The script types are tried in order; the first match queues its read and returns, and if
        // none match nothing is read. Each read is queued under the SelectedInterface name, the
        // same name HandleFeatureDataReceived filters on.
        var scriptV3 = Script as InterfaceSelectionFeature;

        if (scriptV3 != null) {
            // The V3 read needs the available interfaces, so TempModel must already hold them.
            var availableInterfaces = GetAvailableInterfacesFromModel(TempModel);
            Action readScriptConfigurationV3 =
                () => scriptV3.RefreshInterfaceStates(availableInterfaces, ReadNode);
            ExecuteReadWriteFunction(readScriptConfigurationV3,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            return;
        }

        var scriptV2 = Script as ControlsInterfaceSelectionFeature;

        if (scriptV2 != null)
        {
            Action readScriptConfigurationV2 = () =>
                scriptV2.QueueReloadInterfaces(ReadNode);
            ExecuteReadWriteFunction(readScriptConfigurationV2,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            return;
        }

        var scriptV1 = Script as ControlsInterfaceSelectionFeature2;

        if (scriptV1 != null) {
            Action readScriptConfigurationV1 =
                () => scriptV1.RefreshSelectedInterfaces(ReadNode);
            ExecuteReadWriteFunction(readScriptConfigurationV1,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
        }
    }

    /// <inheritdoc />
    public override void WriteConfiguration() {
        Interfaces availableInterface;
        // The selection comes from Model, while the lists passed to the script come from
        // TempModel.
        var selectedInterface = GetSelectedInterfaceFromModel(Model);

        // Radiodim is swapped for the one other interface in TempModel when exactly one remains.
        // Example: available strings Select, Radiodim, LineSwitch leave only LineSwitch, so
        // LineSwitch is written; with two left, Radiodim is written.
        if (selectedInterface == Interfaces.Radiodim &&
            GetSelectedInterfaceFromModel(out availableInterface, TempModel)) {
            selectedInterface = availableInterface;
        }

        var availableInterfaces = GetAvailableInterfacesFromModel(TempModel);

        var scriptV3 = Script as InterfaceSelectionFeature;

        if (scriptV3 != null) {
            // Only the V3 script takes override interfaces; V2 and V1 receive the selection and
            // the available list alone.
            var overrideInterfaces = GetOverrideInterfacesFromModel(TempModel);
            Action writeScriptConfigurationV3 =
                () => scriptV3.ApplyInterfaceSelection(selectedInterface, availableInterfaces,
                    overrideInterfaces, WriteNode);
            ExecuteReadWriteFunction(writeScriptConfigurationV3,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            return;
        }

        var scriptV2 = Script as ControlsInterfaceSelectionFeature;

        if (scriptV2 != null)
        {
            Action writeScriptConfigurationV2 = () =>
                scriptV2.SetSelectedInterface(
                    selectedInterface, availableInterfaces,
                    WriteNode);
            ExecuteReadWriteFunction(writeScriptConfigurationV2,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            return;
        }

        var scriptV1 = Script as ControlsInterfaceSelectionFeature2;

        if (scriptV1 != null)
        {
            Action writeScriptConfigurationV1 = () =>
                scriptV1.SetSelectedInterface(
                    selectedInterface, availableInterfaces,
                    WriteNode);
            ExecuteReadWriteFunction(writeScriptConfigurationV1,
                FeatureSet.ControlsInterfaceSelection.SelectedInterface);
        }
    }

    /// <inheritdoc />
    public override void HandleFeatureDataReceived(string featureName) {
        // Data for other feature names is ignored. Each row's first column is cast to Interfaces
        // and mapped to its string; a value absent from the lookup throws KeyNotFoundException.
        if (featureName == FeatureSet.ControlsInterfaceSelection.SelectedInterface) {
            var table = Script.GetData(FeatureSet.ControlsInterfaceSelection.SelectedInterface);
            var availableInterfaces = new List<string>();

            foreach (DataRow row in table.Rows) {
                availableInterfaces.Add(_interfacesLookup[(Interfaces) row[0]]);
            }

            // A false result sets a failed action status, but the handler does not stop or undo
            // anything.
            var hasReceivedInterfaces = TempModel.SetSelectedInterfaces(availableInterfaces);

            if (!hasReceivedInterfaces) {
                SetActionResultStatus(false, FeatureStrings.SetSelectableInterfacesFailed);
            }
        }
    }

    protected override List<ushort> UsedMemoryBanks() {
        // The cast throws if the script is not an InterfaceFeatureBase.
        InterfaceFeatureBase script = (InterfaceFeatureBase) Script;

        switch (script) {
            case InterfaceSelectionFeature scriptInterfaceV3:
                var scriptInterface = scriptInterfaceV3;

                // For V3 the memory banks depend on which interfaces Model makes available; the
                // other scripts report their own banks.
                var availableInterfaces = GetAvailableInterfacesFromModel(Model);

                return scriptInterface.GetInterfaceEnableAddresses(availableInterfaces);

            default:
                return script.UsedMemoryBanks();
        }
    }

    /// <summary>
    /// Tries to get the only selectable interface of the model.
    /// </summary>
    /// <param name="availableInterface">Selected interface.</param>
    /// <param name="model">View model data.</param>
    private bool GetSelectedInterfaceFromModel(out Interfaces availableInterface, ControlsInterfaceSelectionViewModelData model)
    {
        // Compares parameter Values here. List.Remove drops only the first matching string, and
        // the out value stays Undefined when nothing is left. When more than one string remains,
        // the first is still mapped into the out value, but the method returns false.
        var availableInterfaces = model.AvailableInterfaces.Parameters.Select(p => p.Value).ToList();
        availableInterfaces.Remove(_interfacesLookup[Interfaces.Radiodim]);
        availableInterfaces.Remove(_interfacesLookup[Interfaces.None]);
        availableInterface = Interfaces.Undefined;
        if (availableInterfaces.Any())
        {
            var interfaceFromModel = _interfacesLookup
                .Where(x => x.Value == availableInterfaces[0]).Select(x => x.Key);
            // Single throws if the remaining string matches no lookup entry, or more than one.
            availableInterface = interfaceFromModel.Single();

        }
        return availableInterfaces.Count == 1;
    }

    private DataTable GetSelectableInterfacesTable() {
        var table = new DataTable();
        table.Columns.Add(FeatureSet.ControlsInterfaceSelection.SelectedInterface,
            typeof(string));
        // Writes one row holding the view model's SelectedInterfaceText, read through base.Model
        // cast to the view-model type rather than the data type.
        table.Rows.Add(((ControlsInterfaceSelectionViewModel) base.Model).SelectedInterfaceText);

        return table;
    }

    private Interfaces GetSelectedInterfaceFromModel(ControlsInterfaceSelectionViewModelData model) {
        // SelectedInterface.Value is used as an index into the parameters, so it must be in range;
        // the parameter's Value is matched against the lookup, which gives Undefined on no match
        // and throws on several.
        var availableInterfaces =
            _interfacesLookup.Where(x =>
                    x.Value == model.AvailableInterfaces.Parameters[model.SelectedInterface.Value].Value)
                .Select(x => x.Key).ToArray();

        return availableInterfaces.Any() ? availableInterfaces.Single() : Interfaces.Undefined;
    }

    private List<Interfaces> GetAvailableInterfacesFromModel(ControlsInterfaceSelectionViewModelData model) {
        Interfaces availableInterface;
        var result = new List<Interfaces>();

        foreach (var interfaceParameter in model.AvailableInterfaces.Parameters) {
            // Matches parameter Names, not Values. An unmatched name gives a default KeyValuePair,
            // whose Key is default(Interfaces), and that value is still added, so the result keeps
            // one entry per parameter in the same order.
            var modelItem = _interfacesLookup
                .SingleOrDefault(x => x.Value == interfaceParameter.Name);
            availableInterface = modelItem.Key;

            result.Add(availableInterface);
        }

        return result;
    }

    private List<Interfaces> GetOverrideInterfacesFromModel(ControlsInterfaceSelectionViewModelData model) {
        Interfaces availableInterface;
        var result = new List<Interfaces>();

        foreach (var interfaceParameter in model.OverrideInterfaces.Parameters)
        {
            // The enabled flags form a list parallel to OverrideInterfaces; FindIndex with Equals
            // finds the position, taking the first equal parameter if there are duplicates.
            var isEnabled = model.OverrideInterfacesEnabled.Parameters[
                model.OverrideInterfaces.Parameters.FindIndex(p => p.Equals(interfaceParameter))].Value;

            if (!isEnabled) continue;

            var modelItem = _interfacesLookup
                .SingleOrDefault(x => x.Value == interfaceParameter.Name);
            availableInterface = modelItem.Key;

            result.Add(availableInterface);
        }

        return result;
    }

    private DataTable GetOverrideInterfacesTable()
    {
        var table = new DataTable();
        table.Columns.Add(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces, typeof(string));
        // Uses the same enabled-flag filter as GetOverrideInterfacesFromModel, but reads Model and
        // writes the parameter Names as rows.
        foreach (var overrideInterface in Model.OverrideInterfaces.Parameters)
        {
            var isOverrideInterfaceEnabled = Model.OverrideInterfacesEnabled.Parameters[Model.OverrideInterfaces.Parameters.FindIndex(
                x => x.Equals(overrideInterface))].Value;
            if (isOverrideInterfaceEnabled)
            {
                table.Rows.Add(overrideInterface.Name);
            }
        }

        return table;
    }

    private int GetIndexOfAvailableInterfaceFromModel(Models tempModel, string selectedInterfaceLongName)
    {
        int index = -1;

        foreach (var availableInterfacesParameter in tempModel.AvailableInterfaces.Parameters)
        {
            // The stored string is first compared exactly with each parameter's long name; a later
            // match overwrites an earlier one, so the last match wins.
            string shortName = FeatureSet.GetLongNameByFeatureId(availableInterfacesParameter.Value);
            if (shortName != null)
                if (shortName.Equals(selectedInterfaceLongName))
                {
                    // FindIndex returns the first parameter with this Value, which is the current
                    // position when Values are distinct.
                    index = tempModel.AvailableInterfaces.Parameters.FindIndex(x =>
                        x.Value.Equals(availableInterfacesParameter.Value));
                }
        }

        // Fallback when no long name matched: a case-insensitive comparison of parameter Values
        // with the stored string, so a stored lowercase copy of a Value still matches it. The
        // result stays -1 if both attempts fail.
        if (index == -1)
        {
            index = tempModel.AvailableInterfaces.Parameters.FindIndex(x =>
                x.Value.ToLower(CultureInfo.InvariantCulture) ==
                    selectedInterfaceLongName.ToLower(CultureInfo.InvariantCulture));
        }

        return index;
    }

    private ControlsInterfaceSelectionViewModelData GetOverrideInterfaceFromString(
        ControlsInterfaceSelectionViewModelData tempModel, FeatureData data)
    {
        // Without override support, any stored override data is ignored and the model is returned
        // unchanged.
        if (!tempModel.HasOverrideFunctionality)
        {
            return tempModel;
        }

        // A model that supports overrides requires the override item; without it the whole load is
        // rejected.
        var lookupContainsOverride = data.ItemData.ContainsKey(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces);
        if (!lookupContainsOverride)
        {
            InvokeErrorMessage(
                string.Format(
                    FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid,
                    FeatureId), null);
            return null;

        }

        var overrideInterfaceStrings = new List<string>();

        foreach (DataRow row in data
            .ItemData[FeatureSet.ControlsInterfaceSelection.OverrideInterfaces]
            .FeatureData.Rows)
        {
            var overrideInterfaceString = row.Field<string>(FeatureSet.ControlsInterfaceSelection.OverrideInterfaces);
            overrideInterfaceStrings.Add(overrideInterfaceString);

            // One unknown string rejects the whole load. The flags are changed only after this
            // loop, so a rejection leaves them as they were.
            if (tempModel.AvailableInterfaces.Parameters.All(p => p.Value != overrideInterfaceString))
            {
                InvokeErrorMessage(
                    string.Format(
                        FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid,
                        FeatureId), null);
                return null;
            }
        }

        // All flags are cleared first and then set to true for each stored override. With no
        // stored overrides, or empty lists, all flags are only cleared.
        if (overrideInterfaceStrings.Any() &&
            tempModel.OverrideInterfacesEnabled.Parameters.Any() &&
            tempModel.OverrideInterfaces.Parameters.Any())
        {
            foreach (var parameter in tempModel.OverrideInterfacesEnabled.Parameters)
            {
                parameter.Value = false;
            }

            // Each stored string sets the flag at the position of the override parameter whose
            // Name equals it; flags for interfaces not stored stay cleared.
            foreach (var overrideInterface in overrideInterfaceStrings)
            {
                tempModel.OverrideInterfacesEnabled.Parameters[tempModel
                        .OverrideInterfaces.Parameters.FindIndex(x => x.Name.Equals(overrideInterface))]
                    .Value = true;
            }
        }
        else
        {
            foreach (var parameter in tempModel.OverrideInterfacesEnabled.Parameters)
            {
                parameter.Value = false;
            }
        }

        // The same instance passed in is returned, now carrying the loaded flags.
        return tempModel;
    }
}
