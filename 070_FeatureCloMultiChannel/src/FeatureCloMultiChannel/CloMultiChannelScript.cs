/*
 * Defines the shared part of a multi-channel CLO feature script. It keeps its read results in
 * FeatureData tables and leaves the node traffic to subclasses, which reach it through queued
 * actions. The constructor registers one table for the enabled flag, one for the active-channel
 * count and six Time/Level tables, one per channel. Callers go through the Queue methods. These
 * empty the relevant tables before queuing a read, so each read starts from empty tables. They
 * also clean up and pad the scene lists before queuing a write. The abstract members carry out the
 * reading, writing and message handling for a node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureCloMultiChannel
{
    /// <summary>
    ///     Contains behaviors specific to the CloMultiChannel script.
    /// </summary>
    public abstract class CloMultiChannelScript : FeatureScript
    {
        /// <summary>
        /// Target length of each channel's scene list after padding in QueueWriteValues; a list
        /// that already holds 16 or more scenes gets nothing added.
        /// </summary>
        protected const int NUMBER_OF_SCENES = 16;

        protected CloMultiChannelScript( ICommunicationManager commManager ) : base( commManager )
        {
            #region Enabled

            var enabledTable = new DataTable( FeatureSet.CloMultiChannel.Enabled );

            enabledTable.Columns.Add( FeatureSet.CloMultiChannel.Enabled, typeof ( bool ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.Enabled, enabledTable );

            #endregion

            #region NumberOfActiveChannels

            var numberOfActiveChannelsTable = new DataTable( FeatureSet.CloMultiChannel.NumberOfActiveChannels );

            numberOfActiveChannelsTable.Columns.Add( FeatureSet.CloMultiChannel.NumberOfActiveChannels, typeof ( int ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.NumberOfActiveChannels, numberOfActiveChannelsTable );

            #endregion

            #region ChannelOneSettings

            // Channel tables are created without a table name, unlike the two above; each row
            // pairs one scene's time and level as bytes.
            var channelOneSettingsTable = new DataTable();

            channelOneSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelOneSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelOneSettings, channelOneSettingsTable );

            #endregion

            #region ChannelTwoSettings

            var channelTwoSettingsTable = new DataTable();

            channelTwoSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelTwoSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelTwoSettings, channelTwoSettingsTable );

            #endregion

            #region ChannelThreeSettings

            var channelThreeSettingsTable = new DataTable();

            channelThreeSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelThreeSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelThreeSettings, channelThreeSettingsTable );

            #endregion

            #region ChannelFourSettings

            var channelFourSettingsTable = new DataTable();

            channelFourSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelFourSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelFourSettings, channelFourSettingsTable );

            #endregion

            #region ChannelFiveSettings

            var channelFiveSettingsTable = new DataTable();

            channelFiveSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelFiveSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelFiveSettings, channelFiveSettingsTable );

            #endregion

            #region ChannelSixSettings

            var channelSixSettingsTable = new DataTable();

            channelSixSettingsTable.Columns.Add( Times.TIME, typeof ( byte ) );
            channelSixSettingsTable.Columns.Add( Levels.LEVEL, typeof ( byte ) );

            FeatureData.Add( FeatureSet.CloMultiChannel.ChannelSixSettings, channelSixSettingsTable );

            #endregion
        }

        /// <summary>
        /// Subclasses implement these; the Read and Write methods are invoked only through the
        /// actions queued below, never directly from this class.
        /// </summary>
        protected abstract void ReadEnabledData( NetworkNode node );

        protected abstract void ReadValuesData( NetworkNode node, int numberOfChannels );

        protected abstract void WriteEnabledData( bool enabled, NetworkNode node );

        protected abstract void WriteValuesData( int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node );

        protected abstract void HandleEnabledData( CommunicationMessage message );

        protected abstract void HandleValuesData( CommunicationMessage message );

        /// <summary>
        /// Empties the enabled table first, then queues the read; the queued action is registered
        /// under the FeatureSet.Clo.Enabled key, while results live under the
        /// CloMultiChannel.Enabled table.
        /// </summary>
        internal void QueueReadEnabled( NetworkNode node )
        {
            FeatureData[ FeatureSet.CloMultiChannel.Enabled ].Clear();

            QueueAction( () => ReadEnabledData( node ), FeatureSet.Clo.Enabled, ReadWriteStatus.Read, node );
        }

        internal void QueueWriteEnabled( bool enabled, NetworkNode node )
        {
            QueueAction( () => WriteEnabledData( enabled, node ), FeatureSet.Clo.Enabled, ReadWriteStatus.Write, node );
        }

        /// <summary>
        /// Clears the active-count table and all six channel tables regardless of numberOfChannels,
        /// so no table keeps rows from an earlier read.
        /// </summary>
        internal void QueueReadValues( NetworkNode node, int numberOfChannels )
        {
            FeatureData[ FeatureSet.CloMultiChannel.NumberOfActiveChannels ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelOneSettings ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelTwoSettings ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelThreeSettings ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelFourSettings ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelFiveSettings ].Clear();
            FeatureData[ FeatureSet.CloMultiChannel.ChannelSixSettings ].Clear();

            QueueAction( () => ReadValuesData( node, numberOfChannels ), FeatureSet.CloMultiChannel.Values, ReadWriteStatus.Read, node );
        }

        /// <summary>
        /// Each channel goes through duplicate removal and then padding before the write is queued;
        /// the lambda captures newChannels, so WriteValuesData receives the processed lists rather
        /// than the channels argument.
        /// </summary>
        internal void QueueWriteValues( int numberOfActiveChannels, List<List<CloScene>> channels, int numberOfChannels, NetworkNode node )
        {
            var newChannels = new List<List<CloScene>>();

            foreach ( var channel in channels )
            {
                var newChannel = CloUtility.RemoveDuplicateScenes( channel );

                PadScenes( newChannel );

                newChannels.Add( newChannel );
            }

            QueueAction( () => WriteValuesData( numberOfActiveChannels, newChannels, numberOfChannels, node ), FeatureSet.CloMultiChannel.Values, ReadWriteStatus.Write, node );
        }

        /// <summary>
        /// Repeats the last scene's time and dim level until the list holds NUMBER_OF_SCENES
        /// entries. For example, a channel left with 3 scenes after duplicate removal gets 13
        /// copies of its third scene, giving 16. Last() throws on an empty list, so every channel
        /// must keep at least one scene after duplicate removal.
        /// </summary>
        private void PadScenes( List<CloScene> scenes )
        {
            var existingScene = scenes.Last();

            while ( scenes.Count < NUMBER_OF_SCENES )
            {
                // A new CloScene is built for each slot, so padded entries are separate objects
                // from the last scene they copy.
                scenes.Add( new CloScene( existingScene.Time, existingScene.DimLevel ) );
            }
        }
    }
}
