using FeatureGenerics.ViewModel;

namespace FeatureAPL
{    
    /// <summary>
    /// Only DefaultMode is copied here; the level fields and list are copied by the base Copy, and
    /// listeners get one change event at the end.
    /// </summary>
    public sealed class APLViewModel : APLViewModelData
    {        
        #region Constructor
        /// <summary>
        /// Events are subscribed only after the base constructor has built and initialized the
        /// parameters.
        /// </summary>
        public APLViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
        #endregion

        #region Copy
        /// <summary>
        /// Un-Subscribe events and then copies the model to current.
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            //UnSubscribe event to ignore parameter change events.
            UnsubscribeEvents();

            // The base copy runs while events are unsubscribed, so the parameter changes it makes
            // raise no change events here.
            base.Copy(model);

            //Cast the model to APL viewmodel data.
            APLViewModelData viewModel = model as APLViewModelData;

            //Copy feature values.
            DefaultMode = viewModel.DefaultMode;
            
            //Subscribe to event once all the values have been copied.
            SubscribeEvents();

            //Raise an event.
            InvokeViewModelChanged(false);
        }
        #endregion
    }
}
