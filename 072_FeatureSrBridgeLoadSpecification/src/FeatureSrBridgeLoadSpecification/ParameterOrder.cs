namespace FeatureSrBridgeLoadSpecification
{
    /// <summary>
    /// Mask values handed to the view model's parameters.
    /// </summary>
    internal static class ParameterOrder
    {
        public const ulong Zero = 0;
    }
}
