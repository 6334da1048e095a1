using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLcu2071
{
    /// <summary>
    /// The four scene settings (red, purple, green, yellow); each is stored in a nibble on the
    /// device, so each ranges from 0 to 15.
    /// </summary>
    public class Lcu2071ViewModelData : FeatureViewModel
    {
        private const byte MAX_SCENE_SETTING = 0x0F;

        public Lcu2071ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            foreach (Parameter parameter in Parameters.Values)
            {
                ((Parameter<byte>)parameter).Max = MAX_SCENE_SETTING;
            }
        }

        private Lcu2071ViewModelData(Lcu2071ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<byte> RedSceneSettings => (Parameter<byte>)Parameters[FeatureSet.Lcu2071.RedSceneSettings];

        public Parameter<byte> PurpleSceneSettings => (Parameter<byte>)Parameters[FeatureSet.Lcu2071.PurpleSceneSettings];

        public Parameter<byte> GreenSceneSettings => (Parameter<byte>)Parameters[FeatureSet.Lcu2071.GreenSceneSettings];

        public Parameter<byte> YellowSceneSettings => (Parameter<byte>)Parameters[FeatureSet.Lcu2071.YellowSceneSettings];

        public override object Clone()
        {
            return new Lcu2071ViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is Lcu2071ViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Lcu2071.RedSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.RedSceneSettings, FeatureSet.Lcu2071.GetRedSceneSettingsDisplayLongName()) },
                { FeatureSet.Lcu2071.PurpleSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.PurpleSceneSettings, FeatureSet.Lcu2071.GetPurpleSceneSettingsDisplayLongName()) },
                { FeatureSet.Lcu2071.GreenSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.GreenSceneSettings, FeatureSet.Lcu2071.GetGreenSceneSettingsDisplayLongName()) },
                { FeatureSet.Lcu2071.YellowSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.YellowSceneSettings, FeatureSet.Lcu2071.GetYellowSceneSettingsDisplayLongName()) }
            };
        }
    }
}
