/*
 * Converts the coded-light enabled flag between the view model, a saved FeatureData record and the
 * device script. GetFeatureData packs Model.FeatureEnabled into a one-column, one-row DataTable
 * under the Enabled name, and SetFeatureData reads that row back into a clone of Model. Device
 * reads and writes are queued on the script, and HandleFeatureDataReceived copies a received flag
 * into TempModel, not Model.
 */
using FeatureCodedLight;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Data;
using Utility;

internal class CodedLightDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
  #region Properties

  /// <summary>
  /// Both properties cast the base models, so a view model of another type throws
  /// InvalidCastException on first use.
  /// </summary>
  private new CodedLightViewModelData Model => (CodedLightViewModelData)base.Model;

  private new CodedLightViewModelData TempModel => (CodedLightViewModelData)base.TempModel;

  #endregion

  /// <summary>
  /// Class constructor.
  /// </summary>
  /// <param name="viewModel"></param>
  public CodedLightDataHandler(FeatureViewModel viewModel)
    : base(viewModel, FeatureSet.CodedLight)
  {
  }

  #region Public functions

  public FeatureData GetFeatureData(bool allowSaving)
  {
    // Create json object.
    FeatureItemData featureItemData;
    var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

    // An invalid model still returns a FeatureData carrying only its identifiers, after raising an
    // error message.
    if (!Model.IsValid)
    {
      var message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
      InvokeErrorMessage(message);

      return data;
    }

    // With allowSaving false, the result holds no Enabled item.
    if (allowSaving)
    {
      // First define the data table and append the columns (features that have to be handled).
      var table = new DataTable(FeatureSet.CodedLight.Enabled);
      table.Columns.Add(FeatureSet.CodedLight.Enabled, typeof(bool));

      featureItemData = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLight.Enabled,
        FeatureData = table
      };

      // The single row's only cell is the flag, and SetFeatureData later reads it back as Rows[0].
      table.Rows.Add(Model.FeatureEnabled);

      // Add feature item data (with the corresponding data table).
      data.ItemData.Add(featureItemData.ItemName, featureItemData);
    }

    return data;
  }

  public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
  {
    // Without the Enabled item, loading stops with an error and returns null instead of a model.
    if (!data.ItemData.ContainsKey(FeatureSet.CodedLight.Enabled))
    {
      var message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
      InvokeErrorMessage(message);

      return null;
    }

    // Loaded values go into a clone, so Model stays unchanged until the caller uses the returned
    // model.
    var model = (CodedLightViewModelData)Model.Clone(); ;

    if (allowLoadingEnabled)
    {
      // Feature enabled
      FeatureItemData item = data.ItemData[FeatureSet.CodedLight.Enabled];
      // A table with no rows, or a cell that is not a bool, throws here.
      model.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLight.Enabled];
    }

    // Validation runs even when allowLoadingEnabled is false and nothing was loaded.
    model.Validate();

    return model;
  }

  public bool IsDataValidForSaving()
  {
    return base.Model.IsValid;
  }

  #endregion

  #region Override functions

  public override void ReadEnabled()
  {
    ExecuteReadWriteFunction(() => ((CodedLightScript)Script).QueueReadNode(ReadNode), FeatureSet.CodedLight.Enabled);
  }

  public override void WriteEnabled()
  {
    ExecuteReadWriteFunction(() => ((CodedLightScript)Script).QueueWriteNode(Model.FeatureEnabled, WriteNode), FeatureSet.CodedLight.Enabled);
  }

  public override void HandleFeatureDataReceived(string featureName)
  {
    DataTable table = Script.GetData(featureName);

    if (featureName == FeatureSet.CodedLight.Enabled)
    {
      // Feature names other than Enabled are ignored.
      TempModel.FeatureEnabled = (bool)table.Rows[0][FeatureSet.CodedLight.Enabled];
    }
  }

  #endregion
}
