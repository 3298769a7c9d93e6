/*
 * Shows the loading overlay and picks a random loading hint in the current language; Close sets
 * the overlay back to index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoading : MonoBehaviour
{

    public Text txthint;

    public void Open()
    {
        Global.code.overlayPanelManager.PanelAnim(2);
        txthint.text = Global.code.LoadingHints[Random.Range(0, Global.code.LoadingHints.Length)].hint[Global.code.uiSettings.language];
    }
    public void Close()
    {
        Global.code.overlayPanelManager.PanelAnim(0);
    }
}
