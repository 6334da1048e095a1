using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureMtpIndoor.Lite
{
    /// <summary>
    /// View model data of MTP Lite: the feature has only its enabled flag.
    /// </summary>
    public class MTPLiteViewModelData : FeatureViewModel
    {
        public MTPLiteViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = true;
            InitializeParameterDictionary();
        }

        /// <summary>
        /// Copy constructor used by Clone.
        /// </summary>
        private MTPLiteViewModelData(MTPLiteViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            HasEnabled = model.HasEnabled;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new MTPLiteViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is MTPLiteViewModelData))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MTPLiteViewModelData)));
            }

            base.Copy(model);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as MTPLiteViewModelData;
            return otherModel != null && EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>();
        }
    }
}
