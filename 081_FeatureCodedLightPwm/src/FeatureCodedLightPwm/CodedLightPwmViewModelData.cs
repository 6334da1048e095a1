/*
 * Holds the settings of a coded-light PWM feature as one dictionary of typed parameters: ten
 * duty-cycle values, a calibrated LED current, a reference voltage and ten lists of Offset
 * entries. The public constructor builds that dictionary and then fills in limits and defaults.
 * Clone instead uses a private constructor that builds the same dictionary and takes its values
 * from the source model through the base class. The typed properties only look up entries in the
 * dictionary, so it must exist before any of them is read. Copy and the device comparison accept
 * only this same type.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureCodedLightPwm
{
    /// <summary>
    /// A feature view model whose state lives entirely in the base class's Parameters dictionary,
    /// keyed by the CodedLightPwm ids; this class decides which entries exist and what they start
    /// with.
    /// </summary>
    public class CodedLightPwmViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Creates a model with default values; the optional version and extension arguments are
        /// passed unchanged to the base constructor.
        /// </summary>
        public CodedLightPwmViewModelData(string featureId, string readableName, int featureVersion = 1, int?
            featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The starting enabled flag comes from comparing a configuration constant with zero,
            // not from a literal.
            HasEnabled = ConfigurationConstants.sb(0) != 0;

            // The dictionary has to be built first, because InitializeParameterValues reaches
            // every parameter through the typed properties, and those look up dictionary entries.
            InitializeParameterDictionary();
            // Applies the min, max and default values; only this constructor does it, so a cloned
            // model keeps the values of its source instead.
            InitializeParameterValues();
        }

        /// <summary>
        /// Copy constructor used only by Clone; it repeats the feature identity of the source so
        /// the new instance matches it.
        /// </summary>
        private CodedLightPwmViewModelData(CodedLightPwmViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Builds fresh parameter objects so the clone has its own dictionary rather than
            // sharing the source's.
            InitializeParameterDictionary();
            // Copies values from the source into the entries just created; this would have nothing
            // to fill if the dictionary were not built first.
            base.Copy(model);
        }

        #region Parameters 

        /// <summary>
        /// Each typed property casts the dictionary entry stored under its id; a missing key throws
        /// KeyNotFoundException and a mismatched entry type throws InvalidCastException, so keys
        /// and types must stay in step with InitializeParameterDictionary.
        /// </summary>
        public Parameter<ushort> DutyCycle10Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle10Percent];

        public Parameter<ushort> DutyCycle20Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle20Percent];

        public Parameter<ushort> DutyCycle30Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle30Percent];

        public Parameter<ushort> DutyCycle40Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle40Percent];

        public Parameter<ushort> DutyCycle50Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle50Percent];

        public Parameter<ushort> DutyCycle60Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle60Percent];

        public Parameter<ushort> DutyCycle70Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle70Percent];

        public Parameter<ushort> DutyCycle80Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle80Percent];

        public Parameter<ushort> DutyCycle90Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle90Percent];

        public Parameter<ushort> DutyCycle100Percent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.DutyCycle100Percent];

        /// <summary>
        /// Calibrated LED current and reference voltage are stored as ushort entries, like the duty
        /// cycles, but get their own limits in InitializeParameterValues.
        /// </summary>
        public Parameter<ushort> CalibratedLedCurrent => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.CalibratedLedCurrent];
        
        public Parameter<ushort> ReferenceVoltage => (Parameter<ushort>)Parameters[Utility.FeatureSet.CodedLightPwm.ReferenceVoltage];

        /// <summary>
        /// The offset properties return containers whose Parameters lists are filled by
        /// CreateOffsetParameterList during construction.
        /// </summary>
        public ContainerParameter<Offset> Offset10Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent];

        public ContainerParameter<Offset> Offset20Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent];

        public ContainerParameter<Offset> Offset30Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent];

        public ContainerParameter<Offset> Offset40Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent];

        public ContainerParameter<Offset> Offset50Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent];

        public ContainerParameter<Offset> Offset60Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent];

        public ContainerParameter<Offset> Offset70Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent];

        public ContainerParameter<Offset> Offset80Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent];

        public ContainerParameter<Offset> Offset90Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent];

        public ContainerParameter<Offset> Offset100Percent => (ContainerParameter<Offset>)Parameters[Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent];

        #endregion Parameters

        /// <summary>
        /// Duplicates the model through the private copy constructor, so the clone holds the
        /// current parameter values and not the defaults.
        /// </summary>
        public override object Clone()
        {
            return new CodedLightPwmViewModelData(this);
        }

        /// <summary>
        /// Compares this model with one read from a device; the two flags are passed on to tell the
        /// base comparison whether to include the enable state and the configuration.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool
            compareConfiguration)
        {
            // Any other type, and also null since the pattern test fails on null, does not reach
            // the parameter comparison; the result is then the same constant-derived boolean used
            // for the initial enabled flag.
            if (!(other is CodedLightPwmViewModelData otherCast))
                return ConfigurationConstants.sb(0) != 0;

            // For the same type, equality is decided by the base class's per-parameter comparison.
            return base.EqualsWithParams(otherCast, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Overwrites this model's values with those of another model of the same type and then
        /// raises the change notification.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // A null model or one of any other type is rejected with an ArgumentException that
            // carries a looked-up resource message.
            if (!(model is CodedLightPwmViewModelData))
                throw new ArgumentException(ResourceStringStore.LookupString(15154));

            // The base class does the actual value copy into the entries this instance already
            // holds.
            base.Copy(model);
            // Listeners are notified only after every value has been copied, so they never see a
            // half-copied model.
            base.InvokeViewModelChanged(ConfigurationConstants.sb(0) != 0);
        }

        /// <summary>
        /// Sealed so that no subclass can change the dictionary while the constructors here still
        /// rely on it.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the dictionary with new entries; each key equals the id given to its
            // parameter, so lookups by id and the parameter's own id agree. The ushort entries all
            // get the same constant-derived flags and limit, and each offset container gets only
            // an id and a display text.
            Parameters = new Dictionary<string, Parameter>()
            {
                { Utility.FeatureSet.CodedLightPwm.DutyCycle10Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle10Percent, Strings.ResourceText04, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle20Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle20Percent, Strings.ResourceText05, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle30Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle30Percent, Strings.ResourceText06, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle40Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle40Percent, Strings.ResourceText07, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle50Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle50Percent, Strings.ResourceText08, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle60Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle60Percent, Strings.ResourceText09, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle70Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle70Percent, Strings.ResourceText10, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle80Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle80Percent, Strings.ResourceText11, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle90Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle90Percent, Strings.ResourceText12, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.DutyCycle100Percent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.DutyCycle100Percent, Strings.ResourceText03, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.CalibratedLedCurrent, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.CalibratedLedCurrent, Strings.ResourceText01, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.ReferenceVoltage, new Parameter<ushort>
                    (Utility.FeatureSet.CodedLightPwm.ReferenceVoltage, Strings.ResourceText31, ConfigurationConstants.sb(1) != 0,
                    (ulong)ConfigurationConstants.sb(34), ConfigurationConstants.sb(0) != 0)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, Strings.ResourceText15)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, Strings.ResourceText16)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, Strings.ResourceText17)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, Strings.ResourceText18)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, Strings.ResourceText19)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, Strings.ResourceText20)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, Strings.ResourceText21)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, Strings.ResourceText22)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, Strings.ResourceText23)},
                { Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, new ContainerParameter<Offset>
                    (Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, Strings.ResourceText14)}
            };
        }

        /// <summary>
        /// Sets the range and default of every scalar parameter and fills each offset container,
        /// all from configuration constants; it reads the entries through the typed properties and
        /// needs the dictionary built first.
        /// </summary>
        private void InitializeParameterValues()
        {
            // All ten duty-cycle entries share the same Min and Max constants; only their default
            // Value constant differs, one per step.
            DutyCycle10Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle10Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle10Percent.Value = (ushort)ConfigurationConstants.sb(35);

            DutyCycle20Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle20Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle20Percent.Value = (ushort)ConfigurationConstants.sb(36);

            DutyCycle30Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle30Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle30Percent.Value = (ushort)ConfigurationConstants.sb(37);

            DutyCycle40Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle40Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle40Percent.Value = (ushort)ConfigurationConstants.sb(38);

            DutyCycle50Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle50Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle50Percent.Value = (ushort)ConfigurationConstants.sb(39);

            DutyCycle60Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle60Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle60Percent.Value = (ushort)ConfigurationConstants.sb(40);

            DutyCycle70Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle70Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle70Percent.Value = (ushort)ConfigurationConstants.sb(41);

            DutyCycle80Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle80Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle80Percent.Value = (ushort)ConfigurationConstants.sb(42);

            DutyCycle90Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle90Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle90Percent.Value = (ushort)ConfigurationConstants.sb(43);

            DutyCycle100Percent.Min = (ushort)ConfigurationConstants.sb(0);
            DutyCycle100Percent.Max = (ushort)ConfigurationConstants.sb(23);
            DutyCycle100Percent.Value = (ushort)ConfigurationConstants.sb(44);

            // The current and voltage entries take their upper limit from the same constant used
            // as the limit argument in the dictionary set-up, not from the duty-cycle Max
            // constant.
            CalibratedLedCurrent.Min = (ushort)ConfigurationConstants.sb(0);
            CalibratedLedCurrent.Max = (ushort)ConfigurationConstants.sb(34);
            // The calibrated current starts at the same constant as its own Min.
            CalibratedLedCurrent.Value = (ushort)ConfigurationConstants.sb(0);

            ReferenceVoltage.Min = (ushort)ConfigurationConstants.sb(0);
            ReferenceVoltage.Max = (ushort)ConfigurationConstants.sb(34);
            ReferenceVoltage.Value = (ushort)ConfigurationConstants.sb(45);

            // A temporary container is built and only its Parameters list is kept, so the
            // dictionary's container keeps its own id and display text. The arguments are the
            // outer, middle and centre values of the offset pattern.
            Offset10Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(35), (short)ConfigurationConstants.sb(46), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset20Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(47), (short)ConfigurationConstants.sb(48), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset30Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(49), (short)ConfigurationConstants.sb(50), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset40Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(51), (short)ConfigurationConstants.sb(52), (short)ConfigurationConstants.sb(1)).Parameters;

            // The 50 percent offsets reuse as outer value the constant that the 20 percent offsets
            // use as middle value; the 90 percent offsets likewise reuse the 40 percent middle
            // constant.
            Offset50Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(48), (short)ConfigurationConstants.sb(53), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset60Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(54), (short)ConfigurationConstants.sb(55), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset70Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(56), (short)ConfigurationConstants.sb(57), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset80Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(58), (short)ConfigurationConstants.sb(59), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset90Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(52), (short)ConfigurationConstants.sb(60), (short)ConfigurationConstants.sb(1)).Parameters;

            Offset100Percent.Parameters = CreateOffsetParameterList
                ((short)ConfigurationConstants.sb(61), (short)ConfigurationConstants.sb(62), (short)ConfigurationConstants.sb(1)).Parameters;
        }

        /// <summary>
        /// Builds a list of Offset entries whose five fields (MinusOne, MinusH, Zero, PlusH,
        /// PlusOne) follow a fixed pattern by position; toOne feeds the outer fields, toH the
        /// middle ones and toZero the centre one.
        /// </summary>
        private ContainerParameter<Offset> CreateOffsetParameterList(short toOne, short toH, short toZero = 1)
        {
            // The returned container gets a looked-up name and an empty second argument; callers
            // here keep only its list.
            var parameterList = new ContainerParameter<Offset>(ResourceStringStore.LookupString(15335), "");

            // The index runs from one configuration constant up to another in steps of a third, so
            // the number of entries depends on those constants.
            for (int i = ConfigurationConstants.sb(0); i < ConfigurationConstants.sb(13); i += ConfigurationConstants.sb(1))
            {
                // Each position gets a new Offset, so no two list entries share an object.
                var offset = new Offset();

                // Only indices 0 to 4 get a pattern; the case labels are literal integers even
                // though the loop bounds are constants.
                switch (i)
                {
                    // Positive side only: the minus fields are set from a constant and the plus
                    // fields from the inputs.
                    case 0:
                        offset.MinusOne.Value = (short)ConfigurationConstants.sb(0);
                        offset.MinusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.Zero.Value = toZero;
                        offset.PlusH.Value = toH;
                        offset.PlusOne.Value = toOne;
                        break;
                    // Like case 0, but PlusH takes a constant as well, so only the centre and
                    // PlusOne come from the inputs.
                    case 1:
                        offset.MinusOne.Value = (short)ConfigurationConstants.sb(0);
                        offset.MinusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.Zero.Value = toZero;
                        offset.PlusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.PlusOne.Value = toOne;
                        break;
                    // Symmetric pattern: the minus fields are the negated inputs; for example
                    // toOne 10 and toH 5 give -10, -5, toZero, 5, 10.
                    case 2:
                        offset.MinusOne.Value = (short)-toOne;
                        offset.MinusH.Value = (short)-toH;
                        offset.Zero.Value = toZero;
                        offset.PlusH.Value = toH;
                        offset.PlusOne.Value = toOne;
                        break;

                    // Negative side only, outer value: MinusOne gets -toOne and the plus fields
                    // and MinusH take a constant.
                    case 3:
                        offset.MinusOne.Value = (short)-toOne;
                        offset.MinusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.Zero.Value = toZero;
                        offset.PlusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.PlusOne.Value = (short)ConfigurationConstants.sb(0);
                        break;

                    // Mirror of case 0: the minus fields get -toOne and -toH and the plus fields
                    // take a constant.
                    case 4:
                        offset.MinusOne.Value = (short)-toOne;
                        offset.MinusH.Value = (short)-toH;
                        offset.Zero.Value = toZero;
                        offset.PlusH.Value = (short)ConfigurationConstants.sb(0);
                        offset.PlusOne.Value = (short)ConfigurationConstants.sb(0);
                        break;

                    // Positions past 4 are added with whatever values a new Offset holds,
                    // untouched by the inputs.
                    default:
                        break;
                }

                // Every position is added, including those from the default case, so the list
                // length matches the loop count.
                parameterList.Parameters.Add(offset);
            }

            // The caller takes the Parameters list from this container and discards the rest.
            return parameterList;
        }
    }
}
