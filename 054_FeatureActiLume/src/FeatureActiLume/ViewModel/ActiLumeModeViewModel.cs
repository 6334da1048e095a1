/*
 * Holds an ActiLume mode feature's view model: the constructor hands all its arguments to
 * ActiLumeModeViewModelData and then subscribes to events. Copy detaches those subscriptions,
 * copies through the base, reattaches them and raises a single change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeModeViewModel : ActiLumeModeViewModelData
    {
        //---------------------------------------------------------
        #region Constructor

        public ActiLumeModeViewModel(
                string   featureId         ,
                string   readableName      ,
                int      mode              ,
                bool     fullFunctionality ,
                int      featureVersion   = 1,
                int? featureIdExtension = null
            ) : base(
                featureId         ,
                readableName      ,
                mode              ,
                fullFunctionality ,
                featureVersion    ,
                featureIdExtension )
        {
            // Subscribes only after the base constructor has run, so handlers see fully set
            // fields.
            SubscribeEvents();
        }

        #endregion
        //-----------------------------------------------------------
        #region Public methods

        /// <summary>
        /// Copies the given Feature view model to the current back-end.
        /// </summary>
        /// <param name="model">Feature view model to be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Detaching first keeps handlers from firing on each field the base copy changes.
            UnsubscribeEvents();

            base.Copy(model);

            // Reattaches so later edits notify again; without it the object would stay silent.
            SubscribeEvents();

            // Raises one change notification after the copy, passing whether ConstantTable.arr(0)
            // is nonzero.
            InvokeViewModelChanged(ConstantTable.arr(0) != 0);
        }

        #endregion
        //-----------------------------------------------------------
    }
}
