/*
 * Opens and closes the in-game menu overlay. Abandon closes the overlay and hands off to the
 * result panel's leave action, and Settings opens the settings panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour
{
    void Start()
    {
        
    }

    public void Open()
    {
        Global.code.overlayPanelManager.PanelAnim(4);
    }

    public void Close()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
    }

    public void ButtonAbandon()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
        Global.code.uiResult.ButtonLeave();
    }

    public void ButtonSettings()
    {
        Global.code.uiSettings.Open();
    }
}
