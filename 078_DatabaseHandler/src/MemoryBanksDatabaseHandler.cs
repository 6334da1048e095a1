using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Text;

namespace DatabaseHandler
{
    /// <summary>
    /// Reads the memory bank layouts (offset and length of each parameter per bank and bank
    /// version) from the device database. The connection is opened on the first lookup.
    /// </summary>
    public sealed class MemoryBanksDatabaseHandler : IMemoryBanksDatabaseHandler
    {
        /// <summary>
        /// The database.
        /// </summary>
        private const string DATABASE = "database.db3";

        /// <summary>
        /// The instance of the handler.
        /// </summary>
        private static MemoryBanksDatabaseHandler _instance;

        /// <summary>
        /// The database access.
        /// </summary>
        private readonly SqliteDataAccess _databaseHandler;

        /// <summary>
        /// The SQLite database connection.
        /// </summary>
        private SQLiteConnection _connection;

        private MemoryBanksDatabaseHandler()
        {
            _databaseHandler = new SqliteDataAccess();
        }

        /// <summary>
        /// Gets the instance of the handler.
        /// </summary>
        public static IMemoryBanksDatabaseHandler Instance => _instance ?? (_instance = new MemoryBanksDatabaseHandler());

        /// <summary>
        /// Checks whether the database knows the layout of this memory bank version.
        /// </summary>
        public bool CheckIfMemoryBankIsSupported(int memoryBank, int majorVersion, int minorVersion)
        {
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT Id ");
            commandText.Append("FROM MemoryBanks ");
            commandText.Append("WHERE MemoryBank = @MemoryBank ");
            commandText.Append("AND MajorVersion = @MajorVersion ");
            commandText.Append("AND MinorVersion = @MinorVersion");

            using (SQLiteCommand command = CreateCommand(commandText.ToString(), memoryBank, majorVersion, minorVersion))
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                return dataReader.Read();
            }
        }

        /// <summary>
        /// Gets where a parameter sits in this memory bank version.
        /// </summary>
        /// <returns>The offset and length of the parameter, or null when the database does not know it.</returns>
        public ParameterValues GetParameterValues(int memoryBank, int majorVersion, int minorVersion, string parameterName)
        {
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT p.Offset AS Offset, ");
            commandText.Append("p.BytesToRead AS BytesToRead ");
            commandText.Append("FROM MemoryBankParameters p ");
            commandText.Append("INNER JOIN MemoryBanks b ");
            commandText.Append("ON b.Id = p.MemoryBankId ");
            commandText.Append("WHERE b.MemoryBank = @MemoryBank ");
            commandText.Append("AND b.MajorVersion = @MajorVersion ");
            commandText.Append("AND b.MinorVersion = @MinorVersion ");
            commandText.Append("AND p.Name = @Name");

            using (SQLiteCommand command = CreateCommand(commandText.ToString(), memoryBank, majorVersion, minorVersion))
            {
                command.Parameters.Add("@Name", DbType.String);
                command.Parameters["@Name"].Value = parameterName;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    if (!dataReader.Read())
                    {
                        return null;
                    }

                    return new ParameterValues
                    {
                        Offset = Convert.ToInt32(dataReader["Offset"], CultureInfo.InvariantCulture),
                        BytesToRead = Convert.ToInt32(dataReader["BytesToRead"], CultureInfo.InvariantCulture)
                    };
                }
            }
        }

        /// <summary>
        /// Creates a command bound to the memory bank and its version, opening the database first if needed.
        /// </summary>
        /// <exception cref="FileNotFoundException">Database file couldn't be found.</exception>
        private SQLiteCommand CreateCommand(string commandText, int memoryBank, int majorVersion, int minorVersion)
        {
            if (_connection == null)
            {
                string databasePath = _databaseHandler.DatabasePath + DATABASE;
                if (!File.Exists(databasePath))
                {
                    throw new FileNotFoundException(Strings.LocalizedMessage10, databasePath);
                }

                _connection = _databaseHandler.OpenConnection(string.Format(CultureInfo.InvariantCulture, "Data Source={0};Version=3;Password={1}", databasePath, SqliteDataAccess.SqliteVersion));
            }

            SQLiteCommand command = new SQLiteCommand(commandText, _connection);
            command.Parameters.Add("@MemoryBank", DbType.Int32);
            command.Parameters.Add("@MajorVersion", DbType.Int32);
            command.Parameters.Add("@MinorVersion", DbType.Int32);
            command.Parameters["@MemoryBank"].Value = memoryBank;
            command.Parameters["@MajorVersion"].Value = majorVersion;
            command.Parameters["@MinorVersion"].Value = minorVersion;
            return command;
        }

        /// <summary>
        /// Where a parameter sits in a memory bank.
        /// </summary>
        public class ParameterValues
        {
            /// <summary>
            /// Gets or sets the offset of the parameter in the memory bank.
            /// </summary>
            public int Offset { get; set; }

            /// <summary>
            /// Gets or sets the number of bytes of the parameter.
            /// </summary>
            public int BytesToRead { get; set; }
        }
    }
}
