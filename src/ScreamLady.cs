/*
 * While the lady is in the phone state, a hit shoots her phone and tells Scream to play its
 * grandma reaction; other hits use the base hit. ScreamCalling and Reset toggle the phone flag
 * only while she is alive.
 */
using UnityEngine;

public class ScreamLady : ShootableObject {
    public GameObject Scream;
    public override void Hit() {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("scream_chick_phone")) {
            animator.SetBool("phoneShot", true);
            Scream.GetComponent<Scream>().GrandmaPhoneShot();
        }
        else {
            base.Hit();
        }
    }

    public void ScreamCalling() {
        if (!Dead) {
            animator.SetBool("phone", true);
        }
    }

    public void Reset() {
        if (!Dead) {
            animator.SetBool("phone", false);
        }
    }

}
