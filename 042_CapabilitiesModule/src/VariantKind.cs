/// <summary>
/// Two variant kinds, and because no member is zero, default(VariantKind) has no name.
/// </summary>
internal enum VariantKind
{
	Alpha = 1,
	Beta = 2
}
