using FeaturesHandler.DataHandler;
using FeatureGenerics;
using FeatureGenerics.DataHandler;

namespace FeaturesHandler
{
    public partial class FeatureDataHandlerFacade
    {
        /// <summary>
        /// Loads a feature of a file into the view model of the handler of that feature (for a
        /// facade of one feature, that feature's handler), as far as the privileges allow loading.
        /// False when no file handler takes the data, it cannot be loaded, or, with validate, the
        /// loaded model is not valid; the view model then keeps its values.
        /// </summary>
        public bool SetFeatureData(FeatureData featureData, bool validate)
        {
            var index = _fileHandlers.Count == 1 ? 0 : _fileHandlers.FindIndex(f => f != null && f.FeatureId == featureData.FeatureId);
            if (index < 0 || _fileHandlers[index] == null)
            {
                return false;
            }

            var scriptHandler = _scriptHandlers[index];
            var model = _fileHandlers[index].SetFeatureData(featureData, scriptHandler.PrivilegesAllowLoadingEnabled(), scriptHandler.PrivilegesAllowLoadingConfiguration());
            if (model == null || validate && !model.IsValid)
            {
                return false;
            }

            scriptHandler.Model.Copy(model);
            return true;
        }

        /// <summary>
        /// Compares what a handler read back with what was written to it (or shown, for a plain
        /// verify) and ends the verify with VerifyDone.
        /// </summary>
        private void HandlerVerifying(ResultEventArgs resultEventArgs)
        {
            _state = FeatureDataHandlerState.Other;

            var index = _scriptHandlers.FindIndex(s => s.FeatureId == resultEventArgs.FeatureName);
            var first = index < 0 ? 0 : index;
            var count = index < 0 ? _scriptHandlers.Count : 1;
            var differing = _scriptHandlers.GetRange(first, count)
                .FindAll(s => !_writtenViewModels[_scriptHandlers.IndexOf(s)].EqualsViewModelFromDevice(s.Model, true, true));

            if (differing.Count > 0)
            {
                resultEventArgs.Success = Success.False;
                resultEventArgs.Message = string.Format(DataHandlerStrings.VERIFY_DATA_DIFFERS,
                    string.Join(DataHandlerStrings.MULTIPLE_FEATURE_IDIENTIFIER_SEPARATOR, differing.ConvertAll(s => s.FeatureLongName)));
            }
            else
            {
                resultEventArgs.Success = Success.True;
            }

            HandlerVerifyDone(resultEventArgs);
        }
    }
}
