/*
 * Ship that drifts sideways at speed.x while bobbing on a cosine wave, and after being hit falls
 * away with its child "line" object sliding down on its own.
 */
using UnityEngine;

public class Enterprice : ChickenSpawn
{
	private GameObject line;
	private float _time;
	private bool isAlive = true;

	public override void Awake() 
	{
		base.Awake();

		for (int i = 0; i<transform.childCount; i++) 
		{
			Transform t = transform.GetChild(i);
			if(t.name == "line")
			{
				line = t.gameObject;
				break;
			}
		}

		flags |= ChickenExtraInfo.FALL_WHEN_DIE | ChickenExtraInfo.DONT_STOP_WHEN_DIE;
	}
	
	public override void OnEnable() 
	{
		base.OnEnable();

		_time = 0f;
		isAlive = true;
	}

	public override void Update() 
	{
		// Returning before _time grows also freezes the bob phase during a pause.
		if (Singleton<GameController>.Instance.Paused)
		{
			return;
		}

		float deltaTime = Time.deltaTime;

		_time += deltaTime;
		if (isAlive) 
		{

			// The vertical step is 2.3 × -cos(_time/6) each frame, not scaled by deltaTime; one
			// bob cycle spans 6×2π, about 37.7 seconds.
			transform.position += new Vector3(speed.x*deltaTime, 2.3f*-Mathf.Cos(_time/6f), 0f);
		}
		else 
		{
			line.transform.position += new Vector3(0, -3f*speed.y*deltaTime);
			transform.position += new Vector3(speed.x*deltaTime*0.5f, -5.75f, 0);
		}
	}

	public override void Hit()
	{
		base.Hit();
		isAlive = false;
		Singleton<AudioController>.Instance.PlayExplosionSound();
	}
}
