using CommLayerInterface;

/// <summary>
/// Values the line switch script works with: the DALI level range (levels are stored scaled by
/// the highest level), the two polarities and the result of a message that succeeded.
/// </summary>
internal static class Constants
{
    internal const int DALI_OFF_LEVEL = 0;
    internal const int DALI_MAX_LEVEL = 254;
    internal const int POLARITY_NORMAL = 0;
    internal const int POLARITY_INVERSE = 1;
    internal const Result COMM_RESULT_OK = Result.OK;
}
