/// <summary>
/// Adds nothing, so GetRecords still returns null, inherited from NullPropertyBuilder.
/// </summary>
internal class PlaceholderBuilder : NullPropertyBuilder
{
}
