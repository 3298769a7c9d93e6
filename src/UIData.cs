/*
 * Holds references to a panel of morale, battle-statistics and faction text fields, and resets
 * parts of it whenever it is shown. Enabling the object resets the cursor when RM.code is set,
 * hides the combat UI's panels, clears the faction texts and buttons, and hides the two
 * morale-buff labels. Disabling it hides the combat panels again. Open, Close and Quit only change
 * the object's active state, so they work by triggering OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIData : MonoBehaviour
{
	Character _Character;

	public Text textMorale;
	public Text textFoodMoraleBuff;
	public Text textSaleryMoraleBuff;

	public Text playerKills;
	public Text partyKills;
	public Text playerDeathes;
	public Text partyDeathes;
	public Text battlesWon;
	public Text battlesLose;
	public Text moneyMade;

	public Transform factionButtonPrefab;
	public Transform factionButtonGroup;
	public Text factionName;
	public Text factionRelationship;
	public Text factionPower;
	public RawImage factionProfile;
	public Text factionTerritories;
	public Text factionEnemies;
	public Transform generalIconGroup;
	public Transform generalIconPrefab;

	public Button btnTruce;

	// general
	public void Open ()
	{
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
	}

	public void Close ()
	{
		if (gameObject.activeSelf) {
			gameObject.SetActive (false);
		}
	}

	public void RefreshReports ()
	{
		textFoodMoraleBuff.gameObject.SetActive (false);
		textSaleryMoraleBuff.gameObject.SetActive (false);
	}

	// faction
	public void RefreshFactions ()
	{
		// Faction fields and buttons are cleared only when Global.code is non-null.
		if (Global.code != null) {
			factionName.text = "";
			factionRelationship.text = "";
			factionPower.text = "";
			factionEnemies.text = "";
			
			// Destroy takes effect at the end of the frame, so destroying children while
			// enumerating the group still reaches every button.
			foreach (Transform button in factionButtonGroup) {
				if (button != null) {
					Destroy (button.gameObject);
				}
			}
		}
	}
	
	public void OnEnable ()
	{
		if (RM.code != null)
			Cursor.SetCursor (RM.code.cursorNormal, Vector2.zero, CursorMode.Auto);
		if (Global.code.uiCombat != null) {
			Global.code.uiCombat.HidePanels ();
		}
		RefreshFactions ();
		RefreshReports ();
	}

	public void OnDisable ()
	{
		if (Global.code.uiCombat != null) {
			Global.code.uiCombat.HidePanels ();
		}
	}

	public void Quit ()
	{
		gameObject.SetActive (false);
	}
}
