/*
 * Shows a quest window in one of two modes. As a mission board it lists offered quests with their
 * time limits and an accept button. Otherwise it lists active quests with a time value, a clamped
 * progress bar and an abandon button. InitiateQuests rebuilds the button list and shows the first
 * quest. Update shows the detail pane only while a quest is selected, and disabling the object
 * clears the selection. Reporting completes the selected quest and plays an animation that hides
 * the window after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIQuest : MonoBehaviour
{
    public Quest selectedQuest;
    public CommonArray quests;
    public Transform questButtonPrefab;
    public Transform questButtonGroup;

    public Text txtRewards;
    public Text txtDesc;
    public Text txtTitle;

    public Text txtRewardComplete;
    public Text txtDescComplete;
    public Text txtTitleComplete;

    public GameObject btnAbandon;
    public GameObject btnAccept;

    public bool isMissionBoard;

    public GameObject detailGroup;

    public GameObject questWindow;
    public GameObject completeWindow;

    public GameObject picComplete;

    public GameObject progressGroup;
    public Text txtProgress;
    public Transform progressBar;
    public Text txtTime;


    /// <summary>
    /// Open and Close only toggle the object; the enable and disable handlers below hide the combat
    /// panels and clear the selection.
    /// </summary>
    public void Open()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
    public void Close()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The parameter hides the quests field of the same name; ButtonAbandon passes that field's
    /// contents back in to rebuild the active list.
    /// </summary>
    public void InitiateQuests(Transform[] quests, bool _isMissionBoard)
    {
        gameObject.SetActive(true);

        questWindow.SetActive(true);
        completeWindow.SetActive(false);

        isMissionBoard = _isMissionBoard;
        //Clear the list first
        foreach (Transform t in questButtonGroup)
        {
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }

        // An empty array leaves the list empty and shows no quest, so the current selection is
        // left as it was.
        if (quests.Length > 0)
        {
            foreach (Transform t in quests)
            {
                // Null entries get no button, but the detail call below always reads the first
                // entry.
                if (t != null)
                {
                    Quest q = t.GetComponent<Quest>();
                    Transform questButton = Utility.Instantiate(questButtonPrefab);
                    questButton.SetParent(questButtonGroup);
                    questButton.localScale = Vector3.one;

                    questButton.GetComponent<QuestButton>().text.text = t.GetComponent<Quest>().questName;
                    questButton.GetComponent<QuestButton>().quest = t.GetComponent<Quest>();
                    questButton.GetComponent<QuestButton>().icon.texture = t.GetComponent<Quest>().icon;

                    // Board buttons show only the time limit. Active-quest buttons show the time
                    // value, in red when under 30, and a progress bar.
                    if (isMissionBoard)
                    {
                        //Mission Board should not display progress
                        questButton.GetComponent<QuestButton>().progressGroup.SetActive(false);
                        questButton.GetComponent<QuestButton>().txtTime.text = "Time Limit: " + q.timeLimits.ToString() + "s";
                    }
                    else
                    {
                        questButton.GetComponent<QuestButton>().txtTime.text = "Time Left: " + q.timePassed.ToString() + "s";
                        if (q.timePassed < 30)
                        {
                            questButton.GetComponent<QuestButton>().txtTime.color = Color.red;
                        }
                        else
                        {
                            questButton.GetComponent<QuestButton>().txtTime.color = Color.white;
                        }
                        // Progress above 1 is capped, so 1.3 shows a full bar and "100% Complete",
                        // while a negative value hides the progress group. For example, 0.456
                        // scales the bar to 0.456 and reads "46% Complete".
                        float progress = q.GetProgress();
                        if (progress > 1)
                        {
                            progress = 1;
                        }
                        if (progress >= 0)
                        {
                            questButton.GetComponent<QuestButton>().progressGroup.SetActive(true);
                            Vector3 scale = questButton.GetComponent<QuestButton>().progressBar.localScale;
                            scale.x = progress;
                            questButton.GetComponent<QuestButton>().progressBar.localScale = scale;
                            questButton.GetComponent<QuestButton>().txtProgress.text = Mathf.Round(progress * 100).ToString() + "% Complete";
                        }
                        else
                        {
                            questButton.GetComponent<QuestButton>().progressGroup.SetActive(false);

                        }
                    }
                }
            }

            // Selects the first quest; its details follow the mode that was just set.
            ShowQuest(quests[0].GetComponent<Quest>());
        }
    }

    /// <summary>
    /// Fills the title, description and rewards, sets the selection, then shows only the button for
    /// the current mode. Time and progress follow the same rules as the list buttons.
    /// </summary>
    public void ShowQuest(Quest quest)
    {
        txtTitle.text = quest.questName;
        txtDesc.text = quest.desc;
        txtRewards.text = "Money: " + quest.rewardCoins.ToString() + "       Exp: " + quest.rewardExp.ToString();
        selectedQuest = quest;

        btnAccept.SetActive(false);
        btnAbandon.SetActive(false);

        if (isMissionBoard)
        {
            btnAccept.SetActive(true);
            //Mission Board should not display progress
            progressGroup.SetActive(false);
            txtTime.text = "Time Limit: " + quest.timeLimits.ToString() + "s";
        }
        else
        {
            btnAbandon.SetActive(true);
            txtTime.text = "Time Left: " + quest.timePassed.ToString() + "s";
            if (quest.timePassed < 30)
            {
                txtTime.color = Color.red;
            }
            else
            {
                txtTime.color = Color.white;
            }
            float progress = quest.GetProgress();
            if (progress > 1)
            {
                progress = 1;
            }
            if (progress >= 0)
            {
                progressGroup.SetActive(true);
                Vector3 scale = progressBar.localScale;
                scale.x = progress;
                progressBar.localScale = scale;
                txtProgress.text = Mathf.Round(progress * 100).ToString() + "% Complete";
            }
            else
            {
                progressGroup.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Switches to the complete window for this quest and keeps the completion picture hidden until
    /// the report animation shows it.
    /// </summary>
    public void ShowCompleteQuestWindow(Quest quest)
    {
        picComplete.SetActive(false);

        gameObject.SetActive(true);

        questWindow.SetActive(false);
        completeWindow.SetActive(true);

        txtTitleComplete.text = quest.questName;
        txtDescComplete.text = quest.desc;
        txtRewardComplete.text = "Money: " + quest.rewardCoins.ToString() + "       Exp: " + quest.rewardExp.ToString();
        selectedQuest = quest;
    }

    /// <summary>
    /// Both enabling and disabling hide the combat panels whenever the combat UI exists.
    /// </summary>
    public void OnEnable()
    {
        if (Global.code.uiCombat != null)
        {
            Global.code.uiCombat.HidePanels();
        }
    }

    public void OnDisable()
    {
        if (Global.code.uiCombat != null)
        {
            Global.code.uiCombat.HidePanels();
        }

        // Because the selection is cleared here, any path that hides the window, including Quit
        // and the report animation, leaves nothing for Update to show.
        selectedQuest = null;
    }

    public void Quit()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Needs a selection. After abandoning, the list is rebuilt in active-quest mode from the
    /// stored quests, which selects the first one again.
    /// </summary>
    public void ButtonAbandon()
    {
        selectedQuest.Abandon();
        selectedQuest = null;

        InitiateQuests(quests.items.ToArray(), false);
    }

    public void ButtonAccept()
    {

    }

    /// <summary>
    /// Runs every frame while the window is active, so detail visibility follows the selection
    /// without any explicit calls.
    /// </summary>
    public void Update()
    {
        if (selectedQuest != null)
        {
            detailGroup.SetActive(true);
        }
        else
        {
            detailGroup.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing without a selection; the quest is completed before the animation starts.
    /// </summary>
    public void ButtonReport()
    {
        if (selectedQuest != null)
        {
            selectedQuest.Complete();
            StartCoroutine(MissionCompleteAnimation());
        }
    }

    /// <summary>
    /// Shows the completion picture, waits one second of scaled game time, then deactivates the
    /// window, which triggers OnDisable.
    /// </summary>
    public IEnumerator MissionCompleteAnimation()
    {
        picComplete.SetActive(true);
        yield return new WaitForSeconds(1);
        this.gameObject.SetActive(false);
    }

}
