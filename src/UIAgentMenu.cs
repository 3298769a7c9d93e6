/*
 * Builds the agent selection menu. Open plays a random world music track, switches to panel 7,
 * destroys the current scene and refills selectionIconGroup with one SelectionIcon per entry in
 * Global.code.girls. Close and PanelOut only clear the icons.
 */
using UnityEngine;


public class UIAgentMenu : MonoBehaviour {

	public Transform selectionIconPrefab;

	public Transform selectionIconGroup;

	public void Open(){
		// Random.Range with int bounds excludes the upper bound, so the index stays inside
		// worldMusics.
		MusicPlayer.code.PlayMusic (RM.code.worldMusics[Random.Range(0,RM.code.worldMusics.Length)], true, 1);
		Global.code.mainPanelManager.PanelAnim(7);
        if (Global.code.curScene)
        {
            Destroy(Global.code.curScene);
        }
        
        foreach (Transform item in selectionIconGroup)
        {
			Destroy(item.gameObject);
        }

        foreach (Transform girl in Global.code.girls.items)
        {
            Transform icon = Instantiate(selectionIconPrefab);
            icon.GetComponent<SelectionIcon>().Initiate(girl.GetComponent<Girl>());
            icon.SetParent(selectionIconGroup);
            // SetParent keeps the world transform by default, so the scale is reset to one under
            // the group.
            icon.localScale = Vector3.one;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

	public void Close(){
        foreach (Transform item in selectionIconGroup)
        {
			Destroy(item.gameObject);
        }
    }

    public void PanelOut()
    {
        Close();
    }
}
