/*
 * A shootable whose death grants an achievement if the linked numbers display shows the super
 * number, compared by sprite name. OnPushEnd rerolls the number 0.35 seconds later.
 */
using UnityEngine;

public class Thinker : ShootableObject {

    public GameObject numbers;

    public override void Die() {
        if (numbers.GetComponent<SpriteRenderer>().sprite.name == numbers.GetComponent<Numbers>().superNumber.name) {
            Singleton<AchievementsController>.Instance.HandleDeepThought();
        }
        base.Die();
    }

    public void OnPushEnd() {
        Invoke("SendNumberChange", 0.35f);
    }

    private void SendNumberChange() {
        numbers.SendMessage("ChangeNumber");
    }
}
