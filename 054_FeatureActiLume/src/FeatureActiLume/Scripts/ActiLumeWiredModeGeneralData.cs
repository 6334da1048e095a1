namespace FeatureActiLume.Scripts
{
    public class ActiLumeWiredModeGeneralData
    {
    }
}
