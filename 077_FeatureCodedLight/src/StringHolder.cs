/// <summary>
/// Wraps one string, set at construction and changeable through Name.
/// </summary>
internal class StringHolder
{
  private string _name;

  public string Name
  {
    get
    {
      return _name;
    }

    set
    {
      _name = value;
    }
  }

  public StringHolder(string name)
  {
    _name = name;
  }
}
