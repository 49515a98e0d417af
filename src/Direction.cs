/// <summary>
/// Counts 45-degree steps from right, anticlockwise.
/// </summary>
public enum Direction
{
	NONE,
	R,
	UR,
	U,
	UL,
	L,
	DL,
	D,
	DR
}
