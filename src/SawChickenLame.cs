/*
 * A second saw chicken part that scores tier 1 instead of its current tier once the main chicken
 * is dead.
 */
using UnityEngine;

public class SawChickenLame : ShootableObject {
    public SawChicken MainChicken;

    public void Awake() {
        base.Awake();
    }

    public override void Hit() {
        if (MainChicken.Dead) {
            PointsTier = 1;
        }
        base.Hit();
    }
}
