/*
 * Shooting the skeleton stops the Button's coroutines and starts its HitCoroutine, which pulls the
 * ropes up and drops the skeleton away. With the Button at zero health, it raises the tier by one
 * and runs the base hit; otherwise it only scores the current tier.
 */
using UnityEngine;

public class Skeleton : ShootableObject {
    public Button Button;

    public void Hit() {
        // Stopping first keeps a running down or up move from fighting the hit movement.
        Button.StopAllCoroutines();
        Button.StartCoroutine(Button.HitCoroutine());
        if (Button.HealthPoints == 0) {
            PointsTier++;
            base.Hit();
        }
        else {
            int points = 0;
            if (PointsTier >= 0 && PointsTier < Points.Length) {
                points = Points[PointsTier];
            }
            Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
            return;
        }
    }

    public void Reset() {
        GetComponent<Animator>().SetBool("doIt", false);
    }
}
