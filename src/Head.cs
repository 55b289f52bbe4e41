/*
 * A possessed head that reacts only while Besess is active, and only when the previous candle is
 * out with an unbroken chain and neither Besess nor the priest is dead. It then swaps to the puke
 * sprite, starts the puke animation and calls PukeDie on Besess. The base hit is never called.
 */
using UnityEngine;

public class Head : ShootableObject {
    public Sprite PukeSprite;
    public GameObject PrevCandle,
                      Besess,
                      Priest,
                      Puke;

    public override void Hit() {
        if (!Besess.activeSelf) {
            return;
        }
        if (PrevCandle.GetComponent<CandleOff>().Dead && !PrevCandle.GetComponent<CandleOff>().ChainBroken && !Besess.GetComponent<Besess>().Dead && !Priest.GetComponent<Priest>().Dead) {
            gameObject.GetComponent<SpriteRenderer>().sprite = PukeSprite;
            Puke.GetComponent<Animator>().SetBool("die", true);
            Besess.GetComponent<Besess>().PukeDie();
        }
    }
}
