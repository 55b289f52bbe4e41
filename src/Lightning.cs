/*
 * Lightning reset that clears the shock animation flag and then resets the linked switch, which in
 * turn resets Frankenstein.
 */
using UnityEngine;

public class Lightning : MonoBehaviour {
    public GameObject LightningSwitch;
    public void Reset() {
        gameObject.GetComponent<Animator>().SetBool("shock", false);
        LightningSwitch.GetComponent<LightningSwitch>().Reset();
    }
}
