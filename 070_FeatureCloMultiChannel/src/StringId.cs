/// <summary>
/// Names of the view model parameters that are not feature keys.
/// </summary>
internal static class StringId
{
    public static string CLO_MCC_NumberOfActiveChannels => "CLO_MCC_NumberOfActiveChannels";
}
