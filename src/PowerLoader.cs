/*
 * On death, reports the mech achievement and marks itself dead before the base disabling runs.
 */
using UnityEngine;

public class PowerLoader : ShootableObject {
    public override void Die() {
        Singleton<AchievementsController>.Instance.HandleMech();
        Dead = true;
        base.Die();
    }
}
