/*
 * Defines the view model for the startup fade time feature: one integer parameter stored in the
 * inherited Parameters dictionary under the ASTParameters.FadeTime key. The constructors build
 * that dictionary before touching AstValue, because AstValue looks up the dictionary entry on
 * every access. The sealed subclass unsubscribes events around Copy and re-subscribes afterwards.
 * Clone goes through a private copy constructor that rebuilds the dictionary and then copies state
 * from the source.
 */
using FeatureGenerics.ViewModel;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using Utility;
using FeatureGenerics.Scripts;
using FeatureGenerics;


namespace FeatureStartFadeUpTime
{
    public sealed class AdjustableStartupTimeViewModel : AdjustableStartupTimeViewModelData
    {
        public AdjustableStartupTimeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribes only after the base constructors have built the parameter dictionary and
            // set its limits.
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing first means that changes made during the copy are not handled by this
            // instance's own handlers.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
     }
     public class AdjustableStartupTimeViewModelData : FeatureViewModel
    {
        public AdjustableStartupTimeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must run before AstValue is used, because AstValue reads the dictionary entry and
            // would return null without it.
            InitializeParameterDictionary();
            AstValue.Min = 0;
            AstValue.Max = ConstantProvider.kz(1);
            AstValue.Value = 0;
        }
        

        private AdjustableStartupTimeViewModelData(AdjustableStartupTimeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // This calls FeatureViewModel.Copy directly, not the override below, so no
            // InvokeViewModelChanged is raised while cloning.
            base.Copy(model);
        }

        /// <summary>
        /// Returns null if the entry is not a Parameter&lt;int&gt;. The setter ignores assignments,
        /// so callers change Min, Max and Value on the returned object.
        /// </summary>
        public Parameter<int> AstValue
        {
            get { return Parameters[ASTParameters.FadeTime] as Parameter<int>; }
            set { }
        }

        public int AstUnit { get; set; }
        /// <summary>
        /// Returns an AdjustableStartupTimeViewModelData even when called on the sealed subclass.
        /// </summary>
        public override object Clone()
        {
            return new AdjustableStartupTimeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            AdjustableStartupTimeViewModelData otherViewModel = other as AdjustableStartupTimeViewModelData;

            // A model of any other type never compares equal. Matching types defer to the
            // parameter-wise comparison.
            if (otherViewModel == null)
            {
                return false;
            }
            else
            {
                return base.EqualsWithParams(other, compareEnable, compareConfiguration);
            }
        }
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }
        /// <summary>
        /// Unit is chosen from AstUnit at the moment the dictionary is built. For example, AstUnit
        /// 0 gives milliseconds and any other value gives seconds. During construction AstUnit is
        /// still 0, so a later AstUnit change does not affect Unit unless this method runs again.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
           {
               {
                   ASTParameters.FadeTime,
                   new Parameter<int>(ASTParameters.FadeTime, Strings.LocalizedString, true, (ulong)ConstantProvider.kz(3), false)
                   {
                       Unit = AstUnit == 0 ? FeatureGenericStrings.ViewModel_MilliSeconds : FeatureGenericStrings.ViewModel_Seconds
                    }
               }
            };
        }
    }
     public static class ASTParameters
    {
        /// <summary>
        /// The key is fetched from ResourceLoader on every access, so each call returns the current
        /// lookup result.
        /// </summary>
        public static string FadeTime { get { return ResourceLoader.LookupString(36484); } }
    }
}
