namespace FeatureActiLume.Scripts
{
    public class ActiLumeWirelessModeGroupData
    {
    }
}
