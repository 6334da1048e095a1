/*
 * View model of five read-only string parameters, each stored in the base Parameters dictionary
 * under a fixed key. The typed properties look up and cast those entries, so the dictionary must
 * be built before any property is read. The public constructor starts every value as an empty
 * string with HasEnabled off. The private copy constructor, used by Clone, builds a new dictionary
 * and fills it from another instance. Device comparison rejects other view model types before
 * handing off to the base parameter comparison.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using static FeatureComBox.ComBoxReadOnlyViewModelData;

namespace FeatureComBox
{
    public class ComBoxReadOnlyViewModelData : FeatureViewModel
    {
        #region ParameterKeys

        /// <summary>
        /// These keys are shared by the dictionary entries and the property getters; a getter whose
        /// key is missing from the dictionary throws KeyNotFoundException.
        /// </summary>
        private static class ParameterKeys
        {
            public static string CtcIdKey
            {
                get { return "24_1"; }
            }
            public static string CommercialDesignation10NcKey
            {
                get { return "24_2"; }
            }
            public static string CommercialDesignationLlcKey
            {
                get { return "24_3"; }
            }
            public static string SwVersionKey
            {
                get { return "24_4"; }
            }
            public static string ModemHwSwVersionKey
            {
                get { return "24_5"; }
            }
        }

        #endregion

        public ComBoxReadOnlyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This must run before the Value assignments below, because each property reads from
            // Parameters.
            InitializeParameterDictionary();
            HasEnabled = false;
            CtcId.Value = string.Empty;
            CommercialDesignation10Nc.Value = string.Empty;
            CommercialDesignationLlc.Value = string.Empty;
            SwVersion.Value = string.Empty;
            ModemHwSwVersion.Value = string.Empty;
        }

        /// <summary>
        /// Gives the clone its own dictionary and then copies values into it through base.Copy.
        /// </summary>
        private ComBoxReadOnlyViewModelData(ComBoxReadOnlyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // Calling base.Copy rather than this class's Copy means no ViewModelChanged
            // notification is raised while the clone is being built.
            base.Copy(model);
        }

        #region Parameter

        public Parameter<string> CtcId
        {
            // Each getter casts the entry to Parameter<string>; if the entry has been replaced
            // with another type, the cast throws InvalidCastException.
            get { return (Parameter<string>)Parameters[ParameterKeys.CtcIdKey]; }
        }

        public Parameter<string> CommercialDesignation10Nc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignation10NcKey]; }
        }

        public Parameter<string> CommercialDesignationLlc
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.CommercialDesignationLlcKey]; }
        }

        public Parameter<string> SwVersion
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.SwVersionKey]; }
        }

        public Parameter<string> ModemHwSwVersion
        {
            get { return (Parameter<string>)Parameters[ParameterKeys.ModemHwSwVersionKey]; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns name="model">ComBoxReadOnlyViewModelData</returns>
        public override object Clone()
        {
            return new ComBoxReadOnlyViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // The change notification is raised only after the base copy, so listeners see the
            // copied values.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Method comparing FeatureViewmodel containing only readonly parameters
        /// </summary>
        /// <returns name="other">True or False depending on comparison results </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The as-cast gives null both for a null argument and for another view model type, so
            // either case returns false.
            if (other as ComBoxReadOnlyViewModelData == null)
                return false;
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        #endregion

        #region InitializeParameterDictionary

        /// <summary>
        /// InitializeParameterDictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each call replaces the whole dictionary, which drops any earlier values. Every
            // parameter is given its own key as its identifier, and all five share the same flags
            // and HmiAccess.None.
            Parameters = new Dictionary<string, Parameter>
            {
                {ParameterKeys.CtcIdKey, new Parameter<string>(ParameterKeys.CtcIdKey, Strings.UnmappedResourceText3, true, (ulong)HmiAccess.None, false)},
                {ParameterKeys.CommercialDesignation10NcKey, new Parameter<string>(ParameterKeys.CommercialDesignation10NcKey, Strings.UnmappedResourceText2, true, (ulong)HmiAccess.None, false)},
                {ParameterKeys.CommercialDesignationLlcKey, new Parameter<string>(ParameterKeys.CommercialDesignationLlcKey, Strings.UnmappedResourceText4, true, (ulong)HmiAccess.None, false)},
                {ParameterKeys.SwVersionKey, new Parameter<string>(ParameterKeys.SwVersionKey, Strings.UnmappedResourceText6, true, (ulong)HmiAccess.None, false)},
                {ParameterKeys.ModemHwSwVersionKey, new Parameter<string>(ParameterKeys.ModemHwSwVersionKey, Strings.UnmappedResourceText5, true, (ulong)HmiAccess.None, false)}
            };
        }

        #endregion
    }
}
