/*
 * Shows an overlay with a girl's localized name and profile texture. The free button closes the
 * overlay and opens the agent menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewItem : MonoBehaviour
{
    public Text title;
    public RawImage profile;

    public void Close()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
    }

    public void Open(Girl girl)
    {
        Global.code.overlayPanelManager.PanelAnim(1);
        title.text = girl.characterName[Global.code.uiSettings.language];
        profile.texture = girl.profile;
    }

    public void ButtonFree()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
        Global.code.uiAgentMenu.Open();
    }

}
