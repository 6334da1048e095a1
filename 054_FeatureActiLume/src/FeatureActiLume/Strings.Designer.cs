namespace FeatureActiLume
{
    internal class Strings
    {
    }
}
