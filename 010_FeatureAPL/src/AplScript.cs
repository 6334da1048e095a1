using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;


/// <summary>
/// Defines the APL script, all communication messages and its corresponding
/// error definations are listed in devices feature architecture document.
/// </summary>
internal abstract class AplScript : FeatureScript
{
    /// <summary>
    /// Reads the configuration of the given node.
    /// </summary>
    /// <param name="node">The network node for which configuration has to be read.</param>
    protected abstract void ProcessNodeRead(NetworkNode node);

    /// <summary>
    /// Writes the configuration of the given node.
    /// </summary>
    /// <param name="value">The value to be written.</param>
    /// <param name="node">The network node for which configuration has to be written.</param>
    protected abstract void ProcessNodeWrite(int value, NetworkNode node);

    /// <summary>
    /// Handles the given communication message.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected abstract void HandleMessage(CommunicationMessage message);

    /// <summary>
    /// Initializes an instance of <see cref="AplScript"/>.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    protected AplScript(ICommunicationManager commManager)
        : base( commManager)
    {
        // Registers an empty one-column int table under the feature name. The data handler later
        // reads this table through GetData using that same key.
        DataTable featureData = new DataTable(FeatureSet.Apl.Value);

        featureData.Columns.Add(FeatureSet.Apl.Value, typeof(int));

        FeatureData.Add(FeatureSet.Apl.Value, featureData);
    }
 
    /// <summary>
    /// Reads the configuration manually.
    /// </summary>
    /// <param name="node">The network node for which configuration has to be read.</param>
    internal void RequestNodeRead(NetworkNode node)
    {
        // Old rows are dropped before queuing, so the next appended row is the only value for this
        // request.
        FeatureData[FeatureSet.Apl.Value].Clear();
        QueueAction(() => ProcessNodeRead(node), FeatureSet.Apl.Value, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Writes the configuration manually.
    /// </summary>
    /// <param name="APLValue">The value to be written.</param>
    /// <param name="node">The network node for which configuration has to be written.</param>
    internal void RequestNodeWrite(int APLValue, NetworkNode node)
    {
        // Negative values are rejected here, before anything is queued, matching the
        // zero-or-greater rule applied on saving.
        if (APLValue < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "APLValue", "0"));
        }

        FeatureData[FeatureSet.Apl.Value].Clear();

        // The value is captured by the lambda, so the value written is the one given at request
        // time, even if the model changes afterward.
        QueueAction(() => ProcessNodeWrite(APLValue,  node), FeatureSet.Apl.Value, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Adds a row with the given value to the feature data.
    /// </summary>
    /// <param name="APLValue">The value to be added.</param>
    protected void AppendValueRow(int APLValue)
    {
        // Callers should append one row per response. Readers take only row zero.
        FeatureData[FeatureSet.Apl.Value].Rows.Add(APLValue);
    }
}
