/*
 * Supplies a feature identifier and names from Resources, plus literal keys grouped as parameters,
 * a command, a property and state values. Nothing is stored, so each read returns the same text.
 */
namespace Utility
{
    using System;

    public class SoftwareUpdateFeature : BaseFeatures, IFeatures
    {
        #region Parameters

        public string FeatureId
        {
            get { return Resources.SoftwareUpdateFeatureId; }
        }

        public string LongName
        {
            get { return Resources.SoftwareUpdateFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.SoftwareUpdateFeature_ShortName; }
        }

        public string PagesState
        {
            get { return "PagesState"; }
        }

        public string DeviceUpdateState
        {
            get { return "DeviceUpdateState"; }
        }

        public string DeviceFirmwareUpdateId
        {
            get { return "DeviceFirmwareUpdateId"; }
        }
        #endregion
        #region Commands

        public string DeviceInformation
        {
            get { return "DeviceInformation"; }
        }
        #endregion
        #region Properties

        /// <summary>
        /// This is the only property here whose text differs from its name: it returns
        /// "EnableUpdate_Density", so a comparison against "EnableUpdate" alone would not match it.
        /// </summary>
        public string EnableUpdate
        {
            get { return "EnableUpdate_Density"; }
        }
        #endregion
        #region State Values

        /// <summary>
        /// The state-value keys return their own names unchanged, and editing one alters the string
        /// every caller receives.
        /// </summary>
        public string EnableWrite
        {
            get { return "EnableWrite"; }
        }

        public string Page
        {
            get { return "Page"; }
        }

        public string FinishUpdate
        {
            get { return "FinishUpdate"; }
        }

        public string Version
        {
            get { return "Version"; }
        }
        #endregion
    }
}
