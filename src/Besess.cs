/*
 * Runs an enemy tied to a Priest object: each kill path (a direct hit, PukeDie, or the priest's
 * win in EnemyDie) picks which Points entry is awarded. Change flips the ball's throw animation
 * while the priest holds the cross, and otherwise plays the ball's hit animation and hits the
 * priest.
 */
using UnityEngine;
using Chick;

public class Besess : ShootableObject
{
    public GameObject Priest;
    public GameObject Ball;
    [HideInInspector]
    public bool Throw1;

    private Animator _ballAnimator;
    private Priest _priestScript;

    public override void Awake()
    {
        base.Awake();
        Throw1 = true;

        _ballAnimator = Ball.GetComponent<Animator>();
        _priestScript = Priest.GetComponent<Priest>();
    }

    public void Hit()
    {
        // A priest who is already dead gives tier 1; otherwise the priest dies too and tier 0
        // applies. Dead is set before base.Hit runs.
        if (_priestScript.Dead)
            PointsTier = 1;
        else
        {
            _priestScript.EnemyDie();
            PointsTier = 0;
        }

        Dead = true;
        base.Hit();
    }

    public void PukeDie()
    {
        //HIT PUKE

        _priestScript.EnemyDie();
        animator.SetBool("diePuke", true);
        PointsTier = 2;

        int points = 0;

        // A tier outside Points gives zero points.
        if (PointsTier >= 0 && PointsTier < Points.Length)
            points = Points[PointsTier];

        Player.Instance.ObjectShot(gameObject, points, Ammo);
        Dead = true;
        // Once Invincible is set, HitSignal stops emitting for this object.
        Invincible = true;

        Singleton<AchievementsController>.Instance.HandleExorcist();
    }

    public void Change()
    {
        if (_priestScript.HaveCross)
        {
            Throw1 = !Throw1;
            _ballAnimator.SetBool("t1", Throw1);
            _ballAnimator.SetBool("t2", !Throw1);
        }
        else
        {
            _ballAnimator.SetBool("hit", true);
            _priestScript.Hit();
        }
    }

    public void EnemyDie()
    {
        PointsTier = 1;
        animator.SetBool("win", true);
    }
}
