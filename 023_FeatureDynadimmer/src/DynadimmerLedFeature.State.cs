using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using FeatureDynadimmer;
using Utility;

internal partial class DynadimmerLedFeature
{
    /// <summary>
    /// Scenes read so far and how many scene slots have answered; the last slot publishes them.
    /// </summary>
    private List<DynadimScriptScene> _scenes = new List<DynadimScriptScene>();
    private int _numberOfScenesRead;

    /// <summary>
    /// Adds the midnight line and override tables, which this script fills beside the base
    /// tables, under the names the LED data handler reads.
    /// </summary>
    public DynadimmerLedFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable midnightLineTable = new DataTable(FeatureSet.DynadimLed.MidnightLine);
        midnightLineTable.Columns.Add(FeatureSet.DynadimLed.MidnightLine, typeof(int));
        FeatureData.Add(FeatureSet.DynadimLed.MidnightLine, midnightLineTable);
        DataTable overrideTable = new DataTable(FeatureSet.DynadimLed.Override);
        overrideTable.Columns.Add(FeatureSet.DynadimLed.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, overrideTable);
    }

    /// <summary>
    /// Memory bank address of each scene slot. The addresses stand nowhere in the tree; every use
    /// comes after a hidden ConfigValues lookup, which ends the job first.
    /// </summary>
    private byte[] _sceneAddr => throw new NotSupportedException("DynadimmerLedFeature._sceneAddr");
}
