/*
 * Serializable holder for two private floats, min and max, with no methods.
 */
using System;

[Serializable]
public class Range
{
    private float min;

    private float max;
}
