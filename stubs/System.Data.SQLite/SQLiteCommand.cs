// Stand-in for System.Data.SQLite over Mono.Data.Sqlite; see System.Data.SQLite.csproj.
namespace System.Data.SQLite
{
	using Mono.Data.Sqlite;

	/// <summary>One SQL statement (or several) run on a connection.</summary>
	public sealed class SQLiteCommand : IDisposable
	{
		private readonly SqliteCommand _inner;

		public SQLiteCommand(string commandText, SQLiteConnection connection)
		{
			_inner = new SqliteCommand(commandText, connection?.Inner);
			Parameters = new SQLiteParameterCollection(_inner.Parameters);
		}

		public SQLiteParameterCollection Parameters { get; }

		public SQLiteDataReader ExecuteReader()
		{
			try
			{
				return new SQLiteDataReader(_inner.ExecuteReader());
			}
			catch (SqliteException e)
			{
				throw new SQLiteException(e);
			}
		}

		public int ExecuteNonQuery()
		{
			try
			{
				return _inner.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new SQLiteException(e);
			}
		}

		public void Dispose()
		{
			_inner.Dispose();
		}
	}

	/// <summary>The named parameters of a command.</summary>
	public sealed class SQLiteParameterCollection
	{
		private readonly SqliteParameterCollection _inner;

		internal SQLiteParameterCollection(SqliteParameterCollection inner)
		{
			_inner = inner;
		}

		public SQLiteParameter this[string parameterName] => new SQLiteParameter((SqliteParameter)_inner[parameterName]);

		public SQLiteParameter Add(string parameterName, DbType parameterType)
		{
			return new SQLiteParameter(_inner.Add(parameterName, parameterType));
		}
	}

	/// <summary>One named parameter of a command.</summary>
	public sealed class SQLiteParameter
	{
		private readonly SqliteParameter _inner;

		internal SQLiteParameter(SqliteParameter inner)
		{
			_inner = inner;
		}

		public object Value
		{
			get { return _inner.Value; }
			set { _inner.Value = value; }
		}
	}

	/// <summary>Reads the rows a command returns, one at a time.</summary>
	public sealed class SQLiteDataReader : IDisposable
	{
		private readonly SqliteDataReader _inner;

		internal SQLiteDataReader(SqliteDataReader inner)
		{
			_inner = inner;
		}

		/// <summary>The value of the named column in the current row; an unknown name throws IndexOutOfRangeException.</summary>
		public object this[string name] => _inner[name];

		public bool Read()
		{
			try
			{
				return _inner.Read();
			}
			catch (SqliteException e)
			{
				throw new SQLiteException(e);
			}
		}

		public void Close()
		{
			_inner.Close();
		}

		public void Dispose()
		{
			_inner.Dispose();
		}
	}
}
