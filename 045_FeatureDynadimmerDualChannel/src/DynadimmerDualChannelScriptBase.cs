/*
 * Sets up the in-memory cache for a two-channel dimmer feature and declares the operations that
 * subclasses must supply. The constructor builds one DataTable for each cached value. Each table
 * is named after its FeatureSet key and registered in FeatureData under that same key, so later
 * code looks tables up by key and adds rows in column order. Concrete subclasses implement the
 * abstract Apply methods, which act on a node, and the Process methods, which handle incoming
 * messages.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureGenerics.Scripts;
using FeatureDynadimmerDualChannel;

abstract partial class DynadimmerDualChannelScript : FeatureScript
{
    //This constant is used for commands where the value is directly sent to the control values.
    const int DIRECT_ARC_POWER_CONTROL = -1;


    /// <summary>
    /// Tables are created empty here and filled later by the row helpers. Their column order is the
    /// order in which row values must be passed to Rows.Add.
    /// </summary>
    protected DynadimmerDualChannelScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // A single int column; AddMinDimLevelRow appends one value per row.
        DataTable minDimLevelsTable = new DataTable(FeatureSet.DynadimmerDualChannel.MinDimLevel);
        minDimLevelsTable.Columns.Add(DatabaseStrings.ColumnIdentifier_MinDimLevel, typeof(int));

        DataTable timeBasedTable = new DataTable(FeatureSet.DynadimmerDualChannel.TimeBased);
        // The single column reuses the table key as its name, as do both count tables below.
        timeBasedTable.Columns.Add(FeatureSet.DynadimmerDualChannel.TimeBased, typeof(bool));

        // Scene rows are positional: dim level, fade, hour, minute, then a validity flag, matching
        // the argument order in AddChannelOneRows. Reordering these int columns would store values
        // in the wrong fields without any type error.
        DataTable scenesTable = new DataTable(FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
        scenesTable.Columns.Add(DatabaseStrings.ColumnIdentifier_DimLevel, typeof(int));
        scenesTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Fade, typeof(int));
        scenesTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Hour, typeof(int));
        scenesTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Minute, typeof(int));
        scenesTable.Columns.Add(DatabaseStrings.ColumnIdentifier_SceneLocationConfigurationValid, typeof(bool));

        // Channel two uses the same five-column layout, so the same scene type can fill either
        // table.
        DataTable sceneTwoTable = new DataTable(FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
        sceneTwoTable.Columns.Add(DatabaseStrings.ColumnIdentifier_DimLevel, typeof(int));
        sceneTwoTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Fade, typeof(int));
        sceneTwoTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Hour, typeof(int));
        sceneTwoTable.Columns.Add(DatabaseStrings.ColumnIdentifier_Minute, typeof(int));
        sceneTwoTable.Columns.Add(DatabaseStrings.ColumnIdentifier_SceneLocationConfigurationValid, typeof(bool));

        DataTable numberOfScenesTable = new DataTable(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes);
        numberOfScenesTable.Columns.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes, typeof(int));

        DataTable numberOfSScenesTable = new DataTable(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes);
        numberOfSScenesTable.Columns.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes, typeof(int));

        // Registration keys match the table names, so FeatureData[key].TableName equals key for
        // every table added here.
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.ChannelOneScenes, scenesTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, sceneTwoTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MinDimLevel, minDimLevelsTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.TimeBased, timeBasedTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes, numberOfScenesTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes, numberOfSScenesTable);
    }

    /// <summary>
    /// The list overloads take a whole scene set, and the single-scene overloads add an explicit
    /// scene number; both carry the scene limit through.
    /// </summary>
    public abstract void ApplyChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes);
    public abstract void ApplyChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes);
    public abstract void ApplyChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes);
    public abstract void ApplyChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes);
    protected abstract void ApplyMinDimLevel(NetworkNode node);
    protected abstract void ApplyMidnightLine(NetworkNode node);
    protected abstract void ApplyTimeBased(NetworkNode node);
    protected abstract void ApplyChannelOne(NetworkNode node, int maxNumberOfScenes);
    protected abstract void ApplyChannelTwo(NetworkNode node, int maxNumberOfScenes);
    protected abstract void ApplyMidnightLineValue(int midnightLine, NetworkNode node);
    protected abstract void ApplyTimeBasedMode(bool timeBased, NetworkNode node);
    /// <summary>
    /// Message handlers are split by kind: commands also receive the target node, status and
    /// feedback take only the message, and channel messages need the scene limit.
    /// </summary>
    protected abstract void ProcessCommandMessage(CommunicationMessage message, NetworkNode node);
    protected abstract void ProcessStatusMessage(CommunicationMessage message);
    protected abstract void ProcessFeedbackMessage(CommunicationMessage message);
    protected abstract void ProcessChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes);
    protected abstract void ProcessChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes);
}
