/*
 * Runs the mission preparation screen. Open stores the mission, switches the main panel and
 * refreshes the agent and refill icons. Ready checks weapons before loading the mission's map, and
 * Repair offers a confirmation priced by GetRepairCost. Close returns to the campaign panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPreparation : MonoBehaviour
{

    public Text title;
    public Mission curmission;
    public CommonArray icons;
    public CommonArray refillIcons;

    public void Close()
    {
        Global.code.uiCampaign.Open();
    }

    public void Open(Mission _curmission)
    {
        curmission = _curmission;
        Global.code.mainPanelManager.PanelAnim(12);
        Refresh();
    }

    /// <summary>
    /// Every entry in both icon lists must be non-null and carry the matching component.
    /// </summary>
    public void Refresh()
    {
        foreach (Transform t in icons.items)
        {
            t.GetComponent<AgentSelectionIcon>().Refresh();
        }
        foreach (Transform t in refillIcons.items)
        {
            t.GetComponent<RefillIcon>().Refresh();
        }
    }

    /// <summary>
    /// Clears the tutorial flag first, then looks for anyone who has neither a pistol nor a rifle.
    /// An unarmed player replaces any agent found, so only one name is ever reported. The mission
    /// is stored globally and its map loaded only when everyone has at least one gun.
    /// </summary>
    public void ButtonReady()
    {
        Global.code.showTutorial = false;
        Transform nogun = null;
        foreach (Transform t in Global.code.combatagents.items)
        {
            if (t && !t.GetComponent<Girl>().pistol && !t.GetComponent<Girl>().rifle)
            {
                nogun = t;
                break;
            }
        }
        if (!Global.code.playerGirl.pistol && !Global.code.playerGirl.rifle)
        {
            nogun = Global.code.playerGirl.transform;
        }
        if (!nogun)
        {
            Global.code.curmission = curmission;
            Global.code.LoadScene(curmission.mapname);
        }
        else
        {
            Global.code.uiCombat.AddPrompt(nogun.GetComponent<Girl>().GetName() + " doesn't have any weapon.", Color.red);
        }
    }

    public void ButtonRepair()
    {
        // A cost of zero, meaning every armor and helmet is at full condition or absent, shows a
        // notice instead of a confirmation.
        int cost = GetRepairCost();
        if (cost > 0)
        {
            Global.code.uiConfirmation.ShowConfirmation("RepairAll", "Repair all damaged equipment for $" + cost + "?", null, true);
        }
        else
        {
            Global.code.uiCombat.AddPrompt("Nothing to repair", Color.red);

        }
    }

    /// <summary>
    /// Adds 200 per full point of lost condition over the armor and helmets of combat agents and
    /// the player, truncating each piece separately: condition 0.75 adds 50, and 0.334 adds 133.
    /// Weapons are not counted.
    /// </summary>
    public int GetRepairCost()
    {
        int cost = 0;

        foreach (Transform t in Global.code.combatagents.items)
        {
            if (t)
            {
                Girl girl = t.GetComponent<Girl>();
                if (girl.armor)
                {
                    cost += (int)((1f - girl.armor.GetComponent<Item>().condition) * 200);
                }
                if (girl.helmet)
                {
                    cost += (int)((1f - girl.helmet.GetComponent<Item>().condition) * 200);
                }
            }
        }

        if (Global.code.playerGirl.armor)
        {
            cost += (int)((1f - Global.code.playerGirl.armor.GetComponent<Item>().condition) * 200);
        }
        if (Global.code.playerGirl.helmet)
        {
            cost += (int)((1f - Global.code.playerGirl.helmet.GetComponent<Item>().condition) * 200);
        }

        return cost;
    }
}
