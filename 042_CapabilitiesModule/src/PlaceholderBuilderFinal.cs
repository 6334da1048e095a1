/// <summary>
/// Adds nothing to PlaceholderBuilder, so GetRecords again returns null.
/// </summary>
internal class PlaceholderBuilderFinal : PlaceholderBuilder
{
}
