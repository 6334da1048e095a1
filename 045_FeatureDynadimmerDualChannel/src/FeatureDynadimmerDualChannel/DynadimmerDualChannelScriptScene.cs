/*
 * Holds one dimming schedule step as a fade, a dim level and a time of day, plus a scene index
 * that the four-argument constructor sets to 0. Equality needs all five values to match, but
 * ordering looks only at hour and then minute, so sorting a list of scenes puts them in time
 * order.
 */
using System;

namespace FeatureDynadimmerDualChannel;

public class DynadimmerDualChannelScriptScene : IEquatable<DynadimmerDualChannelScriptScene>, IComparable
{
    public int SceneIndex { get; private set; }

    public DynadimmerDualChannelScriptScene(int fade, int dimLevel, int hour, int minute, int index)
    {
        SceneIndex = index;
        Fade = fade;
        DimLevel = dimLevel;
        Hour = hour;
        Minute = minute;
    }

    public DynadimmerDualChannelScriptScene(int fade, int dimLevel, int hour, int minute)
    {
        SceneIndex = 0;
        Fade = fade;
        DimLevel = dimLevel;
        Hour = hour;
        Minute = minute;
    }

    public int Fade { get; set; }

    public int DimLevel { get; set; }

    public int Hour { get; set; }

    public int Minute { get; set; }

    public bool Equals(DynadimmerDualChannelScriptScene other)
    {
        if (other == null)
            return false;

        // The ternary gives false when the hour or minute differs, and otherwise the result
        // depends on SceneIndex.
        return Fade == other.Fade && DimLevel == other.DimLevel && (Hour != other.Hour || Minute != other.Minute
            ? false
            : SceneIndex == other.SceneIndex);
    }

    /// <summary>
    /// The argument must be a scene, because the cast rejects any other type. Scenes with the same
    /// time compare as 0 even when Equals is false.
    /// </summary>
    public int CompareTo(object obj)
    {
        var x = (DynadimmerDualChannelScriptScene)obj;
        if (x.Hour > Hour)
            return -1;

        if (x.Hour < Hour)
            return 1;

        if (x.Minute > Minute)
            return -1;

        // For example, this scene at 8:05 against one at 7:30 gives 1, and this scene at 7:30
        // against one at 8:05 gives -1.
        return x.Minute < Minute ? 1 : 0;
    }
}
