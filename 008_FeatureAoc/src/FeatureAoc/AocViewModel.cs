/*
 * AOC feature view model whose Copy takes the enabling mode, default mode and NTC warning flag
 * from another AocViewModelData.
 */
namespace FeatureAoc
{
    public sealed class AocViewModel : AocViewModelData
    {
        public AocViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events stay unsubscribed while values are copied and one change notification is
            // raised, then are subscribed again.
            UnsubscribeEvents();
            base.Copy(model);

            var m = model as AocViewModelData;
            if (m == null)
            {
                throw new System.ArgumentException("AocViewModel.Copy: incorrect viewModel type.");
            }

            EnablingMode = m.EnablingMode;
            DefaultMode = m.DefaultMode;
            ShowNtcOnLedSetWarning = m.ShowNtcOnLedSetWarning;
            base.InvokeViewModelChanged();

            SubscribeEvents();
        }
    }
}
