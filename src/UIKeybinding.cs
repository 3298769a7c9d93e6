/*
 * Waits for any key press after Open and binds that key to the chosen button's action. While
 * unlocked, Update polls every KeyCode each frame. Lock and Unlock pause and resume that polling.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKeybinding : MonoBehaviour
{
    public string keyname;
    public Text txtTitle;
    public KeybindingButton keybindingButton;
    public bool locked;

    public void Open(KeybindingButton _keybindingButton)
    {
        locked = false;
        keybindingButton = _keybindingButton;
        txtTitle.text = keybindingButton.txtTitle.text;
        gameObject.SetActive(true);
    }

    public void Lock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (locked)
            return;
        // Every pressed key is applied in enum order within one frame, so when several keys are
        // held, the last one polled ends up bound.
        foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKey(kcode))
            {
                // The chosen action takes the key, and any other action already holding it is
                // cleared to None, so each key stays bound to at most one action.
                foreach (KeyAction a in InputControl.code.keyactions)
                {
                    if (a.keyname == keybindingButton.keyname)
                    {
                        a.keycode = kcode;
                        keybindingButton.Refresh();
                        // Deactivating the panel stops Update from the next frame on.
                        Close();
                    }
                    else if (a.keycode == kcode)
                        a.keycode = KeyCode.None;
                }
                print(kcode.ToString());
            }
        }

        // Refreshes every button each frame so that buttons whose key was just cleared show None.
        foreach(Transform a in Global.code.uiSettings.keybindingButtons.items)
        {
            a.GetComponent<KeybindingButton>().Refresh();
        }
    }
}
