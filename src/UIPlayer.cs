/*
 * Opens the player view on the main panel and binds each assigned equipment slot to the player
 * girl, skipping null entries in the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayer : MonoBehaviour
{
    public EquipmentSlot[] equipmentSlots;

    public void Close()
    {

    }

    public void Open()
    {
        Global.code.mainPanelManager.PanelAnim(13);
        Refresh();
    }

    public void Refresh()
    {
        foreach (EquipmentSlot i in equipmentSlots)
        {
            if (i)
            {
                i.Initiate(Global.code.playerGirl);
            }
        }
    }
}
