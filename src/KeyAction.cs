/*
 * Holds one action's name, its current bound key and its default key.
 */
using UnityEngine;

[System.Serializable]
public class KeyAction
{
    public string keyname;
    public KeyCode keycode;
    public KeyCode defaultKeycode;
}
