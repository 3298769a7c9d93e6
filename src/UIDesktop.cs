/*
 * Shows a desktop scene. Open destroys any scene held in Global.code.curScene, switches the main
 * panel manager to index 10, activates desktopScene and starts the assigned music clip. Close only
 * deactivates desktopScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDesktop : MonoBehaviour
{
	public GameObject btnLoadGame;
	public GameObject btnSkip;
	public GameObject desktopScene;
	public GameObject button18;
	public AudioClip music;

	public void Open ()
	{
		if (Global.code.curScene) {
			Destroy (Global.code.curScene.gameObject);
		}

		Global.code.mainPanelManager.PanelAnim (10);
		desktopScene.SetActive (true);

		MusicPlayer.code.PlayMusic (music, true, 1.0f);
	}

	public void Close ()
	{
		desktopScene.SetActive (false);
	}

	public void ButtonDiscord ()
	{
		Application.OpenURL ("https://chat.example/invite");
	}
}
