/*
 * Offers a single close action that switches the main panel manager to index 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGifts : MonoBehaviour
{
	public void Close ()
	{
		Global.code.mainPanelManager.PanelAnim (3);
	}
}
