/*
 * Steps through the selected features one at a time, reading, writing, verifying or resetting each
 * according to the shared Status. The AOC feature is written in two stages. Its data is first read
 * back through a temporary ReadDone handler, then the PWM width is recalculated and the feature is
 * written.
 */
using FeatureAoc;
using System.Collections.Generic;
using System.Linq;
using Utility;
using CommLayerInterface;
using FeatureGenerics;

namespace FeaturesHandler.MasterFeatureHandler
{
    public class AocMasterFeatureHandler : MasterFeatureHandlerBase
    {
        #region Properties

        /// <summary>
        /// Set before the pre-write read and used by OnAocReadDone to restore the normal
        /// CommunicationDone subscription.
        /// </summary>
        private IFeatureInfo _aocFeatureInfo;

        #endregion

        #region Public methods

        /// <summary>
        /// Ordering by a bool descending puts true first, so AloMin leads and the rest keep their
        /// order because OrderByDescending is stable.
        /// </summary>
        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            return FeatureInfos.Where(f =>
            {
                // A feature passes only if it is selected and neither flag excludes it; with
                // ignoreWrittenFeatures true, a selected feature already written to the device is
                // dropped.
                if (!ignoreWrittenFeatures || !f.IsWrittenToDevice)
                {
                    if (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature)
                        return f.Selected;
                }
                return false;
            }).OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.AloMin.FeatureId);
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
                    if (currentFeature.FeatureSettings.FeatureId == FeatureSet.Aoc.FeatureId)
                    {
                        var featureAocVm = (AocViewModel)CurrentFeatureInfoHandled.ViewModel;

                        // False means the pre-write read has not started yet; setting it true
                        // first lets a later pass for this feature go straight to the write.
                        if (!featureAocVm.IsAocWrite)
                        {
                            featureAocVm.IsAocWrite = true;
                            _aocFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Aoc.FeatureId);
                            // Detaching CommunicationDone keeps this read's completion from
                            // advancing the sequence before the write has run.
                            _aocFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
                            _aocFeatureInfo.DataHandlerFacade.ReadDone += OnAocReadDone;
                            _aocFeatureInfo.DataHandlerFacade.Read();
                        }
                        else
                        {
                            featureAocVm.IsAocWrite = false;

                            AocUtility.CalculatePwmWidthValue(featureAocVm);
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

        private void OnAocReadDone(object sender, ResultEventArgs e)
        {
            // Restored on both outcomes so later reads of this feature report to CommunicationDone
            // again.
            _aocFeatureInfo.DataHandlerFacade.ReadDone -= OnAocReadDone;
            _aocFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
            if (e.Success == Success.True)
            {
                var viewmodel = (AocViewModel)CurrentFeatureInfoHandled.ViewModel;
                viewmodel.IsAocWrite = false;

                AocUtility.CalculatePwmWidthValue(viewmodel);
                WriteFeature(CurrentFeatureInfoHandled);
            }
            else
            {
                // A failed read is reported as the completion result and the AOC write is skipped.
                CommunicationDone(this, e);
            }
        }

        private void WriteFeature(IFeatureInfo featureInfo)
        {
            // For example, Status Success with RecoveryExecuting true calls WriteAndVerify, while
            // ApplicationReadDone always gets a plain Write.
            if (Status != ReadWriteStatus.ApplicationReadDone && (WriteAndVerify || RecoveryExecuting)) 
                featureInfo.DataHandlerFacade.WriteAndVerify();
            else
                featureInfo.DataHandlerFacade.Write();
        }
        #endregion
    }
}
