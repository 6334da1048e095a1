/*
 * Exchanges the tuning value between the view model and stored FeatureData. SetFeatureData reads a
 * FeatureData into a validated clone of Model and returns that clone, leaving Model itself
 * untouched. GetFeatureData packs Model into a FeatureData only when Model is valid. Both report
 * problems through InvokeErrorMessage.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureFieldTaskTuning;
using Utility;
using System.Data;

using System.Xml.Serialization;

internal partial class FieldTaskTuningDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region "Constructors"
    public FieldTaskTuningDataHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.FieldTaskTuning)
    { }
    #endregion

    #region Abstract Implementation
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Without the FieldTaskTuningValue item nothing is loaded: an error is raised and null is
        // returned. The two allow flags are not consulted.
        if (data.ItemData.ContainsKey(FeatureSet.FieldTaskTuning.FieldTaskTuningValue))
        {
            // Temporary reference to the model with which to call the local private properties.
            FieldTaskTuningViewModelData model = (FieldTaskTuningViewModelData)Model.Clone();

            #region "Features"
            FeatureItemData FieldTaskTuningValueData = data.ItemData[FeatureSet.FieldTaskTuning.FieldTaskTuningValue];
            model.FieldTaskTuningValue.Value = FieldTaskTuningValueData.FeatureData.Rows[0].Field<int>(FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
            #endregion "Features"

            // Validation runs on the clone, so the caller gets a model whose IsValid reflects the
            // loaded value.
            model.Validate();

            return model;
        }
        else
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
        }
        return null;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData, but with no items, alongside an error
        // message; allowSaving does not affect this.
        if (Model.IsValid)
        {
            #region "Features"
            FeatureItemData FieldTaskTuningValueData = new FeatureItemData();
            FieldTaskTuningValueData.ItemName = FeatureSet.FieldTaskTuning.FieldTaskTuningValue;
            FieldTaskTuningValueData.FeatureData = GetFieldTaskTuningValueData();
            featureData.ItemData.Add(FieldTaskTuningValueData.ItemName, FieldTaskTuningValueData);
            #endregion "Features"
            return featureData;
        }
        else
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
        }
        return featureData;
    }
    #endregion
}
