/*
 * Opens the PDA view on the main panel with panel 0 selected; Close hands off to the agent menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPDA : MonoBehaviour
{

    public GameObject[] panels;

    public void Open()
    {
        Global.code.mainPanelManager.PanelAnim(13);
        SelectPanel(0);
    }

    public void Close()
    {
        Global.code.uiAgentMenu.Open();
    }

    /// <summary>
    /// Leaves exactly one panel active. The index must be within the panels array.
    /// </summary>
    public void SelectPanel(int index)
    {
        foreach (GameObject g in panels)
        {
            g.SetActive(false);
        }
        panels[index].SetActive(true);
    }

}
