/*
 * Sealed amp dim view model that subscribes to events when it is built. Its Copy detaches those
 * events, copies the source through the base class and then reattaches them. It then raises one
 * more change notification on top of the one the base Copy raises while the events are detached.
 */
using System;
#region Using Directives

using FeatureGenerics;
using NetworkLayout;
using Utility;
using FeatureGenerics.ViewModel;

#endregion
namespace FeatureAmpDim
{
    public sealed class AmpDimViewModel : AmpDimViewModelData
    {
        #region Constructor
        /// <summary>
        /// Constructor for the Amp Dim View Model
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="readableName">name</param>
        /// <param name="featureVersion">featureVersion</param>
        /// <param name="featureIdExtension">featureIdExtension</param>
        public AmpDimViewModel(string featureId, string readableName, int featureVersion = 1, Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribes only after the base constructor has set up the parameter dictionary.
            SubscribeEvents();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Copy Method
        /// </summary>
        /// <param name="model">FeatureViewModel</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events stay detached while the base Copy changes the state, and are attached again
            // before the final notification.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }

        #endregion
    }
}
