using System;

namespace DatabaseHandler
{
    /// <summary>
    /// An error while creating, opening or querying a database.
    /// </summary>
    public class DatabaseException : Exception
    {
        public DatabaseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
