/*
 * Stores fixture type records, and through obsolete methods luminaire type records, in a local
 * SQLite database and reads them back as lists. Every public method gets a connection from the
 * base class's ConnectToDatabase, which creates the database file and both tables on first use by
 * calling the two CreateDatabaseScheme overrides here. Each method then builds its statement by
 * string concatenation from the column-name constants, runs it through the shared _databaseHandler
 * and closes the connection. Text values go through EscapeText before being placed inside single
 * quotes, while numbers are formatted directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Utility;

namespace DatabaseHandler.EcoFactoryLink
{
    public class CloudDatabaseHandler : CloudDatabaseHandlerBase, ICloudDatabaseHandler
    {
        #region Data

        /// <summary>
        /// Table and column names for the obsolete luminaire records; the same constants build the
        /// create, insert and select statements, so they must stay in step.
        /// </summary>
        private const string TABLE_NAME_CPP = "Luminaire";
        private const string LUMINAIRE_COLUMN_NAME = "Name";
        private const string LUMINAIRE_COLUMN_VERSION = "Version";
        private const string LUMINAIRE_COLUMN_TIMESTAMP = "Timestamp";

        /// <summary>
        /// Table and column names for fixture records, shared by the create, insert and select
        /// statements. The table is created with if not exists, and only when the database file is
        /// new, so changing a name here does not alter the columns of an existing file.
        /// </summary>
        private const string TABLE_NAME = "FixtureType";
        private const string COMMERCIAL_NAME = "commercialName";
        private const string MIN_LUMEN_OUTPUT = "minLumenOutput";
        private const string MAX_LUMEN_OUTPUT = "maxLumenOutput";
        private const string NOMINAL_POWER = "nominalPower";
        private const string NOMINAL_AOC = "nominalAoc";
        private const string VARIANT = "variant";
        private const string VERSION = "version";
        private const string OEM_CUSTOM_DATA_1 = "oemCustomData1";
        private const string OEM_CUSTOM_DATA_2 = "oemCustomData2";
        private const string OEM_CUSTOM_DATA_3 = "oemCustomData3";
        private const string UID_12_NC = "uid12Nc";

        #endregion

        #region Methods

        #region Public

        [Obsolete]
        public void SaveLuminaireTypes(List<LuminaireType> luminaires)
        {
            SQLiteConnection connection = ConnectToDatabase();

            _databaseHandler.InitializeTable(connection, TABLE_NAME_CPP);

            foreach (LuminaireType luminaire in luminaires)
            {
                // A plain insert, so a second luminaire with the same Name collides with the Name
                // primary key instead of being skipped; Timestamp is left out so that its
                // CURRENT_TIMESTAMP default fills it.
                string query = @"insert into " + TABLE_NAME_CPP +
                               @" (" + LUMINAIRE_COLUMN_NAME + @", " + LUMINAIRE_COLUMN_VERSION + @") " +
                               @"values ('" + EscapeText(luminaire.IdLuminaire12Nc) + @"', '" + EscapeText(luminaire.LuminaireVersion) + @"');";

                _databaseHandler.ExecuteNonQuery(connection, query);
            }

            connection.Close();
        }

        [Obsolete]
        public List<LuminaireType> GetLuminaireTypes()
        {
            SQLiteConnection connection = ConnectToDatabase();

            string query = @"select " + LUMINAIRE_COLUMN_NAME + @", " + LUMINAIRE_COLUMN_VERSION + @", " +
                           LUMINAIRE_COLUMN_TIMESTAMP +
                           @" from " + TABLE_NAME_CPP;
            List<LuminaireType> luminaires = new List<LuminaireType>();
            SQLiteDataReader reader = _databaseHandler.ExecuteReader(connection, query);

            while (reader.Read())
            {
                // These are unboxing casts, so a value of another type or a database NULL throws
                // InvalidCastException; the Timestamp read here is the default set at insert time.
                var luminaire = new LuminaireType
                {
                    IdLuminaire12Nc = (string) reader[LUMINAIRE_COLUMN_NAME],
                    LuminaireVersion = (string) reader[LUMINAIRE_COLUMN_VERSION],
                    CreateDate = (DateTime) reader[LUMINAIRE_COLUMN_TIMESTAMP]
                };

                luminaires.Add(luminaire);
            }

            connection.Close();
            return luminaires;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Creates the luminaire table with Name as primary key; the base class calls this right
        /// after CreateDatabaseSchemeComponentCloud, and only while creating a new database file.
        /// </summary>
        protected override bool CreateDatabaseSchemeCpp(SQLiteConnection connection)
        {
            string createSchemaTableQuery = @"create table if not exists " + TABLE_NAME_CPP + @"(
                                    " + LUMINAIRE_COLUMN_NAME + @" text PRIMARY KEY,
                                    " + LUMINAIRE_COLUMN_VERSION + @" text NOT NULL,
                                    " + LUMINAIRE_COLUMN_TIMESTAMP + @" datetime NOT NULL DEFAULT CURRENT_TIMESTAMP)";

            int returnValue = _databaseHandler.ExecuteNonQuery(connection, createSchemaTableQuery);

            // Only a result below zero counts as failure, and zero rows affected still reports
            // success; a false makes the base class delete the new file.
            return returnValue > -1;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The environment decides, in the base class, whether the production or the development
        /// database file is used.
        /// </summary>
        public CloudDatabaseHandler(DatabaseEnvironment environment) : base(environment)
        {
        }

        #endregion

        /// <summary>
        /// Writes each fixture as its own insert statement on one connection, in list order; an
        /// empty list still opens the connection, creating the database if needed, and then just
        /// closes it.
        /// </summary>
        public void SaveFixtureTypes(List<FixtureType> fixtures)
        {
            SQLiteConnection connection = ConnectToDatabase();

            _databaseHandler.InitializeTable(connection, TABLE_NAME);

            foreach (FixtureType fixture in fixtures)
            {
                // Insert or ignore skips any row whose seven key columns match an existing row, so
                // saving two fixtures that differ only in Uid12Nc or OEM data keeps the first one.
                // Numbers are written quoted, e.g. '120', and the int columns convert such text to
                // integers. A null string becomes '' because EscapeText returns null and
                // concatenating null adds nothing.
                string query = @"insert or ignore into " + TABLE_NAME +
                               @" (" + COMMERCIAL_NAME +
                               @", " + MIN_LUMEN_OUTPUT +
                               @", " + MAX_LUMEN_OUTPUT +
                               @", " + NOMINAL_POWER +
                               @", " + NOMINAL_AOC +
                               @", " + VARIANT +
                               @", " + VERSION +
                               @", " + OEM_CUSTOM_DATA_1 +
                               @", " + OEM_CUSTOM_DATA_2 +
                               @", " + OEM_CUSTOM_DATA_3 +
                               @", " + UID_12_NC +
                               @") " +
                               @"values ('" + EscapeText(fixture.CommercialName) +
                               @"', '" + $"{fixture.MinLumenOutput}" +
                               @"', '" + $"{fixture.MaxLumenOutput}" +
                               @"', '" + $"{fixture.NominalPower}" +
                               @"', '" + $"{fixture.NominalAoc}" +
                               @"', '" + $"{fixture.Variant}" +
                               @"', '" + EscapeText(fixture.Version) +
                               @"', '" + EscapeText(fixture.OemCustomData1) +
                               @"', '" + EscapeText(fixture.OemCustomData2) +
                               @"', '" + EscapeText(fixture.OemCustomData3) +
                               @"', '" + EscapeText(fixture.Uid12Nc) +
                               @"');";

                _databaseHandler.ExecuteNonQuery(connection, query);
            }

            connection.Close();
        }

        /// <summary>
        /// Returns every stored fixture; FixtureTypeId and DeviceTypes are not stored, so they stay
        /// null on each returned object.
        /// </summary>
        public List<FixtureType> GetFixtureTypes()
        {
            SQLiteConnection connection = ConnectToDatabase();

            string query = @"select " + COMMERCIAL_NAME + @", " + MIN_LUMEN_OUTPUT + @", " + MAX_LUMEN_OUTPUT + @", " +
                           NOMINAL_POWER + @", " + NOMINAL_AOC + @", " + VARIANT + @", " + VERSION + @", " +
                           OEM_CUSTOM_DATA_1 + @", " + OEM_CUSTOM_DATA_2 + @", " + OEM_CUSTOM_DATA_3 + @", " +
                           UID_12_NC +
                           @" from " + TABLE_NAME;
            List<FixtureType> luminaires = new List<FixtureType>();
            SQLiteDataReader reader = _databaseHandler.ExecuteReader(connection, query);

            while (reader.Read())
            {
                // Unboxing casts: each int column must come back as an Int32 and each text column
                // as a string, otherwise InvalidCastException is thrown.
                var luminaire = new FixtureType
                {
                    CommercialName = (string) reader[COMMERCIAL_NAME],
                    MinLumenOutput = (int) reader[MIN_LUMEN_OUTPUT],
                    MaxLumenOutput = (int) reader[MAX_LUMEN_OUTPUT],
                    NominalPower = (int) reader[NOMINAL_POWER],
                    NominalAoc = (int) reader[NOMINAL_AOC],
                    Variant = (int) reader[VARIANT],
                    Version = (string) reader[VERSION],
                    OemCustomData1 = (string) reader[OEM_CUSTOM_DATA_1],
                    OemCustomData2 = (string) reader[OEM_CUSTOM_DATA_2],
                    OemCustomData3 = (string) reader[OEM_CUSTOM_DATA_3],
                    Uid12Nc = (string) reader[UID_12_NC],
                };

                luminaires.Add(luminaire);
            }

            connection.Close();
            return luminaires;
        }

        /// <summary>
        /// Creates the fixture table with a composite primary key over the name, the four numbers,
        /// variant and version; the OEM data fields and uid sit outside the key, which is why
        /// insert or ignore drops rows that differ only in them.
        /// </summary>
        protected override bool CreateDatabaseSchemeComponentCloud(SQLiteConnection connection)
        {
            string createSchemaTableQuery = @"create table if not exists " + TABLE_NAME + @"(
                                    " + COMMERCIAL_NAME + @" text NOT NULL,
                                    " + MIN_LUMEN_OUTPUT + @" int NOT NULL,
                                    " + MAX_LUMEN_OUTPUT + @" int NOT NULL,
                                    " + NOMINAL_POWER + @" int NOT NULL,
                                    " + NOMINAL_AOC + @" int NOT NULL,
                                    " + VARIANT + @" int NOT NULL,
                                    " + VERSION + @" text NOT NULL,
                                    " + OEM_CUSTOM_DATA_1 + @" text NOT NULL,
                                    " + OEM_CUSTOM_DATA_2 + @" text NOT NULL,
                                    " + OEM_CUSTOM_DATA_3 + @" text NOT NULL,
                                    " + UID_12_NC + @" text NOT NULL,
                                    PRIMARY KEY(" + COMMERCIAL_NAME + @", " + MIN_LUMEN_OUTPUT + @", " +
                                    MAX_LUMEN_OUTPUT + @", " +
                                    NOMINAL_POWER + @", " + NOMINAL_AOC + @", " + VARIANT + @", " + VERSION + @"
                                    ))";

            int returnValue = _databaseHandler.ExecuteNonQuery(connection, createSchemaTableQuery);

            return returnValue > -1;
        }

        #region Private

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. it's
        /// becomes it''s; a null value returns null.
        /// </summary>
        private static string EscapeText(string value)
        {
            return value?.Replace("'", "''");
        }

        #endregion

        #endregion
    }
}
