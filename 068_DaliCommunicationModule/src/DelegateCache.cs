using System.Globalization;
using DaliCommunicationModule;

/// <summary>
/// The formatting delegates of the device address list, made once and shared.
/// </summary>
internal sealed class DelegateCache
{
    internal static readonly DelegateCache Instance = new DelegateCache();

    /// <summary>
    /// A control gear's short address: the number itself.
    /// </summary>
    internal string FormatNumber(int number)
    {
        return number.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A control device's short address, in the text of the resource.
    /// </summary>
    internal string FormatResourceNumber(int number)
    {
        return string.Format(CultureInfo.InvariantCulture, Strings.ControlDeviceAddress, number);
    }
}
