/*
 * Models a clock hand that takes three shots. Each hit rotates it to a new angle, plays a sound
 * and awards points from the current tier; the third hit leaves it Dead and invincible. The save
 * value is the remaining _hp, and loading replays the matching pose.
 */
using UnityEngine;

public class ClockHand : ShootableObject {
    int _hp = 2;

    public override void Hit() {
        if (Invincible) {
            return;
        }
        // UpdateState sees _hp before the decrement: 2 gives the first pose with the tier
        // unchanged, 1 raises the tier to 1, and 0 raises it to 2 and kills the hand.
        UpdateState(_hp);
        _hp--;
        int points = 0;
        // Points are read after UpdateState, so the tier it just set is the one that scores; a
        // tier outside the Points array scores 0.
        if (PointsTier >= 0 && PointsTier < Points.Length) {
            points = Points[PointsTier];
        }
        Singleton<Chick.Player>.Instance.ObjectShot(gameObject, points, Ammo);
    }

    void UpdateState(int state) {
        switch (state) {
            case 2:
                Singleton<AudioController>.Instance.PlayClock1Sound();
                gameObject.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
                break;
            case 1:
                Singleton<AudioController>.Instance.PlayClock1Sound();
                PointsTier = 1;
                gameObject.transform.rotation = Quaternion.AngleAxis(-170, Vector3.forward);
                break;
            case 0:
                Singleton<AudioController>.Instance.PlayClock2Sound();
                PointsTier = 2;
                gameObject.transform.rotation = Quaternion.AngleAxis(75, Vector3.forward);//90-15
                Invincible = true;
                Dead = true;
                break;
        }
    }

    public override sbyte GetSaveValue() {
        return (sbyte)_hp; // 0 or 1 or 2
    }

    public override void SetSaveValue(sbyte value) {
        _hp = value;
        // The saved _hp is one less than the last state applied, so value + 1 restores that pose:
        // a saved 1 replays state 2, and a saved 2 matches no case and keeps the starting pose.
        UpdateState(value + 1);
        base.SetSaveValue(value);
    }
}
