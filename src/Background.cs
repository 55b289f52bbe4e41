/*
 * Serializable data describing a level background as sprite parts, each with its bounding
 * rectangle, plus a repeat flag.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundPart {
    public Rect bBox;
    public Sprite sprite;
}

[System.Serializable]
public class Background {
    public BackgroundPart[] parts;
    public bool repeat;
}
