namespace FeatureMtpIndoor.NtcOnLedSet
{
    using FeatureGenerics.ViewModel;
    using System;

    /// <summary>
    /// Defines the <see cref="NtcOnLedSetViewModel" />
    /// </summary>
    public sealed class NtcOnLedSetViewModel : NtcOnLedSetViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NtcOnLedSetViewModel"/> class.
        /// </summary>
        /// <param name="featureId">The featureId<see cref="string"/></param>
        /// <param name="readableName">The readableName<see cref="string"/></param>
        /// <param name="featureVersion">The featureVersion<see cref="int"/></param>
        /// <param name="featureIdExtension">The featureIdExtension<see cref="Nullable{int}"/></param>
        public NtcOnLedSetViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Handlers are hooked up once the base class has set up the parameters, so edits made
            // after construction can trigger validation.
            this.SubscribeEvents();
        }

        /// <summary>
        /// The Copy
        /// </summary>
        /// <param name="model">The model<see cref="FeatureViewModel"/></param>
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while base.Copy overwrites the values, so each copied field
            // does not fire validation against a half-copied state.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            // A single change notification is raised for the whole copy, since the per-field
            // handlers were off during it.
            this.InvokeViewModelChanged(true);
        }
    }
}
