/*
 * Moves two OsGlb settings, an occupancy sharing flag stored as bool and a group light behavior
 * stored as byte, between file data, the view model and the device. SetFeatureData loads a
 * FeatureData into a clone of the model, and GetFeatureData builds one-row tables from the model.
 * ReadConfiguration and WriteConfiguration queue script actions tagged with the Values name. When
 * that name comes back, HandleFeatureDataReceived copies the script's tables into TempModel rather
 * than Model.
 */
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using FeatureGenerics;
using DeviceLayerInterface;
using FeatureOsGlb;

internal class OsGlbDataHandler : FeatureDataHandlerBase, IFileDataHandler {
    public OsGlbDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.OsGlb) {

    }

    private OsGlbViewModelData ModelData { get { return (OsGlbViewModelData)this.Model; } }
    private OsGlbViewModelData TempModelData { get { return (OsGlbViewModelData)this.TempModel; } }


    /// <summary>
    /// Only the model's own validity is checked before saving.
    /// </summary>
    public bool IsDataValidForSaving() {
        return this.Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration) {

        // Both item keys must be present before any row is read; otherwise an error message is
        // raised and null is returned instead of a model.
        if (!HasRequiredItems(data)) {
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId), null);
            return null;
        }

        // Edits go to the object returned by Clone rather than to ModelData itself, and that
        // object is what the caller receives.
        OsGlbViewModelData viewModelDataWithoutSetEventHandlers = (OsGlbViewModelData)this.ModelData.Clone();

        if (allowLoadingConfiguration) {
            // Both assignments sit between SuspendEvents and ResumeEvents on the clone.
            viewModelDataWithoutSetEventHandlers.SuspendEvents();
            FeatureItemData featureItemData = data.ItemData[FeatureSet.OsGlb.OccupancySharingEnabled];
            // Only the first row is read; an empty table makes Rows[0] throw, and the unboxing
            // cast throws if the cell holds another type.
            viewModelDataWithoutSetEventHandlers.OccupancySharingEnabled.Value = (bool)featureItemData.FeatureData.Rows[0][FeatureSet.OsGlb.OccupancySharingEnabled];
            featureItemData = data.ItemData[FeatureSet.OsGlb.GroupLightBehavior];
            viewModelDataWithoutSetEventHandlers.GroupLightBehavior.Value = (byte)featureItemData.FeatureData.Rows[0][FeatureSet.OsGlb.GroupLightBehavior];
            viewModelDataWithoutSetEventHandlers.ResumeEvents();
        }

        // Validation runs even when allowLoadingConfiguration is false, so the returned clone
        // always has its validity evaluated.
        viewModelDataWithoutSetEventHandlers.Validate();

        return viewModelDataWithoutSetEventHandlers;
    }

    public FeatureData GetFeatureData(bool allowSaving) {
        FeatureItemData featureItemData;
        DataTable dt;
        FeatureItemData groupLightBehaviorItemData;

        // The result always carries the feature id, extension and version, even when it ends up
        // with no items.
        var result = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        // An invalid model raises an error and returns the empty result rather than null.
        if (!this.ModelData.IsValid) {
            base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            return result;
        }

        // With allowSaving false the result carries no items at all.
        if (allowSaving) {
            var occupancySharingEnabledDataTable = new DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
            occupancySharingEnabledDataTable.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(bool));
            featureItemData = new FeatureItemData { ItemName = FeatureSet.OsGlb.OccupancySharingEnabled, FeatureData = occupancySharingEnabledDataTable };
            featureItemData.FeatureData.Rows.Add(new object[] { this.ModelData.OccupancySharingEnabled.Value });

            dt = new DataTable(FeatureSet.OsGlb.GroupLightBehavior);
            dt.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(byte));
            groupLightBehaviorItemData = new FeatureItemData { ItemName = FeatureSet.OsGlb.GroupLightBehavior, FeatureData = dt };
            groupLightBehaviorItemData.FeatureData.Rows.Add(new object[] { this.ModelData.GroupLightBehavior.Value });

            // Each table name, column name and dictionary key use the same feature-set string,
            // which is what HasRequiredItems and SetFeatureData look up when the data is loaded
            // again.
            result.ItemData.Add(featureItemData.ItemName, featureItemData);
            result.ItemData.Add(groupLightBehaviorItemData.ItemName, groupLightBehaviorItemData);
        }

        return result;
    }

    public override void HandleFeatureDataReceived(string featureName) {
        // Names other than Values are ignored.
        if (featureName == FeatureSet.OsGlb.Values) {
            DataTable dt;

            // Reads the first row of each table the script filled; an empty table makes Rows[0]
            // throw.
            dt = this.Script.GetData(FeatureSet.OsGlb.OccupancySharingEnabled);
            this.TempModelData.OccupancySharingEnabled.Value = dt.Rows[0].Field<bool>(FeatureSet.OsGlb.OccupancySharingEnabled);
            dt = this.Script.GetData(FeatureSet.OsGlb.GroupLightBehavior);
            this.TempModelData.GroupLightBehavior.Value = dt.Rows[0].Field<byte>(FeatureSet.OsGlb.GroupLightBehavior);
        }
    }

    public override void ReadConfiguration() {
        OsGlbScript script = (OsGlbScript)this.Script;

        // The read is queued through the base helper under the Values name, the same name
        // HandleFeatureDataReceived checks for.
        base.ExecuteReadWriteFunction(() => {
            script.QueueReadNode(this.ReadNode);
        }, FeatureSet.OsGlb.Values);
    }

    public override void WriteConfiguration() {
        OsGlbScript script = (OsGlbScript)this.Script;
        // The payload is two bytes in fixed order, the flag converted to a byte and then the group
        // light behavior, and it is built before the action is queued, so later model changes do
        // not alter what gets written.
        byte[] data = new byte[] { Conversion.ToByte(this.ModelData.OccupancySharingEnabled.Value), this.ModelData.GroupLightBehavior.Value };

        base.ExecuteReadWriteFunction(() => {
            script.QueueWriteNode(data, this.WriteNode);
        }, FeatureSet.OsGlb.Values);
    }

    /// <summary>
    /// Only the keys are checked, not whether their tables contain rows.
    /// </summary>
    private static bool HasRequiredItems(FeatureData data) {
        if (data.ItemData.ContainsKey(FeatureSet.OsGlb.OccupancySharingEnabled) == false) return false;
        if (data.ItemData.ContainsKey(FeatureSet.OsGlb.GroupLightBehavior) == false) return false;

        return true;
    }
}
