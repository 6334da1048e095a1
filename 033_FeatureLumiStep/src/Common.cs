using Utility;

/// <summary>
/// Names the LumiStep scripts share. The scene table's validity column is the one the data handler
/// reads back as the LumiStep data validity.
/// </summary>
internal static class Common
{
    internal static string Enables => FeatureSet.LumiStep.dataValidity_1006;
}
