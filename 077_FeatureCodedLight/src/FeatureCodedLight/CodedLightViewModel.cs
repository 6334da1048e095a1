using FeatureGenerics.ViewModel;

namespace FeatureCodedLight
{
  /// <summary>
  /// The View Model class for the FeatureCodedLight.
  /// </summary>
  public sealed class CodedLightViewModel : CodedLightViewModelData
  {
    /// <summary>
    /// Constructor of the view model class
    /// </summary>
    public CodedLightViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      // Subscribing in the constructor pairs with the unsubscribe around Copy.
      SubscribeEvents();
    }

    /// <summary>
    /// Copy feature settings from other feature model.
    /// </summary>
    /// <param name="model">Source model</param>
    public override void Copy(FeatureViewModel model)
    {
      // Events are detached while copying so the per-field changes do not fire handlers on a
      // half-copied model; one change notification follows instead.
      UnsubscribeEvents();
      base.Copy(model);
      SubscribeEvents();

      InvokeViewModelChanged();
    }
  }
}
