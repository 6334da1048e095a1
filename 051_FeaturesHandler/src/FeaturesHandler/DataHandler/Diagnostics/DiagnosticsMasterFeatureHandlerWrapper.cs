using System;
using System.Linq;
using CommLayerInterface;
using FeatureDiagnostics;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.DataHandler.Diagnostics
{
    /// <summary>
    /// Offers the diagnostics features of a master feature handler as one diagnostics data
    /// handler: a read reads all of them and ends with one ReadDone.
    /// </summary>
    public class DiagnosticsMasterFeatureHandlerWrapper : IDiagnosticsDataHandler
    {
        private readonly IMasterFeatureHandler _masterFeatureHandler;

        public DiagnosticsMasterFeatureHandlerWrapper(IMasterFeatureHandler masterFeatureHandler)
        {
            _masterFeatureHandler = masterFeatureHandler;
        }

        public event EventHandler<ResultEventArgs> ReadDone;

        /// <summary>
        /// The view model of the first diagnostics feature.
        /// </summary>
        public DiagnosticsViewModel DiagnosticsViewModel =>
            _masterFeatureHandler.FeatureInfos.Select(f => f.ViewModel).OfType<DiagnosticsViewModel>().FirstOrDefault();

        public int ScriptVersion => DiagnosticsViewModel?.FeatureVersion ?? 0;

        public void ReadConfiguration()
        {
            foreach (var featureInfo in _masterFeatureHandler.FeatureInfos)
            {
                _masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo);
            }

            _masterFeatureHandler.ActionDone += OnActionDone;
            _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Read, false, false);
        }

        private void OnActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            _masterFeatureHandler.ActionDone -= OnActionDone;
            foreach (var featureInfo in _masterFeatureHandler.FeatureInfos)
            {
                _masterFeatureHandler.RemoveDataHandlerFacadeEvents(featureInfo);
            }

            var failed = e.ResultEventArgs.FirstOrDefault(r => r.Success != Success.True);
            ReadDone?.Invoke(this, new ResultEventArgs(DiagnosticsViewModel?.FeatureId, failed == null ? Success.True : Success.False,
                failed?.Message, CommunicationAction.ReadEnd));
        }
    }
}
