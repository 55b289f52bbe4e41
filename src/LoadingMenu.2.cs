using UnityEngine;

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

[System.Flags]
public enum ChickenExtraInfo {
	RANDOM_SPEED = 0x01,
	RUN = 0x02,
	FALL_WHEN_DIE = 0x04,
	FADE_ON_DIE = 0x08,
	PICKABLE = 0x10,
	SPAWN_ONLY_ONCE = 0x20,
	SPAWN_AT_BEGIN = 0x40,
	BOUNCER = 0x80,
	TRANSPARENT = 0x100,
	DONT_REVERSE = 0x200,
	DONT_STOP_WHEN_DIE = 0x400,
}
