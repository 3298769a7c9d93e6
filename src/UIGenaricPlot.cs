/*
 * Runs a plot scene without dialog steps. Open loads the plot's scene prefab from Resources into
 * Global.code.curScene, replacing any previous one, and Refresh initialises it. In debug mode,
 * Refresh also builds one button per scene interaction. ButtonActionClicked and DoDatingAction
 * forward an interaction to that scene, and ShowDialogBubble shows a timed speech bubble.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGenaricPlot : MonoBehaviour
{
	public GenaricPlot curplot;
	public GameObject dialogBubble;
	public Text txtDialogBubble;
	public Transform girlPrefab;
	public Transform girlModel;
	DatingAction curDatingAction;

	public GameObject endDatePanel;
	public Text txtAffectionAdd;
	public Text txtCost;
	public Text txtConclusion;

	public Image progressBar;

	public bool pause;
	public GameObject debuggerPanel;
	public Transform dialogButtonPrefab;
	public Transform dialogButtonHolder;

	void Start ()
	{
	}

	public void Close ()
	{
		Global.code.uiAgentMenu.Open ();
	}

	public void Open (GenaricPlot plot)
	{
		curplot = plot;
		// The end panel and any bubble left from an earlier plot are hidden before the new scene
		// loads.
		endDatePanel.SetActive (false);
		DisableDialogBubble ();
		if (Global.code.curScene) {
			Destroy (Global.code.curScene.gameObject);
		}
		// The prefab path is the plot's name under GenaricPlotScenes, so each plot object must be
		// named after its scene prefab.
		Global.code.curScene = Utility.Instantiate (Resources.Load <Transform> ("GenaricPlotScenes/"+curplot.name)).gameObject;
		Global.code.curScene.transform.position = Vector3.zero;
		Global.code.curScene.gameObject.SetActive (true);

		Global.code.mainPanelManager.PanelAnim (9);

		Refresh ();
	}

	public void Refresh ()
	{
		Global.code.curScene.GetComponent <GenaricScene> ().Initiate ();
		// Destroy is deferred to the end of the frame, so this index loop removes every old button
		// even though it destroys while iterating.
		for (int i=0; i <dialogButtonHolder.childCount; i++) {
			Destroy (dialogButtonHolder.GetChild (i).gameObject);
		}
		if (Global.code.datingSceneDebugger) {
			debuggerPanel.SetActive (true);
			foreach (Interaction interaction in Global.code.curScene.GetComponent <GenaricScene> ().interactions) {
				if (interaction) {
					Transform temp = Instantiate (dialogButtonPrefab);
					temp.SetParent (dialogButtonHolder);
					temp.gameObject.SetActive (true);

					temp.localScale = Vector3.one;
					temp.name = interaction.name;
					temp.GetComponent <ActionChoiceIcon> ().Initiate (interaction);
					temp.GetChild (1).GetChild (0).GetChild (0).GetComponent <Text> ().text = interaction.name;
					temp.GetChild (2).GetChild (0).GetChild (0).GetComponent <Text> ().text = interaction.name;
				}
			}
		} else {
			debuggerPanel.SetActive (false);
		}
	}

	public void ShowDialogBubble (string dialog)
	{
		dialogBubble.SetActive (true);
		txtDialogBubble.text = dialog;
		txtDialogBubble.GetComponent <Animation> ().Rewind ();
		txtDialogBubble.GetComponent <Animation> ().Play ();
		// Cancelling first restarts the 5 s timer, so a new line stays up for its full time
		// instead of being hidden by an earlier line's timer.
		CancelInvoke ("DisableDialogBubble");
		Invoke ("DisableDialogBubble", 5.0f);
	}

	void DisableDialogBubble ()
	{
		dialogBubble.SetActive (false);
	}

	public void ButtonActionClicked (Interaction interaction)
	{
		if (Global.code.curScene.GetComponent <GenaricScene> ()) {
			Global.code.curScene.GetComponent <GenaricScene> ().Initeract (interaction);
		}
	}

	public void ButtonPause ()
	{
		pause = !pause;
	}

	void DoDatingAction ()
	{
		// Random.Range with int bounds excludes the upper one, so with three links it picks index
		// 0, 1 or 2. An empty array triggers nothing.
		if (curDatingAction.linkToInteractions.Length != 0) {
			Global.code.curScene.GetComponent <GenaricScene> ().Initeract (curDatingAction.linkToInteractions [Random.Range (0, curDatingAction.linkToInteractions.Length)]);
		}
	}
}
