using System;

/// <summary>
/// Hidden number lookup of this part; it holds no table, so every call ends with an exception
/// naming the lookup and number.
/// </summary>
internal static class ConfigurationConstants
{
    internal static int sb(int n)
    {
        throw new NotSupportedException("ConfigurationConstants.sb(" + n + ")");
    }

    internal static int GetValue(int n)
    {
        throw new NotSupportedException("ConfigurationConstants.GetValue(" + n + ")");
    }
}
