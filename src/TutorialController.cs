using UnityEngine;

/// <summary>
/// Tutorial stages: 0 tap to start, 1 shoot the chickens, 2 empty the magazine and reload, 3 drag
/// to look around and tap. The tap past stage 3 goes back to the menu.
/// </summary>
public class TutorialController : Singleton<TutorialController>
{
    public int ChickensToShoot = 5;

    private int _stage;
    private int _chickensLeft;
    private bool _reloaded;
    private bool _canMove;
    private UILabel _topLabel;

    public int Stage
    {
        get { return _stage; }
    }

    public bool Reloaded
    {
        get { return _reloaded; }
        set { _reloaded = value; }
    }

    public bool CanMove
    {
        get { return _canMove; }
    }

    private void Start()
    {
        _chickensLeft = ChickensToShoot;
        _topLabel = Singleton<GUIBehavior>.Instance.TutorialTop.GetComponentInChildren<UILabel>();
        Singleton<GUIBehavior>.Instance.TutorialBot.GetComponentInChildren<UILabel>(true).text = Singleton<LangController>.Instance.Get("tut_tap");
        ShowStage();
    }

    public void IncrementStage()
    {
        _stage++;

        if (_stage > 3)
        {
            // The tap panel goes away so a second tap can't start the exit again.
            Singleton<GUIBehavior>.Instance.TutorialBot.SetActive(false);
            GameController.Instance.StartCoroutine(GameController.Instance.OnExit(SceneExitEnum.TutorialOver));
            return;
        }

        if (_stage == 3)
            _canMove = true;

        ShowStage();
    }

    public void DecrementChicken()
    {
        // Chickens shot outside stage 1 don't count.
        if (_stage != 1)
            return;

        _chickensLeft--;

        if (_chickensLeft <= 0)
            IncrementStage();
        else
            ShowStage();
    }

    /// <summary>
    /// Stage texts are tut_0 to tut_3; {0} in them shows the chickens left. The tap panel shows only
    /// in the stages that wait for a tap, so a tap can't skip the others.
    /// </summary>
    private void ShowStage()
    {
        _topLabel.text = string.Format(Singleton<LangController>.Instance.Get("tut_" + _stage), _chickensLeft);
        Singleton<GUIBehavior>.Instance.TutorialBot.SetActive(_stage == 0 || _stage == 3);
    }
}
