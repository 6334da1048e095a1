using System;
using System.Data.SQLite;
using System.IO;

namespace DatabaseHandler
{
    /// <summary>
    /// Opens SQLite databases and runs plain statements on them for the database handlers.
    /// </summary>
    internal class SqliteDataAccess
    {
        /// <summary>
        /// Passed as the database password. This host has no SQLite codec, so the databases are
        /// stored unencrypted and the password is ignored.
        /// </summary>
        internal const string SqliteVersion = "3";

        /// <summary>
        /// Gets the folder this assembly is shipped in, where the build puts the device database;
        /// it ends with a directory separator.
        /// </summary>
        public string DatabasePath
        {
            get { return Path.GetDirectoryName(new Uri(typeof(SqliteDataAccess).Assembly.CodeBase).LocalPath) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Opens a connection.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The open connection.</returns>
        public SQLiteConnection OpenConnection(string connectionString)
        {
            SQLiteConnection connection = new SQLiteConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs a statement that returns no rows.
        /// </summary>
        /// <returns>The number of rows changed.</returns>
        /// <exception cref="DatabaseException">The statement failed.</exception>
        public int ExecuteNonQuery(SQLiteConnection connection, string commandText)
        {
            using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SQLiteException e)
                {
                    throw new DatabaseException(Strings.LocalizedMessage1, e);
                }
            }
        }

        /// <summary>
        /// Runs a query; the caller reads and closes the reader.
        /// </summary>
        /// <exception cref="DatabaseException">The query failed.</exception>
        public SQLiteDataReader ExecuteReader(SQLiteConnection connection, string commandText)
        {
            try
            {
                return new SQLiteCommand(commandText, connection).ExecuteReader();
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(Strings.LocalizedMessage1, e);
            }
        }

        /// <summary>
        /// Empties a table before it is filled again.
        /// </summary>
        /// <exception cref="DatabaseException">The table does not exist.</exception>
        public void InitializeTable(SQLiteConnection connection, string table)
        {
            using (SQLiteCommand command = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @Table", connection))
            {
                command.Parameters.Add("@Table", System.Data.DbType.String);
                command.Parameters["@Table"].Value = table;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    if (!dataReader.Read())
                    {
                        throw new DatabaseException(Strings.LocalizedMessage4, null);
                    }
                }
            }

            ExecuteNonQuery(connection, "DELETE FROM " + table);
        }
    }
}
