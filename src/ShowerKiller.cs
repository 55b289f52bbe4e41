/*
 * Uses the same two-stage pattern as the shower chicken, except the banana can be shot only while
 * the animator is in the banana stab state. A hit at any other moment, or after the banana is
 * gone, resets to tier 0 and runs the base hit. The save value is -1 for dead, 1 for banana shot
 * and 0 otherwise.
 */
using UnityEngine;

public class ShowerKiller : ShootableObject {
    bool _shotBanana;

    public void Hit() {
        if (Invincible) {
            return;
        }
        // For example, a hit during idle before the banana is shot goes straight to the base hit
        // at tier 0.
        if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shower_killer_banana_stab") && !_shotBanana) {
            _shotBanana = true;
            animator.SetBool("shotBanana", true);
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
        return (sbyte)(Dead ? -1 : _shotBanana ? 1 : 0); // -1 or 0 or 1
    }

    public override void SetSaveValue(sbyte value) {
        _shotBanana = value == 1;
        if (_shotBanana) {
            PointsTier = 0;
            animator = GetComponent<Animator>();
            animator.SetBool("shotBanana", true);
            // Jumps to idle2 at time zero so a loaded object shows the post-banana pose at once.
            animator.Play("shower_killer_idle2", 0, 0f);// stable
        }
        base.SetSaveValue(value);
    }
}
