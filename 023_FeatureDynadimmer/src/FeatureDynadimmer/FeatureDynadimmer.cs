/*
 * Plugs the Dynadim feature into the host: it builds the view model, fills it from device
 * properties, wraps it in a data handler, and turns script ids into script objects bound to a
 * communication manager. DynadimScriptScene holds one timed scene entry, and its equality and
 * ordering let scene lists be compared and sorted by time of day.
 */
using System;
using Utility;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;
using DeviceLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Scripts;

namespace FeatureDynadimmer
{
    public class FeatureDynadimmer : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.Dynadim.FeatureId; } }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            DynadimmerViewModel viewModelDynadimmer = viewModel as DynadimmerViewModel;
            // If viewModel is some other FeatureViewModel type, the as cast yields null, and that
            // null is passed to the handler.
            return new DynadimmerDataHandler(viewModelDynadimmer);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            FeatureScript script = null;
            // Ids are matched by exact, case-sensitive string equality, and each match creates a
            // new script instance on every call.
            if (scriptId == "016A03D401010001")
            {
                script = new DynadimFeature(commManager);
            }
            else if (scriptId == "016903D40101FFFF")
            {
                script = new DynadimOverrideHandler(commManager);
            }
            else if (scriptId == "016D03D401010000")
            {
                script = new DynadimSceneFeature(commManager);
            }
            else if (scriptId == "016C03D401010001")
            {
                script = new DynadimSceneFeature2(commManager);
            }
            // Any id not listed here falls through, so a null result means the id is not one of
            // these scripts.
            return script;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet.Dynadim; featureVersion is the
            // only value taken from the caller.
            return new DynadimmerViewModel(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DynadimmerScheduleMapper.ApplyDeviceProperties(properties, viewModel);
        }
    }

    public class DynadimScriptScene : IEquatable<DynadimScriptScene>, IComparable
    {
        public int Cct { get; set; }
        /// <summary>
        /// Only the constructors set this, so a scene's index cannot change after creation; the
        /// four-argument constructor leaves it at 0.
        /// </summary>
        public int SceneIndex { get; private set; }
        public int Fade { get; set; }
        public int DimLevel { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }

        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute, int index)
        {
            SceneIndex = index;
            this.Fade = fade;
            this.DimLevel = dimLevel;
            this.Hour = hour;
            this.Minute = minute;
        }

        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute)
        {
            SceneIndex = 0;
            this.Fade = fade;
            this.DimLevel = dimLevel;
            this.Hour = hour;
            this.Minute = minute;
        }

        /// <summary>
        /// Only this constructor sets Cct; the other two leave it at 0.
        /// </summary>
        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute, int cct, int index)
        {
            SceneIndex = index;
            this.Cct = cct;
            this.Fade = fade;
            this.DimLevel = dimLevel;
            this.Hour = hour;
            this.Minute = minute;
        }

        /// <summary>
        /// Cct is not compared, so two scenes that differ only in Cct are equal; a null other
        /// returns false.
        /// </summary>
        public bool Equals(DynadimScriptScene other)
        {
            if (Object.ReferenceEquals(other, null)) return false;

            return (Fade == other.Fade && DimLevel == other.DimLevel && Hour == other.Hour &&
                Minute == other.Minute && SceneIndex == other.SceneIndex);
        }

        /// <summary>
        /// Scenes are ordered by Hour, then Minute, and nothing else: 6:30 against 6:45 gives -1,
        /// while two 6:30 scenes give 0 whatever their index, fade or level.
        /// </summary>
        public int CompareTo(object obj)
        {
            // An argument that is not a scene throws InvalidCastException here, and null throws
            // when Hour is read.
            DynadimScriptScene otherScene = (DynadimScriptScene)obj;
            if (otherScene.Hour > this.Hour)
            {
                return -1;
            }
            else if (otherScene.Hour < this.Hour)
            {
                return 1;
            }
            else if (otherScene.Hour == this.Hour)
            {
                if (otherScene.Minute > this.Minute)
                {
                    return -1;
                }
                else if (otherScene.Minute < this.Minute)
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
