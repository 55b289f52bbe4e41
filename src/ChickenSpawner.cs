/*
 * Keeps a pool of chicken objects and, on a timer, activates an inactive one just outside the
 * camera view, inside a rectangle centred on this spawner. Update advances elapsedTime unless the
 * game is paused. It calls Spawn once spawnPeriod is reached, as long as aliveSpawns is under
 * maxSpawns and spawning is not locked. Spawn zeroes the timer only when it places a chicken, so
 * it retries every frame until the camera leaves room. Reset restores each pooled ChickenSpawn
 * from the prefab, using the field list that Awake caches.
 */
using UnityEngine;
using System.Reflection;

public class ChickenSpawner : SpawnerBase {

    public Vector2  spawnAreaSize;
    public HierarchyBounds    gameBounds;
    public int spawnPeriod;
    [EnumFlags(typeof(ChickenExtraInfo))]
    public ChickenExtraInfo flags;

    private float elapsedTime;
    private static FieldInfo[]  chickenSpawnFields = null;

    protected override void Reset(GameObject obj) {
        
        // reset animator
        Animator anim = obj.GetComponent<Animator>();
        if (anim != null) {
            anim.SetBool("look", false);
            anim.SetBool("die", false);
        }
        // reset base
        base.Reset(obj);

        // reset chickenSpawn component of pooled object from its prefab
        ChickenSpawn    cs = obj.GetComponent<ChickenSpawn>();
        // Copying every public instance field from the prefab's ChickenSpawn undoes the speed sign
        // flip and random speed change of an earlier Spawn, so they do not pile up across reuses.
        ChickenSpawn    original = spawnObject.GetComponent<ChickenSpawn>();
        if (cs != null && original != null) {
            foreach (FieldInfo fi in chickenSpawnFields) {
                fi.SetValue(cs, fi.GetValue(original));
            }
            cs.Reset(); // calls reset, because it's not automatically called for some reason when something doesn't hold the value of a bool
        }

    }

    protected void Spawn() {
        GameObject newSpawn = null;
        foreach (GameObject g in spawns) {
            if (!g.activeSelf) {
                newSpawn = g;
                break;
            }
        }

        // "reverse" the chicken on 50/50 chance
        bool reverse = false;
        // Random.Range with int arguments excludes the upper bound, so it returns 0 or 1, and
        // reversal happens half the time unless DONT_REVERSE is set.
        if ((flags & ChickenExtraInfo.DONT_REVERSE) != ChickenExtraInfo.DONT_REVERSE && (Random.Range(0, 2) == 1))
            reverse = true;

        ChickenSpawn    cs = newSpawn.GetComponent<ChickenSpawn>();

        // Reversal flips speed first. The random speed step below adds Mathf.Sign(speed.x) times
        // 40 minus a roll of 0 to 59, so it works along the new direction: speed.x of -100 with a
        // roll of 10 becomes -130.
        if (reverse) {
            newSpawn.transform.localScale = new Vector3(-newSpawn.transform.localScale.x, newSpawn.transform.localScale.y, newSpawn.transform.localScale.z);
            cs.speed = new Vector2(-cs.speed.x, cs.speed.y);
        }

        // random speed, along the way the chicken runs
        if ((flags & ChickenExtraInfo.RANDOM_SPEED) == ChickenExtraInfo.RANDOM_SPEED)
            cs.speed = new Vector2(cs.speed.x + Mathf.Sign(cs.speed.x) * (40 - Random.Range(0, 60)), cs.speed.y);

        cs.gameBounds = gameBounds.GetTotalBounds();

        // Spawn behind camera, or outside of camera
        float halfHeight = Camera.main.GetComponent<Camera>().orthographicSize;
        float halfWidth = halfHeight * Screen.width / Screen.height;

        float spawnAreaXStart = this.transform.position.x - spawnAreaSize.x / 2;
        float spawnAreaXEnd = spawnAreaXStart + spawnAreaSize.x;

        float targetPosition = 0;
        float allocLen = 0;

        Vector2 chickenBounds = newSpawn.GetComponent<Renderer>().bounds.size;
        float chickenOffset = chickenBounds.x / 2;
        
        float camStart = Camera.main.transform.position.x - halfWidth;
        float camEnd = camStart + (halfWidth * 2);

        // Forward chickens appear left of the camera, but only if its left edge is more than one
        // chicken width past the zone start. With the zone starting at 0, camStart 500 and width
        // 20, allocLen is 200 and x falls in 290 to 490. If the window start lies past the zone
        // end, the last 200 units of the zone are used.
        if (!reverse) {
            if (camStart > spawnAreaXStart + chickenBounds.x) {
                allocLen = Mathf.Min(camStart - spawnAreaXStart, 200);
                targetPosition = camStart - allocLen - chickenOffset;
                if (targetPosition > spawnAreaXEnd) {
                    targetPosition = spawnAreaXEnd - 200 - chickenOffset;
                    allocLen = 200;
                }
            } else {
                return;
            }
        } else {
            // Reversed chickens appear right of the camera: camEnd 300, a zone from 0 to 1000 and
            // width 20 give targetPosition 310 and allocLen 200.
            if (camEnd < spawnAreaXEnd - chickenBounds.x) {
                targetPosition = Mathf.Max(camEnd, spawnAreaXStart) + chickenOffset;
                allocLen = Mathf.Min(spawnAreaXEnd - camEnd, 200);
            } else {
                return;
            }
        }

        
        if (allocLen <= 0)
            return;

        newSpawn.transform.position = new Vector3(
                targetPosition + Random.Range(0, allocLen),
                this.transform.position.y
                    + Random.Range(0, spawnAreaSize.y
                        - newSpawn.GetComponent<Renderer>().bounds.size.y));
        newSpawn.SetActive(true);
        // end spawn outside of camera

        if ((flags & ChickenExtraInfo.SPAWN_ONLY_ONCE) == ChickenExtraInfo.SPAWN_ONLY_ONCE)
            spawnLocked = true;
        aliveSpawns++;
        elapsedTime = 0;
    }

    public override void Awake() {
        // A spawnPeriod of 0 deactivates the spawner before base setup, so Update never runs.
        if (spawnPeriod == 0) {
            this.gameObject.SetActive(false);
            return;
        }
        base.Awake();

        if (chickenSpawnFields == null)
            chickenSpawnFields = typeof(ChickenSpawn).GetFields(BindingFlags.Instance | BindingFlags.Public);
    }

    public override void Start() {
        aliveSpawns = 0;
        // Without SPAWN_AT_BEGIN the timer gets a random head start of up to half the period, so a
        // period of 10 first spawns after 5 to 10 seconds.
        if ((flags & ChickenExtraInfo.SPAWN_AT_BEGIN) == ChickenExtraInfo.SPAWN_AT_BEGIN)
            Spawn();
        else
            elapsedTime += Random.value * 0.5f * spawnPeriod;
    }

    void Update() {
        if (Singleton<GameController>.Instance.Paused)
            return;

        elapsedTime += Time.deltaTime;
        if (aliveSpawns < maxSpawns && !spawnLocked) {
            if (elapsedTime >= spawnPeriod) {
                Spawn();
            }
        }
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.green;

        Gizmos.DrawWireCube(transform.position, new Vector3(spawnAreaSize.x, spawnAreaSize.y, 0.1f));
    }
}
