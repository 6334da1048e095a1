namespace FeatureActiLume.Scripts
{
    public class ActiLumeGeneralData
    {
    }
}
