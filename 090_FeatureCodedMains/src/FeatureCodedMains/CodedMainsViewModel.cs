/*
 * Adds event-subscription handling to CodedMainsViewModelData, subscribing after the base
 * constructor has run.
 */
using FeatureGenerics.ViewModel;

namespace FeatureCodedMains;

public sealed class CodedMainsViewModel : CodedMainsViewModelData
{
	public CodedMainsViewModel(string featureId, string readableName, int featureVersion = 1,
		int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
	{
		SubscribeEvents();
	}

	public override void Copy(FeatureViewModel model)
	{
		// Handlers are detached while base.Copy replaces state, then reattached, and the change
		// notification is raised after the copy completes.
		UnsubscribeEvents();
		base.Copy(model);
		SubscribeEvents();
		InvokeViewModelChanged();
	}
}
