/*
 * Holds a time and a dim level as two plain settable integers.
 */
namespace FeatureClo
{
    public class CloScene
    {
        public CloScene(int time, int dimLevel)
        {
            Time = time;
            DimLevel = dimLevel;
        }

        public int Time { get; set; }
        public int DimLevel { get; set; }
    }
}
