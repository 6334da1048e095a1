using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureFcc
{
    /// <summary>
    /// <para> Feature Class that implements FeatureFcc
    ///       Inherits FeatureGenerics.Interfaces.IFeaturePlugin
    /// </para>
    /// </summary>
    public class FeatureFcc : IFeaturePlugin
    {
        /// <summary>
        /// Gets the Id of the Featrure given in the FeatureSet
        /// </summary>
        public string FeatureId => FeatureSet.Fcc.FeatureId;

        /// <summary>
        /// <para> GetScript is from the Interface IFeaturePlugin</para>
        /// <para> Syntax of Interface:
        /// <see langword="FeatureGenerics.Interfaces.IFeaturePlugin.GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)"/>
        ///</para>
        /// </summary>
        /// <param name="scriptId">From Enum ScriptIds</param>
        /// <param name="commManager">Gets an object of type ICommunicationManager </param>
        /// <param name="specialParametersObject"> Default value = null</param>
        /// <returns></returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only a script id equal to the class name LightDeviceConfiguration is recognised; the
            // comparison is exact and case sensitive.
            switch (scriptId)
            {
                case nameof(LightDeviceConfiguration):
                    // Each call creates a new script bound to the given communication manager.
                    return new LightDeviceConfiguration(commManager);
            }
            // Any other script id gives null, so callers must check the result before using it.
            return null;
        }
        /// <summary>
        /// <para> GetViewModel is from the Interface IFeaturePlugin</para>
        /// <para> Syntax of Interface:
        /// <see langword="FeatureGenerics.Interfaces.IFeaturePlugin.GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)"/>
        ///</para>
        /// </summary>
        /// <param name="featureVersion">The version of the feature set</param>
        /// <param name="featureId">Id of the feature contained in the feature set</param>
        /// <param name="readableName">The readable name of the feature</param>
        /// <param name="specialParametersObject">Needed or allocation of  error pattern sender in scripting layer.</param>
        /// <returns>Returns and Object of type FeatureViewModel</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
           
            // The featureId, readableName and specialParametersObject arguments are ignored; the
            // model always takes the FCC feature id and short name, and only the version comes
            // from the caller.
            return new FccViewModel(FeatureSet.Fcc.FeatureId, FeatureSet.Fcc.ShortName, featureVersion);
        }

        /// <summary>
        /// IFeaturePlugin method implemented in Fcc feature.
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="viewModel"></param>
        /// <param name="readNode"></param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        /// <summary>
        /// Get data hander.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="featureSet"></param>
        /// <param name="privilegesData"></param>
        /// <returns></returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The handler gets the view model and the privileges, which may be null; featureSet is
            // not passed on.
            return new FccDataHandler(viewModel, privilegesData);

        }
    }

}
