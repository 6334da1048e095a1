using FeaturesHandler.DataHandler;
using Utility;

#pragma warning disable 1591

namespace FeaturesHandler
{
    /// <summary>
    /// Holds everything needed to work with one feature: data access, view model, settings and the
    /// flags that control protection, device write state and UI selection. Each constructor leaves
    /// different handlers null, so callers must check ScriptHandler and FileHandler before using
    /// them.
    /// </summary>
    public class FeatureInfo : IFeatureInfo
    {
        /// <summary>
        /// The facade is built from the feature's id, the script handler, the file handler and the
        /// privilege set, so feature must not be null.
        /// </summary>
        internal FeatureInfo(FeaturesHandler.DataHandler.IScriptDataHandler dataHandler, FeatureGenerics.DataHandler.IFileDataHandler fileHandler, Utility.IFeatures feature, FeatureGenerics.ViewModel.FeatureViewModel viewModel, Utility.IFeatureSettings featureSettings, IPrivilegeSet privileges, bool isSoftwareOnlyFeature = false, Utility.FeatureType featureType = default(Utility.FeatureType))
        {
            this.ScriptHandler = (FeaturesHandler.DataHandler.IScriptDataHandler)dataHandler;
            this.DataHandlerFacade = (IFeatureDataHandlerFacade)new FeatureDataHandlerFacade(feature.FeatureId, dataHandler, fileHandler, privileges);
            this.FileHandler = fileHandler;
            this.ViewModel = viewModel;
            this.FeatureSettings = featureSettings;
            this.FeatureType = featureType;
            this.Feature = feature;
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
        }

        /// <summary>
        /// FileHandler stays null and FeatureType keeps its default value. The facade is built
        /// without a file handler, so data access goes through the script handler only.
        /// </summary>
        internal FeatureInfo(FeaturesHandler.DataHandler.IScriptDataHandler dataHandler, Utility.IFeatures feature, FeatureGenerics.ViewModel.FeatureViewModel viewModel, Utility.IFeatureSettings featureSettings, IPrivilegeSet privileges, bool isSoftwareOnlyFeature = false)
        {
            this.ScriptHandler = (FeaturesHandler.DataHandler.IScriptDataHandler)dataHandler;
            this.DataHandlerFacade = (IFeatureDataHandlerFacade)new FeatureDataHandlerFacade(feature.FeatureId, dataHandler, (FeatureGenerics.DataHandler.IFileDataHandler)null, privileges);
            this.ViewModel = viewModel;
            this.FeatureSettings = featureSettings;
            this.Feature = feature;
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
        }

        /// <summary>
        /// Builds the settings from the feature id, the version and the optional id extension, then
        /// uses the full constructor.
        /// </summary>
        internal FeatureInfo(FeaturesHandler.DataHandler.IScriptDataHandler dataHandler, FeatureGenerics.DataHandler.IFileDataHandler fileHandler, Utility.IFeatures feature, FeatureGenerics.ViewModel.FeatureViewModel viewModel, int featureVersion, IPrivilegeSet privileges, int? featureIdExtension = null, bool isSoftwareOnlyFeature = false, Utility.FeatureType featureType = default(Utility.FeatureType))
          : this(dataHandler, fileHandler, feature, viewModel, (Utility.IFeatureSettings)new Utility.FeatureSettings(feature.FeatureId, featureVersion, featureIdExtension), privileges, isSoftwareOnlyFeature, featureType)
        {
        }

        /// <summary>
        /// Uses a facade that is already built. ScriptHandler and FileHandler are always null, so
        /// all data access must go through DataHandlerFacade.
        /// </summary>
        internal FeatureInfo(
          FeatureDataHandlerFacade featureDataHandler,
          Utility.IFeatures feature,
          FeatureGenerics.ViewModel.FeatureViewModel viewModel,
          int featureVersion,
          int? featureIdExtension = null,
          bool isSoftwareOnlyFeature = false,
          Utility.FeatureType featureType = default(Utility.FeatureType))
        {
            this.ScriptHandler = (FeaturesHandler.DataHandler.IScriptDataHandler)null;
            this.DataHandlerFacade = (IFeatureDataHandlerFacade)featureDataHandler;
            this.FileHandler = (FeatureGenerics.DataHandler.IFileDataHandler)null;
            this.ViewModel = viewModel;
            this.FeatureSettings = (Utility.IFeatureSettings)new Utility.FeatureSettings(feature.FeatureId, featureVersion, featureIdExtension);
            this.FeatureType = featureType;
            this.Feature = feature;
            this.IsSoftwareOnlyFeature = isSoftwareOnlyFeature;
        }

        /// <summary>
        /// Gets a value indicating what type the feature is.
        /// </summary>
        public Utility.FeatureType FeatureType { get; set; }

        /// <summary>
        /// Gets the Script-DataHandler ..
        /// </summary>
        public IScriptDataHandler ScriptHandler { get; private set; }

        /// <summary>
        /// Gets the File-DataHandler to access eeprom values.
        /// </summary>
        public FeatureGenerics.DataHandler.IFileDataHandler FileHandler { get; private set; }

        /// <summary>
        /// Gets the FeatureDataHandler for di/das, if the FeatureFileHander is set to null.
        /// </summary>
        public IFeatureDataHandlerFacade DataHandlerFacade { get; private set; }

        /// <summary>
        /// Gets the feature.
        /// </summary>
        public IFeatures Feature { get; private set; }

        /// <summary>
        /// Gets the view-model.
        /// </summary>
        public FeatureGenerics.ViewModel.FeatureViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the current feature setting.
        /// </summary>
        public IFeatureSettings FeatureSettings { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature is read protected.
        /// </summary>
        public bool IsOemReadProtected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature can be write protected.
        /// </summary>
        public bool IsOemWriteProtectable { get; set; }

        /// <summary>
        /// Gets or sets a boolean value detailing whether the in-memory FeatureViewModel has been written to the device.
        /// </summary>
        public bool IsWrittenToDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature is only a software representation.
        /// </summary>
        public bool IsSoftwareOnlyFeature { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current feature is selected in the ui
        /// </summary>
        public bool Selected { get; set; } = true;
    }
    #pragma warning restore 1591
}
