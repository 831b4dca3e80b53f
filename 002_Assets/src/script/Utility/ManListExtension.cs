using System.Collections.Generic;
using UnityEngine;

internal static class ListExtention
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
}
