/// <summary>
/// A mutable pair of integers held in the public fields X and Y.
/// </summary>
internal struct IntPair
{
	public int X;

	public int Y;
}
