/*
 * Enums for add state, horizontal and vertical alignment, and serializable hit object kinds.
 */
using UnityEngine;

public enum AddStateEnum {
	Complete,
	NotComplete,
	Wait,
}

public enum HorizontalAlign {
	Left,
	Right,
	AlignLeft,
	AlignRight,
	AlignCenter,
	None,
}

public enum VerticalAlign {
	Top,
	Bottom,
	AlignTop,
	AlignBottom,
	AlignMiddle,
	None,
}

/// <summary>
/// Members carry explicit values 0 to 20, so stored integers keep their meaning if members are
/// reordered.
/// </summary>
[System.Serializable]
public enum HitObjectEnum {
	OTHERTOTALLY = 0,
	BOK = 1,
	TROOPER = 2,
	ALIENCHK = 3,
	ROLL = 4,
	ZOMBIE = 5,
	VAMPIRE = 6,
	GHOST = 7,
	BOTTLE = 8,
	CREW = 9,
	KITCHEN = 10,
	GEM = 11,
	APE = 12,
	PILL = 13,
	OTHERCHICKS = 14,
	GLASS = 15,
	SMOKE = 16,
	GRAVE = 17,
	TROPHY = 18,
	EYES = 19,
	R2BUTTON = 20,
}
