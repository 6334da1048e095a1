/*
 * Holds per-intensity data. PwmLevel pairs a fixed percentage with a settable 16-bit value.
 * CodedLightTable pairs a fixed level percentage with five short arrays, each sized from
 * ConfigurationConstants.GetValue(13) when constructed.
 */
using CommLayerInterface;

internal class PwmLevel
{
    /// <summary>
    /// Assigned only in the constructor, so a level's percentage cannot change after creation.
    /// </summary>
    private readonly byte quantizedIntensityPercentage;
    /// <summary>
    /// Holds 0 until Value is assigned; the setter accepts any ushort from 0 to 65535.
    /// </summary>
    private ushort quantizedIntensity;

    internal PwmLevel(byte percent)
    {
        quantizedIntensityPercentage = percent;
    }

    internal byte Percent
    {
        get
        {
            return quantizedIntensityPercentage;
        }
    }

    internal ushort Value
    {
        get
        {
            return quantizedIntensity;
        }
        set
        {
            quantizedIntensity = value;
        }
    }
}

internal class CodedLightTable
{
    private readonly byte quantizedIntensityPercentage;
    private short[] startFrequencies;
    private short[] endFrequencies;
    private short[] highTimes;
    private short[] lowTimes;
    private short[] dutyCycles;

    internal CodedLightTable(byte percent)
    {
        quantizedIntensityPercentage = percent;

        // All five arrays get the same length here, so index i lines up across them; the setters
        // can later replace any array with one of another length or null.
        Phases = new short[ConfigurationConstants.GetValue(13)];
        Gammas = new short[ConfigurationConstants.GetValue(13)];
        Ramps = new short[ConfigurationConstants.GetValue(13)];
        Thresholds = new short[ConfigurationConstants.GetValue(13)];
        Frames = new short[ConfigurationConstants.GetValue(13)];
    }

    internal byte Level
    {
        get
        {
            return quantizedIntensityPercentage;
        }
    }

    /// <summary>
    /// Phases reads and writes startFrequencies; likewise Gammas uses endFrequencies, Ramps
    /// highTimes, Thresholds lowTimes and Frames dutyCycles.
    /// </summary>
    internal short[] Phases
    {
        get
        {
            return startFrequencies;
        }
        set
        {
            // The array is stored by reference, so later element changes made by the caller show
            // through the getter.
            startFrequencies = value;
        }
    }

    internal short[] Gammas
    {
        get
        {
            return endFrequencies;
        }
        set
        {
            endFrequencies = value;
        }
    }

    internal short[] Ramps
    {
        get
        {
            return highTimes;
        }
        set
        {
            highTimes = value;
        }
    }

    internal short[] Thresholds
    {
        get
        {
            return lowTimes;
        }
        set
        {
            lowTimes = value;
        }
    }

    internal short[] Frames
    {
        get
        {
            return dutyCycles;
        }
        set
        {
            dutyCycles = value;
        }
    }
}
