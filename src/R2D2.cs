/*
 * A droid driven by its slot. A positive slot value asks the magnet to grab it, and it rises once
 * grabbed. A hit while not invincible reports an achievement and sends the magnet away.
 */
using UnityEngine;

public class R2D2 : BaseSlot {
    private Magnet magnet;

    public void OnEnable() {
        magnet = FindObjectOfType<Magnet>();
    }

    public void Hit() {
        if (!GetComponent<ShootableObject>().Invincible) {
            Singleton<AchievementsController>.Instance.HandleR2D2();
            magnet.SendMessage("HideMagnet");
        }
    }

    public void GrabbedByMagnet() {
        GetComponent<Animator>().SetBool("rise", true);
    }

    protected override void ApplySlotAction() {
        if (GetValue() > 0) {
            magnet.SendMessage("GrabR2");
        }
    }
}
