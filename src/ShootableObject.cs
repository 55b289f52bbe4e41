/*
 * Base for targets the player shoots. A hit marks the object dead, plays a death animation or
 * disables it at the end of the frame, picks a score from Points by PointsTier, plays a sound for
 * its type and reports to the player and the game controller. Objects with an Animator follow the
 * game's pause event until they are disabled or restored dead. When continuing a saved game,
 * OnEnable puts a dead object straight into its finished state without scoring. Save state is one
 * signed byte: -1 for dead and 0 otherwise.
 */
using UnityEngine;
using System.Collections;

public class ShootableObject : MonoBehaviour {
    public int[] Points;
    public int PointsTier;
    public bool Invincible = false;
    public bool Ammo = false;
    public bool AllowPuff = true;
    public bool Dead = false;

    protected Animator animator;
    [SerializeField]
    protected HitObjectEnum _type;

    public virtual void OnEnable() {
        // To restore a dead object from a save, this turns off the collider, fires any HitSignal
        // and blocks further hits. It runs the die animation at maximum speed with the sprite
        // fully transparent, so it finishes out of sight.
        if((Singleton<ProgressSaveLoad>.Instance.Continue) && Dead) {
            gameObject.GetComponent<Collider2D>().enabled = false;
            HitSignal signal = GetComponent<HitSignal>();
            if(signal != null) {
                signal.Hit();
            }
            Invincible = true;
            Singleton<GameController>.Instance.PauseEvent -= AnimatorPause;
            if(animator != null) {
                animator.SetBool("die", true);
                animator.speed = float.MaxValue;
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            } else {
                gameObject.SetActive(false);
            }
        }
    }

    public virtual void AchievementTrigger() {

    }

    public virtual void Awake() {
        // Tutorial levels hide every shootable, and AnimatorPause repeats this check.
        if(Singleton<GameController>.Instance.IsTutorial) {
            gameObject.SetActive(false);
        }
        animator = GetComponent<Animator>();
        if(animator != null) {
            Singleton<GameController>.Instance.PauseEvent += AnimatorPause;
        }
    }

    public void AnimatorPause(bool paused) {
        animator.speed = (paused? 0 : 1);
        if(Singleton<GameController>.Instance.IsTutorial) {
            gameObject.SetActive(false);
        }
    }

    public virtual void Hit() {
        if(Invincible)
            return; 

        Dead = true;
         
        // With an Animator, only the die flag is set here. Without one, Die runs at once and a
        // puff spawns if a player exists and AllowPuff is set.
        if(animator != null) {
            animator.SetBool("die", true);
        } else {
            Die();
            if(Singleton<Chick.Player>.Instance != null && AllowPuff)
                Singleton<Chick.Player>.Instance.SpawnPuff(gameObject, true);
        }

        int score = 0;

        // A tier out of range scores zero. For example, PointsTier 1 with a single-entry Points
        // gives 0.
        if(PointsTier >= 0 && PointsTier < Points.Length) {
            score = Points[PointsTier];
        }

        Invincible = true;
        gameObject.GetComponent<Collider2D>().enabled = false;

        switch (_type)
        {
            case HitObjectEnum.CREW:
            case HitObjectEnum.APE:
            case HitObjectEnum.OTHERCHICKS:
                // Random.Range(0, 4) returns 0 to 3, and 2 or 3 picks the first sound, so the two
                // sounds are equally likely.
                if (Random.Range(0, 4) > 1)
                    Singleton<AudioController>.Instance.PlayCloseSound();
                else
                    Singleton<AudioController>.Instance.PlayMidSound();
                break;
            case HitObjectEnum.BOTTLE:
            case HitObjectEnum.GLASS:
                if (Random.Range(0, 4) > 1)
                    Singleton<AudioController>.Instance.PlayGlass1Sound();
                else
                    Singleton<AudioController>.Instance.PlayGlass2Sound();
                break;
            case HitObjectEnum.SMOKE:
                Singleton<AudioController>.Instance.PlaySmokeSound();
                break;
            case HitObjectEnum.GRAVE:
                Singleton<AudioController>.Instance.PlayGhulSound();
                break;
            case HitObjectEnum.TROPHY:
                Singleton<AudioController>.Instance.PlayLosSound();
                break;
            case HitObjectEnum.EYES:
                Singleton<AudioController>.Instance.PlayLaserSound();
                break;
            case HitObjectEnum.R2BUTTON:
                Singleton<AudioController>.Instance.PlayMagnesSound();
                break;
            default:
                break;
        }

        Singleton<Chick.Player>.Instance.ObjectShot(gameObject, score, Ammo);
        Singleton<GameController>.Instance.Hit(_type);
    }

    public void SetInvincible(int isInvincible) {
        Invincible = (isInvincible > 0);
	}

    public virtual void Die() {
        // Any death breaks the in-a-row achievement streak.
        Singleton<AchievementsController>.Instance.InRow = false;
        StartCoroutine(WaitDisable());
    }

    private IEnumerator WaitDisable() {
        Singleton<GameController>.Instance.PauseEvent -= AnimatorPause;
        // Deactivation is put off until the end of the current frame.
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }

    public void SetPointsTier(int tier) {
        PointsTier = tier;
    }

    public virtual sbyte GetSaveValue() {
        return (sbyte)(Dead ? -1 : 0);
    }

    public virtual void SetSaveValue(sbyte value) {
        Dead = (value == -1);
    }
}
