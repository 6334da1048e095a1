using System;
using System.Data;
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureEcoFactoryLink;

/// <summary>
/// The data/configuration handler for this feature
/// </summary>
internal class FactoryLinkDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public FactoryLinkDataHandler(FactoryLinkViewModel model) : base(model, Utility.FeatureSet.EcoFactoryLink)
    {
    }

    /// <summary>
    /// Gets a cached and correctly cast instance of <see cref="FactoryLinkViewModelData"/> - this is the "original"
    /// view model data in this data handler
    /// </summary>
    private FactoryLinkViewModelData ConcreteViewModel => (FactoryLinkViewModelData)Model;

    /// <summary>
    /// Gets a cached and correctly cast instance of the "TempModel" - this is the temporary fork of view model data used
    /// when this feature is opened in an Edit dialog
    /// </summary>
    private FactoryLinkViewModelData ConcreteTempViewModel => (FactoryLinkViewModelData)TempModel;

    /// <summary>
    /// Saving is allowed only when the current model passed validation; warnings alone do not block
    /// it.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Gets the feature data
    /// </summary>
    /// <param name="allowSaving">Indicates whether feature data should include data which should only be saved on some occasions.</param>
    /// <returns></returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model still yields feature data with identity and version, but without the
        // two value items.
        if (Model.IsValid == false)
        {
            string message = string.Format(
              FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
              FeatureId);
            InvokeErrorMessage(message);
            return data;
        }

        // Both items are written together, and the loader requires both keys, so dropping one
        // makes the whole file fail to load.
        if (allowSaving == true)
        {
            // Set the value within the data statement only if it is valid

            DataTable table = new DataTable(FeatureSet.EcoFactoryLink.Luminaire);
            // Each item is a one-row table whose table name, column name and item key are the same
            // constant, which is what the loader and script handler look up.
            table.Columns.Add(FeatureSet.EcoFactoryLink.Luminaire, typeof(string));
            table.Rows.Add(ConcreteViewModel.Luminaire.Value);
            var sectionVersionItem = new FeatureItemData()
            {
                ItemName = FeatureSet.EcoFactoryLink.Luminaire,
                FeatureData = table,
            };
            data.ItemData.Add(sectionVersionItem.ItemName, sectionVersionItem);

            var item = new FeatureItemData();

            DataTable table1 = new DataTable(FeatureSet.EcoFactoryLink.LuminaireVersion);
            table1.Columns.Add(FeatureSet.EcoFactoryLink.LuminaireVersion, typeof(string));
            table1.Rows.Add(ConcreteViewModel.LuminaireVersion.Value);


            item.ItemName = FeatureSet.EcoFactoryLink.LuminaireVersion;
            item.FeatureData = table1;

            data.ItemData.Add(item.ItemName, item);
        }

        return data;
    }

    /// <summary>
    /// Sets the feature data.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="allowLoadingEnabled">Whether the feature enabled status should be loaded from a file.</param>
    /// <param name="allowLoadingConfiguration">Whether the feature other data should be loaded from a file.</param>
    /// <returns></returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both keys must be present even when configuration loading is off; otherwise null is
        // returned and the error reported.
        if ((data.ItemData.ContainsKey(FeatureSet.EcoFactoryLink.Luminaire) == false) ||
          (data.ItemData.ContainsKey(FeatureSet.EcoFactoryLink.LuminaireVersion) == false))
        {
            string message = string.Format(
              FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
              FeatureId);
            InvokeErrorMessage(message);
            return null;
        }

        // Values go into a clone so the live model stays untouched until the caller adopts the
        // result.
        var ret = (FactoryLinkViewModelData)ConcreteViewModel.Clone();
        if (allowLoadingConfiguration == true)
        {
            var itemLuminaire = data.ItemData[FeatureSet.EcoFactoryLink.Luminaire];
            // Only row zero is read; an empty table throws here, and a DBNull cell fails the
            // string cast.
            ret.Luminaire.Value = (string)itemLuminaire.FeatureData.Rows[0][FeatureSet.EcoFactoryLink.Luminaire];

            var itemLuminaireVersion = data.ItemData[FeatureSet.EcoFactoryLink.LuminaireVersion];
            ret.LuminaireVersion.Value = (string)itemLuminaireVersion.FeatureData.Rows[0][FeatureSet.EcoFactoryLink.LuminaireVersion];
        }

        // Validation runs whether or not values were loaded, so the clone's status reflects the
        // loaded pair.
        ret.Validate();

        return ret;
    }

    public override void ReadConfiguration()
    {
        // There's no configuration to read, but their might be in an another implementation of this feature
    }

    public override void WriteConfiguration()
    {
        // There's no configuration to write, but their might be in an another implementation of this feature
    }

    /// <summary>
    /// Handles feature data received from a script.
    /// </summary>
    /// <param name="featureName">Type feature that data should be written to</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Script values go into the temp model, not the original, so they take effect through the
        // edit dialog path.
        DataTable configSection = Script.GetData(featureName);

        // Each call carries one item; any feature name other than the two known ones is ignored.
        if (featureName == FeatureSet.EcoFactoryLink.Luminaire)
        {
            ConcreteTempViewModel.Luminaire.Value = configSection.Rows[0].Field<string>(FeatureSet.EcoFactoryLink.Luminaire);
            return;
        }

        if (featureName == FeatureSet.EcoFactoryLink.LuminaireVersion)
        {
            ConcreteTempViewModel.LuminaireVersion.Value = configSection.Rows[0].Field<string>(FeatureSet.EcoFactoryLink.LuminaireVersion);
        }
    }
}
