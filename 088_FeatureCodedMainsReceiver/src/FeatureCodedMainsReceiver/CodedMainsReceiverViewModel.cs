/*
 * Concrete view model whose Copy suppresses its own event handlers while the base copy runs, then
 * raises a single change notification.
 */
using System.CodeDom.Compiler;
using FeatureGenerics.ViewModel;

namespace FeatureCodedMainsReceiver
{
    /// <summary>
    /// Defines the <see cref="CodedMainsReceiverViewModel"/> class.
    /// </summary>
    public class CodedMainsReceiverViewModel : CodedMainsReceiverViewModelData
    {
        public CodedMainsReceiverViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default(int?)) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing first keeps the per-property changes made by base.Copy from triggering
            // handlers one by one.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
