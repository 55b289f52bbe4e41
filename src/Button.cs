/*
 * Drives a hanging skeleton and its two ropes. Each hit uses up one of two health points and
 * starts a drop to a fixed height, where the skeleton animates, waits, and climbs back. Invincible
 * stays set for the whole round trip, so hits during it are ignored. HitCoroutine, started from
 * Skeleton, pulls the ropes back to their starting offset while the skeleton falls away, then
 * snaps everything into place. The save value is the remaining health.
 */
using UnityEngine;
using System.Collections;

public class Button : ShootableObject {
    public GameObject Skeleton;
    public GameObject[] Ropes;

    float Speed;
    float _waitTime;
    Vector3 FromPosition,
            DestinationPosition,
            ResetPosition;
    /// <summary>
    /// Two hits are allowed, and this count is what GetSaveValue stores.
    /// </summary>
    internal int HealthPoints = 2;
    float _diff;

    public void Awake() {
        base.Awake();
        Speed = 800f;
        _waitTime = 5f;
        // The chained assignment only captures the start position; the next two lines overwrite
        // Destination and Reset with fixed heights at the same x and z.
        FromPosition = DestinationPosition = ResetPosition = Skeleton.transform.position;
        DestinationPosition = new Vector3(FromPosition.x, -840, FromPosition.z);
        ResetPosition = new Vector3(FromPosition.x, -1300, FromPosition.z);
        // Height of the first rope above the skeleton, used by HitCoroutine to put both ropes back
        // at their starting height.
        _diff = Ropes[0].transform.position.y - Skeleton.transform.position.y;
    }

    public void Hit() {
        // Ignored while a move is running, because Invincible is set for its whole length, or once
        // both hits are used.
        if (Invincible || HealthPoints <= 0) {
            return;
        }
        HealthPoints--;
        StartCoroutine(MoveDownCoroutine());
        Singleton<AudioController>.Instance.PlaySkeletonSound();
    }

    public IEnumerator MoveDownCoroutine() {
        Invincible = true;
        if (HealthPoints == 0) {// skeleton in dancing (dead) slot.
            // On the last hit the skeleton is tilted and marked Dead before it starts moving.
            Skeleton.transform.eulerAngles = Vector3.forward * -10.9f;
            Dead = true;
        }
        // Moves at Speed units per second; for example, starting at y = 0, the 840-unit drop takes
        // about 1.05 s, and the last frame can overshoot below -840.
        while (Skeleton.transform.position.y > DestinationPosition.y) {
            Skeleton.transform.position += Vector3.down * Time.deltaTime * Speed;
            Ropes[0].transform.position += Vector3.down * Time.deltaTime * Speed;
            Ropes[1].transform.position += Vector3.down * Time.deltaTime * Speed;
            yield return null;
        }
        Skeleton.GetComponent<Animator>().SetBool("doIt", true);
        StartCoroutine(MoveUpCoroutine());
    }

    public IEnumerator MoveUpCoroutine() {
        float timer = 0f;
        // Waits _waitTime seconds in place and turns the animation off on the frame the wait ends.
        // It then climbs at Speed back to FromPosition, and Invincible clears only on arrival.
        while (Skeleton.transform.position.y < FromPosition.y) {
            if (timer >= _waitTime) {
                // Down times a negative speed moves the objects up.
                Skeleton.transform.position += Vector3.down * Time.deltaTime * -Speed;
                Ropes[0].transform.position += Vector3.down * Time.deltaTime * -Speed;
                Ropes[1].transform.position += Vector3.down * Time.deltaTime * -Speed;
            }
            else {
                timer += Time.deltaTime;
                if (timer >= _waitTime) {
                    Skeleton.GetComponent<Animator>().SetBool("doIt", false);
                }
            }
            yield return null;
        }
        Invincible = false;
    }

    public IEnumerator HitCoroutine() {
        // Raises both ropes until the first is back at its start offset, while the skeleton falls
        // at double speed until it passes ResetPosition.
        while (Ropes[0].transform.position.y < FromPosition.y + _diff) {
            if (Skeleton.transform.position.y > ResetPosition.y) {
                Skeleton.transform.position += Vector3.down * Time.deltaTime * 2f * Speed;
            }
            Ropes[0].transform.position += Vector3.down * Time.deltaTime * -Speed;
            Ropes[1].transform.position += Vector3.down * Time.deltaTime * -Speed;
            yield return null;
        }
        // Hides the second rope and returns the skeleton to its start. Both ropes are then snapped
        // exactly to the start offset, removing any overshoot from the last frame.
        Ropes[1].SetActive(false);
        Skeleton.transform.position = FromPosition;
        Invincible = false;
        Ropes[0].transform.position = new Vector3(Ropes[0].transform.position.x, FromPosition.y + _diff, Ropes[0].transform.position.z);
        Ropes[1].transform.position = new Vector3(Ropes[1].transform.position.x, FromPosition.y + _diff, Ropes[1].transform.position.z);
    }

    public override sbyte GetSaveValue() {
        return (sbyte)HealthPoints; // 0 or 1 or 2
    }

    public override void SetSaveValue(sbyte value) {
        // Restores the hit count before the base class applies the stored value.
        HealthPoints = value;
        base.SetSaveValue(value);
    }
}
