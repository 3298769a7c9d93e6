/*
 * Holds a current value capped by a maximum, plus a temporary value capped by the current one.
 * Every method re-clamps after changing a value, so temp ≤ cur ≤ max holds when it returns.
 */
using System;
using UnityEngine;

[Serializable]
public class Stats
{
    private float temp;

    private float cur = 100f;

    private float max = 100f;

    private void Reset()
    {
        cur = max;
        temp = cur;
    }

    private void AddMax(float points)
    {
        max += points;
        if (max < 0f)
        {
            max = 0f;
        }
        if (cur > max)
        {
            cur = max;
        }
        if (temp > cur)
        {
            temp = cur;
        }
    }

    /// <summary>
    /// Example: with max 100, cur 100 and temp 80, AddCur(-30) sets cur to 70 and then pulls temp
    /// down to 70.
    /// </summary>
    private void AddCur(float points)
    {
        cur += points;
        if (cur > max)
        {
            cur = max;
        }
        if (cur < 0f)
        {
            cur = 0f;
        }
        if (temp > cur)
        {
            temp = cur;
        }
    }

    private void AddTemp(float points)
    {
        temp += points;
        if (temp > cur)
        {
            temp = cur;
        }
    }

    private void SetMax(float val)
    {
        max = val;
        cur = max;
        temp = cur;
    }
}
