namespace FeatureActiLume.Scripts
{
    public class ActiLumeSceneData
    {
    }
}
