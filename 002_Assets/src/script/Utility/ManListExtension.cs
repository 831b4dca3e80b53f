/*
 * List helpers. First and Last return the ends of a GameObject list, or null when it is empty.
 * Shift removes and returns the head, and Shuffle reorders a list in place.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class ListExtensions
{
    /// <summary>
    /// リストの先頭のリストを返す
    /// </summary>
    /// <param name="value">Value.</param>
    public static GameObject First(this List<GameObject> value)
    {
        return (value.Count > 0) ? value[0] : null;
    }
    
    
    /// <summary>
    /// リストの末尾のリストを返す
    /// </summary>
    /// <param name="value">Value.</param>
    public static GameObject Last(this List<GameObject> value)
    {
        return (value.Count > 0) ? value[value.Count - 1] : null;
    }
    
    /// <summary>
    /// リストの先頭の要素を取り除いて返す
    /// </summary>
    /// <param name="value">Value.</param>
    public static T Shift<T>(this List<T> value)
    {
        // The list must not be empty, since value[0] then throws ArgumentOutOfRangeException.
        T first = value[0];
        value.RemoveAt(0);
        return first;
    }
    
    /// <summary>
    /// リストの要素の並びをランダムに入れ替える
    /// </summary>
    /// <param name="value">Value.</param>
    public static void Shuffle<T>(this List<T> value)
    {
        // Fisher–Yates shuffle. Random.Range with int arguments excludes the upper bound, so j
        // lies in 0..i. A list of 3 swaps position 2 with 0..2, then position 1 with 0..1, and
        // lists of 0 or 1 items are left as they are.
        for (int i = value.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = value[i];
            value[i] = value[j];
            value[j] = tmp;
        }
    }
}
