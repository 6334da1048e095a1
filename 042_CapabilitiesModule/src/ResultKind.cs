/// <summary>
/// Four result kinds, Primary to Quaternary, numbered zero to three, used by TypedValue to tag a
/// value.
/// </summary>
internal enum ResultKind
{
	Primary = 0,
	Secondary = 1,
	Tertiary = 2,
	Quaternary = 3
}
