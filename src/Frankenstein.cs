/*
 * Models a walking monster that can be shot only while shocked. The Walk coroutine paces it
 * between x 1700 and 2400 while it is invincible and the game isn't paused, flipping its scale at
 * each edge. LightningSwitch calls Shock to stop it and expose it, and Reset to make it walk
 * again. A killing hit stops all its coroutines.
 */
using UnityEngine;
using System.Collections;

public class Frankenstein : ShootableObject {
    bool _goRight,
         _shocked;

    Vector3 _startPosition,
            _turnBackPosition;

    public void Awake() {
        base.Awake();
    }

    public void Start() {
        _goRight = true;
        // Started by name, so it can also be stopped by name; StopAllCoroutines in Hit ends it
        // too.
        StartCoroutine("Walk");
    }

    public void Reset() {
        animator.SetBool("shock", false);
        Invincible = true;
    }

    public void Shock() {
        if (!Dead) {
            animator.SetBool("shock", true);
            Invincible = false;
        }
    }

    public override void Hit() {
        base.Hit();
        if (Dead) {
            StopAllCoroutines();
        }
    }

    public IEnumerator Walk() {
        while (!Dead) {
            // Invincible doubles as "not shocked", so the monster stands still while it can be
            // shot.
            if (Invincible && !Singleton<GameController>.Instance.Paused) {
                if (_goRight) {
                    transform.position += Vector3.right * Time.deltaTime * 200;
                    // At 200 units per second, the 700-unit span takes about 3.5 s each way.
                    if (transform.position.x > 2400) {
                        _goRight = false;
                        // A negative x scale mirrors the sprite to face left.
                        gameObject.transform.localScale = new Vector3(-1, 1, 1);

                    }
                }
                else {
                    transform.position += Vector3.right * Time.deltaTime * -200;
                    if (transform.position.x < 1700) {
                        _goRight = true;
                        gameObject.transform.localScale = new Vector3(1, 1, 1);
                    }
                }
            }
            yield return null;
        }
    }

    public override void Die() {
        // Achievements are notified before the base death handling runs.
        Singleton<AchievementsController>.Instance.HandleFrankie();
        base.Die();
    }
}
