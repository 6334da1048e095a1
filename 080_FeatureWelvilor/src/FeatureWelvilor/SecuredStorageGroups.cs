namespace FeatureWelvilor
{
    /// <summary>
    /// Storage groups of secured values; the password parameters take their group's value as their mask value.
    /// </summary>
    internal enum SecuredStorageGroups
    {
        Security,
    }
}
