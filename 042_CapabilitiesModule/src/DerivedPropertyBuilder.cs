/// <summary>
/// Adds nothing, so GetRecords yields PropertyBuilder's three records.
/// </summary>
internal class DerivedPropertyBuilder : PropertyBuilder
{
}
