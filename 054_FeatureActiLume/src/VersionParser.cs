/// <summary>
/// Splits a version string on one separator character into integer outputs, leaving every output at
/// the ConstantTable.GetValue(0) default when the part count or a parse fails. The two-output
/// overload expands a string with a shorter part count through a resource format string, then
/// delegates to the three-output overload and discards micro.
/// </summary>
internal static class VersionParser
{
    internal static void ParseVersion(string versionString, out int major, out int minor)
    {
        major = ConstantTable.GetValue(0);
        minor = ConstantTable.GetValue(0);
        char[] separators = new char[ConstantTable.GetValue(2)];
        separators[ConstantTable.GetValue(0)] = (char)ConstantTable.GetValue(26);
        // Only a string with exactly this part count is expanded; any other count keeps the
        // defaults.
        if (versionString.Split(separators).Length == ConstantTable.GetValue(4))
        {
            int micro;
            ParseVersion(string.Format(ResourceStrings.GetString(21645), versionString), out major, out minor, out micro);
        }
    }

    internal static void ParseVersion(string versionString, out int major, out int minor, out int micro)
    {
        major = ConstantTable.GetValue(0);
        minor = ConstantTable.GetValue(0);
        micro = ConstantTable.GetValue(0);
        char[] separators = new char[ConstantTable.GetValue(2)];
        separators[ConstantTable.GetValue(0)] = (char)ConstantTable.GetValue(26);
        string[] v = versionString.Split(separators);
        // Any other part count returns with all outputs still at their defaults.
        if (v.Length != ConstantTable.GetValue(8))
        {
            return;
        }

        int[] numbers = new int[ConstantTable.GetValue(8)];
        for (int index = ConstantTable.GetValue(0); index < ConstantTable.GetValue(8); index += ConstantTable.GetValue(2))
        {
            int value;
            // A non-integer part returns before major, minor and micro are assigned, so partial
            // results never leak out.
            if (!int.TryParse(v[index], out value))
            {
                return;
            }
            numbers[index] = value;
        }

        major = numbers[ConstantTable.GetValue(0)];
        minor = numbers[ConstantTable.GetValue(2)];
        micro = numbers[ConstantTable.GetValue(4)];
    }
}
