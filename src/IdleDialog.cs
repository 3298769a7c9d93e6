/*
 * Serializable holder for an array of idle dialogue strings.
 */
using System;

[Serializable]
public class IdleDialog
{
    public string[] text;
}
