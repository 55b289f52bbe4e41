/*
 * Models the phone victim: while the animator is in the idle2 or phone state, up to two hits shoot
 * the phone at tier 1. Any other hit resets to tier 0 and runs the base hit. GrandmaPhoneShot is
 * forwarded from ScreamLady, and Calling passes the call on to her. Finish scores tier 2 and kills
 * without the base hit.
 */
using UnityEngine;

public class Scream : ShootableObject {
    public GameObject ScreamLady;
    int _hp = 2;

    public override void Hit() {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("scream_idle2") || animator.GetCurrentAnimatorStateInfo(0).IsName("scream_phone")) {
            // After two phone shots, further hits in these states fall through to the base hit.
            if (_hp > 0) {
                _hp--;

                animator.SetBool("phoneShot", true);
                PointsTier = 1;
                int points = 0;
                if (PointsTier >= 0 && PointsTier < Points.Length) {
                    points = Points[PointsTier];
                }
                Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
                return;
            }
        }
        PointsTier = 0;
        base.Hit();
    }

    public void GrandmaPhoneShot() {
        animator.SetBool("grandmaPhoneShot", true);
    }

    public void Reset() {
        animator.SetBool("phoneShot", false);
    }

    public void Finish() {
        PointsTier = 2;

        int points = 0;
        if (PointsTier >= 0 && PointsTier < Points.Length) {
            points = Points[PointsTier];
        }
        Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
        Invincible = true;
        Die();
        Dead = true;
    }

    public void Calling() {
        ScreamLady.GetComponent<ScreamLady>().ScreamCalling();
    }
}
