/// <summary>
/// Three values, HOLE, R2D2 and TROLL, numbered 0 to 2 by default.
/// </summary>
public enum SciFiButtonEnum {
	HOLE,
	R2D2,
	TROLL,
}
