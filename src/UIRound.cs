/*
 * Shows the round result on panel 6: a blue "Round Win" title with the victory sound, or a red
 * "Round Lost" title without a sound. Close switches to panel 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRound : MonoBehaviour {

	public Text title;

	public void Win(){
		gameObject.SetActive (true);
		Global.code.mainPanelManager.PanelAnim(6);
		title.color = new Color (0.344f, 0.77f, 1);
		title.text = "Round Win";
		RM.code.aud.PlayOneShot (RM.code.sndVictory);
	}

	public void Lose(){
		gameObject.SetActive (true);
		Global.code.mainPanelManager.PanelAnim(6);
		title.color = Color.red;
		title.text = "Round Lost";
	}

	public void Close(){
		Global.code.mainPanelManager.PanelAnim(3);
	}
}
