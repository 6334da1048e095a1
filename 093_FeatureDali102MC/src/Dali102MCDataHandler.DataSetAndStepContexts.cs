/*
 * Turns the view model's per-channel lighting settings into a DataSet. The channel tables are
 * keyed by the same FeatureSet constants that the two channel-check helpers look for in a
 * FeatureData's ItemData. BuildDataSet always builds tables for channels one to three and adds a
 * fourth only for feature version 4. ReadContext and WriteContext wrap a script and this handler
 * so that each read or write step is a parameterless call, and the caller must fill their public
 * fields before any step runs.
 */
using FeatureDali102MC;
using FeatureGenerics.DataHandler;
using System.Data;
using System.Linq;
using Utility;

partial class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// True only when ItemData has a key for each of the three channel table names BuildDataSet
    /// uses. All stops at the first missing key, so a set holding channels one, two and four but
    /// not three returns false. An extra fourth channel does not change the answer.
    /// </summary>
    private static bool HasChannelsOneToThree(FeatureData data)
    {
        return new[] {FeatureSet.Dali102MC.ChannelOneSettings_MC,
        FeatureSet.Dali102MC.ChannelTwoSettings_MC,
        FeatureSet.Dali102MC.ChannelThreeSettings_MC,
        }.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// The four-channel form of the check above. A set built by BuildDataSet for any feature
    /// version other than 4 has no ChannelFourSettings_MC table, so it passes the three-channel
    /// check but returns false here.
    /// </summary>
    private static bool HasChannelsOneToFour(FeatureData data)
    {
        return new[] {FeatureSet.Dali102MC.ChannelOneSettings_MC,
        FeatureSet.Dali102MC.ChannelTwoSettings_MC,
        FeatureSet.Dali102MC.ChannelThreeSettings_MC,
        FeatureSet.Dali102MC.ChannelFourSettings_MC,
        }.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Builds one table per channel, each with exactly one row and the same 27 columns: ten byte
    /// settings, the ushort GearGroups and sixteen byte scenes (0 to 15). Only the column-name
    /// suffix and the model members read differ between channels. The row values come from
    /// ModelData on the handler.
    /// </summary>
    private DataSet BuildDataSet(Dali102MCViewModelData model)
    {
        // The new DataSet is returned to the caller with three or four tables added in channel
        // order, so channel one is always at index 0.
        var dataSet = new DataSet();
        // The table name is the channel constant, which is the key the HasChannels helpers test
        // for.
        DataTable channelOneTable = new DataTable(FeatureSet.Dali102MC.ChannelOneSettings_MC);
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_1, typeof(byte));
        // GearGroups is the only 16-bit column in each table, so it holds values up to 65535,
        // while every other column stops at 255.
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_1, typeof(ushort));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_1, typeof(byte));
        // Rows.Add assigns values by position, so this argument list must follow the column order
        // above exactly. Moving a column without moving its value writes that value under the
        // wrong name. A value that can't be converted to its column's type makes the add throw.
        channelOneTable.Rows.Add(
        ModelData.PowerOnLevel.Value,
        ModelData.SystemFailureLevel.Value,
        ModelData.MinLevel.Value,
        ModelData.MaxLevel.Value,
        ModelData.FadeRate.Value,
        ModelData.FadeTime.Value,
        ModelData.ExtendedFadeTimeBase.Value,
        ModelData.ExtendedFadeTimeMultiplier.Value,
        ModelData.ShortAddress.Value,
        ModelData.OperatingMode.Value,
        ModelData.GearGroups.Value,
        ModelData.Scene0.Value, ModelData.Scene1.Value,
        ModelData.Scene2.Value, ModelData.Scene3.Value, ModelData.Scene4.Value,
        ModelData.Scene5.Value, ModelData.Scene6.Value, ModelData.Scene7.Value,
        ModelData.Scene8.Value, ModelData.Scene9.Value, ModelData.Scene10.Value,
        ModelData.Scene11.Value, ModelData.Scene12.Value, ModelData.Scene13.Value,
        ModelData.Scene14.Value, ModelData.Scene15.Value);
        // Channel one's table is added before the others, giving it the first index in the set.
        dataSet.Tables.Add(channelOneTable);

        // Same layout as channel one, with every column name taking the _MC_2 suffix.
        DataTable channelTwoTable = new DataTable(FeatureSet.Dali102MC.ChannelTwoSettings_MC);
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_2, typeof(ushort));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_2, typeof(byte));
        // Positional like channel one. These are the model's channel-two members, and their
        // argument order must match the _MC_2 columns above.
        channelTwoTable.Rows.Add(
        ModelData.PowerOnLevel_MC_2.Value,
        ModelData.SystemFailureLevel_2.Value,
        ModelData.MinLevel_2.Value,
        ModelData.MaxLevel_2.Value,
        ModelData.FadeRate_2.Value,
        ModelData.FadeTime_2.Value,
        ModelData.ExtendedFadeTimeBase_2.Value,
        ModelData.ExtendedFadeTimeMultiplier_2.Value,
        ModelData.ShortAddress_2.Value,
        ModelData.OperatingMode_2.Value,
        ModelData.GearGroups2.Value,
        ModelData.Scene0_2.Value,
        ModelData.Scene1_2.Value, ModelData.Scene2_2.Value,
        ModelData.Scene3_2.Value, ModelData.Scene4_2.Value, ModelData.Scene5_2.Value,
        ModelData.Scene6_2.Value, ModelData.Scene7_2.Value, ModelData.Scene8_2.Value,
        ModelData.Scene9_2.Value, ModelData.Scene10_2.Value, ModelData.Scene11_2.Value,
        ModelData.Scene12_2.Value, ModelData.Scene13_2.Value,
        ModelData.Scene14_2.Value, ModelData.Scene15_2.Value);
        // Channel two's table is added after channel one's and before channel three's.
        dataSet.Tables.Add(channelTwoTable);

        // Same layout again, with _MC_3 column names.
        DataTable channelThreeTable = new DataTable(FeatureSet.Dali102MC.ChannelThreeSettings_MC);
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_3, typeof(ushort));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_3, typeof(byte));
        // Positional like the earlier rows. The channel-three model members must keep the column
        // order.
        channelThreeTable.Rows.Add(
        ModelData.PowerOnLevel_MC_3.Value,
        ModelData.SystemFailureLevel_3.Value,
        ModelData.MinLevel_3.Value,
        ModelData.MaxLevel_3.Value,
        ModelData.FadeRate_3.Value,
        ModelData.FadeTime_3.Value,
        ModelData.ExtendedFadeTimeBase_3.Value,
        ModelData.ExtendedFadeTimeMultiplier_3.Value,
        ModelData.ShortAddress_3.Value,
        ModelData.OperatingMode_3.Value,
        ModelData.GearGroups3.Value,
        ModelData.Scene0_3.Value, ModelData.Scene1_3.Value,
        ModelData.Scene2_3.Value, ModelData.Scene3_3.Value, ModelData.Scene4_3.Value,
        ModelData.Scene5_3.Value, ModelData.Scene6_3.Value, ModelData.Scene7_3.Value,
        ModelData.Scene8_3.Value, ModelData.Scene9_3.Value, ModelData.Scene10_3.Value,
        ModelData.Scene11_3.Value, ModelData.Scene12_3.Value, ModelData.Scene13_3.Value,
        ModelData.Scene14_3.Value, ModelData.Scene15_3.Value);
        // With this add the set has its three fixed tables. Everything after depends on the
        // feature version.
        dataSet.Tables.Add(channelThreeTable);

        // Only a FeatureVersion of exactly 4 adds the fourth table. A version of 3 or 5, for
        // example, returns a three-table set that HasChannelsOneToFour would reject.
        if (base.Model.FeatureVersion == 4)
        {
            // Same 27-column layout with _MC_4 names, built only inside this branch.
            DataTable channelFourTable = new DataTable(FeatureSet.Dali102MC.ChannelFourSettings_MC);
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_4, typeof(ushort));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_4, typeof(byte));
            channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_4, typeof(byte));
            // Positional like the other channels. The channel-four model members are read only
            // when the version check passed.
            channelFourTable.Rows.Add(
            ModelData.PowerOnLevel_MC_4.Value,
            ModelData.SystemFailureLevel_4.Value,
            ModelData.MinLevel_4.Value,
            ModelData.MaxLevel_4.Value,
            ModelData.FadeRate_4.Value,
            ModelData.FadeTime_4.Value,
            ModelData.ExtendedFadeTimeBase_4.Value,
            ModelData.ExtendedFadeTimeMultiplier_4.Value,
            ModelData.ShortAddress_4.Value,
            ModelData.OperatingMode_4.Value,
            ModelData.GearGroups4.Value,
            ModelData.Scene0_4.Value, ModelData.Scene1_4.Value,
            ModelData.Scene2_4.Value, ModelData.Scene3_4.Value, ModelData.Scene4_4.Value,
            ModelData.Scene5_4.Value, ModelData.Scene6_4.Value, ModelData.Scene7_4.Value,
            ModelData.Scene8_4.Value, ModelData.Scene9_4.Value, ModelData.Scene10_4.Value,
            ModelData.Scene11_4.Value, ModelData.Scene12_4.Value, ModelData.Scene13_4.Value,
            ModelData.Scene14_4.Value, ModelData.Scene15_4.Value);
            // Adding channel four last keeps the table order equal to the channel number minus
            // one.
            dataSet.Tables.Add(channelFourTable);
        }
        // The set has three tables for any version other than 4 and four tables for version 4, and
        // each table holds exactly one row.
        return dataSet;
    }

    /// <summary>
    /// Carries the script and handler a read run needs, so each step can be passed around as a
    /// parameterless method. Both fields are dereferenced inside every step, so a step run before
    /// they are set throws NullReferenceException.
    /// </summary>
    private sealed class ReadContext
    {
        /// <summary>
        /// All four read steps use this one script instance.
        /// </summary>
        public FeatureScriptBase script;
        /// <summary>
        /// Supplies ReadNode to every step. It is read when the step runs, not when the context is
        /// built.
        /// </summary>
        public Dali102MCDataHandler Handler;

        /// <summary>
        /// Asks the script to read channel one and hands it the handler's ReadNode.
        /// </summary>
        internal void RunReadStepOne()
        {
            script.ReadChannelOne(Handler.ReadNode);
        }

        /// <summary>
        /// Same call for channel two. The steps share no state, so each can run alone.
        /// </summary>
        internal void RunReadStepTwo()
        {
            script.ReadChannelTwo(Handler.ReadNode);
        }

        /// <summary>
        /// Same call for channel three.
        /// </summary>
        internal void RunReadStepThree()
        {
            script.ReadChannelThree(Handler.ReadNode);
        }

        /// <summary>
        /// Nothing here checks FeatureVersion. A run that includes this step asks the script for
        /// channel four whether or not BuildDataSet would produce a fourth table.
        /// </summary>
        internal void RunReadStepFour()
        {
            script.ReadChannelFour(Handler.ReadNode);
        }
    }

    /// <summary>
    /// Holds the script, the handler and four byte buffers for a write run. Each step passes one
    /// buffer together with Handler.WriteNode to one script write call. The caller assigns the
    /// public fields, and the steps neither copy nor check the buffers before passing them on.
    /// </summary>
    private sealed class WriteContext
    {
        /// <summary>
        /// All four write steps use this one script instance, so their calls reach the same script.
        /// </summary>
        public FeatureScriptBase daliScript;
        public byte[] channelOneData;
        /// <summary>
        /// Handler is dereferenced in every step to get WriteNode, so it must be assigned before
        /// the first step runs.
        /// </summary>
        public Dali102MCDataHandler Handler;
        public byte[] channelTwoData;
        public byte[] channelThreeData;
        public byte[] channelFourData;

        /// <summary>
        /// Sends the buffer in channelOneData to the channel-two write. channelOneData must be filled before this step
        /// runs.
        /// </summary>
        internal void RunWriteStepOne()
        {
            // WriteNode is fetched from Handler at call time, so reassigning Handler between steps
            // changes which handler's WriteNode later steps pass.
            daliScript.WriteChannelTwo(channelOneData, Handler.WriteNode);
        }

        /// <summary>
        /// Sends the buffer in channelTwoData to the channel-three write.
        /// </summary>
        internal void RunWriteStepTwo()
        {
            // The buffer is passed as the same array reference held in the field, so changes made
            // to it before this step runs are what gets sent.
            daliScript.WriteChannelThree(channelTwoData, Handler.WriteNode);
        }

        /// <summary>
        /// Sends the buffer in channelThreeData to the channel-four write. This step belongs only in a run for
        /// a four-channel unit.
        /// </summary>
        internal void RunWriteStepThree()
        {
            // Like the other steps, this does no version check of its own. Leaving it out of
            // three-channel runs is up to whoever assembles the steps.
            daliScript.WriteChannelFour(channelThreeData, Handler.WriteNode);
        }

        /// <summary>
        /// Sends the buffer in channelFourData to the channel-one write.
        /// </summary>
        internal void RunWriteStepFour()
        {
            // Every step passes its buffer as is, so whatever is in channelFourData when this step
            // runs is what reaches the script.
            daliScript.WriteChannelOne(channelFourData, Handler.WriteNode);
        }
    }
}
