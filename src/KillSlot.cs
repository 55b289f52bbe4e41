/*
 * Slot action that deactivates its object when the stored value reaches killValue, or activates it
 * instead if kill is false.
 */
using UnityEngine;

public class KillSlot : BaseSlot {
    public bool kill = true;
    public int killValue = 1;
    protected override void ApplySlotAction() {
        if (GetValue() >= killValue) {
            gameObject.SetActive(!kill);
        }
    }
}
