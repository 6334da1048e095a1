/*
 * Coordinates read, write, verify and reset steps across the selected features, handling the DALI
 * 102 feature before any other. A write-phase step that reaches DALI 102 with IsPartialWrite set
 * on its view model starts a device read first and defers the write. That read reports to its own
 * ReadDone handler instead of CommunicationDone. The handler restores CommunicationDone and then
 * either writes or passes the failure on. Every other feature, and DALI 102 without a partial
 * write, is written directly by Write or WriteAndVerify.
 */
using DeviceLayerInterface;
using FeatureDali102;
using FeatureGenerics;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// Master feature handler for DALI 102.
    /// It makes sure that the read, verify, write and reset operations are sequenced correctly for the DALI 102 feature.
    /// The ViewModel data has a property called IsPartialWrite, which tells the handler to read the feature before it is written.
    /// </summary>
    public class Dali102MasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// Holds the feature info whose ReadDone handler was swapped, so Dali102ReadDone can undo
        /// the swap on that same facade.
        /// </summary>
        private IFeatureInfo _dali102FeatureInfo;

        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            // Filters to selected features, optionally skipping written or software-only ones;
            // ordering descending on the boolean moves the DALI 102 feature (true) ahead of the
            // rest (false), which keep their order.
            return FeatureInfos.Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected).OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId);
        }

        protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
        {
            if (feature.Value == null)
            {
                return;
            }

            IFeatureInfo featureInfo = feature.Value;

            CurrentFeatureInfoHandled = featureInfo;

            switch (Status)
            {
                case CommLayerInterface.ReadWriteStatus.Reading:
                    featureInfo.DataHandlerFacade.Read();

                    break;
                case CommLayerInterface.ReadWriteStatus.ReadDoneNoData:
                case CommLayerInterface.ReadWriteStatus.WriteDone:
                case CommLayerInterface.ReadWriteStatus.Reset:

                    // Any feature other than DALI 102, or a list lacking it, is written
                    // immediately without a pre-read.
                    if (featureInfo.FeatureSettings.FeatureId != FeatureSet.Dali102.FeatureId || !FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId))
                    {
                        HandleNextFeatureInfo(featureInfo);
                        break;
                    }

                    Dali102ViewModel dali102ViewModel = (Dali102ViewModel)CurrentFeatureInfoHandled.ViewModel;

                    // With a partial write the device contents are read first, and the write waits
                    // for Dali102ReadDone.
                    if (dali102ViewModel.IsPartialWrite)
                    {
                        dali102ViewModel.IsReadingDuringPartialWrite = true;

                        _dali102FeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId);

                        // Unsubscribing CommunicationDone before subscribing Dali102ReadDone sends
                        // this read's completion only to the dedicated handler, not the usual
                        // completion path.
                        _dali102FeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;

                        _dali102FeatureInfo.DataHandlerFacade.ReadDone += Dali102ReadDone;

                        _dali102FeatureInfo.DataHandlerFacade.Read();

                        break;
                    }
                    else
                    {
                        dali102ViewModel.IsPartialWrite = false;
                    }

                    HandleNextFeatureInfo(CurrentFeatureInfoHandled);

                    break;
                case CommLayerInterface.ReadWriteStatus.Verifying:
                    featureInfo.DataHandlerFacade.Verify();

                    break;
                case CommLayerInterface.ReadWriteStatus.VerifyFailed:
                    featureInfo.DataHandlerFacade.Reset();

                    break;
            }
        }

        protected override void InvokeViewModelChanges()
        {
            base.InvokeViewModelChanges();
        }

        private void Dali102ReadDone(object sender, ResultEventArgs e)
        {
            // Restoring the usual subscription first makes later reads report through
            // CommunicationDone again.
            _dali102FeatureInfo.DataHandlerFacade.ReadDone -= Dali102ReadDone;

            _dali102FeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // A successful read clears both partial-write flags and starts the write; a failed
            // read goes to CommunicationDone and no write happens.
            if (e.Success == Success.True)
            {
                Dali102ViewModel dali102ViewModel = (Dali102ViewModel)CurrentFeatureInfoHandled.ViewModel;

                dali102ViewModel.IsPartialWrite = false;

                dali102ViewModel.IsReadingDuringPartialWrite = false;

                HandleNextFeatureInfo(CurrentFeatureInfoHandled);
            }
            else
            {
                CommunicationDone(this, e);
            }
        }

        private void HandleNextFeatureInfo(IFeatureInfo featureInfo)
        {
            var status = Status;

            // Uses WriteAndVerify only when the status is not Reset and verification or recovery
            // is active; for example Reset with RecoveryExecuting true still calls Write.
            if (status != CommLayerInterface.ReadWriteStatus.Reset && (WriteAndVerify || RecoveryExecuting))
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
