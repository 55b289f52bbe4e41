/*
 * Shows floating texts by cycling through a fixed pool of TextSpawn objects. When every slot is
 * busy, it takes over the least recently used one.
 */
using UnityEngine;
using System.Reflection;

[RequireComponent(typeof(SpriteRenderer))]
public class TextSpawner : SpawnerBase
{
	private int lastSpawn = -1;
	
	public void Spawn(string text, Vector3 position, bool ammo = false){
		// With 3 slots, lastSpawn goes 0, 1, 2, 0, so the fourth call reuses slot 0 even if its
		// text is still fading.
		lastSpawn++;
		if(lastSpawn>=spawns.Length){
			lastSpawn=0;
		}
		GameObject spawned = spawns[lastSpawn];
		// A slot that is still visible is taken over. aliveSpawns is decremented here and
		// incremented again below, so that slot is counted once.
		if(spawned.activeSelf){
			aliveSpawns--;
			Reset(spawned);
		}
		TextMesh mesh = spawned.GetComponent<TextMesh>();
		mesh.text = text;
        mesh.color = Color.white;
        spawned.transform.position = position;
		spawned.SetActive(true);

	    if (ammo)
	    {
	        // Ammo text is marked after activation. For example, "5" becomes "5s" in yellow.
	        mesh.text = text + 's';
            mesh.color = Color.yellow;
        }
		
		aliveSpawns++;
	}
    public void Spawn(string text, GameObject obj, bool ammo = false)
    {
        Spawn(text, obj.transform.position, ammo);
    }

    /// <summary>
    /// The cache is static, so the reflection lookup runs once for all spawners.
    /// </summary>
    private static FieldInfo[] textSpawnFields = null;
	public override void Awake(){
		spawnObject.GetComponent<MeshRenderer>().sortingLayerID = GetComponent<SpriteRenderer>().sortingLayerID;
		base.Awake();

		if(textSpawnFields==null)
		textSpawnFields = typeof(TextSpawn).GetFields(BindingFlags.Instance | BindingFlags.Public);
	}
	protected override void Reset(GameObject obj)
	{
		base.Reset(obj);
       
        TextMesh spMesh = obj.GetComponent<TextMesh>();
        TextMesh templateMesh = spawnObject.GetComponent<TextMesh>();
        if (spMesh!=null)
            spMesh.color = templateMesh.color;

        TextSpawn spawnScript = obj.GetComponent<TextSpawn>();
        TextSpawn templateScript = spawnObject.GetComponent<TextSpawn>();
        if (spawnScript != null)
        {
            // Every public field, such as fadeTime and moveSpeed, is copied back from the
            // template, which undoes per-instance changes. elapsedTime is private, so
            // spawnScript.Reset clears it instead.
            foreach (FieldInfo field in textSpawnFields)
            {
                field.SetValue(spawnScript,field.GetValue(templateScript));
            }

            spawnScript.Reset();
        }
	}
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		// The first Spawn after Start uses slot 0.
		lastSpawn =-1;
	}
}
