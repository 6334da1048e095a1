/*
 * Holds the settings of an interface-selection feature: a list of available interfaces, an integer
 * index choosing one of them, and two parallel lists of override interface names and their enabled
 * flags. All four live in the base Parameters dictionary under fixed keys, and the properties cast
 * those entries back to their concrete types. SetSelectedInterfaces turns a list of interface
 * names into a selected index plus override entries. EqualsViewModelFromDevice compares a model
 * against one read from a device, and Clone goes through a private copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureControlsInterfaceSelection
{
    public partial class ControlsInterfaceSelectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Builds the parameter dictionary first because SetupMinMaxValues casts the
        /// SelectedInterface entry, which exists only after InitializeParameterDictionary has run.
        /// </summary>
        public ControlsInterfaceSelectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default(int?)) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            SetupMinMaxValues();
        }

        /// <summary>
        /// Copy constructor used by Clone. It creates fresh dictionary entries before base.Copy
        /// fills them from the source. It calls base.Copy rather than the override, so no
        /// InvokeViewModelChanged is raised, and SetupMinMaxValues is not called.
        /// </summary>
        private ControlsInterfaceSelectionViewModelData(ControlsInterfaceSelectionViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            HasOverrideFunctionality = model.HasOverrideFunctionality;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public bool HasOverrideFunctionality { get; set; }

        public Parameter<int> SelectedInterface
        {
            get
            {
                return (Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface];
            }
            set
            {
                Parameters[ControlsInterfaceSelectionParameters.SelectedInterface] = value;
            }
        }
        public string SelectedInterfaceText
        {
            get
            {
                string intName;
                // A missing parameter, the initial -1, or an index past the end all give an empty
                // string. For example, with three available interfaces a Value of 3 returns
                // String.Empty.
                if (SelectedInterface == null || SelectedInterface.Value < 0 || AvailableInterfaces.Parameters.Count <= SelectedInterface.Value)
                {
                    return String.Empty;
                }

                intName = AvailableInterfaces.Parameters[SelectedInterface.Value].Name;
                // Shows the long name registered for the entry's Name and falls back to the Name
                // itself when that lookup returns null.
                return FeatureSet.GetLongNameByFeatureId(intName) ?? intName;

            }
        }

        public ContainerParameter<Parameter<string>> AvailableInterfaces
        {
            get
            {
                return (ContainerParameter<Parameter<string>>)Parameters[ControlsInterfaceSelectionParameters.AvailableInterfaces];
            }
            set
            {
                // Keeps the selected index bounded by the new list. Four interfaces give Max 3,
                // and an empty list gives Max -1.
                Parameters[ControlsInterfaceSelectionParameters.AvailableInterfaces] = value;
                ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]).Max = value.Parameters.Count - 1;
            }
        }

        public ContainerParameter<Parameter<string>> OverrideInterfaces
        {
            get
            {
                return (ContainerParameter<Parameter<string>>)Parameters[ControlsInterfaceSelectionParameters.OverrideInterfaces];
            }
            set
            {
                Parameters[ControlsInterfaceSelectionParameters.OverrideInterfaces] = value;
            }
        }

        public ContainerParameter<Parameter<bool>> OverrideInterfacesEnabled
        {
            get
            {
                return (ContainerParameter<Parameter<bool>>)Parameters[ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled];
            }
            set
            {
                Parameters[ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled] = value;
            }
        }

        /// <summary>
        /// Maps each override entry's Value to the flag at the same position in
        /// OverrideInterfacesEnabled. Lists of different lengths yield an empty dictionary, and
        /// duplicate Values make Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, bool> OverrideInterfacesWithValues
        {
            get
            {
                Dictionary<string, bool> interfacesWithValues = new Dictionary<string, bool>();
                if (OverrideInterfaces.Parameters.Count != OverrideInterfacesEnabled.Parameters.Count)
                {
                    return interfacesWithValues;
                }

                for (int overrideIntIndex = 0; overrideIntIndex < OverrideInterfaces.Parameters.Count; overrideIntIndex++)
                {
                    interfacesWithValues.Add(OverrideInterfaces.Parameters[overrideIntIndex].Value,
                        OverrideInterfacesEnabled.Parameters[overrideIntIndex].Value);
                }

                return interfacesWithValues;
            }
        }

        /// <summary>
        /// Same pairing as OverrideInterfacesWithValues, but keyed by each override entry's Name
        /// instead of its Value.
        /// </summary>
        public Dictionary<string, bool> OverrideInterfacesFeaturesWithValues
        {
            get
            {
                Dictionary<string, bool> interfacesWithValues = new Dictionary<string, bool>();
                if (OverrideInterfaces.Parameters.Count != OverrideInterfacesEnabled.Parameters.Count)
                {
                    return interfacesWithValues;
                }

                for (int overrideIntIndex = 0; overrideIntIndex < OverrideInterfaces.Parameters.Count; overrideIntIndex++)
                {
                    interfacesWithValues.Add(OverrideInterfaces.Parameters[overrideIntIndex].Name,
                        OverrideInterfacesEnabled.Parameters[overrideIntIndex].Value);
                }

                return interfacesWithValues;
            }
        }

        /// <summary>
        /// Returns true when the names could be applied. Returns false after resetting the
        /// selection to -1 when no virtual interface is present, or when a remaining name has no
        /// override entry. In that second case both override lists are also cleared.
        /// </summary>
        public bool SetSelectedInterfaces(List<string> interfaces)
        {
            //First check selected interfaces
            if (!interfaces.Any())
            {
                return true;
            }

            // Because the list is not empty here, this branch handles exactly one name.
            if (interfaces.Count <= 1)
            {
                Parameter<string> defaultInterface = AvailableInterfaces.Parameters.FirstOrDefault(p => p.Name == LocalizedStrings.pn(24451));
                int singleIndex;
                // When the single name equals pn(24352) and no available entry is named pn(24451),
                // the entry named pn(24454) is selected instead. First throws
                // InvalidOperationException if no available entry matches the chosen name.
                if (interfaces.First() == LocalizedStrings.pn(24352) && defaultInterface == null)
                {
                    singleIndex = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(p => p.Name == LocalizedStrings.pn(24454)));
                }
                else
                {
                    singleIndex = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(p => p.Name == interfaces.First()));
                }

                SetSelectedInterface(singleIndex, null);
                return true;
            }

            //Need to find selected interface to add for Virtual interfaces
            if (!interfaces.Contains(FeatureSet.Dynadim.FeatureId) &&
                !interfaces.Contains(FeatureSet.DynadimmerDualChannel.FeatureId) &&
                !interfaces.Contains(FeatureSet.CodedMains.FeatureId))
            {
                SelectedInterface.Value = -1;
                return false;
            }

            string featId;
            // If several of these features are present, Dynadim wins over DynadimmerDualChannel,
            // which wins over CodedMains. For example, the CodedMains and DynadimmerDualChannel
            // ids together select DynadimmerDualChannel.
            if (interfaces.Contains(FeatureSet.Dynadim.FeatureId))
            {
                featId = FeatureSet.Dynadim.FeatureId;
            }
            else if (interfaces.Contains(FeatureSet.DynadimmerDualChannel.FeatureId))
            {
                featId = FeatureSet.DynadimmerDualChannel.FeatureId;
            }
            else
            {
                featId = FeatureSet.CodedMains.FeatureId;
            }

            int index = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(s => s.Name == featId));

            // The chosen feature becomes the selected index, and every other name is passed along
            // as the rest of the list. For ["CodedMains id", "A"], only "A" is passed.
            SetSelectedInterface(index, interfaces.Where(i => i != featId).ToList());
            // Runs after SetSelectedInterface, so it checks the override list as that call left
            // it.
            if (interfaces.Any(inter => OverrideInterfaces.Parameters.FindIndex(o => o.Name == inter) == -1 && inter != featId))
            {
                SelectedInterface.Value = -1;
                OverrideInterfacesEnabled.Parameters.Clear();
                OverrideInterfaces.Parameters.Clear();
                return false;
            }


            return true;
        }

        public override object Clone()
        {
            return new ControlsInterfaceSelectionViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Anything that is not this model type compares as unequal.
            ControlsInterfaceSelectionViewModelData otherModel = other as ControlsInterfaceSelectionViewModelData;
            if (otherModel == null)
            {
                return false;
            }

            bool result = HasEnabled == otherModel.HasEnabled;
            result &= FeatureVersion == otherModel.FeatureVersion;

            // With at most two available interfaces on the other model, the displayed texts must
            // match exactly. Otherwise the texts matter only in one case: this text is pn(24367)
            // and the other's is pn(24377), which makes the result false.
            if (otherModel.AvailableInterfaces.Parameters.Count <= 2)
            {
                result &= SelectedInterfaceText == otherModel.SelectedInterfaceText;
            }
            else
            {
                if (SelectedInterfaceText == LocalizedStrings.pn(24367))
                {
                    result &= otherModel.SelectedInterfaceText != LocalizedStrings.pn(24377);
                }
            }

            return result;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Rejects other model types with ArgumentException. After copying, it raises the
            // view-model change notification with false.
            ControlsInterfaceSelectionViewModelData ciModel = model as ControlsInterfaceSelectionViewModelData;
            if (ciModel == null)
            {
                throw new ArgumentException("Models are not the Same");
            }

            base.Copy(ciModel);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Called from both constructors. It replaces the whole Parameters dictionary, so any
        /// entries set earlier are discarded. AvailableInterfaces and OverrideInterfaces start
        /// empty.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            ContainerParameter<Parameter<string>> availInter =
                new ContainerParameter<Parameter<string>>(ControlsInterfaceSelectionParameters.AvailableInterfaces,
                    Strings.AVAILABLE_INTERFACES);

            Parameters = new Dictionary<string, Parameter>()
            {
                { ControlsInterfaceSelectionParameters.AvailableInterfaces, availInter},
                { ControlsInterfaceSelectionParameters.SelectedInterface, new Parameter<int>(ControlsInterfaceSelectionParameters.SelectedInterface, Strings.SELECTED_INTERFACE, true, 24, false)},
                { ControlsInterfaceSelectionParameters.OverrideInterfaces, new ContainerParameter<Parameter<string>>(ControlsInterfaceSelectionParameters.OverrideInterfaces, Strings.OVERRIDE_INTERFACES)},
                { ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled, new ContainerParameter<Parameter<bool>>(ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled, Strings.OVERRIDE_INTERFACES_ENABLED)}
            };
        }

        /// <summary>
        /// Sets the range to 0–10 and the starting Value to -1. SelectedInterfaceText reads -1 as
        /// no selection until the AvailableInterfaces setter changes Max.
        /// </summary>
        private void SetupMinMaxValues()
        {
            ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]).Min = 0;
            ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]).Max = 10;
            ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]).Value = -1;

        }
    }
}
