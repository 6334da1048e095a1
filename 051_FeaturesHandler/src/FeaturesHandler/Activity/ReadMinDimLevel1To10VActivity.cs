/*
 * Reads the minimum dim level for 1-10 V control from the device in the activity content and
 * stores it as ReadLightLevel. RunActivity either succeeds at once when no read is requested, or
 * builds the feature info, wires three handlers and starts a full read through a master feature
 * handler. Success is reported only from the view-model replacement event; failure comes from a
 * data handler result event, from any false result in ActionDone, or from the device lacking the
 * feature. The handlers share the view model, feature info and master handler fields set before
 * the read starts.
 */
namespace FeaturesHandler.Activity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ActivitiesInterface;
    using CommLayerInterface;
    using DatabaseHandler.EcoFactoryLink;
    using FeaturesHandler.FeatureFactories;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;
    using FeatureMinDimLevel1To10V;
    using FeaturesHandler.MasterFeatureHandler;
    using File_Handler;
    using Utility;

    /// <summary>
    /// Activity for reading Min Dim Level 1 To 10V.
    /// </summary>
    public class ReadMinDimLevel1To10VActivity : Activity
    {
        /// <summary>
        /// Supplies the device, the read request flag and the step, message and light-level
        /// outputs.
        /// </summary>
        private readonly IReadMinDimLevel1To10VActivityContent _activityContent;
        /// <summary>
        /// Cast from the feature info's view model; its LightLevel is the value read.
        /// </summary>
        private MinDimLevel1To10VViewModel _viewModel;
        private IFeatureInfo _minDimLevel1To10VFeatureInfo;
        private IMasterFeatureHandler _masterFeatureHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadMinDimLevel1To10VActivity"/> class.
        /// </summary>
        /// <param name="activityContent">Activity content/helper class.</param>
        /// <param name="waitForUserInput">Boolean indicating if we should wait for user input before moving on.</param>
        public ReadMinDimLevel1To10VActivity(IReadMinDimLevel1To10VActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
            FeatureFactory = new WorkflowFeatureFactory();
        }

        /// <inheritdoc />
        public override string Name => Strings.LocalizedText14;

        /// <summary>
        /// Created in the constructor as a WorkflowFeatureFactory; internal and settable, so
        /// another factory can be assigned before the activity runs.
        /// </summary>
        internal IFeatureFactory FeatureFactory { get; set; }

        /// <inheritdoc />
        protected override void ResetActivity()
        {
            // Resets the reported step to the name of the Ready enum value.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Ready));
        }

        /// <inheritdoc />
        protected override void RunActivity()
        {
            // When no read is requested, the activity still finishes with success and the device
            // is not touched.
            if (!_activityContent.ShouldReadMinDimLevel1To10V)
            {
                InvokeDone(new SuccessPurpose());
                return;
            }

            ReadMinDimLevel1To10V();
        }

        private void ReadMinDimLevel1To10V()
        {
            // The feature id must be in the device's feature list before any feature info is
            // built; otherwise the failure branch below runs.
            if (_activityContent.ReadDevice.Features
                .Exists(x => x.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                var allFeatures = FeatureFactory.InitializeFeatures(_activityContent.ReadDevice.Features, _activityContent.ReadDevice).ToList();
                _minDimLevel1To10VFeatureInfo = allFeatures.Find(x => x.Feature.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId);

                _viewModel = (MinDimLevel1To10VViewModel)_minDimLevel1To10VFeatureInfo.ViewModel;

                _masterFeatureHandler = new MasterFeatureHandlerBase();
                // Each handler is subscribed before the view models are initialized and the read
                // starts, so events raised during that work are caught. C# picks the
                // ReadMinDimLevel1To10V overload whose argument type matches each event.
                _masterFeatureHandler.SetDataHandlerFacadeEvents(_minDimLevel1To10VFeatureInfo, null, ReadMinDimLevel1To10V);
                _viewModel.ViewModelReplaced += ReadMinDimLevel1To10V;

                _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(_activityContent.ReadDevice, new List<IFeatureInfo> { _minDimLevel1To10VFeatureInfo });

                _masterFeatureHandler.ActionDone += ReadMinDimLevel1To10V;

                _masterFeatureHandler.AddFeatureInfo(_minDimLevel1To10VFeatureInfo);
                // Starts a full read of the single added feature; the result arrives only through
                // the subscribed events.
                _masterFeatureHandler.HandleFeatureInfos(CommLayerInterface.ReadWriteStatus.ReadFull, true, true, false, false);
            }
            else
            {
                // The step becomes the Failure name and the GUI message is the numeric message
                // code as a string, such as "12" for a code of 12.
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Failure), ((int)MessageNumber.CouldNotReadMinDimLevel1To10VConfiguration).ToString());
                FinishAsUnsuccessful();
            }
        }

        private void ReadMinDimLevel1To10V(object sender, EventArgs e)
        {
            // Unsubscribes so a later replacement does not report completion a second time.
            _viewModel.ViewModelReplaced -= ReadMinDimLevel1To10V;

            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.SuccessfulReadMinDimLevel1To10V));

            // Copies the read value into the content before signalling done, so later activities
            // can use it.
            _activityContent.ReadLightLevel = _viewModel.LightLevel.Value;

            InvokeDone(new SuccessPurpose());
        }

        private void ReadMinDimLevel1To10V(object sender, ResultEventArgs e)
        {
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Failure), ((int)MessageNumber.CouldNotReadMinDimLevel1To10VConfiguration).ToString());
            FinishAsUnsuccessful();
        }

        private void ReadMinDimLevel1To10V(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            // Detaches both master handler subscriptions whatever the outcome.
            _masterFeatureHandler.ActionDone -= ReadMinDimLevel1To10V;
            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_minDimLevel1To10VFeatureInfo, null, ReadMinDimLevel1To10V);

            // A single false result fails the activity. When all results succeed, nothing happens
            // here, because success is reported by the view-model replacement handler.
            if (e.ResultEventArgs.Any(x => x.Success == Success.False))
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadMinDimLevel1To10VActivityStep), ReadMinDimLevel1To10VActivityStep.Failure), ((int)MessageNumber.CouldNotReadMinDimLevel1To10VConfiguration).ToString());
                FinishAsUnsuccessful();
            }
        }
    }
}
