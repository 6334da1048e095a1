using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// This class provides a base class from which a script presenter must be derived. It populates the feature data dictionary
/// and declares the abstract methods for the script presenter operations to be implemented in the derived class.
/// </summary>
internal abstract class ResetModulesValuesScript : FeatureScript
{
    #region Abstract methods
    /// <summary>
    /// Populates the internal data structures used in the Feature Data dictionary.
    /// </summary>
    protected ResetModulesValuesScript(ICommunicationManager commManager) : base(commManager)
    {
        // One table holds the lamp time in seconds as uint and the reset flag; the data handler
        // reads both from its first row.
        var values = new DataTable(FeatureSet.ResetModulesValuesCommand.Values);

        values.Columns.Add(FeatureSet.ResetModulesValuesCommand.SetLampUpTime, typeof(uint));
        values.Columns.Add(FeatureSet.ResetModulesValuesCommand.ResetEnabled, typeof(bool));

        FeatureData.Add(FeatureSet.ResetModulesValuesCommand.Values, values);
    }

    /// <summary>
    /// This code sends appropriate read data packets to communication layer to read data
    /// </summary>
    public void RequestRead(NetworkNode node)
    {
        // Old rows are cleared first, so a failed read leaves no stale values for the data
        // handler.
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Clear();

        // Queued rather than sent at once; the status tells the queue this is a read of the values
        // table.
        QueueAction(() => ExecuteReadNode(node), FeatureSet.ResetModulesValuesCommand.Values, ReadWriteStatus.ReadValues, node);
    }

    /// <summary>
    /// This code sends appropriate write data packets to communication layer to write data
    /// </summary>
    public void RequestWrite(byte[] values, NetworkNode node)
    {
        // Clearing before a write also drops the last read values, so they must be read again to
        // be seen.
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Clear();

        QueueAction(() => ExecuteWriteNode(values, node), FeatureSet.ResetModulesValuesCommand.Values, ReadWriteStatus.WriteValues, node);
    }

    /// <summary>
    /// Sends the read request for the given node.
    /// </summary>
    /// <param name="node"> The node to read from </param>
    protected abstract void ExecuteReadNode(NetworkNode node);

    /// <summary>
    /// Sends the write request with the given frame for the given node.
    /// </summary>
    /// <param name="values"> The frame to write </param>
    /// <param name="node"> The node to write to </param>
    protected abstract void ExecuteWriteNode(byte[] values, NetworkNode node);

    /// <summary>
    /// Processes response data packets received from communication layer 
    /// and feeds data received from device into the internal data structures maintained in the script class.
    /// </summary>
    /// <param name="message"> The received data packet </param>
    protected abstract void ProcessMessage(CommunicationMessage message);
    #endregion
}
