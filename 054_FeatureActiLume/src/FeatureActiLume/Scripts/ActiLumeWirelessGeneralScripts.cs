namespace FeatureActiLume.Scripts
{
    internal static class ActiLumeWirelessGeneralScripts
    {
    }
}
