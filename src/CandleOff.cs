/*
 * Models a candle that goes out with one shot and records whether it continues an unbroken chain.
 * A candle with a previous one keeps the chain only when that previous candle is out and its own
 * chain is intact.
 */
using UnityEngine;

public class CandleOff : ShootableObject {
    [HideInInspector]
    public bool ChainBroken;
    public GameObject PrevCandle;

    public override void Hit() {
        if (Invincible) {
            return;
        }
        ChainBroken = false;
        if (PrevCandle != null) {
            // For example, if the previous candle is still lit, this one's chain is broken; the
            // first candle, which has no PrevCandle, never breaks the chain.
            if (PrevCandle.GetComponent<CandleOff>().Dead && !PrevCandle.GetComponent<CandleOff>().ChainBroken) {
                ChainBroken = false;
            }
            else {
                ChainBroken = true;
            }
        }
        Dead = true;
        Singleton<AudioController>.Instance.PlayFireSound();
        base.Hit();
    }
}
