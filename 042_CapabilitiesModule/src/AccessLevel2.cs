/// <summary>
/// Access levels in which Bit1, Bit2 and Bit4 each hold a separate bit.
/// </summary>
internal enum AccessLevel2
{
	None = 0,
	Bit1 = 1,
	Bit2 = 2,
	Bit4 = 4
}
