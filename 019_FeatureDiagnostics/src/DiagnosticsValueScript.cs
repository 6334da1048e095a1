/*
 * Base for scripts that rebuild a per-node list of diagnostics values: RefreshValues empties the
 * shared list, then the subclass's RefreshNode refills it for one node.
 */
using System.Collections.Generic;
using CommLayer;
using FeatureDiagnostics;
using FeatureGenerics.Scripts;
using NetworkLayout;

internal abstract class DiagnosticsValueScript : FeatureScript
{
    private IList<DiagnosticsValue> _values;

    protected DiagnosticsValueScript(ICommunicationManager commManager)
        : base(commManager)
    {
        DiagnosticsValues = new List<DiagnosticsValue>();
    }

    protected IList<DiagnosticsValue> DiagnosticsValues
    {
        get { return _values; }
        set { _values = value; }
    }

    /// <summary>
    /// Returns a new list, so callers can keep or enumerate it while a later refresh clears the
    /// shared one.
    /// </summary>
    internal IList<DiagnosticsValue> GetValuesCopy()
    {
        var retVal = new List<DiagnosticsValue>(DiagnosticsValues.Count);
        retVal.AddRange(DiagnosticsValues);
        return retVal;
    }

    internal void RefreshValues(NetworkNode node)
    {
        DiagnosticsValues.Clear();
        RefreshNode(node);
    }

    protected abstract void RefreshNode(NetworkNode node);
}
