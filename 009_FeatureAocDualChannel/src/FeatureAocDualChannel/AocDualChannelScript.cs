/*
 * Base class for the dual-channel feature's device scripts: it registers three result tables and
 * exposes public read and write entry points, while subclasses supply the device exchange and the
 * response handling. Each public method first clears the tables its operation will refill, then
 * passes a lambda to QueueAction tagged with a feature key, a read or write direction and the
 * node. Enabled calls use the Enabled table. Value calls share the Values key but reset both the
 * channel-count table and the channels table.
 */
using FeatureGenerics.Scripts;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayer;
using FeatureGenerics.ViewModel;

namespace FeatureAocDualChannel
{
	public abstract class AocDualChannelScript : FeatureScript
	{
		protected AocDualChannelScript( ICommunicationManager commManager ) : base( commManager )
		{
			// Each table is named and keyed by its FeatureSet constant; the channels table holds a
			// single int Current column per row.
			this.FeatureData.Add( FeatureSet.AocDualChannel.Enabled, new System.Data.DataTable( FeatureSet.AocDualChannel.Enabled ) { Columns = { { FeatureSet.AocDualChannel.Enabled, typeof( bool ) } } } );
			this.FeatureData.Add( FeatureSet.AocDualChannel.NumberOfActiveChannels, new System.Data.DataTable( FeatureSet.AocDualChannel.NumberOfActiveChannels ) { Columns = { { FeatureSet.AocDualChannel.NumberOfActiveChannels, typeof( int ) } } } );
			this.FeatureData.Add( FeatureSet.AocDualChannel.Channels, new System.Data.DataTable( FeatureSet.AocDualChannel.Channels ) { Columns = { { FeatureSet.AocDualChannel.Current, typeof( int ) } } } );
		}

		/// <summary>
		/// Implementations perform the device exchange, and this class invokes them only through
		/// the lambdas queued by the public methods below.
		/// </summary>
		protected abstract void ReadEnabledData( NetworkLayout.NetworkNode node );
		protected abstract void WriteEnabledData( bool enabled, NetworkLayout.NetworkNode node );
		protected abstract void ReadValuesData( NetworkLayout.NetworkNode node );
		protected abstract void WriteValuesData( byte[] values, NetworkLayout.NetworkNode node );

		public void ReadEnabled( NetworkLayout.NetworkNode node )
		{
			// Clearing before queuing means a reader of the table never sees results left over
			// from a previous request.
			this.FeatureData[ FeatureSet.AocDualChannel.Enabled ].Clear();
			this.QueueAction( () => this.ReadEnabledData( node ), FeatureSet.AocDualChannel.Enabled, ReadWriteStatus.Read, node );
		}

		public void WriteEnabled( bool enabled, NetworkLayout.NetworkNode node )
		{
			this.FeatureData[ FeatureSet.AocDualChannel.Enabled ].Clear();
			this.QueueAction( () => this.WriteEnabledData( enabled, node ), FeatureSet.AocDualChannel.Enabled, ReadWriteStatus.Write, node );
		}

		public void ReadValues( NetworkLayout.NetworkNode node )
		{
			this.FeatureData[ FeatureSet.AocDualChannel.NumberOfActiveChannels ].Clear();
			this.FeatureData[ FeatureSet.AocDualChannel.Channels ].Clear();
			// This is tagged with the Values key, which has no table of its own; the two tables
			// cleared above both belong to this one operation.
			this.QueueAction( () => this.ReadValuesData( node ), FeatureSet.AocDualChannel.Values, ReadWriteStatus.Read, node );
		}

		public void WriteValues( byte[] values, NetworkLayout.NetworkNode node )
		{
			this.FeatureData[ FeatureSet.AocDualChannel.NumberOfActiveChannels ].Clear();
			this.FeatureData[ FeatureSet.AocDualChannel.Channels ].Clear();
			this.QueueAction( () => this.WriteValuesData( values, node ), FeatureSet.AocDualChannel.Values, ReadWriteStatus.Write, node );
		}

		/// <summary>
		/// These are declared for subclasses to process incoming messages, and this class never
		/// calls them itself.
		/// </summary>
		protected abstract void HandleEnabledData( CommunicationMessage message );
		protected abstract void HandleValuesData( CommunicationMessage message );
	}
}
