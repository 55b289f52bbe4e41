/*
 * Dracula starts invincible and becomes shootable only when Collision finds the animator in the
 * look state. Die reports to achievements and does not call the base Die.
 */
using UnityEngine;

public class Dracula : ShootableObject {
    public override void Awake() {
        base.Awake();
        Invincible = true;
    }

    public bool Collision() {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("dracula_look")) {
            animator.SetBool("mortal", true);
            gameObject.GetComponent<ShootableObject>().Invincible = false;
            return false;
        }
        // Garlic uses the result to decide whether another drop is allowed, so it returns false
        // once Dracula has been made mortal.
        return true;
    }

    public override void Die() {
        Singleton<AchievementsController>.Instance.HandleDracula();
    }
}
