/*
 * Adds event handling to the luminaire maintenance view model, subscribing at construction and
 * detaching handlers during each copy.
 */
namespace FeatureDiagnostics.DiiA
{
    public sealed class DiiADiagnosticsLuminaireMaintenanceViewModel : DiiADiagnosticsLuminaireMaintenanceViewModelData
    {
        public DiiADiagnosticsLuminaireMaintenanceViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers stay detached while the base copy runs, then are reattached before the
            // final change notification is raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }
    }
}
