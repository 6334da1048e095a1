using System;

/// <summary>
/// Physical Tc limits of the system. No file holds their numbers, so reading one ends the job
/// with a NotSupportedException naming it.
/// </summary>
internal static class System_Physical_Range_Defaults
{
    public static int TC_Min => throw new NotSupportedException("System_Physical_Range_Defaults.TC_Min");

    public static int TC_Max => throw new NotSupportedException("System_Physical_Range_Defaults.TC_Max");

    public static int TC_Min_DynamicFixed => throw new NotSupportedException("System_Physical_Range_Defaults.TC_Min_DynamicFixed");

    public static int TC_Max_DynamicFixed => throw new NotSupportedException("System_Physical_Range_Defaults.TC_Max_DynamicFixed");
}

/// <summary>
/// Chromaticity limits that apply with Flex Tune; as above, no file holds their numbers.
/// </summary>
internal static class Flex_Tune_Physical_Range_Defaults
{
    public static int Warm_X_Min => throw new NotSupportedException("Flex_Tune_Physical_Range_Defaults.Warm_X_Min");

    public static int Warm_X_Min_DynamicFixed => throw new NotSupportedException("Flex_Tune_Physical_Range_Defaults.Warm_X_Min_DynamicFixed");

    public static int Cool_X_Max_DynamicFixed => throw new NotSupportedException("Flex_Tune_Physical_Range_Defaults.Cool_X_Max_DynamicFixed");
}

/// <summary>
/// The Flex Tune value of the DALI Tc profile properties; no file holds its number.
/// </summary>
internal static class Feature_TC_Profile_Properties_DALI
{
    public static int Flex_Tune_Enabled => throw new NotSupportedException("Feature_TC_Profile_Properties_DALI.Flex_Tune_Enabled");
}

/// <summary>
/// The configuration method taken from the feature; no file holds its number.
/// </summary>
internal static class Param_ConfigurationMethod_Values
{
    public static int From_Feature_LB_Or_Rec => throw new NotSupportedException("Param_ConfigurationMethod_Values.From_Feature_LB_Or_Rec");
}

/// <summary>
/// The Flex Tune property value meaning enabled; no file holds its number.
/// </summary>
internal static class FlexTunableProperty
{
    public static int Enable => throw new NotSupportedException("FlexTunableProperty.Enable");
}
