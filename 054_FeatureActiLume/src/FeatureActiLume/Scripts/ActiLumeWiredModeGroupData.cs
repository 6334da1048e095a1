namespace FeatureActiLume.Scripts
{
    public class ActiLumeWiredModeGroupData
    {
    }
}
