/*
 * Sets assembly versioning and defines a holder for one string.
 */
[assembly: System.Reflection.AssemblyVersion("1.0.*")]

internal class ValueHolder
{
    public string Text { get; set; }

    public ValueHolder(string Property)
    {
        Text = Property;
    }
}
