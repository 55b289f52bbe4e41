/*
 * Drives a chicken that moves at a constant velocity and occasionally plays a look animation. It
 * dies when it leaves gameBounds or is shot. A hit updates achievements and the player's streak,
 * plays a sound chosen by point value, reports the shot to Player and GameController, then
 * disables the collider.
 */
using UnityEngine;
using Chick;

[RequireComponent(typeof(Animator))]
public class ChickenSpawn : SpawnInstance
{
	public Bounds gameBounds;
	public Vector2 speed;
	public int points;
	public bool ammo;

	[EnumFlags(typeof(ChickenExtraInfo))]
	public ChickenExtraInfo flags;

	Animator animator;
	bool looking;

	public virtual void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public virtual void OnEnable()
	{
		// The pause handler is subscribed and the collider re-enabled only when an Animator was
		// found in Awake.
		if(animator != null)
		{
			Singleton<GameController>.Instance.PauseEvent += AnimatorPause;
			gameObject.GetComponent<Collider2D>().enabled = true;
		}
	}

	public virtual void OnDisable()
	{
		// Unsubscribing is skipped once the GameController singleton is no longer available.
		if(animator != null &&  Singleton<GameController>.IsAvailable)
		{
			Singleton<GameController>.Instance.PauseEvent -= AnimatorPause;
		}
	}

	public void AnimatorPause(bool paused)
	{
		animator.speed = paused ? 0 : 1;
	}

	public void Reset()
	{
		looking = false;
		_dead = false;
	}

	public virtual void Update () 
	{
		if (Singleton<GameController>.Instance.Paused)
			return;

		var delta = Time.deltaTime;
		transform.position += new Vector3(speed.x * delta, speed.y * delta);

		// Random.Range(0, 100) returns 0–99, so the look animation starts on about 1 frame in 100.
		if(!_dead && !looking && Random.Range(0, 100) == 10)
		{
			animator.SetBool("look", true);
			looking = true;
		}
	}

	public void LateUpdate()
	{
		if(!_dead && !gameBounds.Intersects(GetComponent<Renderer>().bounds))
		{
			_dead = true;
			Die();
		}
	}

	public virtual void Hit()
	{
		// The dead flag makes a second hit, or a hit after leaving bounds, do nothing.
		if (_dead)
			return;

		_dead = true;
		animator.SetBool("die", true);

		// Falling applies only without RUN. The vertical speed becomes minus the horizontal speed,
		// so a speed.x of 3 gives a speed.y of -3.
		if((flags & ChickenExtraInfo.FALL_WHEN_DIE) == ChickenExtraInfo.FALL_WHEN_DIE
			&& (flags & ChickenExtraInfo.RUN) != ChickenExtraInfo.RUN)
			speed.y = -Mathf.Abs(speed.x);

		// Without DONT_STOP_WHEN_DIE, horizontal movement stops.
		if((flags & ChickenExtraInfo.DONT_STOP_WHEN_DIE) != ChickenExtraInfo.DONT_STOP_WHEN_DIE)
			speed.x = 0;

		if (!Singleton<GameController>.Instance.IsTutorial) 
		{
			Singleton<AchievementsController>.Instance.HandleShootChickens();
			Singleton<AchievementsController>.Instance.InRow = true;
			Singleton<AchievementsController>.Instance.HandleChickensRow();
			Singleton<Player>.Instance.HitInRow++;
		}

		switch(points)
		{
		case 25:
			Singleton<AudioController>.Instance.PlayFarSound();
			break;
		default:
		// Any value other than 25 takes this branch. Range(0,4) yields 0–3, so the close sound
		// plays for 2 or 3, half the time, and the mid sound otherwise.
		case 5:
			if (Random.Range(0,4) > 1)
				Singleton<AudioController>.Instance.PlayCloseSound();
			else
				Singleton<AudioController>.Instance.PlayMidSound();
			break;
		}

		Singleton<Player>.Instance.ObjectShot(gameObject, points, ammo);
		Singleton<GameController>.Instance.Hit(_type);

		// Disabling the collider stops further hits until OnEnable turns it back on.
		gameObject.GetComponent<Collider2D>().enabled = false;

		Die();
	}

	public void LookAnimationEnded()
	{
		animator.SetBool("look", false);
		looking = false;
	}
}
