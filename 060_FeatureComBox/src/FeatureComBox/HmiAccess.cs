namespace FeatureComBox
{
    /// <summary>
    /// How the user may reach a parameter; the device information fields allow no access.
    /// </summary>
    internal enum HmiAccess
    {
        None
    }
}
