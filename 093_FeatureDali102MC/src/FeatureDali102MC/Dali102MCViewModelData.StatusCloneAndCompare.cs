using FeatureGenerics.ViewModel;
using System;
using System.Linq;

namespace FeatureDali102MC
{
    public partial class Dali102MCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Returns the status of all parameters of the viewmodels, that influences scene-handling (e.g ScenesValue at DALI card)
        /// </summary>
        public ParameterStatus SceneParameterStatus()
        {
            // Read-only parameters are skipped, so their status never makes the scene status
            // invalid. With no editable parameters the result is Valid.
            if (Parameters.Where(parameter => parameter.Value.IsReadOnly == false).Any(parameter => parameter.Value.Status != ParameterStatus.Valid))
                return ParameterStatus.Invalid;

            return ParameterStatus.Valid;
        }

        /// <summary>
        /// Returns Status text for all incorrect parameters
        /// </summary>
        /// <returns></returns>
        public string SceneStatusMessage()
        {
            // Messages are joined with no separator, so two faulty parameters give "Wrong A
            // parameterWrong B parameter". With no faulty editable parameter the result is an
            // empty string.
            return Parameters.Where(parameter => parameter.Value.IsReadOnly == false).Where(parameter => parameter.Value.Status != ParameterStatus.Valid)
                .Aggregate(string.Empty, (current, parameter) => current + $"Wrong {parameter.Key} parameter");
        }

        /// <summary>
        /// Returns a clone of current viewmodel
        /// </summary>
        public override object Clone()
        {
            return new Dali102MCViewModelData(this);
        }

        /// <summary>
        /// Copy all values from the incoming viewmodel (partial)
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // Only another Dali102MCViewModelData can be copied. Any other type, or null, throws
            // instead of copying part of it.
            var viewModel = model as Dali102MCViewModelData;
            if (viewModel == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali102MCViewModelData)));

            IsPartialWrite = viewModel.IsPartialWrite;

            // The change event is raised before base.Copy runs, so handlers see IsPartialWrite
            // already copied but the base values not yet copied.
            InvokeViewModelChanged();
            base.Copy(model);
        }


        /// <summary>
        /// Compare viewmodel from device for dali function
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            // A null or differently typed model is reported as unequal rather than throwing.
            var otherViewModel = other as Dali102MCViewModelData;

            // if other model is not right type, then dont compare and return false
            if (otherViewModel == null)
                return false;

            return EqualsWithParams(otherViewModel, compareEnable, compareConfiguration);
        }
    }
}
