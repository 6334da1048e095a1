/*
 * Base for LumiStep scripts that keep the feature's state in two DataTables: an enabled flag and a
 * list of dim scenes. The internal entry points clear the matching table and then queue a read or
 * write action for one node, or apply dimming directly. Derived classes supply those node actions.
 * The protected helpers convert between Dynadimmer scenes, which use clock hours, and rows that
 * hold a dim period counted back from 6:00.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal abstract class LumiStepScript : FeatureGenerics.Scripts.FeatureScript
{
    protected const int DEFAULT_HOUR_AFTER_MIDPOINT = 6;
    protected const int HOURS_IN_A_DAY = 24;
    protected const int DEFAULT_DIM_LEVEL = 100;

    protected LumiStepScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new System.Data.DataTable(FeatureSet.LumiStep.Enabled);
        enabledTable.Columns.Add(FeatureSet.LumiStep.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.LumiStep.Enabled, enabledTable);

        // Rows.Add in FillSceneRows passes its values by position, so these columns must stay in
        // the order period, level, enable flag.
        var scenesTable = new System.Data.DataTable(FeatureSet.LumiStep.Scenes);
        scenesTable.Columns.Add(FeatureSet.LumiStep.DimPeriod, typeof(int));
        scenesTable.Columns.Add(FeatureSet.LumiStep.DimLevel, typeof(int));
        scenesTable.Columns.Add(Common.Enables, typeof(bool));
        FeatureData.Add(FeatureSet.LumiStep.Scenes, scenesTable);
    }

    protected abstract void ApplyNodeState(NetworkNode node);

    protected abstract void ApplyNodeScenes(NetworkNode node);

    protected abstract void ApplyNodeEnabled(bool enabled, NetworkNode node);

    protected abstract void ApplyDimming(int dimPeriod, int dimLevel, NetworkNode node);

    /// <summary>
    /// Both refresh paths clear the cached rows first, so the queued action fills the table from
    /// scratch.
    /// </summary>
    internal void ResetNodeEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Clear();
        QueueAction(() => ApplyNodeState(node),
                    FeatureSet.LumiStep.Enabled,
                    ReadWriteStatus.Read,
                    node);
    }

    internal void RefreshSceneNode(NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Scenes].Clear();
        QueueAction(() => ApplyNodeScenes(node),
                    FeatureSet.LumiStep.Scenes,
                    ReadWriteStatus.Read,
                    node);
    }

    internal void RefreshNodeEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Rows.Clear();
        QueueAction(() => ApplyNodeEnabled(enabled, node),
                    FeatureSet.LumiStep.Enabled,
                    ReadWriteStatus.Write,
                    node);
    }

    /// <summary>
    /// Unlike the other entry points, this calls ApplyDimming right away instead of queuing it.
    /// </summary>
    internal void ReapplyDimming(int dimPeriod, int dimLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.LumiStep.Scenes].Rows.Clear();
        ApplyDimming(dimPeriod, dimLevel, node);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.LumiStep.Enabled].Rows.Add(enabled);
    }

    protected void FillSceneRows(List<DynadimScriptScene> lumistepScenes, bool configurationValid)
    {
        var allScenes = lumistepScenes.OrderBy(x => x.Hour)
                                      .ThenBy(x => x.Minute)
                                      .ToList();
        // False on an empty list, because there is no first scene to check.
        var isNightFade = configurationValid &&
                          allScenes.Count > 0 &&
                          (allScenes.First().SceneIndex == 0);
        // Once a scene with a fade or a nonzero minute is seen, later rows get false, while rows
        // added before it keep the earlier value.
        foreach (var scene in allScenes)
        {
            if (scene.Fade != 0 ||
                scene.Minute != 0)
            {
                isNightFade = false;
            }

            // This is the fixed 6:00 full-level scene that BuildDynadimScenes always appends, so
            // it produces no row.
            if (scene.Hour == DEFAULT_HOUR_AFTER_MIDPOINT && scene.DimLevel == DEFAULT_DIM_LEVEL)
            {
                continue;
            }

            // Adding 24 before the modulo keeps the result non-negative, for example a scene at
            // hour 22 gives (6 - 22 + 24) % 24 = 8, and hour 0 gives 6.
            var dimPeriod = (DEFAULT_HOUR_AFTER_MIDPOINT - scene.Hour + HOURS_IN_A_DAY) % HOURS_IN_A_DAY;
            FeatureData[FeatureSet.LumiStep.Scenes].Rows.Add(
                dimPeriod,
                scene.DimLevel,
                isNightFade);
        }
    }

    protected List<DynadimScriptScene> BuildDynadimScenes(int dimPeriod, int dimLevel)
    {
        // This reverses the period formula, for example a dimPeriod of 8 gives 24 - 2 = 22, and a
        // dimPeriod of 6 gives 24, which becomes 0.
        var startHour = HOURS_IN_A_DAY - (dimPeriod - DEFAULT_HOUR_AFTER_MIDPOINT);
        if (startHour == HOURS_IN_A_DAY)
        {
            startHour = 0;
        }

        return new List<DynadimScriptScene>()
        {
            new DynadimScriptScene(0, dimLevel, startHour, 0),
            new DynadimScriptScene(0, DEFAULT_DIM_LEVEL, DEFAULT_HOUR_AFTER_MIDPOINT, 0),
        };
    }
}
