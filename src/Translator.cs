using UnityEngine;

/// <summary>
/// Puts the current language's text for Key on the UILabel beside it.
/// </summary>
public class Translator : MonoBehaviour
{
    public string Key;

    public void RefreshLanguage()
    {
        GetComponent<UILabel>().text = Singleton<LangController>.Instance.Get(Key);
    }
}
