namespace FeatureActiLume.Scripts
{
    public class ActiLumeWiredNightModeData
    {
    }
}
