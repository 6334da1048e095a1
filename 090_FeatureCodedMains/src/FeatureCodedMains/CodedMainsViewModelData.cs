/*
 * Defines the view-model for a feature with one boolean override flag, four byte timing and level
 * settings and thirteen byte scene settings, all held as typed Parameter objects in the base
 * class's Parameters dictionary. InitializeParameterDictionary builds that dictionary and must run
 * before anything indexes it, which is why both constructors call it first. The public constructor
 * then sets each parameter's Min, Max and starting Value and installs the validation and
 * correction delegates. Clone and Copy move state between instances, EqualsViewModelFromDevice
 * compares them, and two scene helpers report the status of a subset of the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ParameterStatus = FeatureGenerics.ViewModel.ParameterStatus;

namespace FeatureCodedMains
{
    public class CodedMainsViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        /// <summary>
        /// Shared, read-only set of key strings used to index Parameters; every accessor, the
        /// constructor and InitializeParameterDictionary look entries up through it, so a key
        /// changed here changes all of them at once.
        /// </summary>
        private static readonly Utility.CodedMainsFeatures Key = Utility.FeatureSet.CodedMains;

        /// <summary>
        /// Each block of three lines below casts a dictionary entry to its generic type and sets
        /// Max, Min and then Value from ConstantTable; the cast throws InvalidCastException if the
        /// entry was built with another type argument in InitializeParameterDictionary.
        /// </summary>
        public CodedMainsViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must come first: every line below indexes Parameters, and a dictionary missing a key
            // would throw KeyNotFoundException.
            this.InitializeParameterDictionary();

            // The new model starts disabled, and the interface-selection flag starts false; the
            // clone path copies this flag from its source instead.
            this._enabled = false;
            this.OverrideHandledByInterfaceSelection = false;
            ((FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[Key.Override]).Value = true;
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FadeTime]).Max = (byte)ConstantTable.nd(15);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FadeTime]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FadeTime]).Value = (byte)ConstantTable.nd(22);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FastFadeTime]).Max = (byte)ConstantTable.nd(27);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FastFadeTime]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FastFadeTime]).Value = (byte)ConstantTable.nd(27);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FallbackDetectionTime]).Max = (byte)ConstantTable.nd(3);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FallbackDetectionTime]).Min = (byte)ConstantTable.nd(1);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FallbackDetectionTime]).Value = (byte)ConstantTable.nd(7);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.PowerOnLevel]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.PowerOnLevel]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.PowerOnLevel]).Value = (byte)ConstantTable.nd(2);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene0]).Max = (byte)ConstantTable.nd(3);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene0]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene0]).Value = (byte)ConstantTable.nd(2);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene1]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene1]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene1]).Value = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene2]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene2]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene2]).Value = (byte)ConstantTable.nd(1);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene3]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene3]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene3]).Value = (byte)ConstantTable.nd(10);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene4]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene4]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene4]).Value = (byte)ConstantTable.nd(28);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene5]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene5]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene5]).Value = (byte)ConstantTable.nd(29);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene6]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene6]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene6]).Value = (byte)ConstantTable.nd(30);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene7]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene7]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene7]).Value = (byte)ConstantTable.nd(31);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene8]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene8]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene8]).Value = (byte)ConstantTable.nd(32);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene9]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene9]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene9]).Value = (byte)ConstantTable.nd(33);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene10]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene10]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene10]).Value = (byte)ConstantTable.nd(34);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene11]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene11]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene11]).Value = (byte)ConstantTable.nd(35);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene12]).Max = (byte)ConstantTable.nd(2);

            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene12]).Min = (byte)ConstantTable.nd(0);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene12]).Value = (byte)ConstantTable.nd(2);

            // The base class holds these delegates; both point to static members of
            // CodedMainsModelValidator, so every instance uses the same validation and reset
            // logic.
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(CodedMainsModelValidator.ValidateParameterStatus);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(CodedMainsModelValidator.ResetParameterStatus);
        }

        /// <summary>
        /// Used only by Clone. It sets the same delegates as the public constructor but skips the
        /// Min, Max and default Value setup, leaving the values to come from base.Copy.
        /// </summary>
        private CodedMainsViewModelData(CodedMainsViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(CodedMainsModelValidator.ValidateParameterStatus);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(CodedMainsModelValidator.ResetParameterStatus);
            // Both flags are copied here before the dictionary is built; the Copy override copies
            // HasOverride but not the interface-selection flag.
            this.HasOverride = model.HasOverride;
            this.OverrideHandledByInterfaceSelection = model.OverrideHandledByInterfaceSelection;

            // Gives the clone its own dictionary of new Parameter objects before the source is
            // handed over, so base.Copy has entries under every key to fill.
            this.InitializeParameterDictionary();
            // Calls base.Copy directly instead of the override, so the type check is not repeated
            // and no InvokeViewModelChanged notification is raised while the object is still being
            // built.
            base.Copy(model);
        }

        /// <summary>
        /// Typed accessors over the shared dictionary; each reads the entry on every call, so a
        /// dictionary replaced by InitializeParameterDictionary is seen at once, and a missing key
        /// throws KeyNotFoundException.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<bool> Override
        {
            get { return (FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[Key.Override]; }
        }

        /// <summary>
        /// FadeTime, FastFadeTime, FallbackDetectionTime and PowerOnLevel all expose byte
        /// parameters whose range and default the public constructor sets.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> FadeTime
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FadeTime]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> FastFadeTime
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FastFadeTime]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> FallbackDetectionTime
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.FallbackDetectionTime]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> PowerOnLevel
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.PowerOnLevel]; }
        }

        /// <summary>
        /// Scene0 through Scene12 follow the same pattern: thirteen byte parameters, each with Min
        /// and Max set from ConstantTable and its own default Value.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> Scene0
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene0]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene1
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene1]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene2
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene2]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene3
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene3]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene4
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene4]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene5
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene5]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene6
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene6]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene7
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene7]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene8
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene8]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene9
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene9]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene10
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene10]; }
        }

        public FeatureGenerics.ViewModel.Parameter<byte> Scene11
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene11]; }
        }

        /// <summary>
        /// Last of the scene accessors; a new scene needs a key in Key, an entry in
        /// InitializeParameterDictionary, range lines in the constructor and an accessor like this
        /// one.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> Scene12
        {
            get { return (FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[Key.Scene12]; }
        }

        /// <summary>
        /// Stored outside the dictionary, so it is handled separately: the copy constructor and
        /// Copy assign it, and EqualsViewModelFromDevice compares it.
        /// </summary>
        public bool HasOverride { get; set; }

        /// <summary>
        /// Set to false by the public constructor and carried over by Clone through the copy
        /// constructor; the Copy override leaves it as it is.
        /// </summary>
        public bool OverrideHandledByInterfaceSelection { get; set; }

        /// <summary>
        /// Reduces a filtered group of parameters to a single status. It returns Unknown if any
        /// parameter whose Name contains the looked-up string is Unknown, and OK otherwise. No
        /// match at all yields OK, and no other status value is ever returned.
        /// </summary>
        public ParameterStatus SceneParameterStatus()
        {
            bool hasUnknown = (from keyValuePair in this.Parameters
                               where keyValuePair.Value.Name.Contains(StringResources.Lookup(11358))
                               where keyValuePair.Value.Status == ParameterStatus.Unknown
                               select keyValuePair).Any();
            if (hasUnknown)
            {
                return ParameterStatus.Unknown;
            }

            return ParameterStatus.OK;
        }

        /// <summary>
        /// Joins the StatusMessage of every Unknown parameter whose Name contains the looked-up
        /// string. The seed is empty and each message is prefixed with Environment.NewLine, so two
        /// matches A and B give NewLine+A+NewLine+B, with a leading line break. No matches return
        /// string.Empty.
        /// </summary>
        public string SceneStatusMessage()
        {
            return (from keyValuePair in this.Parameters
                    where keyValuePair.Value.Name.Contains(StringResources.Lookup(11348))
                    where keyValuePair.Value.Status == ParameterStatus.Unknown
                    select keyValuePair).Aggregate(string.Empty, (current, keyValuePair) => current + Environment.NewLine + keyValuePair.Value.StatusMessage);
        }

        /// <summary>
        /// Returns a new instance built by the private copy constructor, so the clone has its own
        /// Parameters dictionary rather than sharing the source's.
        /// </summary>
        public override object Clone()
        {
            return new CodedMainsViewModelData(this);
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Only the same concrete type is accepted; a null argument or any other
            // FeatureViewModel subtype throws ArgumentException with a looked-up message.
            var model2 = model as CodedMainsViewModelData;
            if (model2 == null)
            {
                throw new ArgumentException(StringResources.Lookup(11374));
            }
            // HasOverride lives outside the dictionary, so it has to be copied here; base.Copy
            // then handles the rest of the shared state.
            this.HasOverride = model2.HasOverride;
            base.Copy(model);
            // Raised after all values are copied, so listeners see the finished state; the false
            // argument is passed through to the base class unchanged.
            this.InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or another subtype is simply unequal, returning false rather than
            // throwing as Copy does.
            var other2 = other as CodedMainsViewModelData;
            if (other2 == null)
            {
                return false;
            }
            bool result = this.HasOverride == other2.HasOverride;

            // The non-short-circuit &= runs the base parameter comparison even when HasOverride
            // already differs. The result is true only if both checks pass, and the two flags
            // decide whether enable state and configuration are included.
            result &= base.EqualsWithParams(other2, compareEnable, compareConfiguration);
            return result;
        }

        /// <summary>
        /// Sealed so no subclass can override a method that the constructors call before the object
        /// is fully set up. Each call replaces the whole dictionary with fresh parameters, dropping
        /// any Min, Max or Value set earlier, which is why the constructor sets those afterwards.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The collection initializer calls Add for every entry, so two Key members with the
            // same string would throw ArgumentException during construction. Each Parameter
            // receives its own key as its name, a display string, and the same remaining
            // arguments. The generic type given here must match the casts in the constructor and
            // accessors.
            this.Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {Key.Override, new FeatureGenerics.ViewModel.Parameter<bool>(Key.Override, Strings.FeatureParameterOverride, true, (ulong)ConstantTable.nd(26), false)},
                {Key.FadeTime, new FeatureGenerics.ViewModel.Parameter<byte>(Key.FadeTime, Strings.FeatureParameterFadeTime, true, (ulong)ConstantTable.nd(26), false)},
                {Key.FastFadeTime, new FeatureGenerics.ViewModel.Parameter<byte>(Key.FastFadeTime, Strings.FeatureParameterFastFadeTime, true, (ulong)ConstantTable.nd(26), false)},
                {Key.FallbackDetectionTime, new FeatureGenerics.ViewModel.Parameter<byte>(Key.FallbackDetectionTime, Strings.FeatureParameterFallbackDetectionTime, true, (ulong)ConstantTable.nd(26), false)},
                {Key.PowerOnLevel, new FeatureGenerics.ViewModel.Parameter<byte>(Key.PowerOnLevel, Strings.FeatureParameterPowerOnLevel, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene0, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene0, Strings.FeatureParameterScene0, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene1, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene1, Strings.FeatureParameterScene1, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene2, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene2, Strings.FeatureParameterScene2, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene3, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene3, Strings.FeatureParameterScene3, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene4, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene4, Strings.FeatureParameterScene4, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene5, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene5, Strings.FeatureParameterScene5, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene6, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene6, Strings.FeatureParameterScene6, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene7, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene7, Strings.FeatureParameterScene7, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene8, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene8, Strings.FeatureParameterScene8, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene9, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene9, Strings.FeatureParameterScene9, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene10, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene10, Strings.FeatureParameterScene10, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene11, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene11, Strings.FeatureParameterScene11, true, (ulong)ConstantTable.nd(26), false)},
                {Key.Scene12, new FeatureGenerics.ViewModel.Parameter<byte>(Key.Scene12, Strings.FeatureParameterScene12, true, (ulong)ConstantTable.nd(26), false)},
            };
        }
    }
}
