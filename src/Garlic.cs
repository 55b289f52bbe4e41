/*
 * Shooting the garlic string drops one clove, which falls at 500 units per second until its local
 * y passes -891. Reset then puts it back at the garlic's position recorded in Awake and asks
 * Dracula's Collision whether another drop is allowed. _canDrop lets only one drop run at a time.
 */
using UnityEngine;
using System.Collections;

public class Garlic : ShootableObject {
    public GameObject GarlicOne, Dracula;
    Vector3 _basePosition;
    bool _canDrop;

    public void Awake() {
        base.Awake();
        _basePosition = transform.position;
        _canDrop = true;
    }

    public override void Hit() {
        base.Hit();
        if (_canDrop) {
            StartCoroutine("DropOne");
        }
    }

    public IEnumerator DropOne() {
        _canDrop = false;
        while (true) {
            if (GarlicOne.transform.localPosition.y < -891) {
                Reset();
                yield break;
            }
            GarlicOne.transform.position += Vector3.down * Time.deltaTime * 500;
            yield return null;
        }
    }

    public void Reset() {
        StopCoroutine("DropOne");
        GarlicOne.transform.position = _basePosition;
        // Once Collision has made Dracula mortal it returns false, so no further drops start.
        _canDrop = Dracula.GetComponent<Dracula>().Collision();
    }
}
