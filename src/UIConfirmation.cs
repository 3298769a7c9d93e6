/*
 * Shows a modal message, and Confirm runs the action named by the command string stored in
 * ShowConfirmation. Enabling the object hides both button groups and restores the normal cursor.
 * Disabling it clears the stored command.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfirmation : MonoBehaviour
{
    Transform subject;
    public Text txt;
    public GameObject groupYesNo;
    public GameObject groupClose;
    private string stats;

    public void ShowConfirmation(string _stats, string _txt, Transform _subject, bool selection)
    {
        // If the object was inactive, activating it runs OnEnable, which hides both groups before
        // one group is turned on below.
        gameObject.SetActive(true);
        if (selection)
            groupYesNo.SetActive(true);
        else
            groupClose.SetActive(true);
        subject = _subject;
        stats = _stats;
        txt.text = _txt;
    }
    
    /// <summary>
    /// The stored command must match exactly. An unknown or null command leaves the panel open.
    /// </summary>
    public void Confirm()
    {
        if (stats == "Withdraw")
        {
            gameObject.SetActive(false);
        }
        else if (stats == "LoadGame")
        {
            gameObject.SetActive(false);
        }
        else if (stats == "RepairAll")
        {
            // The repair is charged as a negative AddMoney. On success, every combat agent's armor
            // and helmet and the player's go back to condition 1. The panel closes whether or not
            // the charge went through.
            if (Global.code.AddMoney(-Global.code.uiPreparation.GetRepairCost()))
            {
                foreach (Transform t in Global.code.combatagents.items)
                {
                    if (t)
                    {
                        var g = t.GetComponent<Girl>();
                        if (g.armor)
                            g.armor.GetComponent<Item>().condition = 1;
                        if (g.helmet)
                            g.helmet.GetComponent<Item>().condition = 1;
                    }
                }
                if(Global.code.playerGirl.armor)
                    Global.code.playerGirl.armor.GetComponent<Item>().condition = 1;
                if (Global.code.playerGirl.helmet)
                    Global.code.playerGirl.helmet.GetComponent<Item>().condition = 1;
                RM.code.PlayOneShot(RM.code.sndRepair);
                Global.code.uiPreparation.Refresh();
            }
            gameObject.SetActive(false);
        }
        else if (stats == "SaveGame")
        {

            gameObject.SetActive(false);
        }
        else if (stats == "MainMenu")
        {
            Global.code.ConfirmGoBackToMainMenu();

            gameObject.SetActive(false);
        }
        else if (stats == "QuitGame")
        {

            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        groupYesNo.SetActive(false);
        groupClose.SetActive(false);
        if (RM.code != null)
            Cursor.SetCursor(RM.code.cursorNormal, Vector2.zero, CursorMode.Auto);
    }

    public void OnDisable()
    {
        // With the command cleared, a later Confirm without a new ShowConfirmation matches no
        // branch.
        stats = null;
    }
}
