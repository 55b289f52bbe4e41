public static class TweenExtensions
{
    /// <summary>
    /// Shows the tween's object and plays the tween from its start.
    /// </summary>
    public static void EnableAndPlay(this UITweener self)
    {
        self.gameObject.SetActive(true);
        self.ResetToBeginning();
        self.PlayForward();
    }
}
