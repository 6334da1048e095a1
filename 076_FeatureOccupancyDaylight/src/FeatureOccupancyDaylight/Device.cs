namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Device parameter groups; the view model gives a group's value to its parameters as their mask value.
    /// </summary>
    internal static class Device
    {
        internal enum ParameterGroups
        {
            A,
        }
    }
}
