/// <summary>
/// A mutable width and height pair stored as two public integers.
/// </summary>
internal struct SizeInfo
{
	public int Width;

	public int Height;
}
