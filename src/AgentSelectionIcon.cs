/*
 * Shows the girl assigned to one combat-agent slot, or the player when index is -1. Its Next and
 * Previous buttons cycle that slot through unlocked girls that are not already in the squad.
 * curgirlindex runs from -1 to the last girl, with -1 meaning an empty slot. Each change writes
 * Global.code.combatagents, and Refresh then redraws the icon and its equipment slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentSelectionIcon : MonoBehaviour
{
    public Text txtname;
    public Text txtjob;
    public RawImage profile;
    public int index;   //-1 = player, otherwise combat agent index
    public int curgirlindex;
    public EquipmentSlot[] slots;
    public void Start()
    {
        Global.code.uiPreparation.icons.AddItemDifferentName(transform);
    }

    public void Refresh()
    {
        if (index != -1)
        {
            // An empty entry at this slot shows the Not Assigned placeholder.
            if (Global.code.combatagents.items[index])
            {
                Initiate(Global.code.combatagents.items[index].GetComponent<Girl>());
            }
            else
            {
                Initiate(null);
            }
        }
        else
        {
            Initiate(Global.code.playerGirl);
        }
    }

    public void Initiate(Girl girl)
    {
        if (girl)
        {
            txtname.text = girl.characterName[Global.code.uiSettings.language];
            txtjob.text = girl.job[Global.code.uiSettings.language];
            profile.texture = girl.profile;
        }
        else
        {
            txtjob.text = "";
            txtname.text = "Not Assigned";
            profile.texture = RM.code.emptyAgent;
        }

        //initiate girl equipments
        foreach (EquipmentSlot slot in slots)
        {
            // Each slot always receives the girl, including null for an empty slot.
            slot.Initiate(girl);
        }
    }

    public void ButtonNext()
    {
        curgirlindex++;
        // Past the last girl, the index wraps to -1, which clears the slot.
        if (curgirlindex >= Global.code.girls.items.Count)
        {
            curgirlindex = -1;
        }
        if (curgirlindex != -1)
        {
            bool selectable = true;
            if (!Global.code.girls.items[curgirlindex].GetComponent<Girl>().unlocked)
                selectable = false;
            // Girls already in the squad are skipped, so no girl is assigned twice.
            if (Global.code.combatagents.CheckItem(Global.code.girls.items[curgirlindex]))
                selectable = false;
            if (selectable)
            {
                if (Global.code.girls.items[curgirlindex])
                {
                    // Assumes index is a combat-agent slot and not -1, since it indexes
                    // combatagents.items directly.
                    Global.code.combatagents.items[index] = Global.code.girls.items[curgirlindex];
                }
            }
            else
            {
                // Recursion moves on to the next index and always ends because -1 is always
                // accepted. For example, with 3 girls, starting at 1 with girl 2 locked, the calls
                // go to 2 and then to -1.
                ButtonNext();
                return;
            }
        }
        else
        {
            Global.code.combatagents.items[index] = null;
        }
        Refresh();
    }

    public void ButtonPrevious()
    {
        curgirlindex--;
        if (curgirlindex < -1)
        {
            // Going below -1 wraps to the last girl, so -1 sits between the last and the first.
            curgirlindex = Global.code.girls.items.Count - 1;
        }
        if (curgirlindex != -1)
        {
            bool selectable = true;
            if (!Global.code.girls.items[curgirlindex].GetComponent<Girl>().unlocked)
                selectable = false;
            if (Global.code.combatagents.CheckItem(Global.code.girls.items[curgirlindex]))
                selectable = false;

            if (selectable)
            {
                if (Global.code.girls.items[curgirlindex])
                {
                    Global.code.combatagents.items[index] = Global.code.girls.items[curgirlindex];
                }
            }
            else
            {
                // Skips backward the same way, and reaching -1 stops the recursion.
                ButtonPrevious();
                return;
            }
        }
        else
        {
            Global.code.combatagents.items[index] = null;
        }
        Refresh();
    }
}
