namespace FeatureActiLume
{
    internal static class FeatureActiLumeUtility
    {
    }
}
