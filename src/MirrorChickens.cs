/*
 * Mirror target that records in Destroyed whether it has been hit; VampireBack reads that flag to
 * pick how the vampire dies.
 */
using UnityEngine;

public class MirrorChickens : ShootableObject {
    [HideInInspector]
    public bool Destroyed;

    public void Awake() {
        base.Awake();
        Destroyed = false;
    }
    public override void Hit() {
        base.Hit();
        Destroyed = true;
    }
}
