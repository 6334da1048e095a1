/*
 * Holds the factory link feature's luminaire and luminaire version selection as two string
 * parameters. It also keeps the list of known (luminaire, version) pairs that the selection is
 * matched against. The Luminaire and LuminaireVersion properties read straight from the Parameters
 * dictionary, so each constructor builds that dictionary before touching them. Cloning shares the
 * pairs list and copies parameter state through the base Copy, while the public Copy override also
 * raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureEcoFactoryLink
{
    public class FactoryLinkViewModelData : FeatureViewModel
    {
        public FactoryLinkViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // Must run before the two assignments below, because Luminaire and LuminaireVersion
            // look up their entries in Parameters.
            InitializeParameterDictionary();

            Luminaire.Value = string.Empty;
            LuminaireVersion.Value = string.Empty;

            ValidateModelDelegate = FactoryLinkValidator.ValidateViewModel;
            CorrectModelDelegate = FactoryLinkValidator.Validate;

            Luminaires = new List<Tuple<string, string>>();
        }

        private FactoryLinkViewModelData(FactoryLinkViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Assigns the same list instance, so the clone and the original see each other's
            // additions and sorting.
            Luminaires = model.Luminaires;

            ValidateModelDelegate = FactoryLinkValidator.ValidateViewModel;
            CorrectModelDelegate = FactoryLinkValidator.Validate;

            InitializeParameterDictionary();
            // Calls the base Copy directly rather than the override, so cloning raises no view
            // model change notification.
            base.Copy(model);
        }

        public Parameter<string> Luminaire => (Parameter<string>)Parameters[ParameterKeys.LuminaireParameterName];

        public Parameter<string> LuminaireVersion => (Parameter<string>)Parameters[ParameterKeys.LuminaireVersionParameterName];

        public List<Tuple<string, string>> Luminaires { get; set; }

        public bool DataFailure { get; set; }

        public DatabaseHandler.EcoFactoryLink.ICloudDatabaseHandler CloudDbHandler { get; set; }

        public override object Clone() =>
            new FactoryLinkViewModelData(this);

        /// <summary>
        /// Uses ElementAt on the list, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Tuple<string, string> GetLuminaireVersionByIndex(int index) =>
            Luminaires.ElementAt(index);

        /// <summary>
        /// Finds the pair whose name and version both equal the current parameter values. With
        /// pairs ("A","1") and ("B","2") and a selection of B/2 it returns 1, while a selection
        /// matching no pair, or an empty list, yields 0.
        /// </summary>
        public int GetSelectedLuminaireIndex()
        {
            Tuple<string, string> selectedLuminaire =
                Luminaires.FirstOrDefault(x => x.Item1 == Luminaire.Value && x.Item2 == LuminaireVersion.Value);

            if (selectedLuminaire == null)
            {
                return 0;
            }

            return Luminaires.IndexOf(selectedLuminaire);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // Notifies listeners only after the base copy has replaced the parameter values, so
            // handlers see the copied state.
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Parameter comparison is reached only for another factory link view model; any other
            // type is unequal outright.
            if (!(other is FactoryLinkViewModelData))
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Both parameters are strings of at most 24 characters.
        /// </summary>
        public sealed override void InitializeParameterDictionary() =>
            Parameters = new Dictionary<string, Parameter>()
                         {
                             {
                                 ParameterKeys.LuminaireParameterName,
                                 new Parameter<string>(
                                     ParameterKeys.LuminaireParameterName,
                                     Strings.LuminaireText) { Max = "24" }
                             },
                             {
                                 ParameterKeys.LuminaireVersionParameterName,
                                 new Parameter<string>(
                                     ParameterKeys.LuminaireVersionParameterName,
                                     Strings.LuminaireVersionText) { Max = "24" }
                             }
                         };

        internal static class ParameterKeys
        {
            public static string LuminaireParameterName => "LUMINAIRE";

            public static string LuminaireVersionParameterName => "LUMINAIRE_VERSION";
        }
    }
}
