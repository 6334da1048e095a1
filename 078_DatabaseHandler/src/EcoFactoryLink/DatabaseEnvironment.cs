namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// Selects the cloud database file: cloud.db3 for production, cloud_dev.db3 for development.
    /// </summary>
    public enum DatabaseEnvironment
    {
        Production,
        Development
    }
}
