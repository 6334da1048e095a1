namespace FeatureActiLume.Scripts
{
    public class ActiLumeWirelessGeneralData
    {
    }
}
