/*
 * Pauses the game and plays this object's animation whenever it is enabled, keeping timeScale at 1
 * so the animation still runs; DisableClip hides the parent and unpauses.
 */
using UnityEngine;

public class Clip : MonoBehaviour
{
    public GameObject ClipText;

    public void DisableClip()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
        Time.timeScale = 1;
        Singleton<GameController>.Instance.Paused = false;
    }

    public void SetText(int level)
    {
        ClipText.GetComponent<UILabel>().text = "# " + level.ToString();
    }

    public void OnEnable()
    {
        Time.timeScale = 1;
        Singleton<GameController>.Instance.Paused = true;
        GetComponent<Animation>().Play();
    }
}
