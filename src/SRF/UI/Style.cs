/*
 * Serializable sprite plus four state colors, each defaulting to white; Copy builds a new Style
 * and fills it through CopyFrom.
 */
using UnityEngine;

namespace SRF.UI
{
    [System.Serializable]
    public class Style
    {
        public Sprite Image;
        public Color ActiveColor = Color.white;
        public Color DisabledColor = Color.white;
        public Color HoverColor = Color.white;
        public Color NormalColor = Color.white;

        public Style Copy()
        {
            var newStyle = new Style();
            newStyle.CopyFrom(this);

            return newStyle;
        }

        /// <summary>
        /// The Sprite reference is shared rather than duplicated, colors are copied as struct
        /// values, and a null style throws.
        /// </summary>
        public void CopyFrom(Style style)
        {
            Image = style.Image;
            NormalColor = style.NormalColor;
            HoverColor = style.HoverColor;
            ActiveColor = style.ActiveColor;
            DisabledColor = style.DisabledColor;
        }
    }
}
