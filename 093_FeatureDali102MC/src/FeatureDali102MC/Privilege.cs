namespace FeatureDali102MC
{
    /// <summary>
    /// Privilege level whose value the parameters take as their mask value.
    /// </summary>
    internal enum Privilege
    {
        Engineering,
    }
}
