/// <summary>
/// Values of the password rules. Up to feature version ReadWriteInteger the feature holds a single
/// enabled flag, above it a list of enabled features (the data handler keeps the same boundary).
/// Each password part is one byte. All parts equal to ResetPasswordValue (zero) is how the password
/// is cleared, and all parts equal to InitialPasswordValue is the reserved value the script refuses.
/// </summary>
internal static class Constants
{
    internal const int ReadWriteInteger = 2;
    internal const int MaxPasswordValue = byte.MaxValue;
    internal const int ResetPasswordValue = 0;
    internal static int InitialPasswordValue => ConstantTable.pr(16);
}
