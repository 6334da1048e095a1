/*
 * Holds the corridor settings as six integer parameters in the base Parameters dictionary, plus
 * two flags kept as plain properties. InitializeParameterDictionary builds a fresh dictionary
 * keyed by the ParameterKeys strings, and each typed property looks its parameter up by the same
 * key, so the dictionary must exist before any property is read. The main constructor then sets
 * ranges and start values, while the copy constructor and Copy carry state over from another
 * instance. Clone goes through the copy constructor, and the device comparison checks
 * ProlongTimeInfinite before the base parameter comparison.
 */
namespace FeatureCorridor
{
    using FeatureGenerics.ViewModel;
    using System;
    using System.Collections.Generic;

    public class CorridorViewModelData : FeatureViewModel
    {
        #region Constant

        /// <summary>
        /// Both factors are fixed at 10 and exposed read-only through DelayTimeMultiplyFactor and
        /// ProlongTimeMultiplyFactor.
        /// </summary>
        private const int DELAY_TIME_MULTIPLY_FACTOR = 10;
        private const int PROLONG_TIME_MULTIPLY_FACTOR = 10;

        #endregion // Constant

        #region Constructor

        public CorridorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Call initialization
            InitializeParameterDictionary();

            _enabled = true;

            // Ranges and start values are set only after InitializeParameterDictionary has filled
            // Parameters, because each property getter indexes the dictionary and would throw
            // KeyNotFoundException before that. Each parameter's Min, Max and Value come from
            // FeatureVersionLookup.
            NormalLevel.Min = FeatureVersionLookup.oa(17);
            NormalLevel.Max = FeatureVersionLookup.oa(6);
            NormalLevel.Value = FeatureVersionLookup.oa(6);

            BackGroundLevel.Min = FeatureVersionLookup.oa(17);
            BackGroundLevel.Max = FeatureVersionLookup.oa(6);
            BackGroundLevel.Value = FeatureVersionLookup.oa(18);

            FadeTime.Min = FeatureVersionLookup.oa(1);
            FadeTime.Max = FeatureVersionLookup.oa(8);
            FadeTime.Value = FeatureVersionLookup.oa(19);

            ProlongTime.Min = FeatureVersionLookup.oa(1);
            ProlongTime.Max = FeatureVersionLookup.oa(6);
            ProlongTime.Value = FeatureVersionLookup.oa(20);

            ActivationTime.Min = FeatureVersionLookup.oa(1);
            ActivationTime.Max = FeatureVersionLookup.oa(6);
            ActivationTime.Value = FeatureVersionLookup.oa(21);

            FadeDelayTime.Min = FeatureVersionLookup.oa(1);
            FadeDelayTime.Max = FeatureVersionLookup.oa(5);
            FadeDelayTime.Value = FeatureVersionLookup.oa(1);

            // A new instance starts with ProlongTimeInfinite set and HasFadeDelayTime left at
            // false.
            ProlongTimeInfinite = true;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        private CorridorViewModelData(CorridorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The flags are set and the dictionary is rebuilt before base.Copy, which calls the
            // FeatureViewModel version directly and so skips this class's Copy override and its
            // change notification.
            HasFadeDelayTime = model.HasFadeDelayTime;
            ProlongTimeInfinite = model.ProlongTimeInfinite;
            // Call initialization
            InitializeParameterDictionary();

            // Copy content
            base.Copy(model);
        }
        #endregion // Constructor

        #region Properties

        public int DelayTimeMultiplyFactor => DELAY_TIME_MULTIPLY_FACTOR;
        public int ProlongTimeMultiplyFactor
        {
            get => PROLONG_TIME_MULTIPLY_FACTOR;
        }
        public bool HasFadeDelayTime { get; set; }
        public bool ProlongTimeInfinite { get; set; }

        public FeatureGenerics.ViewModel.Parameter<int> NormalLevel
        {
            // The hard cast throws InvalidCastException if the entry under this key is not a
            // Parameter<int>, and a missing key throws KeyNotFoundException; the other five
            // getters behave the same way.
            get { return (Parameter<int>)Parameters[ParameterKeys.NormalLevelKey]; }
        }
        public FeatureGenerics.ViewModel.Parameter<int> BackGroundLevel
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.BackGroundLevelKey]; }
        }
        public FeatureGenerics.ViewModel.Parameter<int> FadeTime
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.FadeTimeKey]; }
        }
        public FeatureGenerics.ViewModel.Parameter<int> ProlongTime
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.ProlongTimeKey]; }
        }
        public FeatureGenerics.ViewModel.Parameter<int> ActivationTime
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.ActivationTimeKey]; }
        }
        public FeatureGenerics.ViewModel.Parameter<int> FadeDelayTime
        {
            get { return (Parameter<int>)Parameters[ParameterKeys.FadeDelayTimeKey]; }
        }
        #endregion // Properties

        #region Public Methods

        public override object Clone()
        {
            // The clone gets its own parameter dictionary, filled from this instance by base.Copy
            // inside the copy constructor.
            return new CorridorViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            CorridorViewModelData otherCast = other as CorridorViewModelData;

            // When other is not a CorridorViewModelData, otherCast is null and the lifted
            // comparison becomes true == null or false == null, which is false, so false is
            // returned before any parameter is compared. If both flags match, the result comes
            // from EqualsWithParams; HasFadeDelayTime is not checked.
            if (!(ProlongTimeInfinite == otherCast?.ProlongTimeInfinite))
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            CorridorViewModelData viewModel = model as CorridorViewModelData;

            // Any model that is not a CorridorViewModelData, including null, is rejected with
            // ArgumentException before anything changes.
            if (viewModel == null)
            {
                throw new ArgumentException(TextTable.nx(38759));
            }

            // Only ProlongTimeInfinite is copied among the flags; HasFadeDelayTime keeps its
            // current value.
            ProlongTimeInfinite = viewModel.ProlongTimeInfinite;
            // Copy content
            base.Copy(model);
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initialize parameter dictionary
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Instantiate new dictionary
            Parameters = new Dictionary<string, Parameter>
            {
                // NormalLevel 
                {
                    ParameterKeys.NormalLevelKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.NormalLevelKey, Strings.NormalLevelName, true, (ulong)255, true )
                },

                // BackgroundLevel
                {
                    ParameterKeys.BackGroundLevelKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.BackGroundLevelKey, Strings.BackGroundLevelName, true, (ulong) 255, true )
                },

                // FadeTime
                {
                    ParameterKeys.FadeTimeKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.FadeTimeKey, Strings.FadeTimeName, true, (ulong) 255, true )
                },

                // ProlongTime
                {
                    ParameterKeys.ProlongTimeKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.ProlongTimeKey, Strings.ProlongTimeName, true, (ulong) 255, true )
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                },

                // ActivationTime
                {
                    ParameterKeys.ActivationTimeKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.ActivationTimeKey, Strings.ActivationTimeName, true, (ulong) 255, true )
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                // FadeDelayTime
                {
                    ParameterKeys.FadeDelayTimeKey,
                    new FeatureGenerics.ViewModel.Parameter<int>(ParameterKeys.FadeDelayTimeKey, Strings.FadeDelayTimeName, true, (ulong) 255, true )
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Seconds
                    }
                }
            };
        }

        #endregion // Public Methods

        /// <summary>
        /// Keys shared by InitializeParameterDictionary and the typed getters, and also passed into
        /// each Parameter. Every entry is built with the same constructor arguments apart from key
        /// and name, and only ProlongTime, ActivationTime and FadeDelayTime get a seconds Unit.
        /// </summary>
        private static class ParameterKeys
        {
            public static string NormalLevelKey => "Normal_Level";
            public static string BackGroundLevelKey => "Background_Level";
            public static string ProlongTimeKey => "Prolong_Time";
            public static string FadeTimeKey => "Fade_Time";
            public static string ActivationTimeKey => "Activation_Time";
            public static string FadeDelayTimeKey => "Fade_Delay_Time";
        }
    }
}
