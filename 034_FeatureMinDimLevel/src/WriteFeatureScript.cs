/// <summary>
/// The script the plug-in serves for writing the minimum dim level; it writes as
/// <see cref="MinDimLevelScript2"/> does.
/// </summary>
internal class WriteFeatureScript : MinDimLevelScript2
{
    internal WriteFeatureScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
}
