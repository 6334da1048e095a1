namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of one group of a scene as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeSceneData
    {
        internal int GroupDimLevel { get; set; }

        internal bool GroupEnableDaylight { get; set; }

        internal bool GroupOverrideDaylight { get; set; }
    }
}
