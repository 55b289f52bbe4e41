/*
 * Models a priest who first loses his cross: while he has it and Besess is alive, a hit scores
 * tier 1 and plays the cross animation. Any later hit, or a hit after Besess dies, resets to tier
 * 0 and calls EnemyDie on Besess if it is alive. It then marks the priest dead and runs the base
 * hit. EnemyDie sets tier 1 and plays the win animation.
 */
using UnityEngine;

public class Priest : ShootableObject {
    public GameObject Besess, Ball;
    [HideInInspector]
    public bool HaveCross;

    public override void Awake() {
        base.Awake();
        HaveCross = true;
    }

    public void Hit() {
        if (HaveCross && !Besess.GetComponent<Besess>().Dead) {
            HaveCross = false;
            PointsTier = 1;

            int points = 0;
            if (PointsTier >= 0 && PointsTier < Points.Length) {
                points = Points[PointsTier];
            }
            Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
            animator.SetBool("shotCross", true);
        }
        else {
            PointsTier = 0;
            if (!Besess.GetComponent<Besess>().Dead) {
                Besess.GetComponent<Besess>().EnemyDie();
            }
            Dead = true;
            base.Hit();
        }
    }

    public void EnemyDie() {
        PointsTier = 1;
        animator.SetBool("win", true);
    }
}
