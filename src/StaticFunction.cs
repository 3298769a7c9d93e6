/*
 * Extension helpers that copy an array into a new list and strip null or destroyed components from
 * a list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StaticFunction
{
    public static List<T> ArrayToList<T>(this T[] array)
    {
        List<T> list = new List<T>();
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                list.Add(array[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns a filtered copy and also rewrites the input list in place with the same survivors.
    /// The UnityEngine.Object bool cast counts destroyed components as null, and a null input
    /// yields an empty list.
    /// </summary>
    public static List<T> ClearNull<T>(this List<T> lists) where T : Component
    {
        List<T> list = new List<T>();
        for (int i = 0; lists != null && i < lists.Count; i++)
        {
            if ((bool)(UnityEngine.Object)lists[i])
            {
                list.Add(lists[i]);
            }
        }
        if (lists != null)
        {
            lists.Clear();
            lists.AddRange(list);
        }
        return list;
    }
}
