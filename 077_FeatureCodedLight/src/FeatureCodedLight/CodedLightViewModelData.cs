using FeatureGenerics.ViewModel;

namespace FeatureCodedLight
{
  /// <summary>
  /// The View Model Data class for the FeatureCodedLight.
  /// </summary>
  public class CodedLightViewModelData : FeatureViewModel
  {
    /// <summary>
    /// Constructor of the view model class
    /// </summary>
    public CodedLightViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      _enabled = false;
    }

    /// <summary>
    /// Copy constructor (needed for clone)
    /// </summary>
    /// <param name="model">Source model</param>
    private CodedLightViewModelData(CodedLightViewModelData model)
        : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
    {
      // Copy is virtual, so a subclass override could run here before that subclass's own
      // constructor body.
      Copy(model);
    }

    /// <summary>
    /// Clones the view-model
    /// </summary>
    public override object Clone()
    {
      return new CodedLightViewModelData(this);
    }

    /// <summary>
    /// Compares to view models relevant for reading device.
    /// </summary>
    /// <param name="other">The other view model</param>
    /// <param name="compareEnable">Add enabled setting to compare</param>
    /// <param name="compareConfiguration">Add configuration settings to compare</param>
    public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
    {
      // A model of another type is treated as equal, so it never reports a device difference.
      if (other is CodedLightViewModelData otherViewModel == false)
      {
        return true;
      }

      return EqualsWithParams(otherViewModel, compareEnable, compareConfiguration);
    }

    /// <summary>
    /// Copy feature settings from other feature model.
    /// </summary>
    /// <param name="model">Source model</param>
    public override void Copy(FeatureViewModel model)
    {
      base.Copy(model);

      InvokeViewModelChanged();
    }

    /// <summary>
    /// The feature has no configuration parameters, so the dictionary stays empty.
    /// </summary>
    public override void InitializeParameterDictionary()
    {
      // there are no configuration parameters
    }
  }
}
