/*
 * A one-shot switch. The first hit after a reset plays the blitz sound, starts the lightning shock
 * animation, shocks Frankenstein and flips the sprite; further hits only do the base hit. Reset,
 * called by Lightning, restores the left sprite, re-arms the switch and resets Frankenstein.
 */
using UnityEngine;

public class LightningSwitch : ShootableObject {
    public Sprite RightState;
    [HideInInspector]
    public Sprite LeftState;
    public GameObject Lightning, Frankie;
    bool _canSwitch;
    SpriteRenderer _myRenderer;

    public void Awake() {
        base.Awake();
        _myRenderer = gameObject.GetComponent<SpriteRenderer>();
        // The left sprite is taken from the renderer at start, so the inspector only needs the
        // right one.
        LeftState = _myRenderer.sprite;
        _canSwitch = true;
    }

    public override void Hit() {
        base.Hit();
        if (_canSwitch) {
            Singleton<AudioController>.Instance.PlayBlitzSound();
            Lightning.GetComponent<Animator>().SetBool("shock", true);
            Frankie.GetComponent<Frankenstein>().Shock();
            _canSwitch = false;
            _myRenderer.sprite = RightState;
        }
    }

    public void Reset() {
        _canSwitch = true;
        _myRenderer.sprite = LeftState;
        Frankie.GetComponent<Frankenstein>().Reset();
    }
}
