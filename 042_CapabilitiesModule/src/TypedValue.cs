/// <summary>
/// Pairs an object value with the ResultKind that tags it.
/// </summary>
internal struct TypedValue
{
	public ResultKind Kind;

	public object Value;
}
