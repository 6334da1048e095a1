/*
 * A TxPower view model that subscribes to events when it is built and suspends those subscriptions
 * while copying data from another model.
 */
using FeatureGenerics.ViewModel;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace FeatureTxPower
{
	public sealed class TxPowerViewModel : TxPowerViewModelData
	{
		public TxPowerViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			SubscribeEvents();
		}

		public override void Copy(FeatureViewModel model)
		{
			// Events are unsubscribed during base.Copy and resubscribed afterwards, then a single
			// change notification is raised with false.
			UnsubscribeEvents();
			base.Copy(model);
			SubscribeEvents();
			base.InvokeViewModelChanged(false);
		}
	}
}
