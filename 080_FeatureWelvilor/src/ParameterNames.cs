/// <summary>
/// Supplies the eight fixed dictionary keys that WelvilorViewModelData uses both to build its
/// parameter dictionary and to read from it.
/// </summary>
internal static class ParameterNames
{
    public static string Password0Name => "password0";
    public static string Password1Name => "password1";
    public static string Password2Name => "password2";
    public static string Password3Name => "password3";
    public static string Verify0Name => "verify0";
    public static string Verify1Name => "verify1";
    public static string Verify2Name => "verify2";
    public static string Verify3Name => "verify3";
}
