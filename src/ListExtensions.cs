using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    /// <summary>
    /// Fisher-Yates shuffle in place.
    /// </summary>
    public static void Shuffle<T>(this List<T> self)
    {
        for (int i = self.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = self[i];
            self[i] = self[j];
            self[j] = tmp;
        }
    }

    /// <summary>
    /// An empty list throws.
    /// </summary>
    public static T RandomElement<T>(this List<T> self)
    {
        return self[Random.Range(0, self.Count)];
    }
}
