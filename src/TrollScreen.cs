/*
 * Passes a call to the achievement controller's computer handler.
 */
using UnityEngine;

public class TrollScreen : MonoBehaviour {

    public void HandleAchiv() {
        Singleton<AchievementsController>.Instance.HandleComputer();
    }
}
