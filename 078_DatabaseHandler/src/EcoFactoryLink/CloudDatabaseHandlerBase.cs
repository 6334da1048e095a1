/*
 * Manages the location, creation and removal of the SQLite database file used by the cloud
 * handlers. ConnectToDatabase first calls CreateDatabase, which does extra work when the file is
 * missing: it removes the old luminaire database files, creates the new file and sets its
 * password. It then asks the subclass for its tables through CreateDatabaseScheme. After that,
 * ConnectToDatabase opens a password-protected connection. The file name depends on the
 * environment given to the constructor, and CleanUp removes old and current files of both
 * environments.
 */
using System;
using System.IO;
using System.Data.SQLite;
using System.Globalization;
using Utility;

namespace DatabaseHandler.EcoFactoryLink
{
    public abstract class CloudDatabaseHandlerBase
    {
        #region Data

        /// <summary>
        /// The subclass runs all of its statements through this instance.
        /// </summary>
        internal readonly SqliteDataAccess _databaseHandler;
        
        /// <summary>
        /// Earlier database names, removed before a new database is created and on CleanUp; the
        /// _dev names belong to the development environment.
        /// </summary>
        private const string OLD_DATABASE = "luminaires.db3";
        private const string OLD_DATABASE_DEV = "luminaires_dev.db3";
        private const string DATABASE = "cloud.db3";
        private const string DATABASE_DEV = "cloud_dev.db3";

        private readonly DatabaseEnvironment _environment;

        #endregion

        #region Constructor

        protected CloudDatabaseHandlerBase(DatabaseEnvironment environment)
        {
            _environment = environment;
            _databaseHandler = new SqliteDataAccess();
        }

        #endregion

        #region Methods

        #region Public

        public bool CleanUp()
        {
            return DeleteDatabases();
        }

        #endregion

        #region Protected

        /// <summary>
        /// Returns an open connection, creating the database on the way if the file does not exist;
        /// throws DatabaseException when CreateDatabase reports failure.
        /// </summary>
        protected SQLiteConnection ConnectToDatabase()
        {
            if (CreateDatabase())
            {
                // The second format argument is the password set by ChangePassword during creation.
                string connectionString = string.Format(CultureInfo.InvariantCulture, "Data Source={0};Version=3;Password={1};", GetDatabasePath(), SqliteDataAccess.SqliteVersion);

                // Create a connection
                return _databaseHandler.OpenConnection(connectionString);
            }

            throw new DatabaseException("Cannot create cloud.db3 database on the device.", null);
        }

        protected bool CreateDatabase()
        {
            // Si le dossier de la BDD n'existe pas il faut le creer !
            if (!Directory.Exists(GetDatabaseFolder()))
            {
                DirectoryInfo info = Directory.CreateDirectory(GetDatabaseFolder());
            }

            string path = GetDatabasePath();

            // Si le fichier de la BDD n'existe pas il faut le creer !
            if (!File.Exists(path))
            {
                // Runs only when the current file is missing, so old files of both environments
                // are removed once, at first creation.
                DeleteOldDatabases(); // Supprime la bdd des versions precedantes
                SQLiteConnection.CreateFile(path);
                string connectionString =
                    $"Data Source={path};Version=3;";

                // The new file is opened without a password and ChangePassword then sets one, so
                // every later connection, such as the one in ConnectToDatabase, must supply it.
                using (SQLiteConnection connection = _databaseHandler.OpenConnection(connectionString))
                {
                    connection.ChangePassword(SqliteDataAccess.SqliteVersion);
                    if (!CreateDatabaseScheme(connection))
                    {
                        // If table creation fails, the file is removed so the next call creates
                        // it again.
                        connection.Close();
                        File.Delete(path);
                        return false;
                    }
                    connection.Close();
                }
                // Reached only after the tables were created; widens the file's access rights
                // through FilePermissions.
                FilePermissions.GrantEveryoneAccess(path);
            }

            return true;
        }

        /// <summary>
        /// Both overrides run even when the first one fails, because each result is stored before
        /// they are combined; the fixture table is created before the luminaire table.
        /// </summary>
        protected bool CreateDatabaseScheme(SQLiteConnection connection)
        {
            bool createCloudTablesSucceeded = CreateDatabaseSchemeComponentCloud(connection);
            bool createCppTablesSucceeded = CreateDatabaseSchemeCpp(connection);
            return createCppTablesSucceeded && createCloudTablesSucceeded;
        }

        protected abstract bool CreateDatabaseSchemeComponentCloud(SQLiteConnection connection);
        protected abstract bool CreateDatabaseSchemeCpp(SQLiteConnection connection);

        #endregion

        #region Private

        /// <summary>
        /// Delete pour bdd en .db3 des versions precedantes
        /// </summary>
        private bool DeleteDatabases()
        {
            // Any exception, from either the old or the current files, stops the deletions and
            // returns false, so files after the failing one may remain.
            try
            {
                DeleteOldDatabases();

                string appData = AssemblyInfo.GetApplicationDataPath();
                // cloud.db3 and cloud_dev.db3 themselves are deleted here.
                if (File.Exists(appData + DATABASE))
                    File.Delete(appData + DATABASE);

                if (File.Exists(appData + DATABASE_DEV))
                    File.Delete(appData + DATABASE_DEV);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete pour bdd en .db3 des versions precedantes
        /// </summary>
        private void DeleteOldDatabases()
        {
            string appData = AssemblyInfo.GetApplicationDataPath();

            if (File.Exists(appData + OLD_DATABASE))
            {
                File.Delete(appData + OLD_DATABASE);
            }

            if (File.Exists(appData + OLD_DATABASE_DEV))
            {
                File.Delete(appData + OLD_DATABASE_DEV);
            }
        }

        private string GetDatabaseFolder()
        {
            return AssemblyInfo.GetApplicationDataPath();
        }


        /// <summary>
        /// Production maps to cloud.db3, while Development and any other enum value map to
        /// cloud_dev.db3. The file name is appended directly, so the data path must end with a
        /// separator.
        /// </summary>
        private string GetDatabasePath()
        {
            string appData = AssemblyInfo.GetApplicationDataPath();
            switch (_environment)
            {
                case DatabaseEnvironment.Production:
                    return appData + DATABASE;

                #region Development
                case DatabaseEnvironment.Development:
                default:
                    return appData + DATABASE_DEV;
                #endregion
            }
        }

        #endregion

        #endregion
    }
}
