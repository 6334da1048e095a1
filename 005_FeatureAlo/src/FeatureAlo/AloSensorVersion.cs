namespace FeatureAlo
{
    /// <summary>
    /// ALO sensor versions, compared with the feature version of the view model.
    /// </summary>
    internal enum AloSensorVersion
    {
        MGP01 = 1
    }
}
