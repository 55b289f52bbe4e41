/*
 * Acts as one light in a gate's sequence puzzle. Awake finds the parent Stargate and its own
 * sprite renderer. A hit that the gate accepts as the next number in order flashes the light for
 * 0.7 seconds and plays an alarm.
 */
using UnityEngine;
using System.Collections;

public class Led : ShootableObject {
    public int SequenceNumber = 0;
    private Stargate _gate;
    public SpriteRenderer Renderer;
    public new void Awake() {
        base.Awake();
        _gate = transform.parent.gameObject.GetComponent<Stargate>();
        Renderer = GetComponent<SpriteRenderer>();
    }

    public override void Hit() {
        // The gate sets Invincible during playback, so shots at that time, or at an inactive
        // light, change nothing.
        if (Invincible || !gameObject.activeSelf)
            return;
        if (_gate.CheckMyNumber(SequenceNumber)) {
            Light();
            Singleton<AudioController>.Instance.PlayAlarmSound();
        }
    }

    public void Light() {
        StartCoroutine(LightLed());
    }

    IEnumerator LightLed() {
        Renderer.enabled = true;
        yield return new WaitForSeconds(0.7f);
        Renderer.enabled = false;
    }
}
