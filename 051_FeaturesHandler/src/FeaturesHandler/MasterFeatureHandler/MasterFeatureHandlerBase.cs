/*
 * Runs one read, write, verify or reset pass over the selected feature infos one at a time and
 * reports the collected results through ActionDone. HandleFeatureInfos clears the results,
 * suspends view-model events, queues the selected features and starts the first one. Each
 * completion event, either CommunicationDone or the script-handler done events counted down for a
 * MasterViewModel, records a result and starts the next queued feature. After the last feature,
 * the handled view models are notified, events are resumed and ActionDone fires. Completions only
 * arrive if SetDataHandlerFacadeEvents has been called for each feature before the pass starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// The master class that handles all features being integrated with master feature. 
    /// Once handling finished (all done events from features read, then this instance has to inform the factory
    /// (MainViewModel) to update UI for all features handled by this master feature.
    /// </summary>
    public class MasterFeatureHandlerBase : IMasterFeatureHandler
    {
        /// <summary>
        /// Replaced at the start of every pass and filled by CommunicationDone, so ActionDone
        /// always carries the results of the current pass only.
        /// </summary>
        private MasterFeatureHandlerResultEventArgs _results;

        /// <summary>
        /// Defines the event, delegate and event arguments for action done in integrated features.
        /// This is needed by main view model to be informed once reading of all technical features
        /// has been sucessfully executed to inform UI to updated otherwise it will not update
        /// the technical features present on the main UI
        /// </summary>
        public event EventHandler<MasterFeatureHandlerResultEventArgs> ActionDone;
        public List<IFeatureInfo> FeatureInfos { get; }
        protected IFeatureInfo CurrentFeatureInfoHandled { get; set; }
        /// <summary>
        /// A linked list lets CommunicationDone find the node of the current feature and step to
        /// its Next without keeping an index.
        /// </summary>
        protected LinkedList<IFeatureInfo> FeatureInfosToHandle { get; } = new LinkedList<IFeatureInfo>();
        protected ReadWriteStatus Status { get; private set; }
        protected bool RecoveryExecuting { get; private set; }
        protected bool WriteAndVerify { get; private set; }

        /// <summary>
        /// -1 means no combined pass is pending. HandleFeatureInfos sets it to the number of sub
        /// view models. Each script done event then subtracts one. For example, with 3 sub view
        /// models the third done event reaches 0 and forwards a single completion.
        /// </summary>
        private int _combinedFeaturesCounter = -1;

        public MasterFeatureHandlerBase()
        {
            this.FeatureInfos = new List<IFeatureInfo>();
        }

        public void AddFeatureInfo(IFeatureInfo featureInfo)
        {
            // Null entries are dropped, so the Can* checks and the pass loops never see a null
            // feature info.
            if (featureInfo != null)
            {
                this.FeatureInfos.Add(featureInfo);
            }
        }

        public IFeatureInfo GetFeatureInfo(string featureId)
        {
            // Returns the first feature whose id matches, or null when none does.
            return this.FeatureInfos.Find(x => x.Feature.FeatureId == featureId);
        }

        /// <summary>
        /// Events for dataHandler facade to hookup ...
        /// </summary>
        /// <param name="featureInfo">FeatureInfo instance to hook up events to</param>
        public void SetDataHandlerFacadeEvents(IFeatureInfo featureInfo,
            EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null,
            EventHandler<ResultEventArgs> errorMessageHandler = null)
        {
            // Unsubscribing first makes repeated calls idempotent, so a completion never triggers
            // the next step twice. Removing a handler that was never added, or a null handler,
            // does nothing.
            this.RemoveDataHandlerFacadeEvents(featureInfo, highLevelLoggingHandler, errorMessageHandler);

            // A MasterViewModel finishes per script handler, so every script handler is hooked.
            // Other features report completion once through the facade's own done events.
            if (featureInfo.ViewModel is MasterViewModel)
            {
                foreach (var scriptHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                {
                    scriptHandler.ReadDone += this.ScriptHandler_ReadDone;
                    scriptHandler.WriteDone += this.ScriptHandler_WriteDone;
                }
            }
            else
            {
                featureInfo.DataHandlerFacade.ReadDone += this.CommunicationDone;
                featureInfo.DataHandlerFacade.WriteDone += this.CommunicationDone;
                featureInfo.DataHandlerFacade.VerifyDone += this.CommunicationDone;
            }

            featureInfo.DataHandlerFacade.HighLevelLogging += highLevelLoggingHandler;
            featureInfo.DataHandlerFacade.ErrorMessage += errorMessageHandler;
        }

        public void RemoveDataHandlerFacadeEvents(IFeatureInfo featureInfo,
            EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null,
            EventHandler<ResultEventArgs> errorMessageHandler = null)
        {
            // Delegates are removed by equality, so callers must pass the same logging and error
            // handlers they used when subscribing.
            if (featureInfo.ViewModel is MasterViewModel)
            {
                foreach (var scriptHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                {
                    scriptHandler.ReadDone -= this.ScriptHandler_ReadDone;
                    scriptHandler.WriteDone -= this.ScriptHandler_WriteDone;
                }
            }
            else
            {
                featureInfo.DataHandlerFacade.ReadDone -= this.CommunicationDone;
                featureInfo.DataHandlerFacade.WriteDone -= this.CommunicationDone;
                featureInfo.DataHandlerFacade.VerifyDone -= this.CommunicationDone;
            }

            featureInfo.DataHandlerFacade.HighLevelLogging -= highLevelLoggingHandler;
            featureInfo.DataHandlerFacade.ErrorMessage -= errorMessageHandler;
        }

        /// <summary>
        /// Commands the data handler facade to read the values of all features in this master feature instance...
        /// </summary>
        /// <param name="status">Will be sent to all feature info data handler facade</param>
        /// <param name="recoveryExecuting">Will be sent to all feature info data handler facade</param>
        /// <param name="writeAndVerify">Will be sent to all feature info data handler facade</param>
        public void HandleFeatureInfos(ReadWriteStatus status,
            bool recoveryExecuting,
            bool writeAndVerify,
            bool ignoreWrittenFeatures = false,
            bool ignoreSoftwareOnlyFeatures = false)
        {
            this._results = new MasterFeatureHandlerResultEventArgs(new List<ResultEventArgs>());

            // Dropping the previous queue also makes a stale CommunicationDone for an older
            // feature miss in Find, which ends that older pass.
            this.FeatureInfosToHandle.Clear();
            this.RecoveryExecuting = recoveryExecuting;
            this.Status = status;
            this.WriteAndVerify = writeAndVerify;

            foreach (var featureInfo in this.FeatureInfos)
            {
                // Events are suspended on every feature, not only the selected ones, and
                // InvokeActionDone resumes them all.
                featureInfo.ViewModel.SuspendEvents();
            }

            foreach (var feature in this.GetFeatureInfosToHandle(ignoreWrittenFeatures, ignoreSoftwareOnlyFeatures))
            {
                this.FeatureInfosToHandle.AddLast(feature);
            }

            if (this.FeatureInfosToHandle.Count > 0)
            {
                // For combined devices ...
                if (this.FeatureInfosToHandle.First.Value.ViewModel is MasterViewModel masterViewModel)
                {
                    this._combinedFeaturesCounter = masterViewModel.ViewModels.Count;
                }
            }

            var first = this.FeatureInfosToHandle.First;
            // With nothing to handle, the pass finishes at once and ActionDone fires with an empty
            // result list.
            if (first != null)
            {
                this.HandleNextFeatureInfo(first);
            }
            else
            {
                this.InvokeViewModelChanges();
            }
        }

        public bool CanRead()
        {
            // A feature without a facade counts as unable to act. The same rule holds for all five
            // Can* checks.
            return this.FeatureInfos.Any(f => f.DataHandlerFacade != null ? f.DataHandlerFacade.CanRead : false);
        }

        public bool CanWrite()
        {
            return this.FeatureInfos.Any(f => f.DataHandlerFacade != null ? f.DataHandlerFacade.CanWrite : false);
        }

        public bool CanReset()
        {
            return this.FeatureInfos.Any(f => f.DataHandlerFacade != null ? f.DataHandlerFacade.CanReset : false);
        }

        public bool CanLoad()
        {
            return this.FeatureInfos.Any(f => f.DataHandlerFacade != null ? f.DataHandlerFacade.CanLoad : false);
        }

        public bool CanSave()
        {
            return this.FeatureInfos.Any(f => f.DataHandlerFacade != null ? f.DataHandlerFacade.CanSave : false);
        }

        protected virtual IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            // A feature is queued only when it is Selected and not excluded by either ignore flag.
            return this.FeatureInfos.Where(f => IncludeFeatureInfo(ignoreWrittenFeatures, ignoreSoftwareOnlyFeatures, f) && f.Selected);
        }

        protected virtual void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            var featureInfo = feature.Value;
            this.CurrentFeatureInfoHandled = featureInfo;

            // Each status maps to one facade call, and that call's done event drives the next
            // step.
            if (this.Status == ReadWriteStatus.Reading)
            {
                featureInfo.DataHandlerFacade.Read();
            }
            else if (this.Status == ReadWriteStatus.Writing ||
                     this.Status == ReadWriteStatus.Resetting ||
                     this.Status == ReadWriteStatus.Diagnosing)
            {
                // Diagnosing always uses a plain Write. Writing or Resetting switches to
                // WriteAndVerify when writeAndVerify or recoveryExecuting is true, for example a
                // Writing pass with recovery running.
                if (this.Status != ReadWriteStatus.Diagnosing && (this.WriteAndVerify || this.RecoveryExecuting))
                {
                    featureInfo.DataHandlerFacade.WriteAndVerify();
                }
                else
                {
                    featureInfo.DataHandlerFacade.Write();
                }
            }
            else if (this.Status == ReadWriteStatus.Verifying)
            {
                featureInfo.DataHandlerFacade.Verify();
            }
            else if (this.Status == ReadWriteStatus.Loading)
            {
                // The Loading status is carried out by the facade's Reset.
                featureInfo.DataHandlerFacade.Reset();
            }
        }

        protected virtual void InvokeViewModelChanges()
        {
            // Only the features handled in this pass get a change notification, with the argument
            // set to true.
            foreach (var featureInfo in this.FeatureInfosToHandle)
            {
                featureInfo.ViewModel.InvokeViewModelChanged(true);
            }

            this.InvokeActionDone();
        }

        protected void InvokeActionDone()
        {
            // Events are resumed before ActionDone fires, so subscribers see view models that
            // raise events again.
            foreach (var featureInfo in this.FeatureInfos)
            {
                featureInfo.ViewModel.ResumeEvents();
            }

            if (this.ActionDone == null)
            {
                return;
            }

            this.ActionDone(this, this._results);
        }
        protected void CommunicationDone(object sender, ResultEventArgs e)
        {
            // A done event that arrives before any feature has started is ignored.
            if (this.CurrentFeatureInfoHandled == null)
            {
                return;
            }

            // The outcome is stored as a new ResultEventArgs built from the event's fields, so
            // later changes to e do not alter the stored result.
            this._results.ResultEventArgs.Add(new ResultEventArgs(e.FeatureName, e.Success, e.Message, e.CommunicationAction));

            var featureNode = this.FeatureInfosToHandle.Find(this.CurrentFeatureInfoHandled);
            // A current feature that is no longer queued ends the pass instead of continuing.
            if (featureNode == null)
            {
                this.InvokeViewModelChanges();
                return;
            }

            var next = featureNode.Next;
            if (next != null)
            {
                this.HandleNextFeatureInfo(next);
            }
            else
            {
                this.InvokeViewModelChanges();
            }
        }

        private static bool IncludeFeatureInfo(bool ignoreWrittenFeatures, bool ignoreSoftwareOnlyFeatures, IFeatureInfo f)
        {
            // A feature is excluded when ignoreWrittenFeatures is set and it is already written to
            // the device, or when ignoreSoftwareOnlyFeatures is set and it is software-only. For
            // example, ignoreWrittenFeatures true with IsWrittenToDevice true gives false.
            return ignoreWrittenFeatures && f.IsWrittenToDevice || ignoreSoftwareOnlyFeatures && f.IsSoftwareOnlyFeature ? false : true;
        }

        private void ScriptHandler_ReadDone(object sender, ResultEventArgs e)
        {
            // Done events whose sender is not a script data handler do not change the counter.
            if (sender is IScriptDataHandler scriptMessageHandler)
            {
                // Use combinedViewModels to determine, if all devices have been
                // communicated ...
                this._combinedFeaturesCounter--;

                // Only the last outstanding device reaches 0 and advances the pass. Earlier done
                // events just count down.
                if (this._combinedFeaturesCounter == 0)
                {
                    // Ensure validation after read of all devices ...
                    var viewModel = this.FeatureInfosToHandle?.First?.Value?.ViewModel as MasterViewModel;
                    if (viewModel != null)
                    {
                        // Validation runs once, after every device of the combined feature has
                        // been read.
                        viewModel.Validate();
                    }

                    // Reset counter ...
                    this._combinedFeaturesCounter = -1;

                    this.CommunicationDone(sender, e);
                }
            }
        }
        private void ScriptHandler_WriteDone(object sender, ResultEventArgs e)
        {
            if (sender is IScriptDataHandler scriptMessageHandler)
            {
                // Use combinedViewModels to determine, if all devices have been
                // communicated ...
                this._combinedFeaturesCounter--;

                if (this._combinedFeaturesCounter == 0)
                {
                    if (this.FeatureInfos.Count > 0)
                    {
                        // The forwarded result is named after the first feature's FeatureId, or
                        // null when it has no settings, rather than after the reporting script
                        // handler.
                        e.FeatureName = this.FeatureInfos[0].FeatureSettings?.FeatureId;
                    }

                    this._combinedFeaturesCounter = -1;

                    // One write completion for all devices lets CommunicationDone move on to the
                    // next queued feature.
                    this.CommunicationDone(sender, e);
                }
            }
        }
    }
}
