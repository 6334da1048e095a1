using FeatureGenerics.ViewModel;
using System.Runtime.CompilerServices;
using Utility;

namespace FeatureDtlLock
{
	/// <summary>
	/// View model class for DTL Lock. This class is used to bind
	/// the DTL Lock values to the screen. This class also contains
	/// editable name value pairs that represents the DCF file values.
	/// </summary>
	public sealed class DtlLockViewModel : DtlLockViewModelData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:FeatureDtlLock.DtlLockViewModel" /> class.
		/// </summary>
		/// <param name="featureId">The feature identifier.</param>
		/// <param name="readableName">The short descriptive name that is displayed in the UI.</param>
		/// <param name="featureVersion">The version of the feature</param>
		/// <param name="featureIdExtension">The extension to the feature id. This is used for having two instances of the same feature</param>
		public DtlLockViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// Events are subscribed only after the base constructors have built and defaulted the
			// parameters, so that setup raises no change events.
			base.SubscribeEvents();
		}

		/// <summary>
		/// Copies the specified model.
		/// </summary>
		/// <param name="model">The model to copy from.</param>
		public override void Copy(FeatureViewModel model)
		{
			// Events stay unsubscribed during the copy so the per-parameter updates do not each
			// fire; one change notification is raised before subscribing again.
			base.UnsubscribeEvents();
			base.Copy(model);
			base.InvokeViewModelChanged(false);
			base.SubscribeEvents();
		}
	}
}
