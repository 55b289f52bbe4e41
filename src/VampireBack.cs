/*
 * Models the vampire's back: while the mirror is intact, a hit makes the front vampire die
 * outright. Otherwise it upgrades the front's kill to tier 1 with the mirror animation. Either way
 * the base hit follows.
 */
using UnityEngine;

public class VampireBack : ShootableObject {
    public GameObject VampireFront, Mirror;
    public override void Hit() {
        if (!Mirror.GetComponent<MirrorChickens>().Destroyed) {
            VampireFront.GetComponent<VampireFront>().HaveToDie();
        }
        else {
            VampireFront.GetComponent<VampireFront>().UpgradeKill();
        }
        base.Hit();
    }
}
