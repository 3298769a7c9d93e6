/*
 * Runs a plot as a sequence of dialog steps over a scene prefab loaded from Resources. ShowPlot
 * swaps Global.code.curScene for the plot's scene and calls RestartPlot, which resets the step
 * counter and shows the first step. Later steps arrive through MoveNext, either from a mouse
 * release in Update or from a choice button. MoveNext hands the scene's plotSteps in order to
 * InitiateStep, which either shows the step at once or first plays a blackout and switches the
 * scene interaction 0.8 s later. DialogComplete resets the step counter and the chosen option,
 * then routes to the next panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour
{
	public Text npcName;
	public Text npcText;
	public RawImage profile;

	public bool clickLocked;
	public bool dialogLocked;
	public int step;
	int curchoiceselection;
	public Plot curplot;
	public PlotStep curPlotStep;

	public Transform dialogButtonPrefab;
	public Transform dialogButtonHolder;

	public GameObject debuggerGroup;
	public Transform interactionButtonPrefab;
	public Transform interactionButtonHolder;
	public Text txtInteractionIndex;

	public bool clickDisabled;

	public Girl selectedGirl;

	/// <summary>
	/// Runs the method on this component whose name equals the button's name, so such buttons must
	/// be named after an existing method.
	/// </summary>
	public void OnClick (Transform button)
	{
		Invoke (button.name, 0.0f);
	}

	public void ShowPlot (Plot plot, Girl girl)
	{
		selectedGirl = girl;

		curplot = plot;
		curplot.Setup ();
		Global.code.uiAgent.curplot = plot;
		if (Global.code.curScene) {
			Destroy (Global.code.curScene.gameObject);
		}
		// The scene prefab is looked up by the plot's name under the PlotScenes resource folder,
		// and the previous scene is destroyed first so it doesn't remain alongside the new one.
		Global.code.curScene = Utility.Instantiate (Resources.Load <Transform> ("PlotScenes/"+curplot.name)).gameObject;
		Global.code.curScene.transform.position = Vector3.zero;
		Global.code.curScene.GetComponent <PlotScene> ().Initeract (curplot.interactionIndex, false, -1);
		RestartPlot ();
	}

	public void RestartPlot ()
	{
		step = 0;
		Global.code.mainPanelManager.PanelAnim (4);
		Global.code.curScene.GetComponent <PlotScene> ().Initiate ();
		npcName.text = "";
		npcText.text = "";
		profile.gameObject.SetActive (false);
		// Destroy is deferred to the end of the frame, so childCount stays constant and this index
		// loop removes every old debug button.
		for (int i=0; i <interactionButtonHolder.childCount; i++) {
			Destroy (interactionButtonHolder.GetChild (i).gameObject);
		}

		if (Global.code.datingSceneDebugger) {
			debuggerGroup.SetActive (true);
			foreach (Interaction interaction in Global.code.curScene.GetComponent <PlotScene> ().interactions) {
				if (interaction) {
					Transform temp = Instantiate (interactionButtonPrefab);
					temp.SetParent (interactionButtonHolder);
					temp.gameObject.SetActive (true);

					temp.localScale = Vector3.one;
					temp.name = interaction.name;
					temp.GetComponent <ActionChoiceIcon> ().Initiate (interaction);
					temp.GetChild (1).GetChild (0).GetChild (0).GetComponent <Text> ().text = interaction.name;
					temp.GetChild (2).GetChild (0).GetChild (0).GetComponent <Text> ().text = interaction.name;
				}
			}
		} else {
			debuggerGroup.SetActive (false);
		}
		MoveNext ();
	}

	public void MoveNext ()
	{

		// Advancing is refused in three cases: while LockDialog holds, while ButtonDisableClick
		// has toggled clicks off, or while the settings panel is visible (alpha above 0.1).
		if (dialogLocked) {
			return;
		}

		if (clickDisabled) {
			return;
		}

		if (Global.code.uiSettings.GetComponent <CanvasGroup> ().alpha > 0.1f) {
			return;
		}

		dialogButtonHolder.gameObject.SetActive (false);		
		for (int i=0; i <dialogButtonHolder.childCount; i++) {
			Destroy (dialogButtonHolder.GetChild (i).gameObject);
		}
		if (!clickLocked) {
			// Example with three plotSteps: three advances show steps 0, 1 and 2 and leave step at
			// 3, and the fourth advance completes the dialog.
			if (step < Global.code.curScene.GetComponent <PlotScene> ().plotSteps.Length) {
				clickLocked = true;
				CancelInvoke ("UnlockClick");
				// The lock stops a quick second click from skipping a step. It lifts after 0.1 s
				// in the editor and 1 s in a build, and any pending unlock is cancelled first so
				// the delay restarts.
				if (Application.isEditor) {
					Invoke ("UnlockClick", 0.1f);
				} else {
					Invoke ("UnlockClick", 1.0f);
				}
				InitiateStep (Global.code.curScene.GetComponent <PlotScene> ().plotSteps [step]);
				step++;
			} else {
				DialogComplete ();
			}
		}
	}

	public void InitiateStep (PlotStep step)
	{
		curPlotStep = step;
		if (curPlotStep.interactionIndex >= 0) {//interaction
			// The blackout and delayed switch run in four cases: no interaction is current, the
			// current one's name differs from the step's, or the step asks for a random or a fixed
			// camera. Otherwise the text shows at once.
			if (!Global.code.curInteraction || Global.code.curInteraction.name != Global.code.curScene.GetComponent <PlotScene> ().interactions [curPlotStep.interactionIndex].name || curPlotStep.randomCamera || curPlotStep.fixedCameraIndex) {
				Global.code.blackoutEffect.Rewind ("blackout effect");
				Global.code.blackoutEffect.Play ("blackout effect");
				CancelInvoke ("ChangeInteraction");
				Invoke ("ChangeInteraction", 0.8f);
			} else {
				DoneWithDialogStep ();
			}
		} else {
			DoneWithDialogStep ();
		}
		Global.code.uiAgent.idleTimer = 0;
	}

	void ChangeInteraction ()
	{
		DoneWithDialogStep ();

		Global.code.curScene.transform.position =Vector3.zero;
		if (curPlotStep.fixedCameraIndex) {
			Global.code.curScene.GetComponent <PlotScene> ().Initeract (curPlotStep.interactionIndex, curPlotStep.randomCamera, curPlotStep.cameraIndex);
		} else {
			Global.code.curScene.GetComponent <PlotScene> ().Initeract (curPlotStep.interactionIndex, curPlotStep.randomCamera, -1);
		}
		txtInteractionIndex.text = curPlotStep.interactionIndex.ToString ();
	}

	void DoneWithDialogStep ()
	{
		dialogButtonHolder.gameObject.SetActive (false);		
		profile.gameObject.SetActive (true);
		if (curPlotStep.dialog0.Length != 0) {//dialog
			npcName.text = curPlotStep.girl.characterName [Global.code.uiSettings.language];
			profile.texture = curPlotStep.girl.dialogIcon;
			// The text follows the last choice. A choice of 0 shows dialog0, and 1 shows dialog1,
			// falling back to dialog0 when dialog1 is empty. Any other value leaves the previous
			// text.
			if (curchoiceselection == 0) {
				npcText.text = curPlotStep.dialog0 [Global.code.uiSettings.language];
			}
			if (curchoiceselection == 1) {
				if (curPlotStep.dialog1.Length != 0) {
					npcText.text = curPlotStep.dialog1 [Global.code.uiSettings.language];
				} else {
					npcText.text = curPlotStep.dialog0 [Global.code.uiSettings.language];
				}
			}
			npcText.GetComponent <Animation> ().Rewind ();
			npcText.GetComponent <Animation> ().Play ();
		} else {//options
			dialogButtonHolder.gameObject.SetActive (true);
			if (curPlotStep.choice0.Length != 0) {
				// Buttons are named "0" and "1" so ChoiceButtonClicked can parse the name back
				// into the choice index. Their labels carry 1. and 2. prefixes.
				AddDialogButton ("0", "1."+curPlotStep.choice0 [Global.code.uiSettings.language]);
			}
			if (curPlotStep.choice1.Length != 0) {
				AddDialogButton ("1", "2."+curPlotStep.choice1 [Global.code.uiSettings.language]);
			}
		}

	}

	public void Close ()
	{
		// With the tutorial on, the two plots named here open tutorial pages 1 and 2, the first
		// with the PDA instead of the agent menu. All other cases open only the agent menu.
		if (Global.code.showTutorial) {
			if (curplot) {
				if (curplot.name == "Intro") {
					Global.code.uiPDA.Open ();
					Global.code.uiTutorial.Open (1);
				} else if (curplot.name == "Natalia Office") {
					Global.code.uiTutorial.Open (2);
					Global.code.uiAgentMenu.Open ();
				} else {
					Global.code.uiAgentMenu.Open ();
				}
			} else {
				Global.code.uiAgentMenu.Open ();
			}
		} else {
			Global.code.uiAgentMenu.Open ();
		}
	}

	void AddDialogButton (string buttonName, string text)
	{
		Transform temp = Instantiate (dialogButtonPrefab);
		temp.SetParent (dialogButtonHolder);
		temp.gameObject.SetActive (true);
		temp.localScale = Vector3.one;
		temp.name = buttonName;
		temp.GetChild (1).GetChild (0).GetChild (0).GetComponent <Text> ().text = text;
		temp.GetChild (2).GetChild (0).GetChild (0).GetComponent <Text> ().text = text;
	}

	public void ChoiceButtonClicked (Button btn)
	{
		// The chosen index stays in curchoiceselection for every later dialog step until
		// DialogComplete resets it. Clearing the lock lets the following MoveNext advance at once.
		int index = int.Parse (btn.name);
		curchoiceselection = index;
		clickLocked = false;
		dialogButtonHolder.gameObject.SetActive (false);
		for (int i=0; i <dialogButtonHolder.childCount; i++) {
			Destroy (dialogButtonHolder.GetChild (i).gameObject);
		}
		MoveNext ();
	}

	void UnlockClick ()
	{
		clickLocked = false;
	}

	void Update ()
	{
		if (GetComponent <CanvasGroup> ().alpha < 0.1f) {
			return;
		}
		// A left-button release advances only when a plot is running, no click lock holds and no
		// choice buttons are shown, so choices can't be skipped by clicking.
		if (curplot && Input.GetMouseButtonUp (0) && !clickLocked && !dialogButtonHolder.gameObject.activeSelf) {
			MoveNext ();
		}

		// Pressing 1 clears the current interaction, so the next interaction step takes the
		// blackout path in InitiateStep.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			Global.code.curInteraction = null;
			foreach (Interaction interaction in Global.code.curScene.GetComponent <PlotScene> ().interactions) {
				if (interaction) interaction.gameObject.SetActive (false);
			}
		}
	}

	public void DialogComplete ()
	{
		curplot.gameObject.SetActive (false);
		curplot.completed = true;
		if (curplot.isRescuePlot) {
			Global.code.uiNewItem.Open (selectedGirl);
		} 
		step = 0;
		curchoiceselection = 0;
		// Close runs before curplot is cleared because it reads the plot's name to pick the
		// tutorial route.
		Close ();
		curplot = null;
	}

	public void LockDialog ()
	{
		dialogLocked = true;
	}

	public void UnlockDialog ()
	{
		dialogLocked = false;
	}

	public void ButtonActionClicked (Interaction interaction)
	{
		if (Global.code.curScene.GetComponent <PlotScene> ()) {
			Global.code.curScene.GetComponent <PlotScene> ().Initeract (interaction);
		}
		txtInteractionIndex.text = interaction.name;
	}

	public void ButtonDisableClick ()
	{
		clickDisabled = !clickDisabled;
	}
}
