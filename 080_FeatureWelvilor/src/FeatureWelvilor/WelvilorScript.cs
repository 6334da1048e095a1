using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureWelvilor
{
	/// <summary>
	/// This base class serves as a root for WELVILOR Feature script versions.
	/// </summary>
	public abstract class WelvilorScript : FeatureScript
	{
		protected abstract void ReadPasswordData(NetworkNode node);
		protected abstract void WritePasswordData( byte[] password, NetworkNode node, bool allowEnabledWrite );

		protected abstract void HandlePasswordData( CommunicationMessage message );

		protected WelvilorScript( ICommunicationManager commManager )
			: base( commManager )
		{
			// The table and its single column share the key name; StorePasswordData adds one value
			// per row to this column.
			var passwordTable = new DataTable( FeatureSet.Welvilor.Password );
			passwordTable.Columns.Add( FeatureSet.Welvilor.Password, typeof( string ) );
			FeatureData.Add( FeatureSet.Welvilor.Password, passwordTable );
		}

		/// <summary>
		/// Reads the value of the WELVILOR password.  Queues the read on the network node.
		/// </summary>
		/// <param name="node">Node to read password value from.</param>
		public void ReadPassword( NetworkNode node )
		{
			// Clearing before queuing means a stale value is never seen while the read is pending;
			// the table stays empty until the reply is stored.
			FeatureData[FeatureSet.Welvilor.Password].Clear();
			QueueAction( () => ReadPasswordData( node ), FeatureSet.Welvilor.Password, ReadWriteStatus.Read, node );
		}

		/// <summary>
		/// Writes the given password value to the sign.
		/// </summary>
		/// <param name="password">WELVILOR password to write.</param>
		/// <param name="node">Sign to write to.</param>
		/// <param name="allowEnabledWrite">Set to true to also set the WELVILOR enabled flag after the password is written.</param>
		public void WritePassword( byte[] password, NetworkNode node, bool allowEnabledWrite )
		{
			// A write also empties the cached password, so callers must read again to see the
			// stored value.
			FeatureData[FeatureSet.Welvilor.Password].Clear();
			QueueAction( () => WritePasswordData( password, node, allowEnabledWrite ), FeatureSet.Welvilor.Password, ReadWriteStatus.Write, node );
		}

		/// <summary>
		/// Stores a password in the internal feature data storage structure.
		/// </summary>
		/// <param name="password">Password to store.</param>
		protected void StorePasswordData( uint password )
		{
			//Update internal storage.
			var passwordTable = FeatureData[FeatureSet.Welvilor.Password];
			// The uint is added to a string column, so the row holds its decimal text.
			passwordTable.Rows.Add( password );
		}

		/// <summary>
		/// Writes the 4-byte password value at the specified memory bank address.
		/// </summary>
		/// <param name="password">4-byte WELVILOR password to be written at the specified address.</param>
		/// <param name="node">Signboard to write the memory bank data on.</param>
		/// <param name="pwdMemorybank">Memory bank that will contain the password.</param>
		/// <param name="pwdAddress">Address that contains the start of the password.</param>
		protected void WritePasswordValues( byte[] password, NetworkNode node, ushort pwdMemorybank, byte pwdAddress )
		{
			// Write the password.
			if( password.Length != 4 )
			{
				// Only an exact 4-byte value fits the password slot in the memory bank.
				throw new ArgumentException( Strings.LocalizedMessage7 );
			}
			// All four bytes equal to this reserved value are rejected before anything is written
			// to the sign.
			var reservedValue = ConstantTable.pr( 16 );
			if( password[0] == reservedValue
				&& password[1] == reservedValue
				&& password[2] == reservedValue
				&& password[3] == reservedValue )
			{
				throw new ArgumentException( Strings.LocalizedMessage4 );
			}
			// An all-zero password is rejected here because zeroing the bank is how the password
			// is cleared when access is disabled.
			if( password[0] == 0
				&& password[1] == 0
				&& password[2] == 0
				&& password[3] == 0 )
			{
				throw new ArgumentException( Strings.LocalizedMessage3 );
			}

			// Validation runs before unlocking, so a rejected password leaves the bank locked and
			// untouched.
			UnlockMemoryBank( pwdMemorybank, node );

			// Write the password to the memory bank.
			WriteMemoryBank( pwdMemorybank, pwdAddress, password, node );

			// Relock after every write so the bank is never left open between queued operations.
			LockMemoryBank( pwdMemorybank, node );
		}
	}
}
