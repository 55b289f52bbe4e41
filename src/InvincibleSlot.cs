/*
 * Slot action that, once the stored value reaches invincibleThreshold (1 by default), sets the
 * attached shootable object's Invincible flag to the configured value; below the threshold it
 * changes nothing.
 */
using UnityEngine;

[RequireComponent(typeof(ShootableObject))]
public class InvincibleSlot : BaseSlot {
    public bool invincible = true;
    public int invincibleThreshold = 1;
    protected override void ApplySlotAction() {
        if (GetValue() >= invincibleThreshold) {
            ShootableObject obj = GetComponent<ShootableObject>();
            obj.Invincible = invincible;
        }
    }
}
