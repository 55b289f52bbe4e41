/*
 * The first hit knocks the duck away at tier 1; the next resets to tier 0 and runs the base hit.
 * The save value is -1 for dead, 1 for duck shot and 0 for untouched. Loading 1 sets the flag and
 * jumps the animator straight into idle2 at time zero.
 */
using UnityEngine;

public class ShowerChicken : ShootableObject {
    bool _shotDuck;

    public void Hit() {
        if (Invincible) {
            return;
        }
        if (!_shotDuck) {
            _shotDuck = true;
            animator.SetBool("shotDuck", true);
            PointsTier = 1;

            int points = 0;
            if (PointsTier >= 0 && PointsTier < Points.Length) {
                points = Points[PointsTier];
            }
            Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
        }
        else {
            PointsTier = 0;
            base.Hit();
        }
    }

    public override sbyte GetSaveValue() {
        return (sbyte)(Dead ? -1 : _shotDuck ? 1 : 0); // -1 or 0 or 1
    }

    public override void SetSaveValue(sbyte value) {
        _shotDuck = value == 1;
        if (_shotDuck) {
            // Tier 0 matches what the next, fatal hit scores.
            PointsTier = 0;
            animator = GetComponent<Animator>();
            animator.SetBool("shotDuck", true);
            animator.Play("shower_chicken_idle2", 0, 0f);// stable
        }
        base.SetSaveValue(value);
    }
}
