/*
 * Serializable level description stored as a ScriptableObject asset: backgrounds, placed
 * interactive objects, timed spawners and a puff spawner prefab. Spawn, Spawner and
 * InteractiveObject each carry points and ChickenExtraInfo flags, edited as a flag field in the
 * inspector. Animation fixes are two parallel arrays exposed read-only, where a key pairs with the
 * rect at the same index.
 */
using UnityEngine;

[System.Serializable]
public class Spawn {
    public string name;
    public int[] points;
    [EnumFlags(typeof(ChickenExtraInfo))]
    public ChickenExtraInfo extraInfo;
}

[System.Serializable]
public class Spawner {
    public Rect area;
    public GameObject objectType;
    public string typeName;
    public string enemyName;
    public int layer;
    public float speed;
    public float scale;
    public int spawnPeriod;
    public int maxCount;
    public Spawn spawnData;
    [EnumFlags(typeof(ChickenExtraInfo))]
    public ChickenExtraInfo extraInfo;
}

[System.Serializable]
public class InteractiveObject {
    public string name;
    public Rect area;
    public GameObject basePrefab;
    public int layer;
    public int variant;
    public int[] points;
    [EnumFlags(typeof(ChickenExtraInfo))]
    public ChickenExtraInfo extraInfo;
}

public class LevelInformation : ScriptableObject {
    public Background[] backgrounds;
    public InteractiveObject[] objects;
    public Spawner[] spawners;
    public GameObject puffSpawner;
    public string[] AnimationFixesKeys { get { return animationFixesKeys; } }
    public Rect[] AnimationFixesValues { get { return animationFixesValues; } }

    /// <summary>
    /// Private but serialized so the asset keeps them; the getters return these same array
    /// instances, so callers can change their elements.
    /// </summary>
    [SerializeField]
    private string[] animationFixesKeys;
    [SerializeField]
    private Rect[] animationFixesValues;
}
