using Languages.Resources;

namespace DevLayer.Activity
{
    /// <summary>
    /// The failure messages of the NFC communication activities, numbered like the ones of
    /// <see cref="InitializeCommunicationActivity"/> and <see cref="FinalizeCommunicationActivity"/>.
    /// </summary>
    internal static class StringLookup
    {
        internal static string CommunicationInitializationFailureErrorMessage =>
            Languages.Languages.PrefixWithErrorNumber(ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure);

        internal static string CommunicationFinalizationFailureErrorMessage =>
            Languages.Languages.PrefixWithErrorNumber(ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed);
    }
}
