namespace FeatureMultiConfigMode
{
    using System;
    using DeviceLayerInterface.FeatureProperties;
    using Utility;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// ViewModel für MultiConfigMode
    /// </summary>
    public sealed class MultiConfigModeViewModel : MultiConfigModeViewModelData
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MultiConfigModeViewModel"/> class.
        /// </summary>
        /// <param name="featureId">Eindeutige Id des Features</param>
        /// <param name="readableName">Name</param>
        /// <param name="featureVersion">Version</param>
        /// <param name="featureIdExtension">Erweiterter Wert zur Identifizierung des Features</param>
        public MultiConfigModeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribes after the base constructor, when the parameter dictionary already exists.
            this.SubscribeEvents();
        }
        
        /// <summary>
        /// Kopiert die Daten des mitgelieferten ViewModel in das dem Aufruf gehörenden ViewModel
        /// </summary>
        /// <param name="model">ViewModel von dem die Daten übernommen werden sollen</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy so the many parameter changes do not each raise
            // handlers; a single change notification follows once the state is complete.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            
            this.InvokeViewModelChanged(false);
        }
    }
}
