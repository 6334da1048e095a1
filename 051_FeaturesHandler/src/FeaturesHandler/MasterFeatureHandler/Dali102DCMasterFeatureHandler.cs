/*
 * Steps through the selected features one at a time, reading, writing, verifying or resetting each
 * according to the shared Status. The DALI 102 DC feature is handled first. When its view model
 * marks a partial write, its current device data is read back through a temporary ReadDone handler
 * before the feature is written. The handler is then swapped back to CommunicationDone.
 */
using CommLayerInterface;
using FeatureDali102DC;
using FeatureGenerics;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class Dali102DCMasterFeatureHandler : MasterFeatureHandlerBase
    {
        #region Properties

        /// <summary>
        /// Holds the feature whose ReadDone subscription is swapped during a partial write, so
        /// OnDali102DCReadDone can undo the swap on the same instance.
        /// </summary>
        private IFeatureInfo _dali102DCFeatureInfo;

        #endregion

        #region Public methods

        /// <summary>
        /// Ordering by a bool descending places the Dali102DC feature first; the others keep their
        /// relative order since the sort is stable.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            return FeatureInfos.Where(f =>
            {
                // Keeps only selected features, after dropping those already written or
                // software-only when the matching flag is set.
                if (!ignoreWrittenFeatures || !f.IsWrittenToDevice)
                {
                    if (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature)
                        return f.Selected;
                }
                return false;
            }).OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId);
        }

        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            IFeatureInfo currentFeature = feature.Value;
            if (currentFeature == null)
                return;

            CurrentFeatureInfoHandled = currentFeature;

            switch (Status)
            {
                case ReadWriteStatus.ReadingDeviceInformation:
                    currentFeature.DataHandlerFacade.Read();
                    break;
                case ReadWriteStatus.ApplicationReadDone:
                case ReadWriteStatus.Success:
                case ReadWriteStatus.Blocked:
                    // The special path needs a Dali102DC entry in FeatureInfos, because the
                    // partial-write branch fetches it from there with First.
                    var hasDali102DCFeature = FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId);
                    if (currentFeature.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId && hasDali102DCFeature)
                    {
                        var dali102DCViewModel = (Dali102DCViewModel)CurrentFeatureInfoHandled.ViewModel;
                        // During a partial write, IsReadingDuringPartialWrite is raised before the
                        // read so the view model can tell that the read belongs to a write.
                        if (dali102DCViewModel.IsPartialWrite)
                        {
                            dali102DCViewModel.IsReadingDuringPartialWrite = true;
                            _dali102DCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId);
                            // CommunicationDone is detached so only OnDali102DCReadDone sees this
                            // read's result, and it starts the write itself.
                            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone += OnDali102DCReadDone;
                            _dali102DCFeatureInfo.DataHandlerFacade.Read();
                        }
                        else
                        {
                            dali102DCViewModel.IsPartialWrite = false;
                            WriteFeature(CurrentFeatureInfoHandled);
                        }
                    }
                    else
                    {
                        WriteFeature(currentFeature);
                    }
                    break;
                case ReadWriteStatus.VerificationSucceeded:
                    currentFeature.DataHandlerFacade.Verify();
                    break;
                case ReadWriteStatus.ResetFeature:
                    currentFeature.DataHandlerFacade.Reset();
                    break;
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        #endregion

        #region Private methods

        private void OnDali102DCReadDone(object sender, ResultEventArgs e)
        {
            // Restored before anything else, whether or not the read succeeded.
            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone -= OnDali102DCReadDone;
            _dali102DCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
            if (e.Success == Success.True)
            {
                // Both flags are cleared before writing, so a later pass treats this feature as a
                // normal full write.
                var viewmodel = (Dali102DCViewModel)CurrentFeatureInfoHandled.ViewModel;
                viewmodel.IsPartialWrite = false;
                viewmodel.IsReadingDuringPartialWrite = false;

                WriteFeature(CurrentFeatureInfoHandled);
            }
            else
            {
                // A failed read is forwarded as the completion result without writing the feature.
                CommunicationDone(this, e);
            }
        }

        private void WriteFeature(IFeatureInfo featureInfo)
        {
            // Write plus verification applies only outside ApplicationReadDone, when
            // WriteAndVerify or RecoveryExecuting is set; otherwise a plain Write is issued.
            if (Status != ReadWriteStatus.ApplicationReadDone && (WriteAndVerify || RecoveryExecuting)) 
                featureInfo.DataHandlerFacade.WriteAndVerify();
            else
                featureInfo.DataHandlerFacade.Write();
        }
        #endregion
    }
}
