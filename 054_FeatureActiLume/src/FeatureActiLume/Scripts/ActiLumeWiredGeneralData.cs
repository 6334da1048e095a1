namespace FeatureActiLume.Scripts
{
    public class ActiLumeWiredGeneralData
    {
    }
}
