/*
 * Front of the vampire, driven by VampireBack. HaveToDie plays the death animation, or without an
 * animator dies at once with an optional puff, then blocks further hits. UpgradeKill sets tier 1
 * and plays the mirror shot.
 */
using UnityEngine;

public class VampireFront : ShootableObject {
    public void HaveToDie() {
        if (animator != null) {
            animator.SetBool("die", true);
        }
        else {
            Die();
            if (Singleton<Chick.Player>.Instance != null && AllowPuff)
                Singleton<Chick.Player>.Instance.SpawnPuff(gameObject, true);
        }
        Invincible = true;
        Dead = true;
    }

    public void UpgradeKill() {
        PointsTier = 1;
        animator.SetBool("shotMirror", true);
    }
}
