#region Using Directives



using FeatureGenerics.ViewModel;

using static Utility.FeatureSet;

using Utility;
using NetworkLayout;


#endregion

namespace FeatureTouchAndDim
{
    /// <summary>
    /// Will run all of the View tasks for Touch And Dim Feature
    /// </summary>
    public sealed class TouchAndDimViewModel : TouchAndDimViewModelData
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public TouchAndDimViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Events are hooked at construction so changes reach this view model from the start.
            SubscribeEvents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies an existing instance
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy so the base copy does not raise change
            // notifications for each field.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            // One change notification is raised after the copy finishes and events are attached
            // again.
            InvokeViewModelChanged(false);
        }

        #endregion
    }
}
