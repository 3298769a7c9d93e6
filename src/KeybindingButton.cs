/*
 * Shows the key bound to one input action, registers itself in the settings panel's button list so
 * every button can be refreshed together, and opens the rebinding panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeybindingButton : MonoBehaviour
{
    [HideInInspector]
    public string keyname;
    public Text txtkey;
    public Text txtTitle;

    public void Start()
    {
        // The parent's name must equal a KeyAction's keyname, or Refresh finds no match and leaves
        // the text unchanged.
        keyname = transform.parent.name;
        Global.code.uiSettings.keybindingButtons.AddItem(transform);
        Refresh();
    }

    public void Refresh()
    {
        foreach (KeyAction a in InputControl.code.keyactions)
        {
            if(a.keyname == keyname)
            {
                txtkey.text = a.keycode.ToString();
                return;
            }
        }
    }

    public void Click()
    {
        Global.code.uiKeybinding.Open(this);
    }
}
