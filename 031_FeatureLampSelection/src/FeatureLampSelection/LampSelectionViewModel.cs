/*
 * Sets up the lamp-selection view model's event subscriptions on construction, and wraps the
 * data-level copy in an unsubscribe/resubscribe pair before raising a second change notification.
 */
using FeatureGenerics.ViewModel;
namespace FeatureLampSelection;
public sealed class LampSelectionViewModel : LampSelectionViewModelData
{
	public LampSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
		: base(featureId, readableName, featureVersion, featureIdExtension)
	{
		SubscribeEvents();
	}

	public override void Copy(FeatureViewModel model)
	{
		UnsubscribeEvents();
		base.Copy(model);
		SubscribeEvents();
		base.InvokeViewModelChanged(false);
	}
}
