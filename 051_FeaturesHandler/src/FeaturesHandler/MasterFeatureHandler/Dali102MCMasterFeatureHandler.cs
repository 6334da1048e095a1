/*
 * Sequences read, write, verify and reset steps over the selected features and places the DALI 102
 * MC feature first. When a write-phase step reaches that feature and its view model asks for a
 * partial write, the feature is read from the device first, and the write starts only after that
 * read succeeds. During this read the ReadDone subscription is swapped to a dedicated handler. The
 * handler puts the original subscription back before it acts on the result. Other features, and
 * this one without a partial write, go straight to Write or WriteAndVerify.
 */
using DeviceLayerInterface;
using FeatureDali102MC;
using FeatureGenerics;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// Master feature handler for DALI 102 MC.
    /// It makes sure that the read, verify, write and reset operations are sequenced correctly for the DALI 102 MC feature.
    /// The ViewModel data has a property called IsPartialWrite, which tells the handler to read the feature before it is written.
    /// </summary>
    public class Dali102MCMasterFeatureHandler : MasterFeatureHandlerBase
    {
        /// <summary>
        /// Feature info whose ReadDone subscription was swapped, kept so Dali102MCReadDone can put
        /// CommunicationDone back on the same facade.
        /// </summary>
        private IFeatureInfo _dali102MCFeatureInfo;

        protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
        {
            // Keeps selected features, dropping written or software-only ones on request;
            // OrderByDescending on the boolean puts the DALI 102 MC feature (true) before all
            // others (false), which keep their order.
            return FeatureInfos.Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected).OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId);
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

                    // Other features, or a list without the DALI 102 MC feature, are written at
                    // once with no pre-read.
                    if (featureInfo.FeatureSettings.FeatureId != FeatureSet.Dali102MC.FeatureId || !FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId))
                    {
                        HandleNextFeatureInfo(featureInfo);
                        break;
                    }

                    Dali102MCViewModel dali102MCViewModel = (Dali102MCViewModel)CurrentFeatureInfoHandled.ViewModel;

                    // A partial write needs the current device contents, so the write is deferred
                    // until Dali102MCReadDone reports the read.
                    if (dali102MCViewModel.IsPartialWrite)
                    {
                        dali102MCViewModel.IsReadingDuringPartialWrite = true;

                        _dali102MCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId);

                        // Removing CommunicationDone before adding the dedicated handler routes
                        // this read's completion only to Dali102MCReadDone instead of the normal
                        // completion path.
                        _dali102MCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;

                        _dali102MCFeatureInfo.DataHandlerFacade.ReadDone += Dali102MCReadDone;

                        _dali102MCFeatureInfo.DataHandlerFacade.Read();

                        break;
                    }
                    else
                    {
                        dali102MCViewModel.IsPartialWrite = false;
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

        private void Dali102MCReadDone(object sender, ResultEventArgs e)
        {
            // The original subscription is restored first, so later reads report through
            // CommunicationDone again.
            _dali102MCFeatureInfo.DataHandlerFacade.ReadDone -= Dali102MCReadDone;

            _dali102MCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;

            // On success both partial-write flags are cleared and the write starts; on failure the
            // result is passed to CommunicationDone and nothing is written.
            if (e.Success == Success.True)
            {
                Dali102MCViewModel dali102MCViewModel = (Dali102MCViewModel)CurrentFeatureInfoHandled.ViewModel;

                dali102MCViewModel.IsPartialWrite = false;

                dali102MCViewModel.IsReadingDuringPartialWrite = false;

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

            // WriteAndVerify runs only when the status is not Reset and verification or recovery
            // is active; for example Reset with WriteAndVerify true still does a plain Write.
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
