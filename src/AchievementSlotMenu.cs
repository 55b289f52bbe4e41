/*
 * Fills one achievement row in a menu: it sets and refreshes the localized name and description,
 * then shows either the unlocked background with a full bar or a partial progress fill. Both
 * overloads do the same work, one from loose values and one from an achievement object.
 */
using UnityEngine;

public class AchievementSlotMenu : MonoBehaviour {
    public Translator Description, Name;
    public UISprite Background, Progress;

    public void SetData(string nameKey, string descKey, bool unlocked, float progress) {
        Name.Key = nameKey;
        Name.RefreshLanguage();
        Description.Key = descKey;
        Description.RefreshLanguage();
        if (unlocked) {
            Background.spriteName = "AchievementBG2";
            Progress.fillAmount = 1;
        }
        else {
            Progress.fillAmount = progress;
        }
    }

    public void SetData(Chick.Achievement achiv) {
        Name.Key = achiv.NameKey;
        Name.RefreshLanguage();
        Description.Key = achiv.DescriptionKey;
        Description.RefreshLanguage();
        if (achiv.Unlocked) {
            Background.spriteName = "AchievementBG2";
            Progress.fillAmount = 1;
        }
        else {
            // Progress is cast to float before dividing so the fill is fractional; for example, 3
            // of 4 gives 0.75.
            Progress.fillAmount = (float)achiv.Progress / achiv.Goal;
        }
    }
}
