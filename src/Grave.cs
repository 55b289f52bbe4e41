/*
 * Models a grave that takes the base hit and then deactivates its own object, so it can be shot
 * only once.
 */
using UnityEngine;

public class Grave : ShootableObject {
    public override void Hit() {
        base.Hit();
        gameObject.SetActive(false);
    }
}
