/*
 * Pools a fixed number of spawnObject copies as children of the spawner. Awake builds the pool
 * once, or resets a pool that already exists. Spawns report death through OnSpawnDie, which resets
 * the object to its default animation, prefab color, positive x scale and inactive state.
 * OnSpawnDie also decrements the alive count, which Start sets to zero.
 */
using UnityEngine;

public abstract class SpawnerBase : MonoBehaviour {
    public int maxSpawns = 10;
    public GameObject spawnObject;
    protected int defaultAnimID = 1;
    protected GameObject[] spawns;
    protected int aliveSpawns = 0;

    protected bool spawnLocked = false;

    private int defaultAnimHash;

    public virtual void Awake() {
        // Without a prefab or a positive pool size, the spawner disables itself instead.
        if (spawnObject == null || maxSpawns <= 0) {
            gameObject.SetActive(false);
            return;
        }

        if (spawns == null) {
            spawns = new GameObject[maxSpawns];
            for (int i = 0; i < spawns.Length; i++) {
                GameObject spawn = Instantiate(spawnObject);
                spawn.transform.parent = transform;
                spawn.transform.localPosition = new Vector3(0, 0, 0);
                SpriteRenderer spriteRenderer = spawn.GetComponent<SpriteRenderer>();
                if(spriteRenderer != null) {
                    // Each copy sorts one step above the previous one. For example, copy 3 draws
                    // at the prefab's order plus 3.
                    spriteRenderer.sortingOrder += i;
                }
                spawns[i] = spawn;
            }
        } else {
            foreach (GameObject spawn in spawns) {
                Reset(spawn);
            }
        }
    }

    /// <summary>
    /// Use this to change spawn objects between levels. Don't instantiate, use prefabs!
    /// </summary>
    public void SetSpawnObject(GameObject newSpawnObject) {
        spawnObject = newSpawnObject;
        if (spawnObject) {
            Animator anim = spawnObject.GetComponent<Animator>();
            if (anim) {
                // Stores the prefab animator's current state hash as the state Reset replays.
                defaultAnimID = anim.GetCurrentAnimatorStateInfo(0).fullPathHash;
            }
        }
    }

    public virtual void Start() {
        aliveSpawns = 0;
    }

    protected virtual void Reset(GameObject obj) {
        Animator anim = obj.GetComponent<Animator>();
        if (anim && anim.HasState(0, defaultAnimID)) {
            obj.GetComponent<Animator>().Play(defaultAnimID, 0, 0);
        }
        SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
		SpriteRenderer spriteDef = spawnObject.GetComponent<SpriteRenderer>();
        if (sprite != null) {
			sprite.color = spriteDef.color;
        }
        // Taking the absolute x undoes any horizontal flip.
        obj.transform.localScale = new Vector3(Mathf.Abs(obj.transform.localScale.x), obj.transform.localScale.y, obj.transform.localScale.z);

        obj.SetActive(false);
    }

    public void OnSpawnDie(GameObject spawn) {
        Reset(spawn);
        aliveSpawns--;
    }
}
