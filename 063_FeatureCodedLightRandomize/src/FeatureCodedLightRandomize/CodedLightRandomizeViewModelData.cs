/*
 * Holds this feature's data, which has only the enabled flag, since the parameter dictionary stays
 * empty; Clone builds a copy through the private constructor, and equality checks pass only for
 * the same type, delegating to EqualsWithParams.
 */
using FeatureGenerics.ViewModel;

namespace FeatureCodedLightRandomize
{
    public class CodedLightRandomizeViewModelData : FeatureViewModel
    {
        public CodedLightRandomizeViewModelData(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // New instances start enabled, set on the field directly.
            _enabled = true;
        }

        /// <summary>
        /// Rebuilds the identity fields from the source first, then copies the rest, so the clone
        /// also raises a change event.
        /// </summary>
        private CodedLightRandomizeViewModelData(CodedLightRandomizeViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            Copy(model);
        }

        public override object Clone()
        {
            return new CodedLightRandomizeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherVm = other as CodedLightRandomizeViewModelData;
            // A null or differently typed other yields false.
            if (otherVm != null)
            {
                return EqualsWithParams(otherVm, compareEnable, compareConfiguration);
            }
            return false;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(true);
        }

        public override void InitializeParameterDictionary()
        {
        }
    }
}
