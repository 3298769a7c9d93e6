/*
 * Shows the campaign missions five per page. A chosen mission goes either to a rescue plot or to
 * the difficulty panel and then the preparation screen. Open recomputes the mission level from
 * earned stars, redraws the current page and removes any loaded plot scene. The page buttons wrap
 * around and call Open again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Michsky.UI.Zone;
using Michsky.UI.Reach;

public class UICampaign : MonoBehaviour
{
    public int curWorldMapIndex;

    public GameObject panelDifficulty;
    public Mission selectedMission;
    public int selectedDifficulty;
    public Text txtStarsEarned;

    [Header("MissionPages")]
    public Text txtPageNum;
    public Transform missionIconGroup;
    public Transform missionIconPrefab;
    public int curpage;
    public int pageCount;

    public void Open()
    {
        if (!Global.code.uiTutorial.CanProceedAction()) return;

        if (Global.code.testing)
        {
            Global.code.curMissionLevel = 150;
            Global.code.allstars = 150;
        }
        else
        {
            // The mission level is one plus the number of missions with at least one star, so 4
            // starred missions give level 5.
            Global.code.curMissionLevel = 1;
            foreach (Transform mission in Global.code.missions.items)
            {
                if (mission.GetComponent<Mission>().stars > 0)
                    Global.code.curMissionLevel += 1;
            }
        }

        Global.code.mainPanelManager.PanelAnim(8);
        Global.code.missions.ArrangeItems();

        // This is the highest zero-based page index: 12 missions give (12-1)/5 = 2, so pages 0 to
        // 2. With no missions, C# truncation gives 0.
        pageCount = (Global.code.missions.items.Count - 1) / 5;
        txtPageNum.text = (curpage + 1).ToString();
        foreach (Transform child in missionIconGroup)
        {
            Destroy(child.gameObject);
        }

        // Covers indices curpage*5 through curpage*5+4. The bounds check drops the slots past the
        // end on the last page.
        for (int i = curpage * 5; i < curpage * 5 + 5; i++)
        {
            if (i < Global.code.missions.items.Count)
            {
                Transform item = Global.code.missions.items[i];
                {
                    Transform icon = Instantiate(missionIconPrefab);
                    icon.GetComponent<MissionIcon>().Initiate(item.GetComponent<Mission>());
                    icon.SetParent(missionIconGroup);
                    icon.localScale = Vector3.one;
                }
            }

        }
        

        if (Global.code.curScene)
            Destroy(Global.code.curScene.gameObject);
        panelDifficulty.SetActive(false);
        txtStarsEarned.text = Global.code.allstars.ToString();
    }

    public void Close()
    {
        Global.code.uiAgentMenu.Open();
    }

    public void SelectRegion(int regionIndex)
    {
        curWorldMapIndex = regionIndex;
    }

    public void SelectMission(Mission mission)
    {
        selectedMission = mission;

        

        // Rescue missions skip the difficulty panel. With enough stars the girl's first plot plays
        // and she is unlocked, and the first clear awards 3 stars and raises the mission level
        // once.
        if (selectedMission.rescueGirl)
        {
            if(Global.code.allstars >= mission.unlockingStars)
            {
                Global.code.uiDialog.ShowPlot(selectedMission.rescueGirl.plots[0], selectedMission.rescueGirl);
                selectedMission.rescueGirl.unlocked = true;
                if(selectedMission.stars <= 0)
                {
                    selectedMission.stars = 3;
                    Global.code.curMissionLevel += 1;
                }
            }
            else
            {
                // The girl's name is taken from characterName by the current language setting.
                Global.code.uiCombat.AddPrompt("You need at least " + mission.unlockingStars + " stars to rescue " + selectedMission.rescueGirl.characterName[Global.code.uiSettings.language], Color.red);
            }
        }
        else
        {
            panelDifficulty.SetActive(true);
        }
    }

    public void SelectDifficulty(int difficulty)
    {
        selectedDifficulty = difficulty;
        if(selectedMission.missionType != MissionType.rescue)
            Global.code.uiPreparation.Open(selectedMission);
    }

    public void ButtonNextPage()
    {
        // curpage changes before Open runs, so it stays changed even if Open returns early at the
        // tutorial check.
        curpage += 1;
        
        if(curpage > pageCount)
            curpage = 0;
        Open();
    }

    public void ButtonPreviousPage()
    {
        curpage -= 1;
        if (curpage < 0)
            curpage = pageCount;
        Open();
    }
}
