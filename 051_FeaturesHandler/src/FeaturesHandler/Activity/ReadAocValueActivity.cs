/*
 * Runs as a workflow activity that reads the AOC value from the read device. RunActivity succeeds
 * at once when no read is requested; otherwise DoReadAocValue builds the Aoc feature info, a
 * master feature handler and event hooks, then starts a read. Success arrives through the view
 * model's ViewModelReplaced event, which stores the value. Failure arrives through ActionDone or
 * the data handler facade callback. Each failure sets a step-and-message tuple before finishing
 * unsuccessfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using FeatureAoc;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
    public class ReadAocValueActivity : ActivitiesInterface.Activity
    {
        private readonly IReadAocValueActivityContent _activityContent;
        private AocViewModel _viewModel;
        private IFeatureInfo _aocFeatureInfo;
        private IMasterFeatureHandler _masterFeatureHandler;
        /// <summary>
        /// Internal setter lets the WorkflowFeatureFactory assigned in the constructor be swapped
        /// for another factory.
        /// </summary>
        internal IFeatureFactory FeatureFactory { get => _featureFactory; set => _featureFactory = value; }
        private IFeatureFactory _featureFactory;

        public ReadAocValueActivity(IReadAocValueActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
            FeatureFactory = new WorkflowFeatureFactory();
        }

        public override string Name => Strings.LocalizedText09;

        protected override void ResetActivity()
        {
            // Puts the content back at the Initiating step so a rerun starts fresh.
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadAocValueActivityStep), ReadAocValueActivityStep.Initiating));
        }

        protected override void RunActivity()
        {
            if (!_activityContent.ShouldReadAocValue)
            {
                InvokeDone(new ActivitiesInterface.SuccessPurpose());
                return;
            }

            DoReadAocValue();
        }

        private void DoReadAocValue()
        {
            // Features is searched by FeatureId, so a device without the Aoc feature never reaches
            // the factory and fails with FeatureNotFound.
            var containingAocFeature = _activityContent.ReadDevice.Features.Exists(x => x.FeatureId == FeatureSet.Aoc.FeatureId);
            if (containingAocFeature)
            {
                // All device features are initialized, but only the Aoc one is kept and handed to
                // the initializers and the master handler.
                var initializedFeatures = FeatureFactory.InitializeFeatures(_activityContent.ReadDevice.Features, _activityContent.ReadDevice).ToList();
                _aocFeatureInfo = initializedFeatures.Find(x => x.Feature.FeatureId == FeatureSet.Aoc.FeatureId);
                _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(_activityContent.ReadDevice, new List<IFeatureInfo> { _aocFeatureInfo }, null);
                _masterFeatureHandler = new MasterFeatureHandlerBase();
                _masterFeatureHandler.AddFeatureInfo(_aocFeatureInfo);
                // This instance is also cast to AocViewModelData when the value is read, so it
                // must be both types or that cast throws.
                _viewModel = (AocViewModel)_aocFeatureInfo.ViewModel;
                ((FeatureViewModel)_viewModel).ViewModelReplaced += ReadAocViewModelReplaced;
                _masterFeatureHandler.ActionDone += ReadAocValueDone;
                // The callback passed as the third argument reports a failure with the
                // DatabaseConnectionFailed message.
                _masterFeatureHandler.SetDataHandlerFacadeEvents(_aocFeatureInfo, null, ReadAocValue_Completed);
                // Hooks are attached before this call so that no result raised during the read is
                // missed.
                _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Reading, false, false, true, true);
            }
            else
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ReadAocValueActivityStep), ReadAocValueActivityStep.ReadAocValue), ((int)GenericStrings.FeatureNotFound).ToString());
                FinishAsUnsuccessful();
            }
        }


        private void ReadAocViewModelReplaced(object sender, EventArgs e)
        {
            ((FeatureViewModel)_viewModel).ViewModelReplaced -= ReadAocViewModelReplaced;
            _activityContent.ReadAocValue = ((AocViewModelData)_viewModel).AocValue.Value;
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ReadAocValueActivityStep), ReadAocValueActivityStep.ReadAocValueDone));
            InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }

        private void ReadAocValue_Completed(object sender, ResultEventArgs e)
        {
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(
                Enum.GetName(typeof(ReadAocValueActivityStep), ReadAocValueActivityStep.ReadAocValue),
                ((int)GenericStrings.DatabaseConnectionFailed).ToString());
            FinishAsUnsuccessful();
        }

        private void ReadAocValueDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            // Both hooks are removed on the first ActionDone, so only one result is handled per
            // read.
            _masterFeatureHandler.ActionDone -= ReadAocValueDone;
            _masterFeatureHandler.RemoveDataHandlerFacadeEvents(_aocFeatureInfo, null, ReadAocValue_Completed);

            // With no results the activity stays open, leaving completion to ViewModelReplaced or
            // the facade callback.
            if (!e.ResultEventArgs.Any())
            {
                return;
            }

            // Only the first result is checked. A successful result finishes nothing here, because
            // success is reported by ReadAocViewModelReplaced.
            if (!e.ResultEventArgs.First().Success.Equals(Success.True))
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(
                    Enum.GetName(typeof(ReadAocValueActivityStep), ReadAocValueActivityStep.ReadAocValue),
                    ((int)GenericStrings.ReadAocValueFailed).ToString());
                FinishAsUnsuccessful();
            }
        }
    }
}
