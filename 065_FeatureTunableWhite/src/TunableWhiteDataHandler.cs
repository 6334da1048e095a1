/*
 * Moves tunable-white settings between three places: the feature's view-model data (Model for the
 * edited state, TempModel for values arriving from the device script), a FeatureData bundle of
 * named DataTables exchanged through IFileDataHandler, and byte buffers queued on a
 * TunableWhiteScript. GetFeatureData packs Model into small tables, and SetFeatureData reverses
 * that into a validated clone once LoadDataInTemp has accepted and converted the bundle's version.
 * ReadConfiguration queues two reads whose results come back by feature name to
 * HandleFeatureDataReceived, which unpacks the script's tables into TempModel. WriteConfiguration
 * serialises Model into two separate write buffers. Duty-cycle parameters take FlexTuneProperties
 * when they are built, so that value must be set before LoadDutyCyclesFromTable runs.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
/// <summary>
/// Handles the TunableWhite feature for one view-model. All reads and writes go through the base
/// class's Script, ReadNode, WriteNode and ExecuteReadWriteFunction, and errors are reported
/// through InvokeErrorMessage rather than thrown.
/// </summary>
internal class TunableWhiteDataHandler : FeatureGenerics.DataHandler.FeatureDataHandlerBase, IFileDataHandler{
    /// <summary>
    /// Re-types the base Model as the tunable-white data class. The cast throws
    /// InvalidCastException if the base holds any other model type.
    /// </summary>
    private new FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData Model{
        get {
            return ((FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData)(base.Model));
        }
    }
    /// <summary>
    /// Re-types the base TempModel in the same way. Every instrument read in this class writes into
    /// TempModel and never into Model.
    /// </summary>
    private new FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData TempModel{
        get {
            return ((FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData)(base.TempModel));
        }
    }
    /// <summary>
    /// Binds the base handler to FeatureSet.TunableWhite. FeatureId and the feature names used for
    /// queued reads and writes come from that set.
    /// </summary>
    public TunableWhiteDataHandler (FeatureGenerics.ViewModel.FeatureViewModel viewModel) : 
            base(viewModel, Utility.FeatureSet.TunableWhite) {
    }
    /// <summary>
    /// Uses the same IsValid flag that GetFeatureData checks, so a true result here means
    /// GetFeatureData will not take its error path.
    /// </summary>
    public bool IsDataValidForSaving() {
        return this.Model.IsValid;
    }
    /// <summary>
    /// Builds the saveable form of Model. Each scalar becomes its own DataTable with one column and
    /// one row, named after the item and keyed by that name in ItemData. When allowSaving is false,
    /// only the header with id, extension and version is returned.
    /// </summary>
    public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving) {
        FeatureGenerics.DataHandler.FeatureData data = new FeatureGenerics.DataHandler.FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        // An invalid model still returns a FeatureData object, but no items are added to it.
        // Callers therefore get an error message and a header-only bundle instead of null.
        if ((this.Model.IsValid == false)) {
            string errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(errorMessage);
            return data;
        }
        if (allowSaving) {
            // The column types chosen here (byte, ushort, short, int) must match the unboxing
            // casts in SetFeatureData. A boxed value can only be unboxed to its exact type, so
            // changing a column type here breaks loading of files saved with the new type.
            System.Data.DataTable dtBitmap = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.ConfigurationMethod);
            dtBitmap.Columns.Add(Utility.FeatureSet.TunableWhite.ConfigurationMethod, typeof(byte));
            dtBitmap.Rows.Add(this.Model.ConfigurationMethod.Value);
            FeatureGenerics.DataHandler.FeatureItemData configurationMethod = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.ConfigurationMethod,
                        FeatureData = dtBitmap};
            data.ItemData.Add(configurationMethod.ItemName, configurationMethod);
            System.Data.DataTable dtCoolX = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.CoolX);
            dtCoolX.Columns.Add(Utility.FeatureSet.TunableWhite.CoolX, typeof(ushort));
            dtCoolX.Rows.Add(this.Model.CoolX.Value);
            FeatureGenerics.DataHandler.FeatureItemData coolX = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.CoolX,
                        FeatureData = dtCoolX};
            data.ItemData.Add(coolX.ItemName, coolX);
            System.Data.DataTable dtCoolY = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.CoolY);
            dtCoolY.Columns.Add(Utility.FeatureSet.TunableWhite.CoolY, typeof(ushort));
            dtCoolY.Rows.Add(this.Model.CoolY.Value);
            FeatureGenerics.DataHandler.FeatureItemData coolY = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.CoolY,
                        FeatureData = dtCoolY};
            data.ItemData.Add(coolY.ItemName, coolY);
            System.Data.DataTable dtTcPhysicalCoolest = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.TcPhysicalCoolest);
            dtTcPhysicalCoolest.Columns.Add(Utility.FeatureSet.TunableWhite.TcPhysicalCoolest, typeof(ushort));
            // TcPhysicalCoolest and the other rated values are int in the model but are stored in
            // a ushort column. The column type, not the model property type, decides what
            // SetFeatureData must unbox.
            dtTcPhysicalCoolest.Rows.Add(this.Model.TcPhysicalCoolest.Value);
            FeatureGenerics.DataHandler.FeatureItemData tcPhysicalCoolest = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.TcPhysicalCoolest,
                        FeatureData = dtTcPhysicalCoolest};
            data.ItemData.Add(tcPhysicalCoolest.ItemName, tcPhysicalCoolest);
            System.Data.DataTable dtCoolRatedLm = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.CoolRatedLm);
            dtCoolRatedLm.Columns.Add(Utility.FeatureSet.TunableWhite.CoolRatedLm, typeof(ushort));
            dtCoolRatedLm.Rows.Add(this.Model.CoolRatedLm.Value);
            FeatureGenerics.DataHandler.FeatureItemData coolRatedLm = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.CoolRatedLm,
                        FeatureData = dtCoolRatedLm};
            data.ItemData.Add(coolRatedLm.ItemName, coolRatedLm);
            System.Data.DataTable dtCoolRatedCurrent = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.CoolRatedCurrent);
            dtCoolRatedCurrent.Columns.Add(Utility.FeatureSet.TunableWhite.CoolRatedCurrent, typeof(ushort));
            dtCoolRatedCurrent.Rows.Add(this.Model.CoolRatedCurrent.Value);
            FeatureGenerics.DataHandler.FeatureItemData coolRatedCurrent = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.CoolRatedCurrent,
                        FeatureData = dtCoolRatedCurrent};
            data.ItemData.Add(coolRatedCurrent.ItemName, coolRatedCurrent);
            System.Data.DataTable dtWarmX = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.WarmX);
            dtWarmX.Columns.Add(Utility.FeatureSet.TunableWhite.WarmX, typeof(ushort));
            dtWarmX.Rows.Add(this.Model.WarmX.Value);
            FeatureGenerics.DataHandler.FeatureItemData warmX = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.WarmX,
                        FeatureData = dtWarmX};
            data.ItemData.Add(warmX.ItemName, warmX);
            System.Data.DataTable dtWarmY = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.WarmY);
            dtWarmY.Columns.Add(Utility.FeatureSet.TunableWhite.WarmY, typeof(ushort));
            dtWarmY.Rows.Add(this.Model.WarmY.Value);
            FeatureGenerics.DataHandler.FeatureItemData warmY = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.WarmY,
                        FeatureData = dtWarmY};
            data.ItemData.Add(warmY.ItemName, warmY);
            System.Data.DataTable dtTcPhysicalWarmest = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.TcPhysicalWarmest);
            dtTcPhysicalWarmest.Columns.Add(Utility.FeatureSet.TunableWhite.TcPhysicalWarmest, typeof(ushort));
            dtTcPhysicalWarmest.Rows.Add(this.Model.TcPhysicalWarmest.Value);
            FeatureGenerics.DataHandler.FeatureItemData tcPhysicalWarmest = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.TcPhysicalWarmest,
                        FeatureData = dtTcPhysicalWarmest};
            data.ItemData.Add(tcPhysicalWarmest.ItemName, tcPhysicalWarmest);
            System.Data.DataTable dtWarmRatedLm = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.WarmRatedLm);
            dtWarmRatedLm.Columns.Add(Utility.FeatureSet.TunableWhite.WarmRatedLm, typeof(ushort));
            dtWarmRatedLm.Rows.Add(this.Model.WarmRatedLm.Value);
            FeatureGenerics.DataHandler.FeatureItemData warmRatedLm = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.WarmRatedLm,
                        FeatureData = dtWarmRatedLm};
            data.ItemData.Add(warmRatedLm.ItemName, warmRatedLm);
            System.Data.DataTable dtWarmRatedCurrent = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.WarmRatedCurrent);
            dtWarmRatedCurrent.Columns.Add(Utility.FeatureSet.TunableWhite.WarmRatedCurrent, typeof(ushort));
            dtWarmRatedCurrent.Rows.Add(this.Model.WarmRatedCurrent.Value);
            FeatureGenerics.DataHandler.FeatureItemData warmRatedCurrent = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.WarmRatedCurrent,
                        FeatureData = dtWarmRatedCurrent};
            data.ItemData.Add(warmRatedCurrent.ItemName, warmRatedCurrent);
            System.Data.DataTable dtLightOutputOverTc = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.LightOutputOverTc);
            dtLightOutputOverTc.Columns.Add(Utility.FeatureSet.TunableWhite.LightOutputOverTc, typeof(byte));
            dtLightOutputOverTc.Rows.Add(this.Model.LightOutputOverTc.Value);
            FeatureGenerics.DataHandler.FeatureItemData lightOutputOverTc = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.LightOutputOverTc,
                        FeatureData = dtLightOutputOverTc};
            data.ItemData.Add(lightOutputOverTc.ItemName, lightOutputOverTc);
            System.Data.DataTable dtCoolAOC = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.CoolAOC);
            dtCoolAOC.Columns.Add(Utility.FeatureSet.TunableWhite.CoolAOC, typeof(ushort));
            dtCoolAOC.Rows.Add(this.Model.CoolAOC.Value);
            FeatureGenerics.DataHandler.FeatureItemData coolAOC = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.CoolAOC,
                        FeatureData = dtCoolAOC};
            data.ItemData.Add(coolAOC.ItemName, coolAOC);
            System.Data.DataTable dtWarmAOC = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.WarmAOC);
            dtWarmAOC.Columns.Add(Utility.FeatureSet.TunableWhite.WarmAOC, typeof(ushort));
            dtWarmAOC.Rows.Add(this.Model.WarmAOC.Value);
            FeatureGenerics.DataHandler.FeatureItemData warmAOC = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.WarmAOC,
                        FeatureData = dtWarmAOC};
            data.ItemData.Add(warmAOC.ItemName, warmAOC);
            // The duty-cycle table has no table name and two columns in a fixed order, DutyCycle
            // then Mirek, with one row per parameter. LoadDutyCyclesFromTable reads the columns by
            // position 0 and 1, so this column order must not change.
            System.Data.DataTable dtDutyCycles = new System.Data.DataTable();
            dtDutyCycles.Columns.Add(Utility.FeatureSet.TunableWhite.DutyCycle, typeof(byte));
            dtDutyCycles.Columns.Add(Utility.FeatureSet.TunableWhite.Mirek, typeof(ushort));
            // Rows follow the order of Parameters, and LoadDutyCyclesFromTable rebuilds the list
            // in row order. A save-and-load round trip therefore keeps the parameter sequence.
            foreach (FeatureTunableWhite.DutyCyclesParameter parameter in this.Model.DutyCycles.Parameters) {
                DataRow row = dtDutyCycles.NewRow();
                row[Utility.FeatureSet.TunableWhite.DutyCycle] = parameter.DutyCycle.Value;
                row[Utility.FeatureSet.TunableWhite.Mirek] = parameter.Mirek.Value;
                dtDutyCycles.Rows.Add(row);
            }
            FeatureGenerics.DataHandler.FeatureItemData dutyCycles = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.DutyCycles,
                        FeatureData = dtDutyCycles};
            data.ItemData.Add(dutyCycles.ItemName, dutyCycles);
            // TcOffset is signed and is the only short column. SetFeatureData unboxes it with a
            // short cast.
            System.Data.DataTable dtTcOffset = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.TcOffset);
            dtTcOffset.Columns.Add(Utility.FeatureSet.TunableWhite.TcOffset, typeof(short));
            dtTcOffset.Rows.Add(this.Model.TcOffset.Value);
            FeatureGenerics.DataHandler.FeatureItemData tcOffset = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.TcOffset,
                        FeatureData = dtTcOffset};
            data.ItemData.Add(tcOffset.ItemName, tcOffset);
            // FlexTuneProperties is stored as int. SetFeatureData treats this item as optional and
            // uses 0 when a bundle lacks it.
            System.Data.DataTable dtFlexTuneProperties = new System.Data.DataTable(Utility.FeatureSet.TunableWhite.FlexTuneProperties);
            dtFlexTuneProperties.Columns.Add(Utility.FeatureSet.TunableWhite.FlexTuneProperties, typeof(int));
            dtFlexTuneProperties.Rows.Add(this.Model.FlexTuneProperties.Value);
            FeatureGenerics.DataHandler.FeatureItemData flexTuneProperties = new FeatureGenerics.DataHandler.FeatureItemData() {
                        ItemName = Utility.FeatureSet.TunableWhite.FlexTuneProperties,
                        FeatureData = dtFlexTuneProperties};
            data.ItemData.Add(flexTuneProperties.ItemName, flexTuneProperties);
        }
        return data;
    }
    /// <summary>
    /// Loads a bundle into a clone of Model, so Model itself is never changed here. The result is
    /// null when the version check or conversion fails. When allowLoadingConfiguration is false,
    /// the clone is returned validated but otherwise unchanged.
    /// </summary>
    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration) {
        // The clone is taken before conversion, so it reflects Model as it was when the call
        // started.
        FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData model = ((FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData)(this.Model.Clone()));
        // LoadDataInTemp receives the same data object that is read below, with Model's
        // FeatureVersion as the target. Any conversion it applies therefore decides which items
        // the lookups below find.
        bool isLoaded = this.LoadDataInTemp(data, this.Model.FeatureVersion);
        if ((isLoaded == false)) {
            return null;
        }
        if (allowLoadingConfiguration) {
            // Events are suspended while the many properties are assigned, and resumed only after
            // limits are set. Without this, each assignment would raise its own change
            // notification, possibly with a half-loaded model.
            model.SuspendEvents();
            // Each required item is looked up by name with no presence check. A bundle missing one
            // of these items, or holding an empty table, fails at the lookup or at Rows[0].
            FeatureGenerics.DataHandler.FeatureItemData configurationMethod = data.ItemData[Utility.FeatureSet.TunableWhite.ConfigurationMethod];
            model.ConfigurationMethod.Value = ((byte)(configurationMethod.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.ConfigurationMethod]));
            FeatureGenerics.DataHandler.FeatureItemData coolX = data.ItemData[Utility.FeatureSet.TunableWhite.CoolX];
            model.CoolX.Value = ((ushort)(coolX.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.CoolX]));
            FeatureGenerics.DataHandler.FeatureItemData coolY = data.ItemData[Utility.FeatureSet.TunableWhite.CoolY];
            model.CoolY.Value = ((ushort)(coolY.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.CoolY]));
            FeatureGenerics.DataHandler.FeatureItemData tcPhysicalCoolest = data.ItemData[Utility.FeatureSet.TunableWhite.TcPhysicalCoolest];
            // The double cast is needed because the cell holds a boxed ushort. Unboxing it
            // straight to int would throw InvalidCastException, so the code unboxes to ushort
            // first and then widens to int.
            model.TcPhysicalCoolest.Value = ((int)(((ushort)(tcPhysicalCoolest.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.TcPhysicalCoolest]))));
            FeatureGenerics.DataHandler.FeatureItemData coolRatedLm = data.ItemData[Utility.FeatureSet.TunableWhite.CoolRatedLm];
            model.CoolRatedLm.Value = ((int)(((ushort)(coolRatedLm.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.CoolRatedLm]))));
            FeatureGenerics.DataHandler.FeatureItemData coolRatedCurrent = data.ItemData[Utility.FeatureSet.TunableWhite.CoolRatedCurrent];
            model.CoolRatedCurrent.Value = ((int)(((ushort)(coolRatedCurrent.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.CoolRatedCurrent]))));
            FeatureGenerics.DataHandler.FeatureItemData warmX = data.ItemData[Utility.FeatureSet.TunableWhite.WarmX];
            model.WarmX.Value = ((ushort)(warmX.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.WarmX]));
            FeatureGenerics.DataHandler.FeatureItemData warmY = data.ItemData[Utility.FeatureSet.TunableWhite.WarmY];
            model.WarmY.Value = ((ushort)(warmY.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.WarmY]));
            FeatureGenerics.DataHandler.FeatureItemData tcPhysicalWarmest = data.ItemData[Utility.FeatureSet.TunableWhite.TcPhysicalWarmest];
            model.TcPhysicalWarmest.Value = ((int)(((ushort)(tcPhysicalWarmest.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.TcPhysicalWarmest]))));
            FeatureGenerics.DataHandler.FeatureItemData warmRatedLm = data.ItemData[Utility.FeatureSet.TunableWhite.WarmRatedLm];
            model.WarmRatedLm.Value = ((int)(((ushort)(warmRatedLm.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.WarmRatedLm]))));
            FeatureGenerics.DataHandler.FeatureItemData warmRatedCurrent = data.ItemData[Utility.FeatureSet.TunableWhite.WarmRatedCurrent];
            model.WarmRatedCurrent.Value = ((int)(((ushort)(warmRatedCurrent.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.WarmRatedCurrent]))));
            FeatureGenerics.DataHandler.FeatureItemData lightOutputOverTc = data.ItemData[Utility.FeatureSet.TunableWhite.LightOutputOverTc];
            model.LightOutputOverTc.Value = ((byte)(lightOutputOverTc.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.LightOutputOverTc]));
            FeatureGenerics.DataHandler.FeatureItemData coolAOC = data.ItemData[Utility.FeatureSet.TunableWhite.CoolAOC];
            model.CoolAOC.Value = ((ushort)(coolAOC.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.CoolAOC]));
            FeatureGenerics.DataHandler.FeatureItemData warmAOC = data.ItemData[Utility.FeatureSet.TunableWhite.WarmAOC];
            model.WarmAOC.Value = ((ushort)(warmAOC.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.WarmAOC]));
            // FlexTuneProperties is the only optional item. Bundles without it load with 0, and
            // this value must be in place before the duty cycles are rebuilt below.
            if (data.ItemData.ContainsKey(FeatureSet.TunableWhite.FlexTuneProperties)) {
                FeatureGenerics.DataHandler.FeatureItemData flexTuneProperties = data.ItemData[Utility.FeatureSet.TunableWhite.FlexTuneProperties];
                model.FlexTuneProperties.Value = ((int)(flexTuneProperties.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.FlexTuneProperties]));
            }
            else {
                model.FlexTuneProperties.Value = 0;
            }
            // The duty cycles are loaded after FlexTuneProperties because each DutyCyclesParameter
            // is constructed with the model's current FlexTuneProperties value.
            FeatureGenerics.DataHandler.FeatureItemData dutyCycles = data.ItemData[Utility.FeatureSet.TunableWhite.DutyCycles];
            System.Data.DataTable dtDutyCycles = dutyCycles.FeatureData;
            this.LoadDutyCyclesFromTable(dtDutyCycles, model);
            FeatureGenerics.DataHandler.FeatureItemData tcOffset = data.ItemData[Utility.FeatureSet.TunableWhite.TcOffset];
            model.TcOffset.Value = ((short)(tcOffset.FeatureData.Rows[0][Utility.FeatureSet.TunableWhite.TcOffset]));
            // LoadLimits runs after TcPhysicalWarmest and TcPhysicalCoolest are loaded, because
            // for version 1 it derives the Tc ranges from those two values.
            this.LoadLimits(model);
            model.ResumeEvents();
        }
        // Validate runs on both paths, so a clone returned without loading still carries a fresh
        // validation state.
        model.Validate();
        return model;
    }
    /// <summary>
    /// Queues two separate reads under different feature names, Values and TcOffsetValues. Their
    /// results arrive later through HandleFeatureDataReceived, which dispatches on those same
    /// names.
    /// </summary>
    public override void ReadConfiguration() {
        // Script is cast once and captured by both lambdas. The cast throws if the base holds a
        // different script type.
        TunableWhiteScript script = ((TunableWhiteScript)(this.Script));
        this.ExecuteReadWriteFunction(() => {
                    script.ApplyDefaults(this.ReadNode);
                }
        , Utility.FeatureSet.TunableWhite.Values);
        this.ExecuteReadWriteFunction(() => {
                    script.QueueTcOffsetReset(this.ReadNode);
                }
        , Utility.FeatureSet.TunableWhite.TcOffsetValues);
    }
    /// <summary>
    /// Writes the main value buffer first and the TcOffset buffer second, each queued under its own
    /// feature name.
    /// </summary>
    public override void WriteConfiguration() {
        this.WriteTunableWhiteConfiguration();
        this.WriteFlexTuneConfiguration();
    }
    /// <summary>
    /// Routes a completed script read to its unpacker by feature name. Names other than the three
    /// listed are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName) {
        if ((featureName == Utility.FeatureSet.TunableWhite.Values)) {
            this.LoadDataFromInstrument();
        }
        else {
            if ((featureName == Utility.FeatureSet.TunableWhite.TcOffsetValues)) {
                this.UnpackWhiteTuneTcOffsetConfiguration();
            }
            else {
                // A FlexTuneProperties result also rebuilds the duty cycles, because the
                // parameters made earlier by LoadDataFromInstrument used whatever
                // FlexTuneProperties value TempModel held at that time.
                if ((featureName == Utility.FeatureSet.TunableWhite.FlexTuneProperties)) {
                    System.Data.DataTable tbl = this.Script.GetData(Utility.FeatureSet.TunableWhite.FlexTuneProperties);
                    // If the table has no rows, TempModel is left unchanged, including its
                    // existing duty cycles.
                    if ((tbl.Rows.Count != 0)) {
                        this.TempModel.FlexTuneProperties.Value = tbl.Rows[0].Field<int>(Utility.FeatureSet.TunableWhite.FlexTuneProperties);
                        System.Data.DataTable dutyCyclesTable = this.Script.GetData(Utility.FeatureSet.TunableWhite.DutyCycles);
                        this.LoadDutyCyclesFromTable(dutyCyclesTable, this.TempModel);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks whether a bundle can be converted to targetVersion and, if so, converts it. Every
    /// failure is reported through InvokeErrorMessage and returns false. No exception leaves this
    /// method once conversion has been judged possible.
    /// </summary>
    private bool LoadDataInTemp(FeatureGenerics.DataHandler.FeatureData data, int targetVersion) {
        bool result = true;
        FeatureGenerics.Interfaces.IFeatureConversion converter = new FeatureVersionConverter();
        // Unsupported conversions skip the try block entirely and fall through to the
        // unsupported-version message at the end.
        bool isPossible = converter.ConversionPossible(data, targetVersion);
        if (isPossible) {
            // Conversion supported
            System.Collections.Generic.List<string> logs = new System.Collections.Generic.List<string>();
            try {
                // Two version pairs are rejected even when the converter says conversion is
                // possible: data at version 1 or lower going to CodeMap.qu(3), and data at
                // CodeMap.qu(3) going to version 1 or lower. For example, data at version 1 with a
                // target of CodeMap.qu(3) reports Invalid_Feature_Data_Loaded and returns false
                // without calling ConvertData.
                if (((data.FeatureVersion <= 1) 
                            && (targetVersion == CodeMap.qu(3)))) {
                    this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId));
                    result = false;
                }
                else {
                    if (((data.FeatureVersion == CodeMap.qu(3)) 
                                && (targetVersion <= 1))) {
                        this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId));
                        result = false;
                    }
                    else {
                        // Only this path calls ConvertData. The logs list it fills is not read
                        // afterwards.
                        converter.ConvertData(data, targetVersion, logs);
                    }
                }
            }
            catch (System.Exception) {
                // Error occurred during conversion
                this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                result = false;
            }
            return result;
        }
        // Conversion is not supported
        this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, this.FeatureId, data.FeatureVersion));
        return false;
    }
    /// <summary>
    /// Copies the script's Values tables into TempModel, one table per field, each read from row 0.
    /// Every table must have at least one row, and Field&lt;T&gt; needs the exact stored type.
    /// TcOffset and FlexTuneProperties are not read here; they arrive through their own feature
    /// names.
    /// </summary>
    private void LoadDataFromInstrument() {
        System.Data.DataTable dtConfigurationMethod = this.Script.GetData(Utility.FeatureSet.TunableWhite.ConfigurationMethod);
        this.TempModel.ConfigurationMethod.Value = dtConfigurationMethod.Rows[0].Field<byte>(Utility.FeatureSet.TunableWhite.ConfigurationMethod);
        System.Data.DataTable dtCoolX = this.Script.GetData(Utility.FeatureSet.TunableWhite.CoolX);
        this.TempModel.CoolX.Value = dtCoolX.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.CoolX);
        System.Data.DataTable dtCoolY = this.Script.GetData(Utility.FeatureSet.TunableWhite.CoolY);
        this.TempModel.CoolY.Value = dtCoolY.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.CoolY);
        System.Data.DataTable dtTcPhysicalCoolest = this.Script.GetData(Utility.FeatureSet.TunableWhite.TcPhysicalCoolest);
        // Field<ushort> reads the stored value, and the int cast then widens it to the model's int
        // property. Asking Field<int> for a ushort cell would throw InvalidCastException.
        this.TempModel.TcPhysicalCoolest.Value = ((int)(dtTcPhysicalCoolest.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.TcPhysicalCoolest)));
        System.Data.DataTable dtCoolRatedLm = this.Script.GetData(Utility.FeatureSet.TunableWhite.CoolRatedLm);
        this.TempModel.CoolRatedLm.Value = ((int)(dtCoolRatedLm.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.CoolRatedLm)));
        System.Data.DataTable dtCoolRatedCurrent = this.Script.GetData(Utility.FeatureSet.TunableWhite.CoolRatedCurrent);
        this.TempModel.CoolRatedCurrent.Value = ((int)(dtCoolRatedCurrent.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.CoolRatedCurrent)));
        System.Data.DataTable dtWarmX = this.Script.GetData(Utility.FeatureSet.TunableWhite.WarmX);
        this.TempModel.WarmX.Value = dtWarmX.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.WarmX);
        System.Data.DataTable dtWarmY = this.Script.GetData(Utility.FeatureSet.TunableWhite.WarmY);
        this.TempModel.WarmY.Value = dtWarmY.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.WarmY);
        System.Data.DataTable dtTcPhysicalWarmest = this.Script.GetData(Utility.FeatureSet.TunableWhite.TcPhysicalWarmest);
        this.TempModel.TcPhysicalWarmest.Value = ((int)(dtTcPhysicalWarmest.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.TcPhysicalWarmest)));
        System.Data.DataTable dtWarmRatedLm = this.Script.GetData(Utility.FeatureSet.TunableWhite.WarmRatedLm);
        this.TempModel.WarmRatedLm.Value = ((int)(dtWarmRatedLm.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.WarmRatedLm)));
        System.Data.DataTable dtWarmRatedCurrent = this.Script.GetData(Utility.FeatureSet.TunableWhite.WarmRatedCurrent);
        this.TempModel.WarmRatedCurrent.Value = ((int)(dtWarmRatedCurrent.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.WarmRatedCurrent)));
        System.Data.DataTable dtLightOutputOverTc = this.Script.GetData(Utility.FeatureSet.TunableWhite.LightOutputOverTc);
        this.TempModel.LightOutputOverTc.Value = dtLightOutputOverTc.Rows[0].Field<byte>(Utility.FeatureSet.TunableWhite.LightOutputOverTc);
        System.Data.DataTable dtCoolAOC = this.Script.GetData(Utility.FeatureSet.TunableWhite.CoolAOC);
        this.TempModel.CoolAOC.Value = dtCoolAOC.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.CoolAOC);
        System.Data.DataTable dtWarmAoc = this.Script.GetData(Utility.FeatureSet.TunableWhite.WarmAOC);
        this.TempModel.WarmAOC.Value = dtWarmAoc.Rows[0].Field<ushort>(Utility.FeatureSet.TunableWhite.WarmAOC);
        // The duty cycles here are built with TempModel's current FlexTuneProperties. The
        // FlexTuneProperties branch of HandleFeatureDataReceived rebuilds them when that value
        // arrives.
        System.Data.DataTable dutyCyclesTable = this.Script.GetData(Utility.FeatureSet.TunableWhite.DutyCycles);
        this.LoadDutyCyclesFromTable(dutyCyclesTable, this.TempModel);
        // The limits are recomputed from the freshly read TcPhysicalWarmest and TcPhysicalCoolest
        // values.
        this.LoadLimits(this.TempModel);
    }
    /// <summary>
    /// Serialises Model into one fixed-length buffer of CodeMap.qu(103) bytes. Each two-byte value
    /// is placed with element 0 and element 1 of its converted array in consecutive slots given by
    /// CodeMap.qu. The finished buffer is queued under the Values feature name.
    /// </summary>
    private void WriteTunableWhiteConfiguration() {
        TunableWhiteScript script = ((TunableWhiteScript)(this.Script));
        byte[] values = new byte[CodeMap.qu(103)];
        values[0] = this.Model.ConfigurationMethod.Value;
        byte[] coolX = Utility.Conversion.ToBigEndianByteArray(this.Model.CoolX.Value);
        values[1] = coolX[0];
        values[CodeMap.qu(3)] = coolX[1];
        byte[] coolY = Utility.Conversion.ToBigEndianByteArray(this.Model.CoolY.Value);
        values[CodeMap.qu(11)] = coolY[0];
        values[CodeMap.qu(12)] = coolY[1];
        // The int-valued model fields are cast to ushort without a range check. In C#'s default
        // unchecked context, 70000 becomes 70000 - 65536 = 4464.
        byte[] tcPhysicalCoolest = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.TcPhysicalCoolest.Value)));
        values[CodeMap.qu(13)] = tcPhysicalCoolest[0];
        values[CodeMap.qu(14)] = tcPhysicalCoolest[1];
        byte[] coolRatedLm = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.CoolRatedLm.Value)));
        values[CodeMap.qu(15)] = coolRatedLm[0];
        values[CodeMap.qu(16)] = coolRatedLm[1];
        byte[] coolRatedCurrent = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.CoolRatedCurrent.Value)));
        values[CodeMap.qu(17)] = coolRatedCurrent[0];
        values[CodeMap.qu(18)] = coolRatedCurrent[1];
        byte[] warmX = Utility.Conversion.ToBigEndianByteArray(this.Model.WarmX.Value);
        values[CodeMap.qu(19)] = warmX[0];
        values[CodeMap.qu(20)] = warmX[1];
        byte[] warmY = Utility.Conversion.ToBigEndianByteArray(this.Model.WarmY.Value);
        values[CodeMap.qu(21)] = warmY[0];
        values[CodeMap.qu(22)] = warmY[1];
        byte[] tcPhysicalWarmest = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.TcPhysicalWarmest.Value)));
        values[CodeMap.qu(23)] = tcPhysicalWarmest[0];
        values[CodeMap.qu(24)] = tcPhysicalWarmest[1];
        byte[] warmRatedLm = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.WarmRatedLm.Value)));
        values[CodeMap.qu(25)] = warmRatedLm[0];
        values[CodeMap.qu(26)] = warmRatedLm[1];
        byte[] warmRatedCurrent = Utility.Conversion.ToBigEndianByteArray(((ushort)(this.Model.WarmRatedCurrent.Value)));
        values[CodeMap.qu(27)] = warmRatedCurrent[0];
        values[CodeMap.qu(28)] = warmRatedCurrent[1];
        // LightOutputOverTc is a single byte, so it takes one slot, unlike its two-byte
        // neighbours.
        values[CodeMap.qu(29)] = this.Model.LightOutputOverTc.Value;
        byte[] coolAOC = Utility.Conversion.ToBigEndianByteArray(this.Model.CoolAOC.Value);
        values[CodeMap.qu(30)] = coolAOC[0];
        values[CodeMap.qu(31)] = coolAOC[1];
        byte[] warmAoc = Utility.Conversion.ToBigEndianByteArray(this.Model.WarmAOC.Value);
        values[CodeMap.qu(38)] = warmAoc[0];
        values[CodeMap.qu(39)] = warmAoc[1];
        // Duty-cycle entries are taken from fixed Parameters indices: 0, 1, then CodeMap.qu
        // values. Parameters must hold at least as many entries as the highest index used, or
        // indexing throws ArgumentOutOfRangeException before anything is queued. Each entry writes
        // its DutyCycle as one byte, followed by its Mirek as two bytes.
        values[CodeMap.qu(40)] = ((byte)(this.Model.DutyCycles.Parameters[0].DutyCycle.Value));
        byte[] dutyCycleParameter0Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[0].Mirek.Value);
        values[CodeMap.qu(41)] = dutyCycleParameter0Mirek[0];
        values[CodeMap.qu(42)] = dutyCycleParameter0Mirek[1];
        values[CodeMap.qu(43)] = ((byte)(this.Model.DutyCycles.Parameters[1].DutyCycle.Value));
        byte[] dutyCycleParameter1Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[1].Mirek.Value);
        values[CodeMap.qu(44)] = dutyCycleParameter1Mirek[0];
        values[CodeMap.qu(45)] = dutyCycleParameter1Mirek[1];
        values[CodeMap.qu(46)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(3)].DutyCycle.Value));
        byte[] dutyCycleParameter3Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(3)].Mirek.Value);
        values[CodeMap.qu(47)] = dutyCycleParameter3Mirek[0];
        values[CodeMap.qu(48)] = dutyCycleParameter3Mirek[1];
        values[CodeMap.qu(49)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(11)].DutyCycle.Value));
        byte[] dutyCycleParameter11Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(11)].Mirek.Value);
        values[CodeMap.qu(50)] = dutyCycleParameter11Mirek[0];
        values[CodeMap.qu(51)] = dutyCycleParameter11Mirek[1];
        values[CodeMap.qu(52)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(12)].DutyCycle.Value));
        byte[] dutyCycleParameter12Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(12)].Mirek.Value);
        values[CodeMap.qu(53)] = dutyCycleParameter12Mirek[0];
        values[CodeMap.qu(54)] = dutyCycleParameter12Mirek[1];
        values[CodeMap.qu(55)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(13)].DutyCycle.Value));
        byte[] dutyCycleParameter13Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(13)].Mirek.Value);
        values[CodeMap.qu(56)] = dutyCycleParameter13Mirek[0];
        values[CodeMap.qu(57)] = dutyCycleParameter13Mirek[1];
        values[CodeMap.qu(58)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(14)].DutyCycle.Value));
        byte[] dutyCycleParameter14Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(14)].Mirek.Value);
        values[CodeMap.qu(59)] = dutyCycleParameter14Mirek[0];
        values[CodeMap.qu(60)] = dutyCycleParameter14Mirek[1];
        values[CodeMap.qu(61)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(15)].DutyCycle.Value));
        byte[] dutyCycleParameter15Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(15)].Mirek.Value);
        values[CodeMap.qu(62)] = dutyCycleParameter15Mirek[0];
        values[CodeMap.qu(63)] = dutyCycleParameter15Mirek[1];
        values[CodeMap.qu(64)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(16)].DutyCycle.Value));
        byte[] dutyCycleParameter16Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(16)].Mirek.Value);
        values[CodeMap.qu(65)] = dutyCycleParameter16Mirek[0];
        values[CodeMap.qu(66)] = dutyCycleParameter16Mirek[1];
        values[CodeMap.qu(67)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(17)].DutyCycle.Value));
        byte[] dutyCycleParameter17Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(17)].Mirek.Value);
        values[CodeMap.qu(68)] = dutyCycleParameter17Mirek[0];
        values[CodeMap.qu(69)] = dutyCycleParameter17Mirek[1];
        values[CodeMap.qu(70)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(18)].DutyCycle.Value));
        byte[] dutyCycleParameter18Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(18)].Mirek.Value);
        values[CodeMap.qu(71)] = dutyCycleParameter18Mirek[0];
        values[CodeMap.qu(72)] = dutyCycleParameter18Mirek[1];
        values[CodeMap.qu(73)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(19)].DutyCycle.Value));
        byte[] dutyCycleParameter19Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(19)].Mirek.Value);
        values[CodeMap.qu(74)] = dutyCycleParameter19Mirek[0];
        values[CodeMap.qu(75)] = dutyCycleParameter19Mirek[1];
        values[CodeMap.qu(76)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(20)].DutyCycle.Value));
        byte[] dutyCycleParameter20Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(20)].Mirek.Value);
        values[CodeMap.qu(77)] = dutyCycleParameter20Mirek[0];
        values[CodeMap.qu(78)] = dutyCycleParameter20Mirek[1];
        values[CodeMap.qu(79)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(21)].DutyCycle.Value));
        byte[] dutyCycleParameter21Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(21)].Mirek.Value);
        values[CodeMap.qu(80)] = dutyCycleParameter21Mirek[0];
        values[CodeMap.qu(81)] = dutyCycleParameter21Mirek[1];
        values[CodeMap.qu(82)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(22)].DutyCycle.Value));
        byte[] dutyCycleParameter22Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(22)].Mirek.Value);
        values[CodeMap.qu(83)] = dutyCycleParameter22Mirek[0];
        values[CodeMap.qu(84)] = dutyCycleParameter22Mirek[1];
        values[CodeMap.qu(85)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(23)].DutyCycle.Value));
        byte[] dutyCycleParameter23Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(23)].Mirek.Value);
        values[CodeMap.qu(86)] = dutyCycleParameter23Mirek[0];
        values[CodeMap.qu(87)] = dutyCycleParameter23Mirek[1];
        values[CodeMap.qu(88)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(24)].DutyCycle.Value));
        byte[] dutyCycleParameter24Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(24)].Mirek.Value);
        values[CodeMap.qu(89)] = dutyCycleParameter24Mirek[0];
        values[CodeMap.qu(90)] = dutyCycleParameter24Mirek[1];
        values[CodeMap.qu(91)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(25)].DutyCycle.Value));
        byte[] dutyCycleParameter25Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(25)].Mirek.Value);
        values[CodeMap.qu(92)] = dutyCycleParameter25Mirek[0];
        values[CodeMap.qu(93)] = dutyCycleParameter25Mirek[1];
        values[CodeMap.qu(94)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(26)].DutyCycle.Value));
        byte[] dutyCycleParameter26Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(26)].Mirek.Value);
        values[CodeMap.qu(95)] = dutyCycleParameter26Mirek[0];
        values[CodeMap.qu(96)] = dutyCycleParameter26Mirek[1];
        values[CodeMap.qu(97)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(27)].DutyCycle.Value));
        byte[] dutyCycleParameter27Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(27)].Mirek.Value);
        values[CodeMap.qu(98)] = dutyCycleParameter27Mirek[0];
        values[CodeMap.qu(99)] = dutyCycleParameter27Mirek[1];
        values[CodeMap.qu(100)] = ((byte)(this.Model.DutyCycles.Parameters[CodeMap.qu(28)].DutyCycle.Value));
        byte[] dutyCycleParameter28Mirek = Utility.Conversion.ToBigEndianByteArray(this.Model.DutyCycles.Parameters[CodeMap.qu(28)].Mirek.Value);
        values[CodeMap.qu(101)] = dutyCycleParameter28Mirek[0];
        values[CodeMap.qu(102)] = dutyCycleParameter28Mirek[1];
        // The buffer is complete before the lambda is created, so the queued write always sends
        // the fully built array.
        this.ExecuteReadWriteFunction(() => {
                    script.QueueValuesWrite(values, this.WriteNode);
                }
        , Utility.FeatureSet.TunableWhite.Values);
    }
    /// <summary>
    /// Sends only TcOffset, as its two-byte conversion, under the TcOffsetValues feature name. This
    /// keeps it separate from the main Values buffer.
    /// </summary>
    private void WriteFlexTuneConfiguration() {
        TunableWhiteScript script = ((TunableWhiteScript)(this.Script));
        byte[] values = Utility.Conversion.ToBigEndianByteArray(this.Model.TcOffset.Value);
        this.ExecuteReadWriteFunction(() => {
                    script.QueueTcOffsetValuesWrite(values, this.WriteNode);
                }
        , Utility.FeatureSet.TunableWhite.TcOffsetValues);
    }
    /// <summary>
    /// Unpacks the TcOffsetValues result into TempModel. The TcOffset table must have a row 0
    /// holding a short, or Field&lt;short&gt; throws.
    /// </summary>
    private void UnpackWhiteTuneTcOffsetConfiguration() {
        System.Data.DataTable dtOffset = this.Script.GetData(Utility.FeatureSet.TunableWhite.TcOffset);
        this.TempModel.TcOffset.Value = dtOffset.Rows[0].Field<short>(Utility.FeatureSet.TunableWhite.TcOffset);
    }
    /// <summary>
    /// Applies range limits to a model. The AOC limits are set for every version, while the Tc
    /// limits are set only when FeatureVersion is 1, so other versions keep whatever Tc limits they
    /// already had.
    /// </summary>
    private void LoadLimits(FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData model) {
        model.CoolAOC.Max = model.CctMaximumAoc;
        model.WarmAOC.Max = model.CctMaximumAoc;
        model.CoolAOC.Min = model.CctMinimumAoc;
        model.WarmAOC.Min = model.CctMinimumAoc;
        if ((model.FeatureVersion != 1)) {
            return;
        }
        ushort min;
        ushort max;
        // The ToString-then-TryParse step keeps only int values that fit in 0 to 65535. For
        // example, TcPhysicalWarmest of -5 or 70000 fails the parse, and all four Tc ranges are
        // left unchanged. Both values must parse before any range is written.
        if (ushort.TryParse(model.TcPhysicalWarmest.Value.ToString(), out min)) {
            if (ushort.TryParse(model.TcPhysicalCoolest.Value.ToString(), out max)) {
                // The warmest physical value becomes the minimum and the coolest becomes the
                // maximum. The same range is applied to PowerOnTc, SystemFailureTc, TcCoolest and
                // TcWarmest.
                model.PowerOnTc.Min = min;
                model.PowerOnTc.Max = max;
                model.SystemFailureTc.Min = min;
                model.SystemFailureTc.Max = max;
                model.TcCoolest.Min = min;
                model.TcCoolest.Max = max;
                model.TcWarmest.Min = min;
                model.TcWarmest.Max = max;
            }
        }
    }
    /// <summary>
    /// Replaces, rather than appends to, the parameter list, so calling it again cannot duplicate
    /// entries. An empty table leaves Parameters empty.
    /// </summary>
    private void LoadDutyCyclesFromTable(System.Data.DataTable data, FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModelData viewModel) {
        viewModel.DutyCycles.Parameters.Clear();
        foreach (DataRow r in data.Rows) {
            // Columns are read by position, with 0 as the duty cycle and 1 as the mirek, and
            // unboxed as byte and ushort. The table must therefore keep that column order and
            // those exact types, as GetFeatureData produces them. Each parameter also receives the
            // view-model's FlexTuneProperties at construction time.
            FeatureTunableWhite.DutyCyclesParameter parameter = new FeatureTunableWhite.DutyCyclesParameter(((byte)(r[0])), ((ushort)(r[1])), viewModel.FlexTuneProperties.Value);
            viewModel.DutyCycles.Parameters.Add(parameter);
        }
    }
}
