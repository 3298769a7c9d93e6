/*
 * Switches the main panel to the new-game view and has each game slot icon initialize itself;
 * Close switches the main panel back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewGame : MonoBehaviour
{
    public GameSlotIcon[] gameSlotIcons;

    public void Open()
    {
        Global.code.mainPanelManager.PanelAnim(11);
        foreach (GameSlotIcon i in gameSlotIcons)
        {
            i.Initiate();
        }
    }

    public void Close()
    {
        Global.code.mainPanelManager.PanelAnim(10);
    }

}
