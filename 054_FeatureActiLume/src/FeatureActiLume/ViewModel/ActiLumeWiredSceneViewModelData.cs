/*
 * Holds the view-model data for one wired scene: a scene number, a full-functionality flag, and a
 * container of five group entries, each with a dim behavior and a dim level. The constructors
 * build the group container through InitializeParameterDictionary, and the GroupData property
 * reads it back by key. SetDefaults fills each group from a device-specific defaults source keyed
 * by scene and group index. EqualsViewModelFromDevice compares header fields and, when asked, each
 * group's settings, while Copy and ExtendedEquals deal only with scene and flag directly.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeatureActiLume.ViewModel
{
    public class ActiLumeWiredSceneViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// The container is built with five entries whatever FullFunctionality says; the flag only
        /// changes the minimum group count that device comparison accepts.
        /// </summary>
        protected const int NUMBER_OF_GROUPS = 5;

        private int _scene;

        public ActiLumeWiredSceneViewModelData(string featureId, string readableName, int scene, bool fullFunctionality,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            _scene = scene;
            FullFunctionality = fullFunctionality;
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Used by Clone: it builds its own five-entry container and then calls base.Copy, not the
        /// override, so the type check and InvokeViewModelChanged in Copy do not run.
        /// </summary>
        private ActiLumeWiredSceneViewModelData(ActiLumeWiredSceneViewModelData model) 
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _scene = model.Scene;
            FullFunctionality = model.FullFunctionality;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public int Scene
        {
            get { return _scene; }
        }

        public ContainerParameter<ActiLumeWiredSceneGroupData> GroupData
        {
            // Relies on InitializeParameterDictionary having stored a container of group data
            // under this key; another parameter type there makes the cast throw.
            get { return (ContainerParameter<ActiLumeWiredSceneGroupData>)base.Parameters["GroupData"]; }
        }

        public override Object Clone()
        {
            return new ActiLumeWiredSceneViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            ActiLumeWiredSceneViewModelData otherModel = other as ActiLumeWiredSceneViewModelData;
            if (otherModel == null)
            {
                return false;
            }

            // Header fields are combined into one flag, and HasEnabled is compared on every call.
            bool equal = (FeatureVersion == otherModel.FeatureVersion);
            equal &= (FeatureIdExtension == otherModel.FeatureIdExtension);
            equal &= (this.HasEnabled == otherModel.HasEnabled);
            equal &= (Scene == otherModel.Scene);
            equal &= (this.FullFunctionality == otherModel.FullFunctionality);

            if (!compareConfiguration)
            {
                return equal;
            }

            // A group count mismatch, or fewer groups than the mode requires (five with full
            // functionality), ends as unequal even if every header field matched.
            if (GroupData.Parameters.Count != otherModel.GroupData.Parameters.Count)
            {
                return false;
            }

            int numberOfGroups = (FullFunctionality ? NUMBER_OF_GROUPS : FeatureActiLumeDefaults.NumberOfGroupsNoFeatureExtension);

            if (GroupData.Parameters.Count < numberOfGroups)
            {
                return false;
            }

            for (int group = 0; (group < GroupData.Parameters.Count); group++)
            {
                ActiLumeWiredSceneGroupData thisGroup = GroupData.Parameters[group];
                ActiLumeWiredSceneGroupData otherGroup = otherModel.GroupData.Parameters[group];

                equal &= thisGroup.DimBehavior.Equals(otherGroup.DimBehavior);
                // Dim level counts only under manual behavior: two groups with the same non-manual
                // behavior and levels 30 and 70 still compare equal.
                if (thisGroup.DimBehavior.Value == ViewModelDefaults.ActiLumeWiredSceneViewModelDefaults.ManualDimLevelValue)
                {
                    equal &= thisGroup.DimLevel.Equals(otherGroup.DimLevel);
                }
            }

            return equal;
        }

        public override void Copy(FeatureViewModel model)
        {
            ActiLumeWiredSceneViewModelData other = model as ActiLumeWiredSceneViewModelData;

            if (other == null)
            {
                throw new ArgumentException("Featuremodel must be a SceneModel.");
            }

            // Scene and flag are copied here before base.Copy, then listeners are notified with
            // false.
            _scene = other.Scene;
            FullFunctionality = other.FullFunctionality;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Group settings play no part here; only the flag and scene decide.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeWiredSceneViewModelData temp = other as ActiLumeWiredSceneViewModelData;

            if (temp == null)
            {
                return false;
            }

            if (FullFunctionality != temp.FullFunctionality)
            {
                return false;
            }

            return (Scene == temp.Scene);
        }

        public sealed override void InitializeParameterDictionary()
        {
            ContainerParameter<ActiLumeWiredSceneGroupData> groupData = new ContainerParameter<ActiLumeWiredSceneGroupData>("GroupData", "");

            for (int group = 0; group < NUMBER_OF_GROUPS; group++)
            {
                groupData.Parameters.Add(new ActiLumeWiredSceneGroupData());
            }

            // The whole dictionary is replaced, so any earlier parameters on this instance are
            // dropped.
            this.Parameters = new Dictionary<string, Parameter>
                                  {
                                      { "GroupData", groupData}
                                  };
        }

        /// <summary>
        /// Writes the dim level and then the dim behavior for groups 0 to 4 of the current scene; a
        /// null deviceDefaults throws on the first lookup.
        /// </summary>
        internal void SetDefaults(IActiLumeWiredSceneDeviceSpecificDefaults deviceDefaults)
        {
            for (int group = 0; group < NUMBER_OF_GROUPS; group++)
            {
                FeatureGenerics.ViewModel.Parameter<int> dimLevel = GroupData.Parameters[group].DimLevel;
                int defaultDimLevel = deviceDefaults.GetDimLevel(_scene, group);

                dimLevel.Value = defaultDimLevel;
                GroupData.Parameters[group].DimBehavior.Value = deviceDefaults.GetDimBehavior(_scene, group);
            }
        }
    }
}
