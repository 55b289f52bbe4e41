using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts for the UI, read once from the language's file in Resources/Lang (e.g. Lang/German.txt),
/// one key=value a line. English fills in for a missing file or key; a key found nowhere is shown
/// as itself.
/// </summary>
public class LangController : SingletonSolid<LangController>
{
    private Dictionary<string, string> _texts;
    private Dictionary<string, string> _englishTexts;

    public SystemLanguage CurrentLanguage
    {
        get { return Application.systemLanguage; }
    }

    public override void InternalAwake()
    {
        base.InternalAwake();

        _texts = ParseTexts(Resources.Load<TextAsset>("Lang/" + CurrentLanguage));
        _englishTexts = ParseTexts(Resources.Load<TextAsset>("Lang/English"));
    }

    public string Get(string key)
    {
        string text;

        if (_texts.TryGetValue(key, out text) || _englishTexts.TryGetValue(key, out text))
            return text;

        return key;
    }

    private static Dictionary<string, string> ParseTexts(TextAsset file)
    {
        var texts = new Dictionary<string, string>();

        // A language without a file gives an empty table, so every key falls back to English.
        if (file == null)
            return texts;

        foreach (var line in file.text.Split('\n'))
        {
            string entry = line.TrimEnd('\r');
            // Split at the first '=', so a value may hold '=' itself. Empty lines have none and
            // are skipped.
            int split = entry.IndexOf('=');
            if (split < 0)
                continue;

            texts[entry.Substring(0, split)] = entry.Substring(split + 1);
        }

        return texts;
    }
}
