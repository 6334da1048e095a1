/// <summary>
/// Five ordered level codes, from Level0 to Level4, with values from zero to four.
/// </summary>
internal enum LevelCode
{
	Level0 = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4
}
