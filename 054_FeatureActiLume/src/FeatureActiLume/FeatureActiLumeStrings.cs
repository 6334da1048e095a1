namespace FeatureActiLume
{
    internal static class FeatureActiLumeStrings
    {
    }
}
