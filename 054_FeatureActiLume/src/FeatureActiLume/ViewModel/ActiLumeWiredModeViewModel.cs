
namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// This class holds all variables for the ActiLume Wired Mode feature
    /// </summary>
    public sealed class ActiLumeWiredModeViewModel : ActiLumeWiredModeViewModelData
    {
        /// <summary>
        /// The same mode check sets all three flags, so modes 2, 3 and 4 offer group linking, mode
        /// linking and group 5, and other modes offer none.
        /// </summary>
        public ActiLumeWiredModeViewModel(string featureId, string readableName, int mode, int numberOfModes, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) :
                                          base(featureId, readableName, mode, numberOfModes, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Enable the Linking Ratio and Link Group for modes 2 - 4.
            HasGroupBasedLinking = mode == 2 || mode == 3 || mode == 4;

            // Enable the Linking Ratio and Link Group for modes 2 - 4.
            HasModeBasedLinking = mode == 2 || mode == 3 || mode == 4;

            // Disable the Group 5 BLE Accessory Settings for modes 2 - 4
            HasGroup5 = mode == 2 || mode == 3 || mode == 4;

            SubscribeEvents();
        }

        /// <summary>
        /// Copies all values from the source model to this object
        /// </summary>
        /// <param name="model">The source object that copies its values to this object</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are detached while the base copies values, so per-property handlers do not
            // fire for each copied field; one change notification is raised after resubscribing.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged();
        }
    }
}
