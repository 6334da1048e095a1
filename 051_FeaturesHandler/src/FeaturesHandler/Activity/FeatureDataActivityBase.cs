using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Runs one action (read, write or verify) over the feature handlers of every device, one
    /// handler after the other, and ends as a success only when every feature succeeded.
    /// Software-only features are left out.
    /// </summary>
    public abstract class FeatureDataActivityBase : ActivitiesInterface.Activity
    {
        private readonly IFeatureDataActivityContent _activityContent;
        private readonly Queue<IMasterFeatureHandler> _handlersToRun = new Queue<IMasterFeatureHandler>();
        private readonly List<ResultEventArgs> _results = new List<ResultEventArgs>();
        private IMasterFeatureHandler _currentHandler;

        protected FeatureDataActivityBase(IFeatureDataActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        /// <summary>
        /// The action the handlers run.
        /// </summary>
        protected abstract ReadWriteStatus Status { get; }

        /// <summary>
        /// The error text (a ComponentStrings text) when there is nothing to handle.
        /// </summary>
        protected abstract string NothingToHandleMessage { get; }

        /// <summary>
        /// The error text (a ComponentStrings text) when a feature failed.
        /// </summary>
        protected abstract string FailureMessage { get; }

        protected abstract ExitCode FailureExitCode { get; }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(nameof(FeatureDataActivityStep.HandleFeatures));
        }

        protected override void RunActivity()
        {
            _handlersToRun.Clear();
            _results.Clear();

            foreach (var handler in _activityContent.DeviceFeatures?.Values.SelectMany(h => h) ?? Enumerable.Empty<IMasterFeatureHandler>())
            {
                if (handler.FeatureInfos.Any(f => f.Selected && !f.IsSoftwareOnlyFeature))
                {
                    _handlersToRun.Enqueue(handler);
                }
            }

            if (!_handlersToRun.Any())
            {
                Fail(NothingToHandleMessage, ExitCode.Failure);
                return;
            }

            RunNextHandler();
        }

        /// <summary>
        /// Called with the features a handler handled successfully, after all its features are done.
        /// </summary>
        protected virtual void OnFeaturesHandled(IEnumerable<IFeatureInfo> featureInfos)
        {
        }

        private void RunNextHandler()
        {
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }

            if (!_handlersToRun.Any())
            {
                var failed = _results.Where(r => r.Success != Success.True).ToList();
                if (failed.Any())
                {
                    InvokeLoggableEvent(string.Join(Environment.NewLine, failed.Select(r => $"{r.FeatureName}: {r.Message}")), LoggableEventArgs.Levels.Error);
                    Fail(FailureMessage, FailureExitCode);
                    return;
                }

                InvokeDone(new SuccessPurpose());
                return;
            }

            _currentHandler = _handlersToRun.Dequeue();
            foreach (var featureInfo in _currentHandler.FeatureInfos)
            {
                _currentHandler.SetDataHandlerFacadeEvents(featureInfo);
            }

            _currentHandler.ActionDone += OnActionDone;
            _currentHandler.HandleFeatureInfos(Status, false, false, false, true);
        }

        private void OnActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            var handler = _currentHandler;
            handler.ActionDone -= OnActionDone;
            foreach (var featureInfo in handler.FeatureInfos)
            {
                handler.RemoveDataHandlerFacadeEvents(featureInfo);
            }

            _results.AddRange(e.ResultEventArgs);
            if (e.ResultEventArgs.All(r => r.Success == Success.True))
            {
                OnFeaturesHandled(handler.FeatureInfos.Where(f => f.Selected && !f.IsSoftwareOnlyFeature));
            }

            RunNextHandler();
        }

        private void Fail(string message, ExitCode exitCode)
        {
            _activityContent.LastExitCode = exitCode;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(FeatureDataActivityStep.HandleFeatures), Languages.Languages.PrefixWithErrorNumber(message));
            FinishAsUnsuccessful();
        }
    }
}
