namespace FeatureActiLume.Scripts
{
    public class ActiLumeWirelessModeGeneralData
    {
    }
}
