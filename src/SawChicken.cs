/*
 * Models a two-shot chicken: the first hit knocks away the ketchup, scoring the starting tier and
 * moving to tier 1, and the second is fatal through the base hit. The save value encodes dead,
 * intact or ketchup shot. Loading the shot state fetches the animator again to replay the shot
 * pose.
 */
using UnityEngine;

public class SawChicken : ShootableObject {
    bool _ketchup = true;

    public override void Hit() {
        if (_ketchup) {
            animator.SetBool("shotK", true);
            _ketchup = false;

            int points = 0;
            if (PointsTier >= 0 && PointsTier < Points.Length) {
                points = Points[PointsTier];
            }
            Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
            PointsTier = 1;
        }
        else {
            Dead = true;
            base.Hit();
        }
    }

    public override sbyte GetSaveValue() {
        return (sbyte)(Dead ? -1 : _ketchup ? 0 : 1); // -1 or 0 or 1
    }

    public override void SetSaveValue(sbyte value) {
        _ketchup = value == 0;
        if (!_ketchup) {
            // The animator is fetched here instead of using the cached field.
            animator = GetComponent<Animator>();
            animator.SetBool("shotK", true);
            PointsTier = 1;
        }
        base.SetSaveValue(value);
    }
}
