/*
 * Plugs the field task tuning feature into the feature framework by handing out its script, view
 * model and data handler. Every script id yields a TuningValueWriter bound to the given
 * communication manager. The data handler expects the view model produced by GetViewModel, so
 * callers should pair those two.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Runtime.ExceptionServices;
using Utility;


namespace FeatureFieldTaskTuning
{
    public class FeatureFieldTaskTuning : IFeaturePlugin
    {
        #region "Properties"

        #region IFeaturePlugin

        /// <summary>
        /// Taken from FeatureSet, the same id that the view model is built with.
        /// </summary>
        public string FeatureId {
            get
            {
                return FeatureSet.FieldTaskTuning.FeatureId;
            }
        }

        #region Script

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, Object specialParametersObject = null)
        {
            switch (scriptId)
            {
                default:
                    return new TuningValueWriter(commManager);
            }
        }
        #endregion

        #region ViewModel

        public FeatureViewModel GetViewModel(
            int featureVersion,
            string featureId = null,
            string readableName = null,
            Object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name always
            // come from FeatureSet.
            return new FieldTaskTuningViewModel(FeatureSet.FieldTaskTuning.FeatureId, FeatureSet.FieldTaskTuning.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        #endregion

        #region DataHandler

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast passes a view model of any other type to the handler as null.
            return new FieldTaskTuningDataHandler(viewModel as FieldTaskTuningViewModel);
        }
        #endregion

        #endregion
        #endregion
    }
}
