/*
 * Reuses a fixed pool in turn: with three spawns the fourth call goes back to index 0 and resets
 * it first if it is still active, so aliveSpawns does not count it twice.
 */
using UnityEngine;

public class PuffSpawner : SpawnerBase {

	int lastSpawn = -1;

	public override void Start()
	{
		base.Start();

		lastSpawn = -1;
	}

	public void Spawn(Vector3 position) {
		lastSpawn ++;
		if (lastSpawn >= spawns.Length) {
			lastSpawn = 0;
		}

		var spawn = spawns [lastSpawn];
		if (spawn.activeSelf) {
			aliveSpawns --;
			Reset (spawn);
		}

		spawn.transform.position = position;
		spawn.SetActive (true);
		aliveSpawns ++;
	}
}
