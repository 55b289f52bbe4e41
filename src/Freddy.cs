/*
 * Freddy takes three shots to his paper, but only while the animator is in one of the two
 * paper-showing states; other shots fall through to the base hit. Each paper shot scores the
 * current tier. The third kills him at tier 1, either through the death animation or, without an
 * animator, at once with Die and an optional puff.
 */
using UnityEngine;

public class Freddy : ShootableObject {
    int _hp = 3;

    public void Awake() {
        base.Awake();
        _hp = 3;
    }

    public override void Hit() {
        if (Invincible)
            return;
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("freddy_showing_paper") || animator.GetCurrentAnimatorStateInfo(0).IsName("freddy_showing_paper reverse")) {
            _hp -= 1;
            // Counting down from 3, the first two shots (leaving 2 and 1) both set shotPaper; only
            // the third, reaching 0, changes the tier and state.
            switch (_hp) {
                case 2: {
                        if (animator != null) {
                            animator.SetBool("shotPaper", true);
                        }
                    }
                    break;
                case 1: {
                        if (animator != null) {
                            animator.SetBool("shotPaper", true);
                        }
                    }
                    break;
                case 0: {
                        Dead = true;
                        PointsTier = 1;
                        if (animator != null) {
                            animator.SetBool("shotPaper3x", true);
                            animator.SetBool("die", true);
                        }
                        else {
                            Die();
                            if (Singleton<Chick.Player>.Instance != null && AllowPuff)
                                Singleton<Chick.Player>.Instance.SpawnPuff(gameObject, true);
                        }
                        // Invincible makes later Hit calls return at the top.
                        Invincible = true;
                    }
                    break;
            }
            int points = 0;
            // Points are read after the switch, so the killing shot scores tier 1.
            if (PointsTier >= 0 && PointsTier < Points.Length) {
                points = Points[PointsTier];
            }
            Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
        }
        else {
            base.Hit();
        }
    }

    public override sbyte GetSaveValue() {
        // -1 marks Freddy as dead; otherwise the value is the remaining paper hits.
        return (sbyte)(Dead ? -1 : _hp);
    }

    public override void SetSaveValue(sbyte value) {
        _hp = value;
        base.SetSaveValue(value);
    }

    public void Reset() {
        // Clears shotPaper, which the first two paper hits set.
        animator.SetBool("shotPaper", false);
    }
}
