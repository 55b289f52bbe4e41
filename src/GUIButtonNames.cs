/// <summary>
/// Indices into GUIBehavior.Buttons for the end-of-round and end-of-game panels. 0 to 5 and 11 are
/// the HUD's own buttons, which GUIBehavior picks by number.
/// </summary>
public enum GUIButtonNames
{
    EndOfRoundPanelButtonContinue = 6,
    EndOfRoundPanelButtonBack = 7,
    EndOfGamePanelButtonBack = 8,
    EndOfGamePanelButtonLeaderboard = 9,
    EndOfGamePanelButtonPlayAgain = 10,
}
