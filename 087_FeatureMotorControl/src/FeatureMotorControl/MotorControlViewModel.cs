using System;
using FeatureGenerics.ViewModel;

namespace FeatureMotorControl
{
    /// <summary>
    /// Represents the logic for the motor control view model.
    /// </summary>
    public sealed class MotorControlViewModel : MotorControlViewModelData
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MotorControlViewModel"/>.
        /// </summary>
        /// <param name="featureId">Feature Id.</param>
        /// <param name="readableName">Readable name of the feature.</param>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureIdExtension">Optional extension of the feature Id.</param>
        public MotorControlViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Takes over another feature's settings with event handling paused, so the copied values
        /// raise no per-property handling while they are written.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Must precede the copy; the change is reported once afterwards instead.
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged(true);
            // Resubscribe last so later edits are handled again.
            SubscribeEvents();
        }
    }
}
