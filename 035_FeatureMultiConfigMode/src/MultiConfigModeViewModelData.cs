using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using Utility;

namespace FeatureMultiConfigMode
{
    /// <summary>
    /// ViewModel für MultiConfigMode
    /// </summary>
    public class MultiConfigModeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MultiConfigModeViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">Eindeutige Id des Features</param>
        /// <param name="readableName">Name</param>
        /// <param name="featureVersion">Version</param>
        /// <param name="featureIdExtension">Erweiterter Wert zur Identifizierung des Features</param>
        public MultiConfigModeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This feature has no enable switch of its own.
            this.HasEnabled = false;
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(MultiConfigModeModelValidator.CorrectModel);
            this.ValidateModelDelegate = new ViewModelValidator.ValidateModel(MultiConfigModeModelValidator.ValidateModel);

            // The dictionary must exist before the limits are set, since UpdateParameterMaximums
            // reads parameters from it.
            this.InitializeParameterDictionary();
            this.UpdateParameterMaximums();
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MultiConfigModeViewModelData"/> class.
        /// </summary>
        /// <param name="model">Parameter, welcher initialisiert wird.</param>
        private MultiConfigModeViewModelData(MultiConfigModeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor used by Clone skips HasEnabled and UpdateParameterMaximums; the
            // copied data comes from base.Copy instead.
            this.ValidateModelDelegate = new ViewModelValidator.ValidateModel(MultiConfigModeModelValidator.ValidateModel);
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(MultiConfigModeModelValidator.CorrectModel);
            
            this.InitializeParameterDictionary();
            // Calls the base Copy directly so a clone raises no ViewModelChanged event.
            base.Copy(model);
        }

        /// <summary>
        /// Gets ConfigurationMode
        /// 
        /// x207 + x209TC + x209RGBWAF + x209RGBWAF+XY = 8
        /// </summary>
        public Parameter<byte> ConfigurationMode
        {
            get
            {
                // Selected combination index 0 to 8, matching the order of the fallback chain in
                // the initializer: four 207 variants (0 to 3), two 209TC (4, 5), 209RGBWAF (6),
                // 209RGBWAF+XY (7) and 207 plus 209TC (8).
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.ConfigurationMode];    // MagicNumber: MultiConfigMode.ConfigurationMode
            }
        }

        /// <summary>
        /// Gets OneOf207
        /// </summary>
        public Parameter<byte> OneOf207
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.OneOf207];   // MagicNumber: MultiConfigMode.OneOf207
            }
        }

        /// <summary>
        /// Gets TwoOf207
        /// </summary>
        public Parameter<byte> TwoOf207
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.TwoOf207];   // MagicNumber: MultiConfigMode.TwoOf207
            }
        }

        /// <summary>
        /// Gets ThreeOf207
        /// </summary>
        public Parameter<byte> ThreeOf207
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.ThreeOf207]; // MagicNumber: MultiConfigMode.ThreeOf207
            }
        }

        /// <summary>
        /// Gets FourOf207
        /// </summary>
        public Parameter<byte> FourOf207
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.FourOf207]; // MagicNumber: MultiConfigMode.FourOf207
            }
        }

        /// <summary>
        /// Gets OneOf209TC
        /// </summary>
        public Parameter<byte> OneOf209TC
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.OneOf209TC]; // MagicNumber: MultiConfigMode.OneOf209TC
            }
        }

        /// <summary>
        /// Gets TwoOf209TC
        /// </summary>
        public Parameter<byte> TwoOf209TC
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.TwoOf209TC]; // MagicNumber: MultiConfigMode.TwoOf209TC
            }
        }

        /// <summary>
        /// Gets OneOf209RGBWAF
        /// </summary>
        public Parameter<byte> OneOf209RGBWAF
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.OneOf209RGBWAF]; // MagicNumber: MultiConfigMode.OneOf209RGBWAF
            }
        }

        /// <summary>
        /// Gets OneOf209RGBWAFPlusXY
        /// </summary>
        public Parameter<byte> OneOf209RGBWAFPlusXY
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY]; // MagicNumber: MultiConfigMode.OneOf209RGBWAFPlusXY
            }
        }

        #pragma warning disable CS1591 // Disables missing documentation

        public Parameter<byte> OneOf207PlusOneOf209TC
        {
            get
            {
                return (Parameter<byte>)Parameters[FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC]; // MagicNumber: MultiConfigMode.OneOf207PlusOneOf209TC
            }
        }

        #pragma warning restore CS1591 // Restores missing documentation

        /// <summary>
        /// Gets DefaultConfigurationMode
        /// Default-Configuration-Mode
        /// </summary>
        public Parameter<byte> DefaultConfigurationMode
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.MultiConfigMode.DefaultConfigurationMode];  // MagicNumber: MultiConfigMode.DefaultConfigurationMode
            }
        }

        /// <summary>
        /// Einen deep Copy des ViewModel erstellen
        /// </summary>
        /// <returns>Deep Copy des ViewModel</returns>
        public override object Clone()
        {
            // Goes through the private copy constructor, so the clone has its own parameter
            // dictionary rather than sharing this one.
            return new MultiConfigModeViewModelData(this);
        }

        /// <summary>
        /// Kopiert die Daten des mitgelieferten ViewModel in das dem Aufruf gehörenden ViewModel
        /// </summary>
        /// <param name="model">ViewModel von dem die Daten übernommen werden sollen</param>
        public override void Copy(FeatureViewModel model)
        {
            // Only the same view model family may be copied in; a foreign type throws before any
            // value is overwritten.
            var data = model as MultiConfigModeViewModelData;
            if (data == null)
            {
                throw new System.ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
            } // End If
            
            base.Copy(model);                                
            
            this.InvokeViewModelChanged(false); // MagicNumber: false
        }

        /// <summary>
        /// Vergleicht dass ViewModel des Features mit anderem ViewModel (Vom Gerät).
        /// Im Vergleich werden nicht der Enable sowie Readonly Wert verglichen,
        /// Diese sind nur für Feature relevant, die allg. Validierung des Parameters wurde nichts basierend verglichen
        /// </summary>
        /// <param name="other">Das ViewModel gegen welches das ViewModel des Features vergleicht</param>
        /// <param name="compareEnable">Bestimmt, ob auch Enable bei der Prüfung der Gleichheit berücksichtig wird</param>
        /// <param name="compareConfiguration">Bestimmt, ob auch die Konfiguration bei der Prüfung der Gleichheit berücksichtig wird</param>
        /// <returns>True == alle Parameter des ViewModel sind gleich</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var viewModel = other as MultiConfigModeViewModelData;
            if (viewModel == null)
            {
                // A view model of another type never counts as equal to the device state.
                return false; // MagicNumber: False
            }

            return this.EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initialisiert die Parameter-Dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Every entry is a byte parameter and the keys must match the keys used by the typed
            // properties above, otherwise their casts and lookups fail. The mode entry is labelled
            // with the Parameter_Enable string, all others with Parameter_Name.
            this.Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.MultiConfigMode.ConfigurationMode, new Parameter<byte>(FeatureSet.MultiConfigMode.ConfigurationMode, Strings.Parameter_Enable, true, 9, false) },    // MagicNumber: MultiConfigMode.ConfigurationMode, true, 9, false
                { FeatureSet.MultiConfigMode.OneOf207, new Parameter<byte>(FeatureSet.MultiConfigMode.OneOf207, Strings.Parameter_Name, true, 9, false) },   // MagicNumber: MultiConfigMode.OneOf207, true, 9, false
                { FeatureSet.MultiConfigMode.TwoOf207, new Parameter<byte>(FeatureSet.MultiConfigMode.TwoOf207, Strings.Parameter_Name, true, 9, false) },   // MagicNumber: MultiConfigMode.TwoOf207, true, 9, false
                { FeatureSet.MultiConfigMode.ThreeOf207, new Parameter<byte>(FeatureSet.MultiConfigMode.ThreeOf207, Strings.Parameter_Name, true, 9, false) },   // MagicNumber: MultiConfigMode.ThreeOf207, true, 9, false
                { FeatureSet.MultiConfigMode.FourOf207, new Parameter<byte>(FeatureSet.MultiConfigMode.FourOf207, Strings.Parameter_Name, true, 9, false) },   // MagicNumber: MultiConfigMode.FourOf207, true, 9, false
                { FeatureSet.MultiConfigMode.OneOf209TC, new Parameter<byte>(FeatureSet.MultiConfigMode.OneOf209TC, Strings.Parameter_Name, true, 9, false) },    // MagicNumber: MultiConfigMode.OneOf209TC, true, 9, false
                { FeatureSet.MultiConfigMode.TwoOf209TC, new Parameter<byte>(FeatureSet.MultiConfigMode.TwoOf209TC, Strings.Parameter_Name, true, 9, false) },   // MagicNumber: MultiConfigMode.TwoOf209TC, true, 9, false
                { FeatureSet.MultiConfigMode.OneOf209RGBWAF, new Parameter<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAF, Strings.Parameter_Name, true, 9, false) },  // MagicNumber: MultiConfigMode.OneOf209RGBWAF, true, 9, false
                { FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, new Parameter<byte>(FeatureSet.MultiConfigMode.OneOf209RGBWAFPlusXY, Strings.Parameter_Name, true, 9, false) }, // MagicNumber: MultiConfigMode.OneOf209RGBWAFPlusXY, true, 9, false
                { FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, new Parameter<byte>(FeatureSet.MultiConfigMode.OneOf207PlusOneOf209TC, Strings.Parameter_Name, true, 9, false) }, // MagicNumber: MultiConfigMode.OneOf207PlusOneOf209TC, true, 9, false
                { FeatureSet.MultiConfigMode.DefaultConfigurationMode, new Parameter<byte>(FeatureSet.MultiConfigMode.DefaultConfigurationMode, "Default-Configuration-Mode", true, 9, false) } // MagicNumber: MultiConfigMode.DefaultConfigurationMode, true, 9, false
            };
        }

        /// <summary>
        /// Bestimmt die Maxima aller vorhandenen Parameter sowie das Minimum des Configuration-Mode
        /// </summary>
        private void UpdateParameterMaximums()
        {
            // Every parameter is capped at 8, the highest mode index; e.g. a value of 9 lies
            // outside the permitted range.
            this.ConfigurationMode.Max = 8;
            this.OneOf207.Max = 8;
            this.TwoOf207.Max = 8;
            this.ThreeOf207.Max = 8;
            this.FourOf207.Max = 8;
            this.OneOf209TC.Max = 8;
            this.TwoOf209TC.Max = 8;
            this.OneOf209RGBWAF.Max = 8;
            this.OneOf209RGBWAFPlusXY.Max = 8;
            this.OneOf207PlusOneOf209TC.Max = 8;
            this.DefaultConfigurationMode.Max = 8;
            // Only the configuration mode gets an explicit lower bound of 0; the others keep
            // whatever Parameter sets by default.
            this.ConfigurationMode.Min = 0;
        }
    }
}
