using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureWelvilor
{
	public class WelvilorScriptV1 : WelvilorScript
	{
		/// <summary>
		/// Each flag and password lives in its own memory bank at offset 4.
		/// </summary>
		private const ushort ENABLED_MB = 0x2b00;
		private const ushort PWD_MB = 0x2c00;

		private const byte PWD_ADDRESS = 0x04;
		private const byte ENABLED_ADDR = 0x04;

		/// <summary>
		/// Holds the last requested enabled value, not what the sign reports; it starts false, so
		/// password writes are skipped until WriteEnabled(true) has run.
		/// </summary>
		private bool _bufferedEnabledData;
		
		public WelvilorScriptV1( ICommunicationManager commManager )
			: base( commManager )
		{
			var enabledTable = new DataTable( FeatureSet.Welvilor.Enabled );
			enabledTable.Columns.Add( FeatureSet.Welvilor.Enabled, typeof( bool ) );
			FeatureData.Add( FeatureSet.Welvilor.Enabled, enabledTable );
		} //constructor

		/// <summary>
		/// Gets the memory bank addresses that this feature uses for all of its reads and writes.
		/// </summary>
		/// <returns>The memory bank addresses that this feature uses for all of its reads and writes.</returns>
		public override List<ushort> UsedMemoryBanks()
		{
			// Both banks this script unlocks and writes are listed so they can be reported as used
			// by this feature.
			return new List<ushort> { ENABLED_MB, PWD_MB };
		}

		/// <summary>
		/// Reads the setting that determines if WELVILOR access is 
		/// enabled on a given sign.
		/// </summary>
		/// <param name="node">Sign to get WELVILOR enable setting from.</param>
		public void ReadEnabled( NetworkNode node )
		{
			FeatureData[FeatureSet.Welvilor.Enabled].Clear();
			QueueAction( () => ReadEnabledData( node ), FeatureSet.Welvilor.Enabled, ReadWriteStatus.Read, node );
		}

		/// <summary>
		/// Writes the setting that determines if WELVILOR access is enabled
		/// on the given sign.  This method simply queues the write to execute.  The write will be executed
		/// after the currently queued Feature operation is executed.
		/// </summary>
		/// <param name="enabled">True to allow remote WELVILOR commands.  False to enforce
		/// local access.</param>
		/// <param name="node">Sign to write enabled setting to.</param>
		/// <param name="allowConfigurationWrite">When true, the flag is written as disabled and the password is cleared;
		/// the requested value is still remembered for password writes.</param>
		public void WriteEnabled( bool enabled, NetworkNode node, bool allowConfigurationWrite )
		{
			FeatureData[FeatureSet.Welvilor.Enabled].Clear();
			QueueAction( () => WriteEnabledData( enabled, node, allowConfigurationWrite ), FeatureSet.Welvilor.Enabled, ReadWriteStatus.Write, node );
		}

		protected override void ReadPasswordData( NetworkNode node )
		{
			// Must unlock the memory bank before reading.
			UnlockMemoryBank( PWD_MB, node );

			//Read the password.
			ReadMemoryBank( PWD_MB, PWD_ADDRESS, (byte) 4, HandlePasswordData, node );

			// Finalize.
			LockMemoryBank( PWD_MB, node );
		}

		protected override void WritePasswordData( byte[] password, NetworkNode node, bool allowEnabledWrite )
		{
			// The password is only written once WELVILOR has been enabled.
			if( !_bufferedEnabledData )
			{
				// The write is dropped silently with no exception, and the cached password table
				// stays empty.
				return;
			}

			WritePasswordValues( password, node, PWD_MB, PWD_ADDRESS );

			if( allowEnabledWrite )
			{
				// The flag is written only after the password, so access is never enabled before
				// the password is in place.
				WriteEnabledValues( true, node );
			}
		}

		protected override void HandlePasswordData( CommunicationMessage message )
		{
			// Reverse the received byte order.
			var bytes = new byte[4];
			// With the reverse below on little-endian hosts, the net effect is reading the wire
			// bytes in order; bytes 01 02 03 04 give 0x04030201 there.
			bytes[0] = message.Data[3];
			bytes[1] = message.Data[2];
			bytes[2] = message.Data[1];
			bytes[3] = message.Data[0];

			// Restore the received order on little-endian platforms.
			if( BitConverter.IsLittleEndian )
			{
				Array.Reverse( bytes );
			}

			StorePasswordData( BitConverter.ToUInt32( bytes, 0 ) );
		}

		private void ReadEnabledData( NetworkNode node )
		{
			// Read the enabled flag.
			ReadMemoryBank( ENABLED_MB, ENABLED_ADDR, (byte) 1, HandleEnabledData, node );
		}

		private void WriteEnabledData( bool enabled, NetworkNode node, bool allowConfigurationWrite )
		{
			// Keep track of the last attempt to write enabled status.
			_bufferedEnabledData = enabled; //remember for password writes.

			// Writes false whenever allowConfigurationWrite is set, which also zeroes the password
			// bank in WriteEnabledValues.
			WriteEnabledValues( !allowConfigurationWrite && enabled, node );
		}

		/// <summary>
		/// Scripted lambda callback.
		/// </summary>
		/// <param name="message"></param>
		private void HandleEnabledData( CommunicationMessage message )
		{
			// Only the value 1 counts as enabled; any other byte is stored as false.
			var value = message.Data[0];

			// Read the enabled flag.
			StoreEnabledData( ( value == 1 ) );
		}

		/// <summary>
		/// Stores the WELVILOREnabled flag in the internal feature data storage structure.
		/// </summary>
		/// <param name="enabled">Value in internal storage for WELVILOREnabled.</param>
		private void StoreEnabledData( bool enabled )
		{
			//Update internal storage.
			DataRowCollection rows = FeatureData[FeatureSet.Welvilor.Enabled].Rows;
			rows.Add( enabled );
		}

		private void WriteEnabledValues( bool enabled, NetworkNode node )
		{
			byte[] bytes = new byte[1];
			bytes[0] = (byte) (enabled ? 1 : 0);

			// Must unlock before writing.
			UnlockMemoryBank( ENABLED_MB, node );

			//Write the enabled flag.
			WriteMemoryBank( ENABLED_MB, ENABLED_ADDR, bytes, node );

			// Finalize.
			LockMemoryBank( ENABLED_MB, node );

			// Disabling always wipes the stored password, writing four zero bytes at the password
			// address.
			if( !enabled )
			{
				// Zero the password memory bank.
				UnlockMemoryBank( PWD_MB, node );
				WriteMemoryBank( PWD_MB, PWD_ADDRESS, new byte[4], node );
				LockMemoryBank( PWD_MB, node );
			}
		}
	}
}
