// Stand-in for System.Data.SQLite over Mono.Data.Sqlite; see System.Data.SQLite.csproj.
namespace System.Data.SQLite
{
	using System.Data.Common;
	using System.IO;
	using Mono.Data.Sqlite;

	/// <summary>An open or closed connection to one SQLite database file.</summary>
	public sealed class SQLiteConnection : IDisposable
	{
		internal readonly SqliteConnection Inner;

		/// <summary>Takes the keys the code uses (Data Source, Version, Password); Password is ignored (no codec here).</summary>
		public SQLiteConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
			builder.Remove("Password");
			Inner = new SqliteConnection(builder.ConnectionString);
		}

		public ConnectionState State => Inner.State;

		/// <summary>Creates an empty database file, replacing a file of that name.</summary>
		public static void CreateFile(string databaseFileName)
		{
			File.Create(databaseFileName).Close();
		}

		public void Open()
		{
			try
			{
				Inner.Open();
			}
			catch (SqliteException e)
			{
				throw new SQLiteException(e);
			}
		}

		/// <summary>Would encrypt the database with the password; with no codec on this host it stays unencrypted.</summary>
		public void ChangePassword(string newPassword)
		{
		}

		public void Close()
		{
			Inner.Close();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	/// <summary>An error reported by SQLite.</summary>
	[Serializable]
	public sealed class SQLiteException : DbException
	{
		public SQLiteException(string message, Exception innerException) : base(message, innerException)
		{
		}

		internal SQLiteException(SqliteException providerException) : this(providerException.Message, providerException)
		{
		}
	}
}
