using System.Data;
using System.Data.SQLite;

namespace DatabaseHandler
{
    /// <summary>
    /// Checks shared by the database handlers.
    /// </summary>
    public static class DatabaseHandlerUtility
    {
        /// <summary>
        /// Checks that the connection exists and is open, so a query never runs before
        /// ValidateDatabaseConnection has opened the database.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <exception cref="DatabaseException">The connection is missing or not open.</exception>
        public static void CheckDatabaseConnection(SQLiteConnection connection)
        {
            if (connection == null || connection.State != ConnectionState.Open)
            {
                throw new DatabaseException(Strings.LocalizedMessage10, null);
            }
        }
    }
}
