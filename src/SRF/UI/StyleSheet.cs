/*
 * Asset that maps string keys to styles through two parallel serialized lists, with lookup falling
 * back up the Parent chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SRF.UI
{
    [Serializable]
    public class StyleSheet : ScriptableObject
    {
        [SerializeField]
        public StyleSheet Parent;

        [SerializeField]
        private List<string> _keys = new List<string>();

        [SerializeField]
        private List<Style> _styles = new List<Style>();

        public Style GetStyle(string key, bool searchParent = true)
        {
            // IndexOf returns the first match, so a duplicate key resolves to its earliest style;
            // a miss with no parent or with searchParent false returns null.
            int index = _keys.IndexOf(key);
            if (index < 0)
            {
               if (searchParent && Parent != null)
               {
                   // Passes true so the search continues through every further ancestor.
                   return Parent.GetStyle(key, true);
               }

               return null;
            }

            return _styles[index];
        }
    }
}
