/*
 * Reads, writes, verifies or resets the selected features according to Status, with extra steps
 * for the Alo and AloMin pair. The features to handle are ordered so AloMin comes first. In the
 * write statuses, Alo is first read through a ReadDone handler swapped in for CommunicationDone,
 * and only then written. When AloMin is not among the features to handle, its value is read and
 * checked against Alo's before the write. Each swapped handler restores CommunicationDone, so
 * later reads report through the normal flow.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureAlo;
using FeatureAloMin;
using FeatureGenerics;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class AloAloMinMasterFeatureHandler: MasterFeatureHandlerBase
    {
        private IFeatureInfo _aloMinFeatureInfo;
        private IFeatureInfo _aloFeatureInfo;
        /// <summary>
        /// Set only when Alo is written while AloMin is left out of the handled list. It is cleared
        /// each time the list is rebuilt.
        /// </summary>
        private bool _writeAloMinWithoutAlo;
        /// <summary>
        /// Keeps selected features, optionally dropping those already written or software-only.
        /// Ordering descending by a bool puts the AloMin entries (true) ahead of the rest.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            _writeAloMinWithoutAlo = false;
            return FeatureInfos.Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected).OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId);
        }
        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            if (feature.Value == null)
                return;
            IFeatureInfo featureInfo = feature.Value;
            CurrentFeatureInfoHandled = featureInfo;
            // In Ok status every feature is only read, never written.
            if (Status == ReadWriteStatus.Ok)
            {
                featureInfo.DataHandlerFacade.Read();
                return;
            }
            if (Status == ReadWriteStatus.OkButTestUserLibrary || Status == ReadWriteStatus.OkButStartup  || Status == ReadWriteStatus.OkButNeedsReset)
            {
                // Example: FeatureInfos holds Alo and AloMin, but AloMin was filtered out, say
                // because it was already written. AloMin is then read so its current value can
                // limit Alo.
                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId && FeatureInfosToHandle.All(f => f.FeatureSettings.FeatureId != FeatureSet.AloMin.FeatureId)
                    && FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId))
                {
                    _writeAloMinWithoutAlo = true;
                    _aloMinFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId);
                    _aloMinFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                    _aloMinFeatureInfo.DataHandlerFacade.ReadDone += AloMinReadDone;
                    _aloMinFeatureInfo.DataHandlerFacade.Read();
                    return;
                }
                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId)
                {
                    // IsAloWrite marks whether Alo has already been read in this pass. On a first
                    // visit Alo is read and AloReadDone writes it. If the flag is already set, Alo
                    // is written directly and the flag is cleared.
                    var viewModelData = (AloViewModel) CurrentFeatureInfoHandled.ViewModel;
                    if (!viewModelData.IsAloWrite)
                    {
                        viewModelData.IsAloWrite = true;
                        _aloFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId);
                        _aloFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                        _aloFeatureInfo.DataHandlerFacade.ReadDone += AloReadDone;
                        _aloFeatureInfo.DataHandlerFacade.Read();
                    }
                    else
                    {
                        WriteOrWriteAndVerify(featureInfo);
                        viewModelData.IsAloWrite = false;
                    }
                }
                else
                {
                    WriteOrWriteAndVerify(featureInfo);
                }
            }
            else if (Status == ReadWriteStatus.OkButRecovery)
            {
                featureInfo.DataHandlerFacade.Verify();
            }
            else if (Status == ReadWriteStatus.RecoveryFailed)
            {
                featureInfo.DataHandlerFacade.Reset();
            }
        }
        protected override void InvokeViewModelChanges()
        {
            // With the AloMin check path, only Alo's view model is notified before the action is
            // reported done.
            if (_writeAloMinWithoutAlo)
            {
                FeatureInfosToHandle.First(f => f.FeatureSettings.FeatureId == FeatureSet.Alo.FeatureId).ViewModel.InvokeViewModelChanged(true);
                InvokeActionDone();
            }
            else
            {
                base.InvokeViewModelChanges();
            }
        }
        private void AloMinReadDone(object sender, ResultEventArgs args)
        {
            // Swapping back first makes this handler run once and leaves AloMin's later reads to
            // CommunicationDone.
            _aloMinFeatureInfo.DataHandlerFacade.ReadDone -= AloMinReadDone;
            _aloMinFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
            if (args.Success == Success.Successful)
            {
                var aloFeature = (AloViewModel) CurrentFeatureInfoHandled.ViewModel;
                var aloMinFeature = (AloMinViewModel) _aloMinFeatureInfo.ViewModel;
                // Example: AloMin 40 and Alo 30 fails with a message and nothing is written. Equal
                // values pass.
                if (aloMinFeature.AloMinValue.Value > aloFeature.AloValue.Value)
                {
                    args.Success = Success.Unsuccessful;
                    args.Message = MasterFeatureHandlerStrings.AloValueLowerThenAloMinValue;
                    CommunicationDone(this, args);
                    return;
                }
                WriteOrWriteAndVerify(CurrentFeatureInfoHandled);
            }
            else
            {
                CommunicationDone(this, args);
            }
        }
        /// <summary>
        /// Runs after the Alo read started in HandleNextFeatureInfo. It clears IsAloWrite so the
        /// next visit reads again.
        /// </summary>
        private void AloReadDone(object sender, ResultEventArgs args)
        {
            _aloFeatureInfo.DataHandlerFacade.ReadDone -= AloReadDone;
            _aloFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
            if (args.Success == Success.Successful)
            {
                var aloFeature = (AloViewModel)CurrentFeatureInfoHandled.ViewModel;
                aloFeature.IsAloWrite = false;
                // The PWM width is recalculated from the values just read, before they are written
                // back.
                AloUtility.CalculatePwmWidthValue(aloFeature);
                WriteOrWriteAndVerify(CurrentFeatureInfoHandled);
            }
            else
            {
                CommunicationDone(this, args);
            }
        }
        private void WriteOrWriteAndVerify(IFeatureInfo featureInfo)
        {
            // OkButNeedsReset always gets a plain Write. Otherwise WriteAndVerify is used when it
            // is requested or a recovery is running.
            if (Status != ReadWriteStatus.OkButNeedsReset && (WriteAndVerify || RecoveryExecuting))
            {
                featureInfo.DataHandlerFacade.WriteAndVerify();
            }
            else
            {
                featureInfo.DataHandlerFacade.Write();
            }
        }
    }
}
