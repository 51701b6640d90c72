/// <summary>
/// Colours start at 1, so 0 names no member, and Rnd is 7.
/// </summary>
public enum ColorType
{
	Red = 1,
	Yellow,
	Green,
	Blue,
	Purple,
	Orange,
	Rnd
}
