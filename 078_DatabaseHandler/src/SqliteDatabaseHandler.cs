/*
 * Gives the rest of the program read-only access to a password-protected SQLite file that
 * describes supported devices: their versions, protocols, features, feature parameters, access
 * levels and diagnostics. A single shared instance is reached through Instance, and
 * ValidateDatabaseConnection must run first, because it is the only place that opens the
 * connection every query later uses. Each public query builds its SQL text with a StringBuilder,
 * binds any device id, name or protocol as parameters, reads the rows with a data reader and
 * copies them into a fresh DataTable or Dictionary, so callers never hold a live reader. Several
 * methods share helpers: CheckDeviceSupport answers feature questions,
 * CheckDeviceFeatureSupportAndAccessLevel builds on it, and GetFeaturesForDeviceByVisibility feeds
 * GetDataTable. Dispose closes the connection and clears the shared instance, so the next Instance
 * access starts over without a connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using Utility;

namespace DatabaseHandler
{
    /// <summary>
    /// The native Sqlite database Handler which implements the database handler logic.
    /// </summary>
    public sealed class SqliteDatabaseHandler : ISqliteDatabaseHandler, IDisposable
    {
        /// <summary>
        /// The database.
        /// </summary>
        private const string DATABASE = "database.db3";


        /// <summary>
        /// The instance of the database handler.
        /// </summary>
        private static SqliteDatabaseHandler _instance;

        /// <summary>
        /// The database handler.
        /// </summary>
        private readonly SqliteDataAccess _databaseHandler;
        /// <summary>
        /// The SQLite database connection.
        /// </summary>
        private SQLiteConnection _connection;

        /// <summary>
        /// Default constructor is marked as private so that users are unable to create new instances of the object.
        /// </summary>
        private SqliteDatabaseHandler()
        {
            // Only the data-access helper is created here; it supplies DatabasePath and
            // OpenConnection. No connection is opened, so _connection stays null until
            // ValidateDatabaseConnection runs, and Instance builds this object lazily on first
            // access and rebuilds it after Dispose has set _instance back to null.
            _databaseHandler = new SqliteDataAccess();
        }


        /// <summary>
        /// Gets the instance of the database handler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static ISqliteDatabaseHandler Instance => _instance ?? (_instance = new SqliteDatabaseHandler());



        /// <summary>
        /// Validates the database connection.
        /// </summary>
        /// <exception cref="System.IO.FileNotFoundException">Database file couldn't be found.</exception>>
        public void ValidateDatabaseConnection()
        {
            // The file name is appended directly with no separator, so DatabasePath must already
            // end in one; for example a DatabasePath of "/data/" gives "/data/database.db3".
            string databasePath = _databaseHandler.DatabasePath + DATABASE;

            // The file is checked before any connection attempt, so a missing database ends here
            // with an exception and _connection is left unchanged.
            if (!File.Exists(databasePath))
            {
                // The localized message is paired with the full path, so the exception's FileName
                // tells the caller exactly which file was looked for.
                throw new FileNotFoundException(Strings.LocalizedMessage10, databasePath);
            }

            // The invariant culture keeps the path and password text from being reformatted by the
            // current culture. The result has the form "Data
            // Source=<path>;Version=3;Password=<value>", where the password value is
            // SqliteDataAccess.SqliteVersion as it stands.
            string connectionString = string.Format(CultureInfo.InvariantCulture, "Data Source={0};Version=3;Password={1}", databasePath, SqliteDataAccess.SqliteVersion);
            // Create the new database connection.
            _connection = _databaseHandler.OpenConnection(connectionString);
        }

        /// <summary>
        /// Gets the device identifier, version and expected datacontainer name.
        /// </summary>
        /// <param name="deviceName">The device name.</param>
        /// <param name="version">The device version.</param>
        /// <param name="protocol">The communication protocol.</param>
        /// <returns>
        /// Data table containing device, version and datacontainer values or empty collection.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Device or the version are incorrect.
        /// or
        /// Dataset cannot be empty.
        /// </exception>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetDeviceIdAndDataContainerFile(
            string deviceName,
            string version,
            string protocol
            )
        {
            // Every query that follows runs on _connection, so the connection is checked before
            // any SQL is built or run.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            // Each device is joined to its version rows and to its protocol row, and all three
            // filters must hold. So one name, one version string and one protocol value together
            // select the device version whose container file is wanted.
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT d.Id AS DeviceId, ");
            commandText.Append("dv.Containerfile AS DataContainerFile, ");
            commandText.Append("dv.Version AS Version ");
            commandText.Append("FROM device d ");
            commandText.Append("INNER JOIN deviceVersions dv ");
            commandText.Append("ON dv.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedDriverProtocols p ");
            commandText.Append("ON p.Id = d.ProtocolId ");
            commandText.Append("WHERE d.name = @Name ");
            commandText.Append("AND dv.Version = @Version ");
            commandText.Append("AND p.Value = @Protocol");

            // The columns are declared up front so that the returned table has the same
            // three-column shape even when no row matches; callers can test Rows.Count instead of
            // checking for null.
            DataTable dataTable = new DataTable();
            dataTable.Locale = CultureInfo.InvariantCulture;
            dataTable.Columns.Add("DeviceId", typeof(int));
            dataTable.Columns.Add("DataContainerFile", typeof(string));
            // Version is typed int here while it is bound as a string parameter below; values are
            // compared in SQL, and only the stored column value is copied into this column.
            dataTable.Columns.Add("Version", typeof(int));


            // The command and reader are both in using blocks, so they are released even when
            // reading or conversion throws.
            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // All three values go in as bound parameters rather than being spliced into the
                // text, so quotes or other characters in a device name cannot change the
                // statement.
                command.Parameters.Add("@Name", System.Data.DbType.String);
                command.Parameters.Add("@Version", System.Data.DbType.String);
                command.Parameters.Add("@Protocol", System.Data.DbType.String);

                command.Parameters["@Name"].Value = deviceName;
                command.Parameters["@Version"].Value = version;
                command.Parameters["@Protocol"].Value = protocol;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // Only the first matching row is read, so the table holds at most one row even
                    // if the joins produce several. The container file is stored as a blob and is
                    // turned into text with ASCII decoding, and the device id is converted with
                    // the invariant culture.
                    if (dataReader.Read())
                    {
                        // Get the device id.
                        int deviceId = Convert.ToInt32(dataReader["DeviceId"], CultureInfo.InvariantCulture);
                        // Get the data container file.
                        string dataContainerFile = Encoding.ASCII.GetString((byte[])dataReader["DataContainerFile"]);

                        // A missing version is kept as DBNull in the row rather than converted, so
                        // callers must check for DBNull before reading Version as an int.
                        if (dataReader["Version"] == DBNull.Value)
                        {
                            dataTable.Rows.Add(deviceId, dataContainerFile, DBNull.Value);
                        }
                        else
                        {
                            dataTable.Rows.Add(deviceId, dataContainerFile, dataReader["Version"]);
                        }
                    }

                    // The reader is closed explicitly before the using block disposes it; both
                    // leave the connection free for the next command.
                    dataReader.Close();
                }
            }

            // When nothing matched, this is the empty three-column table built above.
            return dataTable;
        }

        /// <summary>
        /// Gets the device properties.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="supportsTraceability">if set to <c>true</c> when device supports traceability.</param>
        /// <param name="supportsOemReadoutProtection">if set to <c>true</c> when device supports OEM level read out protection.</param>
        /// <param name="supportsFirmwareUpdate">if set to <c>true</c> when device supports firmware updates.</param>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public void GetDeviceProperties(
            int deviceId,
            out bool supportsTraceability,
            out bool supportsOemReadoutProtection,
            out bool supportsFirmwareUpdate
            )
        {
            // Each flag comes from its own query through CheckDeviceSupport, each of which checks
            // the connection first; the three calls do not depend on each other, so their order
            // does not matter. A device id that matches nothing gives false for all three.
            supportsOemReadoutProtection = CheckDeviceSupport(deviceId, "SupportsReadProtection");
            supportsTraceability = CheckDeviceSupport(deviceId, "SupportsTraceability");
            supportsFirmwareUpdate = CheckDeviceSupport(deviceId, "SupportsFirmwareUpdate");
        }

        /// <summary>
        /// Checks whether a device supports Firmware Update functionality AND
        /// whether access level should be given to perform the Firmware Update functionality.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="firmwareUpdateLevelId">The devices firmware update level identifier.</param>
        /// <param name="firmwareUpdatePassword">The devices firmware update password.</param>
        /// <returns>True when device supports the firmware update.</returns>
        public bool GetFirmwareUpdateAccessLevel(int deviceId, out int firmwareUpdateLevelId, out string firmwareUpdatePassword)
        {
            // The feature key "SupportsFirmwareUpdate" is the same one GetDeviceProperties uses,
            // so this method returns true only for devices that flag reports as supporting
            // firmware update and that also have a linked access level with a password.
            return CheckDeviceFeatureSupportAndAccessLevel(deviceId, "SupportsFirmwareUpdate", out firmwareUpdateLevelId, out firmwareUpdatePassword);
        }

        /// <summary>
        /// Gets all features supported by the device and their parameters for the Engineering profile.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>Data table containing all device specific engineering features.</returns>
        /// <exception cref="ArgumentException">Dataset cannot be empty.</exception>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetFeaturesForDeviceEngineering(int deviceId, string protocol)
        {
            // The string is used as a column name of the visibility table in the shared query, so
            // it must match that column exactly; here it selects the engineering visibility
            // column.
            return GetFeaturesForDeviceByVisibility(deviceId, protocol, "IsEngineering");
        }

        /// <summary>
        /// Gets all features supported by the device and their parameters for the Expert profile.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>
        /// Data table containing all device specific expert features.
        /// </returns>
        /// <exception cref="ArgumentException">Dataset cannot be empty.</exception>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetFeaturesForDeviceExpert(int deviceId, string protocol)
        {
            // Same shared query as the engineering variant; only the visibility column named by
            // this string differs.
            return GetFeaturesForDeviceByVisibility(deviceId, protocol, "IsExpert");
        }

        /// <summary>
        /// Gets the feature parameter type (Readonly, readwrite.... etc.) for each feature supported by the device.
        /// </summary>
        /// <returns>Data table containing the feature name and its parameter type values.</returns>
        /// <exception cref="ArgumentException">
        /// Dataset cannot be empty.
        /// </exception>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetFeatureTypeByFeatures()
        {
            // Guard on the shared connection before the command is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            // The second join to SupportedFeatures is on the same Id as sf, so Value and Feature
            // come from the same feature row; the type text comes from SupportedFeatureTypes
            // through TypeId.
            commandText.Append("SELECT sf.Value AS [Value], ");
            commandText.Append("f.Value AS [Feature], ");
            commandText.Append("t.Value AS [Type] ");
            commandText.Append("FROM SupportedFeatures sf ");
            commandText.Append("INNER JOIN SupportedFeatureTypes t ");
            commandText.Append("ON t.Id = sf.TypeId ");
            commandText.Append("INNER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = sf.Id");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // The column order here is Value, Type, Feature, and the positional Rows.Add below
                // must follow that order, not the order of the SELECT list.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("Value", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Type", typeof(int)));
                dataTable.Columns.Add(new DataColumn("Feature", typeof(string)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Values are fetched by alias name from the reader and placed positionally
                        // into the table, so renaming an alias or reordering the table columns
                        // must be done together.
                        dataTable.Rows.Add(
                            dataReader["Value"],
                            dataReader["Type"],
                            dataReader["Feature"]
                            );
                    }

                    dataReader.Close();
                }

                // Returning inside the using block still disposes the command; the table itself
                // does not depend on it and stays usable.
                return dataTable;
            }
        }

        /// <summary>
        /// Gets the diagnostics file for device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>
        /// Diagnostics file for device.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public string GetDiagnosticsFileForDevice(int deviceId)
        {
            // Guard on the shared connection before the command is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            // The device is linked to its configuration through Device.DeviceConfigId, and the
            // diagnostic blob is taken from that configuration row.
            commandText.Append("SELECT ds.Diagnostic AS Diagnostic ");
            commandText.Append("FROM DeviceSpecificConfigurations ds ");
            commandText.Append("INNER JOIN Device d ");
            commandText.Append("ON d.DeviceConfigId = ds.Id ");
            commandText.Append("WHERE d.Id = @DeviceId");

            // Stays null when the device id has no configuration row, so callers must handle a
            // null result.
            string diagnostic = null;

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // Only the first row is used; the blob is cast to a byte array and decoded as
                    // UTF-8 text, unlike the ASCII decoding used for container files.
                    if (dataReader.Read())
                    {
                        diagnostic = Encoding.UTF8.GetString((byte[])dataReader["Diagnostic"]);
                    }

                    dataReader.Close();
                }
            }

            // Either the decoded text or null when nothing matched.
            return diagnostic;
        }

        /// <summary>
        /// Gets all drivers supported by the application profile.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <returns>
        /// Supported drivers table.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetSupportedDrivers(ApplicationProfile profile)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            // Columns without a table alias, such as Version, PackageId or TwelveNc, are resolved
            // by SQLite across the joined tables, so each such name must stay unique among device,
            // deviceVersions and SupportedDriverProtocols.
            commandText.Append("SELECT d.Id AS DeviceId, ");
            commandText.Append("p.Id AS ProtocolId, ProtocolNotes, PackageId, ReleaseDate, ");
            commandText.Append("Version, ");
            commandText.Append("VersionNotes, ");
            commandText.Append("Protocol, ");
            commandText.Append("Name AS DeviceName, ");
            commandText.Append("NameNotes AS DeviceNotes, ");
            commandText.Append("TwelveNc ");
            commandText.Append("FROM device d ");
            commandText.Append("INNER JOIN deviceVersions dv ");
            commandText.Append("ON dv.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedDriverProtocols p ");
            commandText.Append("ON p.Id = d.ProtocolId ");
            // The visibility table is joined only for non-Expert profiles; Expert sees every
            // version with a package name and never references the ssp alias.
            if (profile != ApplicationProfile.Expert)
            {
                commandText.Append("INNER JOIN DeviceProfileVisibility  ssp ");
                commandText.Append("ON dv.DeviceProfileVisibility = ssp.Id ");
            }
            // Rows without a package name are left out for every profile, Expert included.
            commandText.Append("WHERE packagename IS NOT NULL");
            if (profile != ApplicationProfile.Expert)
            {
                // Education drops only versions whose visibility id is 1; any other non-Expert
                // profile keeps only visibility id 0. For example, visibility ids 0, 1 and 2 give
                // 0 and 2 for Education and only 0 for the others.
                if (profile == ApplicationProfile.Education)
                {
                    commandText.Append(" AND ssp.Id <> 1");
                }
                else
                {
                    commandText.Append(" AND ssp.Id = 0");
                }
            }

            // The final SQL text is fixed at this point; no parameters are bound because this
            // query takes none.
            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // Ten typed columns are declared up front, so an empty result still has the full
                // schema; the selected Protocol column is read by the query but never copied into
                // the table.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("ProtocolId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ProtocolNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("VersionNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("DeviceNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Version", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceName", typeof(string)));
                dataTable.Columns.Add(new DataColumn("TwelveNc", typeof(long)));
                dataTable.Columns.Add(new DataColumn("PackageId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ReleaseDate", typeof(DateTime)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Each row is filled by column name, so the order in which columns were
                        // added does not matter here.
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["ProtocolId"] = dataReader["ProtocolId"];
                        dataRow["DeviceId"] = dataReader["DeviceId"];
                        // Null notes and names are written as DBNull, which the string-typed
                        // columns accept, so missing text shows up as DBNull rather than as an
                        // empty string.
                        dataRow["ProtocolNotes"] = dataReader["ProtocolNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["ProtocolNotes"];
                        dataRow["VersionNotes"] = dataReader["VersionNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["VersionNotes"];
                        dataRow["DeviceNotes"] = dataReader["DeviceNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceNotes"];
                        dataRow["Version"] = dataReader["Version"];
                        dataRow["DeviceName"] = dataReader["DeviceName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceName"];
                        dataRow["TwelveNc"] = dataReader["TwelveNc"];
                        dataRow["PackageId"] = dataReader["PackageId"];
                        // The release date read from the database is converted to DateTime before
                        // it goes into the DateTime column.
                        dataRow["ReleaseDate"] = Convert.ToDateTime(dataReader["ReleaseDate"]);

                        // Rows are added in the order the reader returns them; the query has no
                        // ORDER BY.
                        dataTable.Rows.Add(dataRow);
                    }

                    dataReader.Close();
                }

                return dataTable;
            }
        }

        /// <summary>
        /// Gets all drivers and it's features supported by the application profile.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <returns>
        /// Supported drivers table.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetSupportedDriversAndItsSupportedFeatures(ApplicationProfile profile)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT d.Id AS DeviceId, ");
            commandText.Append("p.Id AS ProtocolId, ProtocolNotes, PackageId, ReleaseDate, ");
            commandText.Append("Version, ");
            commandText.Append("VersionNotes, ");
            commandText.Append("Protocol, ");
            commandText.Append("Name AS DeviceName, ");
            commandText.Append("NameNotes AS DeviceNotes, ");
            commandText.Append("TwelveNc, ");
            // The feature name is selected per joined feature row, so each device version appears
            // once for every feature it supports. For example, a device with two versions and
            // three features yields six rows, each carrying one feature name.
            commandText.Append("f.Value as FeatureName ");
            commandText.Append("FROM Device d ");
            commandText.Append("INNER JOIN DeviceVersions dv ");
            commandText.Append("ON dv.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedDriverProtocols p ");
            commandText.Append("ON p.Id = d.ProtocolId ");
            // These two inner joins leave out devices that have no supported features at all,
            // unlike GetSupportedDrivers.
            commandText.Append("INNER JOIN SupportedDeviceFeatures sdf ");
            commandText.Append("ON sdf.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = sdf.FeatureId ");

            // The profile filter is the same as in GetSupportedDrivers: Expert skips the
            // visibility join, Education excludes visibility id 1, and every other profile keeps
            // only visibility id 0.
            if (profile != ApplicationProfile.Expert)
            {
                commandText.Append("INNER JOIN DeviceProfileVisibility  ssp ");
                commandText.Append("ON dv.DeviceProfileVisibility = ssp.Id ");
            }

            commandText.Append("WHERE packagename IS NOT NULL");

            if (profile != ApplicationProfile.Expert)
            {
                if (profile == ApplicationProfile.Education)
                {
                    commandText.Append(" AND ssp.Id <> 1");
                }
                else
                {
                    commandText.Append(" AND ssp.Id = 0");
                }
            }

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // Same schema as GetSupportedDrivers plus a SupportedFeatures column that holds
                // one feature name per row, not a list.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("ProtocolId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ProtocolNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("VersionNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("DeviceNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Version", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceName", typeof(string)));
                dataTable.Columns.Add(new DataColumn("TwelveNc", typeof(long)));
                dataTable.Columns.Add(new DataColumn("PackageId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ReleaseDate", typeof(DateTime)));
                dataTable.Columns.Add(new DataColumn("SupportedFeatures", typeof(string)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["ProtocolId"] = dataReader["ProtocolId"];
                        dataRow["DeviceId"] = dataReader["DeviceId"];
                        dataRow["ProtocolNotes"] = dataReader["ProtocolNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["ProtocolNotes"];
                        dataRow["VersionNotes"] = dataReader["VersionNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["VersionNotes"];
                        dataRow["DeviceNotes"] = dataReader["DeviceNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceNotes"];
                        dataRow["Version"] = dataReader["Version"];
                        dataRow["DeviceName"] = dataReader["DeviceName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceName"];
                        dataRow["TwelveNc"] = dataReader["TwelveNc"];
                        dataRow["PackageId"] = dataReader["PackageId"];
                        dataRow["ReleaseDate"] = Convert.ToDateTime(dataReader["ReleaseDate"]);
                        // The reader's FeatureName alias is stored under the SupportedFeatures
                        // column; a null name stays DBNull.
                        dataRow["SupportedFeatures"] = dataReader["FeatureName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["FeatureName"];

                        dataTable.Rows.Add(dataRow);
                    }

                    dataReader.Close();
                }

                return dataTable;
            }
        }

        /// <summary>
        /// Gets all supported device drivers for the specified protocol and applications' profile type.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <param name="profile">The application's profile.</param>
        /// <param name="profileVisibility">The profile visibility.</param>
        /// <returns>
        /// Supported drivers table.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetSupportedDriversByProtocol(string protocol, ApplicationProfile profile, int[] profileVisibility)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT d.Id AS DeviceId, ");
            commandText.Append("p.Id AS ProtocolId, ProtocolNotes, PackageId, ");
            commandText.Append("Version, ");
            commandText.Append("VersionNotes, ");
            commandText.Append("Protocol, ");
            commandText.Append("Name AS DeviceName, ");
            commandText.Append("NameNotes AS DeviceNotes, ");
            commandText.Append("TwelveNc ");
            commandText.Append("FROM device d ");
            commandText.Append("INNER JOIN deviceVersions dv ");
            commandText.Append("ON dv.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedDriverProtocols p ");
            commandText.Append("ON p.Id = d.ProtocolId ");
            if (profile != ApplicationProfile.Expert)
            {
                commandText.Append("INNER JOIN DeviceProfileVisibility  ssp ");
                commandText.Append("ON dv.DeviceProfileVisibility = ssp.Id ");
            }
            // The protocol text is bound as @Protocol and compared with the protocol column, so
            // only drivers of that protocol are returned.
            commandText.Append("WHERE protocol = @Protocol ");
            commandText.Append("AND packagename IS NOT NULL");
            // Same three-way profile filter as the other driver queries.
            if (profile != ApplicationProfile.Expert)
            {
                if (profile == ApplicationProfile.Education)
                {
                    commandText.Append(" AND ssp.Id <> 1");
                }
                else
                {
                    commandText.Append(" AND ssp.Id = 0");
                }
            }

            // This clause is appended after the profile filter and refers to the alias ssp. That
            // alias is joined only when the profile is not Expert, so Expert gets no such clause.
            if (profile != ApplicationProfile.Expert)
            {
                // For example, Education with profileVisibility {0, 2} ends the query with " AND
                // ssp.Id <> 1 AND ssp.id IN (0,2)", and both conditions must hold.
                commandText.Append(ConvertArrayToString(profileVisibility));
            }

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // Only the protocol is bound as a parameter; the profile and visibility parts were
                // built into the text above from enum values and integers.
                command.Parameters.Add("@Protocol", System.Data.DbType.String);
                command.Parameters["@Protocol"].Value = protocol;

                // This schema has no ReleaseDate column, unlike GetSupportedDrivers, and the query
                // does not select one.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("ProtocolId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ProtocolNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("VersionNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("DeviceNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Version", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceName", typeof(string)));
                dataTable.Columns.Add(new DataColumn("TwelveNc", typeof(long)));
                dataTable.Columns.Add(new DataColumn("PackageId", typeof(long)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["ProtocolId"] = dataReader["ProtocolId"];
                        dataRow["DeviceId"] = dataReader["DeviceId"];
                        dataRow["ProtocolNotes"] = dataReader["ProtocolNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["ProtocolNotes"];
                        dataRow["VersionNotes"] = dataReader["VersionNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["VersionNotes"];
                        dataRow["DeviceNotes"] = dataReader["DeviceNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceNotes"];
                        dataRow["Version"] = dataReader["Version"];
                        dataRow["DeviceName"] = dataReader["DeviceName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceName"];
                        dataRow["TwelveNc"] = dataReader["TwelveNc"];
                        dataRow["PackageId"] = dataReader["PackageId"];

                        // Rows keep the reader's order; without an ORDER BY, that order comes from
                        // SQLite.
                        dataTable.Rows.Add(dataRow);
                    }

                    dataReader.Close();
                }

                return dataTable;
            }
        }

        /// <summary>
        /// Gets all drivers and its supported features by the application's profile and protocol.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <param name="profile">The application's profile.</param>
        /// <returns>
        /// Supported drivers table.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetSupportedDriversAndItsFeaturesByProtocol(string protocol, ApplicationProfile profile)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT d.Id AS DeviceId, ");
            commandText.Append("p.Id AS ProtocolId, ProtocolNotes, PackageId, ");
            commandText.Append("Version, ");
            commandText.Append("VersionNotes, ");
            commandText.Append("Protocol, ");
            commandText.Append("Name AS DeviceName, ");
            commandText.Append("NameNotes AS DeviceNotes, ");
            commandText.Append("TwelveNc, ");
            // As in GetSupportedDriversAndItsSupportedFeatures, each supported feature produces
            // its own row for every matching device version.
            commandText.Append("f.Value as FeatureName ");
            commandText.Append("FROM device d ");
            commandText.Append("INNER JOIN deviceVersions dv ");
            commandText.Append("ON dv.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedDriverProtocols p ");
            commandText.Append("ON p.Id = d.ProtocolId ");
            commandText.Append("INNER JOIN SupportedDeviceFeatures sdf ");
            commandText.Append("ON sdf.DeviceId = d.Id ");
            commandText.Append("INNER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = sdf.FeatureId ");
            // The profile filter matches the other driver queries; this variant takes no
            // profileVisibility array, so no IN clause is added.
            if (profile != ApplicationProfile.Expert)
            {
                commandText.Append("INNER JOIN DeviceProfileVisibility  ssp ");
                commandText.Append("ON dv.DeviceProfileVisibility = ssp.Id ");
            }
            commandText.Append("WHERE protocol = @Protocol ");
            commandText.Append("AND packagename IS NOT NULL");

            if (profile != ApplicationProfile.Expert)
            {
                if (profile == ApplicationProfile.Education)
                {
                    commandText.Append(" AND ssp.Id <> 1");
                }
                else
                {
                    commandText.Append(" AND ssp.Id = 0");
                }
            }

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // The protocol is bound the same way as in GetSupportedDriversByProtocol.
                command.Parameters.Add("@Protocol", System.Data.DbType.String);
                command.Parameters["@Protocol"].Value = protocol;

                // Same schema as the by-protocol driver table plus the per-row SupportedFeatures
                // column.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("ProtocolId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("ProtocolNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("VersionNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("DeviceNotes", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Version", typeof(long)));
                dataTable.Columns.Add(new DataColumn("DeviceName", typeof(string)));
                dataTable.Columns.Add(new DataColumn("TwelveNc", typeof(long)));
                dataTable.Columns.Add(new DataColumn("PackageId", typeof(long)));
                dataTable.Columns.Add(new DataColumn("SupportedFeatures", typeof(string)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["ProtocolId"] = dataReader["ProtocolId"];
                        dataRow["DeviceId"] = dataReader["DeviceId"];
                        dataRow["ProtocolNotes"] = dataReader["ProtocolNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["ProtocolNotes"];
                        dataRow["VersionNotes"] = dataReader["VersionNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["VersionNotes"];
                        dataRow["DeviceNotes"] = dataReader["DeviceNotes"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceNotes"];
                        dataRow["Version"] = dataReader["Version"];
                        dataRow["DeviceName"] = dataReader["DeviceName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["DeviceName"];
                        dataRow["TwelveNc"] = dataReader["TwelveNc"];
                        dataRow["PackageId"] = dataReader["PackageId"];
                        dataRow["SupportedFeatures"] = dataReader["FeatureName"].Equals(DBNull.Value) ? DBNull.Value : dataReader["FeatureName"];

                        dataTable.Rows.Add(dataRow);
                    }

                    dataReader.Close();
                }

                return dataTable;
            }
        }

        /// <summary>
        /// Gets the access levels for device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>Data table containing access levels policy and password for a device.</returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DataTable GetAccessLevelsForDevice(int deviceId)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();

            // Access levels are found through the device's configuration rows, and each level's
            // policy text comes from AccessLevelAvailability through PolicyId.
            commandText.Append("SELECT al.Password AS Password, ");
            commandText.Append("al.Id AS LevelId, ");
            commandText.Append("al.PolicyId AS PolicyId, ");
            commandText.Append("aa.Value AS Policy ");
            commandText.Append("FROM AccessLevels al ");
            commandText.Append("INNER JOIN DeviceSpecificConfigurations ds ");
            commandText.Append("ON ds.Id = al.DeviceConfigurationId ");
            commandText.Append("INNER JOIN AccessLevelAvailability aa ");
            commandText.Append("ON aa.Id = al.PolicyId ");
            // Filtering is on the configuration's DeviceId, so a device with no configuration row
            // yields an empty table.
            commandText.Append("WHERE ds.DeviceId = @DeviceId ");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", System.Data.DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                // The table is named "Levels", which matters if a caller adds it to a DataSet or
                // serializes it.
                DataTable dataTable = new DataTable("Levels");
                dataTable.Columns.Add("LevelId", typeof(int));
                dataTable.Columns.Add("PolicyId", typeof(int));
                dataTable.Columns.Add("Password", typeof(string));
                dataTable.Columns.Add("Policy", typeof(string));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // Every matching level becomes a row; password and policy are copied as read,
                    // including DBNull.
                    while (dataReader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        dataRow["LevelId"] = dataReader["LevelId"];
                        dataRow["PolicyId"] = dataReader["PolicyId"];
                        dataRow["Password"] = dataReader["Password"];
                        dataRow["Policy"] = dataReader["Policy"];
                        dataTable.Rows.Add(dataRow);
                    }

                    dataReader.Close();
                }

                return dataTable;
            }
        }


        /// <summary>
        /// Gets the feature parameters that the device supports.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>Dictionary containing Feature - Parameter information.</returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public Dictionary<string, Dictionary<string, string>> GetFeatureParameters(int deviceId)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();

            // The first half returns parameters whose read value links to a stored value; the
            // second half returns parameters without a read value, with an empty string as Value.
            // UNION joins the two and drops exact duplicate rows.
            commandText.Append("SELECT sf.Value AS Feature, ");
            commandText.Append("f.Value AS Parameter, ");
            commandText.Append("fp.Value AS Value ");
            commandText.Append("FROM SupportedDeviceFeatures sdf ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatureParameters sfp ");
            commandText.Append("ON sfp.FeatureId = sdf.FeatureId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = sfp.ParameterId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatures sf ");
            commandText.Append("ON sf.Id = sdf.FeatureId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatureParameterValues fp ");
            commandText.Append("ON fp.Id = sfp.ParameterReadValue ");
            commandText.Append("WHERE sdf.DeviceId = @DeviceId ");
            // This condition and its IS NULL twin below split each parameter into exactly one of
            // the two halves, so a parameter never appears with both a value and an empty string.
            commandText.Append("AND sfp.ParameterReadValue IS NOT NULL ");
            commandText.Append("Union ");
            commandText.Append("SELECT sf.Value AS Feature, ");
            commandText.Append("f.Value AS Parameter, ");
            commandText.Append("'' AS Value ");
            commandText.Append("FROM SupportedDeviceFeatures sdf ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatureParameters sfp ");
            commandText.Append("ON sfp.FeatureId = sdf.FeatureId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = sfp.ParameterId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatures sf ");
            commandText.Append("ON sf.Id = sdf.FeatureId ");
            commandText.Append("LEFT OUTER JOIN SupportedFeatureParameterValues fp ");
            commandText.Append("ON fp.Id = sfp.ParameterReadValue ");
            commandText.Append("WHERE sdf.DeviceId = @DeviceId ");
            commandText.Append("AND sfp.ParameterReadValue IS NULL");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", System.Data.DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // The outer key is the feature name and the inner map goes from parameter name
                    // to value.
                    Dictionary<string, Dictionary<string, string>> features = new Dictionary<string, Dictionary<string, string>>();

                    while (dataReader.Read())
                    {
                        // ToString on a DBNull gives an empty string, so a feature with no
                        // parameter row from the left outer joins is stored with an empty
                        // parameter name and an empty value.
                        string feature = dataReader["Feature"].ToString();
                        string parameter = dataReader["Parameter"].ToString();
                        string value = dataReader["Value"].ToString();

                        // The inner map is created the first time a feature is seen, so parameters
                        // of the same feature collect under one key whatever order the rows arrive
                        // in.
                        if (!features.ContainsKey(feature))
                        {
                            features.Add(feature, new Dictionary<string, string>());
                        }

                        // Dictionary.Add throws ArgumentException if the same feature and
                        // parameter arrive twice with different values, for example two distinct
                        // read values for one parameter.
                        features[feature].Add(parameter, value);
                    }

                    dataReader.Close();

                    // A device with no supported features gives an empty dictionary, not null.
                    return features;
                }
            }
        }

        /// <summary>
        /// Gets the device parameters.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>Dictionary containing device specific parameters.</returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public Dictionary<string, string> GetDeviceParameters(int deviceId)
        {
            // Guard on the shared connection before the SQL text is built.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            StringBuilder commandText = new StringBuilder();

            // Each configuration row of the device is joined to its driver parameters and their
            // values; because the joins are outer joins, a configuration without parameters still
            // yields a row with nulls.
            commandText.Append("SELECT dc.Name AS Parameter, ");
            commandText.Append("pv.Value AS [Value] ");
            commandText.Append("FROM DeviceSpecificConfigurations dsc ");
            commandText.Append("LEFT OUTER JOIN SupportedDriverConfigurations dc ");
            commandText.Append("ON dc.ParameterId = dsc.Id ");
            commandText.Append("LEFT OUTER JOIN SupportedDriverParameterValues pv ");
            commandText.Append("ON pv.Id = dc.ParameterValue ");
            commandText.Append("WHERE dsc.DeviceId = @DeviceId");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", System.Data.DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>();

                    while (dataReader.Read())
                    {
                        // Null names and values become empty strings through ToString.
                        string parameter = dataReader["Parameter"].ToString();
                        string value = dataReader["Value"].ToString();

                        // Dictionary.Add throws ArgumentException on a repeated parameter name,
                        // including more than one row whose name was null and became an empty
                        // string.
                        parameters.Add(parameter, value);
                    }

                    dataReader.Close();

                    // An unknown device id gives an empty dictionary.
                    return parameters;
                }
            }
        }

        /// <summary>
        /// Disposes all resources in use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void Dispose()
        {
            // Dispose relies on _connection having been set by ValidateDatabaseConnection, and
            // closes the connection only if it is not already closed.
            if (this._connection.State != System.Data.ConnectionState.Closed)
            {
                this._connection.Close();
            }

            // The connection object is released even when it was already closed.
            this._connection.Dispose();
            // Clearing the static field makes the next Instance access create a fresh handler,
            // which must be validated again before it can query.
            _instance = null;
        }

        /// <summary>
        /// Determines whether [is device present].
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>
        /// True when device is present in the database.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public bool IsDevicePresent(int deviceId)
        {
            // Starts as false, so a device id that matches no row reports false.
            bool isPresent = false;
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT Id ");
            commandText.Append("FROM Device ");
            commandText.Append("WHERE Id = @DeviceId");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // The id is bound as a 32-bit integer parameter.
                command.Parameters.Add("@DeviceId", System.Data.DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // The && short-circuits, so the Id column is read only after Read has
                    // confirmed that a row exists.
                    isPresent = dataReader.Read() && dataReader["Id"] != DBNull.Value;
                    dataReader.Close();
                }
            }

            return isPresent;
        }

        /// <summary>
        /// Gets the device identifier by the devices name.
        /// </summary>
        /// <param name="deviceName">The device name.</param>
        /// <returns>
        /// Device Id or -1 if device couldn't be found.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public int GetDeviceIdByName(string deviceName)
        {
            // -1 is returned when no device has this name.
            int deviceId = -1;
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT Id ");
            commandText.Append("FROM Device ");
            commandText.Append("WHERE Name = @Name");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                // The name is bound as AnsiString rather than String, unlike the name parameter in
                // GetDeviceIdAndDataContainerFile.
                command.Parameters.Add("@Name", System.Data.DbType.AnsiString);
                command.Parameters["@Name"].Value = deviceName;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // Only the first match is used; if several devices share a name, the query has
                    // no ORDER BY to decide which id comes back.
                    if (dataReader.Read() && dataReader["Id"] != DBNull.Value)
                    {
                        // The stored id is narrowed to int; ids outside the int range would throw
                        // OverflowException here.
                        deviceId = Convert.ToInt32(dataReader["Id"]);
                    }

                    dataReader.Close();
                }
            }

            return deviceId;
        }

        /// <summary>
        /// Gets the device information by the device identifier.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>
        /// Device information.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DatabaseDeviceInfo GetDeviceInformationByDeviceId(int deviceId)
        {
            // Searches all protocols by passing true to the overload.
            return GetDeviceInformationByDeviceId(deviceId, true);
        }

        /// <summary>
        /// Gets the device information by the device identifier.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="allProtocols">Whether all protocols should be checked or only PC2 (FALSE)</param>
        /// <returns>
        /// Device information.
        /// </returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        public DatabaseDeviceInfo GetDeviceInformationByDeviceId(int deviceId, bool allProtocols)
        {
            // commandText holds only the optional protocol clause, separate from the main query
            // builder commandStr.
            DatabaseDeviceInfo deviceInfo = null;
            string commandText = null;
            StringBuilder commandStr = new StringBuilder();

            // Each device is joined to its versions and its protocol, so a device with several
            // versions yields several rows for one id.
            commandStr.Append("SELECT Name, ");
            commandStr.Append("Protocol, ");
            commandStr.Append("Version, ");
            commandStr.Append("TwelveNc ");
            commandStr.Append("FROM Device d ");
            commandStr.Append("INNER JOIN DeviceVersions dv ");
            commandStr.Append("ON dv.DeviceId = d.Id ");
            commandStr.Append("INNER JOIN SupportedDriverProtocols s ");
            commandStr.Append("ON s.Id = d.ProtocolId ");
            commandStr.Append("WHERE d.Id = @DeviceId");

            // Concatenating onto the null string yields just the clause, so for allProtocols false
            // the query ends with "WHERE d.Id = @DeviceId AND s.Value = 'PC2'".
            if (!allProtocols)
            {
                commandText += " AND s.Value = 'PC2'";
            }

            // When allProtocols is true, commandText is still null and StringBuilder.Append adds
            // nothing, leaving the query unchanged.
            commandStr.Append(commandText);

            using (SQLiteCommand command = new SQLiteCommand(commandStr.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", System.Data.DbType.Int32);
                command.Parameters["@DeviceId"].Value = deviceId;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    // The result object is created before reading, so callers always get a
                    // non-null DatabaseDeviceInfo, with fields left at their defaults when no row
                    // matched.
                    deviceInfo = new DatabaseDeviceInfo();

                    // Only the first row is copied, and only when it has a name; with several
                    // versions, the query has no ORDER BY to decide which version is reported.
                    if (dataReader.Read() && (!dataReader["Name"].Equals(DBNull.Value)))
                    {
                        deviceInfo.Name = dataReader["Name"].ToString();
                        deviceInfo.Protocol = dataReader["Protocol"].ToString();
                        deviceInfo.Version = dataReader["Version"].ToString();
                        // TwelveNc and Version are stored as text via ToString, whatever their
                        // type in the database.
                        deviceInfo.TwelveNc = dataReader["TwelveNc"].ToString();
                    }

                    dataReader.Close();
                }
            }

            // Callers tell "not found" apart from "found" by the unset fields, not by null.
            return deviceInfo;
        }


        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="connection">The database connection.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        private static DataTable GetDataTable(string commandText, SQLiteConnection connection)
        {
            // This helper is static, so it checks the connection passed in rather than the
            // instance field.
            DatabaseHandlerUtility.CheckDatabaseConnection(connection);

            using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
            {
                // The six columns match the aliases produced by GetFeaturesForDeviceByVisibility:
                // Name, Value, TypeId, Id, IsVisible and PasswordRequired.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Value", typeof(string)));
                dataTable.Columns.Add(new DataColumn("TypeId", typeof(int)));
                dataTable.Columns.Add(new DataColumn("Id", typeof(int)));
                dataTable.Columns.Add(new DataColumn("IsVisible", typeof(int)));
                dataTable.Columns.Add(new DataColumn("PasswordRequired", typeof(string)));

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Values are looked up by alias and added positionally, so this argument
                        // order must match the column order declared above.
                        dataTable.Rows.Add(dataReader["Name"],
                            dataReader["Value"],
                            dataReader["TypeId"],
                            dataReader["Id"],
                            dataReader["IsVisible"],
                            dataReader["PasswordRequired"]);
                    }

                    dataReader.Close();
                }

                // An empty table with the full schema is returned when the query yields no rows.
                return dataTable;
            }
        }

        /// <summary>
        /// Checks the device support.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="feature">The feature.</param>
        /// <returns>True when a device supports the feature.</returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        private bool CheckDeviceSupport(int deviceId, string feature)
        {
            // Guard on the shared connection; GetDeviceProperties and the access-level check both
            // reach the database through this method.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            bool isSupported = false;
            StringBuilder commandText = new StringBuilder();
            // A device supports a feature when a SupportedDeviceFeatures row links its id to a
            // SupportedFeatures row whose Value equals the given key.
            commandText.Append("SELECT Value ");
            commandText.Append("FROM SupportedDeviceFeatures ");
            commandText.Append("INNER JOIN SupportedFeatures ");
            commandText.Append("ON SupportedDeviceFeatures.FeatureId = SupportedFeatures.Id ");
            commandText.Append("WHERE DeviceId = @DeviceId ");
            commandText.Append("AND Value = @Feature");

            using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
            {
                command.Parameters.Add("@DeviceId", DbType.Int32);
                command.Parameters.Add("@Feature", DbType.String);

                // Both values are bound, so the feature key text is never spliced into the SQL.
                command.Parameters["@DeviceId"].Value = deviceId;
                command.Parameters["@Feature"].Value = feature;

                using (SQLiteDataReader dataReader = command.ExecuteReader())
                {
                    if (dataReader.Read())
                    {
                        // Value is part of the WHERE equality, so any returned row has a non-null
                        // Value; in practice, any matching row means the feature is supported.
                        isSupported = dataReader["Value"] != DBNull.Value;
                    }

                    dataReader.Close();
                }
            }

            // false when no row matched, including for unknown device ids.
            return isSupported;
        }

        /// <summary>
        /// Checks whether a device supports the given feature.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="feature">The feature.</param>
        /// <param name="levelId">The level identifier.</param>
        /// <param name="password">The password.</param>
        /// <returns>True when a device supports the feature AND it also returns the access level password and id.</returns>
        private bool CheckDeviceFeatureSupportAndAccessLevel(int deviceId, string feature, out int levelId, out string password)
        {
            // Guard on the shared connection before either query runs.
            DatabaseHandlerUtility.CheckDatabaseConnection(_connection);

            bool isSupported = false;

            // The out values get their fallback values here, so every return path below leaves
            // them assigned: -1 and an empty string whenever the result is false.
            levelId = -1;
            password = string.Empty;

            // The level query runs only for devices that have the feature at all; otherwise false
            // is returned with the fallback values.
            if (CheckDeviceSupport(deviceId, feature))
            {
                StringBuilder commandText = new StringBuilder();
                // The feature is followed through its parameters to a level link and then to a
                // configuration level; the password comes from the level link's Value and the
                // level id from the configuration link.
                commandText.Append("SELECT dc.Value AS Password, ");
                commandText.Append("ac.LevelId AS LevelId ");
                commandText.Append("FROM SupportedFeatures sf ");
                commandText.Append("LEFT OUTER JOIN SupportedFeatureParameters sfp ");
                commandText.Append("ON sfp.FeatureId = sf.Id ");
                commandText.Append("LEFT OUTER JOIN DeviceFeatureLevelLinks dc ");
                commandText.Append("ON dc.ParameterID = sfp.Id ");
                commandText.Append("LEFT OUTER JOIN DeviceConfigurationLevelLinks ac ");
                commandText.Append("ON ac.DeviceParameterLevelId = dc.Id ");
                commandText.Append("WHERE sf.Value = @Feature ");
                // The device id is compared with the link's DeviceConfigurationId column, so this
                // lookup uses the device id as a configuration id.
                commandText.Append("AND dc.DeviceConfigurationId = @DeviceId ");
                // Rows whose outer join found no configuration level are removed, so a returned
                // row always carries a level id.
                commandText.Append("AND ac.LevelId IS NOT NULL");

                using (SQLiteCommand command = new SQLiteCommand(commandText.ToString(), _connection))
                {
                    command.Parameters.Add("@Feature", DbType.String);
                    command.Parameters.Add("@DeviceId", DbType.Int32);
                    command.Parameters["@Feature"].Value = feature;
                    command.Parameters["@DeviceId"].Value = deviceId;
                    using (SQLiteDataReader dataReader = command.ExecuteReader())
                    {
                        // Only the first row is used, and both the password and the level id must
                        // be non-null before anything is copied out.
                        if (dataReader.Read()
                            && dataReader["Password"] != DBNull.Value
                            && dataReader["LevelId"] != DBNull.Value)
                        {
                            // The level id is narrowed to int and the password is copied as text;
                            // only then is the result marked as supported.
                            levelId = Convert.ToInt32(dataReader["LevelId"]);
                            password = dataReader["Password"].ToString();

                            isSupported = true;
                        }

                        dataReader.Close();
                    }

                    // true only when the feature is supported and a level with a password was
                    // found; otherwise false with -1 and an empty string.
                    return isSupported;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the features for device by visibility.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="visibility">The visibility (Expert or Engineering key)</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        private DataTable GetFeaturesForDeviceByVisibility(int deviceId, string protocol, string visibility)
        {
            // Both halves of the UNION list each feature link for the device with its visibility
            // and a PasswordRequired flag. The first half adds the text of the default read value
            // and of the parameter type; the second gives an empty Value and the raw ParameterType
            // id as TypeId.
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT f.Value AS Name, ");
            commandText.Append("l.Value AS [Value], ");
            commandText.Append("t.Value AS TypeId, ");
            commandText.Append("fl.ParameterId AS Id, ");
            commandText.Append("a.Value AS IsVisible, ");
            // The level link is joined with a left outer join, so a parameter without a configured
            // level gets 'False' and one with a level gets 'True', as text.
            commandText.Append("CASE WHEN al.LevelId IS NULL THEN 'False' ");
            commandText.Append("ELSE 'True' ");
            commandText.Append("END AS PasswordRequired ");
            commandText.Append("FROM SupportedDeviceFeatures DF ");
            commandText.Append("INNER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = df.FeatureId ");
            commandText.Append("INNER JOIN SupportedFeatureLinks fl ");
            commandText.Append("ON fl.FeatureID = f.Id ");
            commandText.Append("INNER JOIN DeviceSpecificConfigurations d ");
            commandText.Append("ON d.DeviceId = DF.DeviceId ");
            commandText.Append("INNER JOIN SupportedFeatureLevelVisibility fv ");
            commandText.Append("ON fv.LevelId = fl.Id ");
            commandText.Append("LEFT OUTER JOIN DeviceConfigurationLevelLinks al ");
            commandText.Append("ON al.DeviceParameterLevelId = fv.DeviceParameterLink ");
            commandText.Append("AND al.DeviceConfigurationId = d.Id ");
            commandText.Append("AND al.LevelId IS NOT NULL ");
            // These inner joins keep only links whose default read value and parameter type exist;
            // the second half has no join on read values, so links without one still appear there.
            commandText.Append("INNER JOIN SupportedFeatureParameterValues l ");
            commandText.Append("ON l.Id = fl.DefaultReadValue ");
            commandText.Append("INNER JOIN SupportedFeatureParameterTypes t ");
            commandText.Append("ON t.Id = fl.ParameterType ");
            commandText.Append("INNER JOIN LevelVisibility a ");
            // The visibility string is inserted as a column name, so callers must pass an exact
            // column of SupportedFeatureLevelVisibility, such as IsEngineering or IsExpert.
            commandText.Append("ON a.Id = fv." + visibility + " ");
            // The device id is written into the text with the invariant culture; for example, 42
            // becomes "WHERE DF.DeviceId = 42 ".
            commandText.Append("WHERE DF.DeviceId = " + deviceId.ToString(CultureInfo.InvariantCulture) + " ");
            // UNION drops rows that are identical in all six columns, but a link appearing in both
            // halves with different Value or TypeId text stays as two rows.
            commandText.Append("UNION ");
            commandText.Append("SELECT f.Value AS Name, ");
            commandText.Append("'' AS [Value], ");
            commandText.Append("fl.ParameterType AS TypeId, ");
            commandText.Append("fl.ParameterId AS Id, ");
            commandText.Append("a.Value AS IsVisible, ");
            commandText.Append("CASE WHEN al.LevelId IS NULL THEN 'False' ");
            commandText.Append("ELSE 'True' ");
            commandText.Append("END AS PasswordRequired ");
            commandText.Append("FROM SupportedDeviceFeatures DF ");
            commandText.Append("INNER JOIN SupportedFeatures f ");
            commandText.Append("ON f.Id = df.FeatureId ");
            commandText.Append("INNER JOIN SupportedFeatureLinks fl ");
            commandText.Append("ON fl.FeatureID = f.Id ");
            commandText.Append("INNER JOIN DeviceSpecificConfigurations d ");
            commandText.Append("ON d.DeviceId = DF.DeviceId ");
            commandText.Append("INNER JOIN SupportedFeatureLevelVisibility fv ");
            commandText.Append("ON fv.LevelId = fl.Id ");
            commandText.Append("INNER JOIN SupportedFeatureParameterTypes p ");
            commandText.Append("ON p.Id = fl.ParameterType ");
            commandText.Append("LEFT OUTER JOIN DeviceConfigurationLevelLinks al ");
            commandText.Append("ON al.DeviceParameterLevelId = fv.DeviceParameterLink ");
            commandText.Append("AND al.DeviceConfigurationId = d.Id ");
            commandText.Append("AND al.LevelId IS NOT NULL ");
            commandText.Append("AND al.LevelId IS NOT NULL ");
            commandText.Append("INNER JOIN LevelVisibility a ");
            commandText.Append("ON a.Id = fv." + visibility + " ");
            commandText.Append("WHERE DF.DeviceId = " + deviceId.ToString(CultureInfo.InvariantCulture) + " ");

            // The table is built by the shared helper, whose columns match the six aliases above;
            // the connection is checked there.
            return GetDataTable(commandText.ToString(), _connection);
        }

        /// <summary>
        /// Converts the array to string.
        /// </summary>
        /// <param name="profileVisibility">The profile visibility.</param>
        /// <returns>Profile visibility part of SQLite query.</returns>
        /// <exception cref="System.Exception">A delegate callback throws an exception.</exception>
        /// <exception cref="System.Data.DataException">A .NET Framework data provider error occurred.</exception>
        private string ConvertArrayToString(int[] profileVisibility)
        {
            // The fragment starts with a space and " AND", so it can be appended directly after
            // the profile filter in GetSupportedDriversByProtocol.
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(" AND ssp.id IN (");
            // A null array is replaced by a one-element int array holding 0, giving " AND ssp.id
            // IN (0)". An empty array gives " AND ssp.id IN ()", and {0, 2} gives " AND ssp.id IN
            // (0,2)".
            stringBuilder.Append(string.Join(",", profileVisibility ?? new int[1]));
            stringBuilder.Append(")");

            // Only integers and fixed text go into the fragment, so it carries no user-supplied
            // strings.
            return stringBuilder.ToString();
        }
    }
}
