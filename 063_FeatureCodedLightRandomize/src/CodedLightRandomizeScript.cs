/*
 * Base for this feature's scripts: QueueEnabledWrite passes QueueAction a call to the subclass's
 * EnableFeatureScript, tagged with the Enabled feature and ReadWriteStatus.NeedsReset for the
 * given node.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class CodedLightRandomizeScript : FeatureScript
{
    protected CodedLightRandomizeScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        QueueAction(() => EnableFeatureScript(enabled, node),
            FeatureSet.CodedLightRandomize.Enabled, ReadWriteStatus.NeedsReset, node);
    }

    protected abstract void EnableFeatureScript(bool enabled, NetworkNode node);
}
