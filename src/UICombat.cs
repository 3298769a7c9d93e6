/*
 * Runs the in-match HUD. Every frame while Scene.code and PlayerControl.code both exist, Update
 * refreshes scores, money, the wave count, health, armor and the weapon and consumable slots. It
 * also keeps the tooltip at the mouse. Short-lived messages share one pattern: each show cancels
 * any pending hide and schedules a new one, so the latest message gets its full time. Unit icons
 * are rebuilt from the blue and red team lists and linked back to each unit's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICombat : MonoBehaviour
{
    public GameObject combatGUIGroup;
    public GameObject worldGUIGroup;
    public Transform objectIndicatorHolder;

    [Header("Hint")]
    public Text txtMoney;

    public GameObject hintPanel;
    public Transform hintBG;
    public Text hint;

    public GameObject promptPanel;
    public Text prompt;

    public Text title;
    public Text titleTitle;

    public GameObject rollHintPanel;
    public Transform rollHintTextPrefab;

    public GameObject tooltipPanel;
    public Transform tooltipBG;
    public Text tooltip;
    private string toolTipText;

    public GameObject crosshairGroup;
    public Text timer;

    public Text txtMoneyEarned;
    public Text txtAddCash;

    public Text txtPlayerScore;
    public Text txtEnemyScore;

    public Image healthBar;
    public Text healthText;

    public Text txtDebug;

    public GameObject usingItemPanel;
    public Text txtUsingTitle;
    public Image usingProgressBar;

    public GameObject armorIcon;
    public GameObject helmetIcon;
    public Image helmetFill;
    public Image armorFill;

    public Text txtWinIndicator;
    public Text txtEnemyLeft;
    public Text txtWaves;

    public Text ammoText;
    public Text medicalKitText;
    public Text grenadeText;
    public Text flashbangText;
    public RawImage fireMode;

    public GameObject rifleGroup;
    public GameObject pistolGroup;
    public GameObject grenadeGroup;
    public GameObject flashbangGroup;
    public GameObject medkitGroup;

    public RawImage rifleIcon;
    public RawImage pistolIcon;
    public RawImage grenadeIcon;
    public RawImage flashbangIcon;
    public RawImage medkitIcon;

    public Transform girlCombatIconPrefab;
    public Transform girlCombatIconGroup;

    public Transform objectivePrefab;
    public Transform objectiveGroup;
    public Transform optionalObjectiveGroup;

    public void Start()
    {
        HidePanels();

        // CS5 is first called after five seconds and then every five seconds.
        InvokeRepeating("CS5", 5, 5);
    }

    public void HidePanels()
    {
        HideHint();
        HidePrompt();
        HideTooltip();
        usingItemPanel.SetActive(false);
        tooltipPanel.SetActive(false);

        if (RM.code != null)
            Cursor.SetCursor(RM.code.cursorNormal, Vector2.zero, CursorMode.Auto);
    }

    public void AddRollHint(string txt, Color color)
    {
        Transform hint = Instantiate(rollHintTextPrefab, transform.position, Quaternion.identity);
        hint.gameObject.SetActive(true);
        hint.GetChild(0).GetComponent<Text>().text = txt;
        hint.GetChild(0).GetComponent<Text>().color = color;
        hint.SetParent(rollHintPanel.transform);
        hint.localScale = Vector3.one;
    }

    /// <summary>
    /// The text is stored now and read by ShowTooltip after the 0.8 second delay.
    /// </summary>
    public void AddTooltip(string txt)
    {
        this.toolTipText = txt;
        Invoke("ShowTooltip", 0.8f);
    }

    public void ShowTooltip()
    {
        // Empty text, as left by HideTooltip or passed to AddTooltip, shows nothing.
        if(toolTipText != "")
        {
            tooltipPanel.SetActive(true);
            tooltip.text = toolTipText;
        }
        
    }

    public void HideTooltip()
    {
        CancelInvoke("ShowTooltip");
        toolTipText = "";
        tooltipPanel.SetActive(false);
    }

    public void AddHint(string txt)
    {
        if (hintPanel != null)
        {
            hintPanel.SetActive(true);
            hint.text = txt;
            // The background's vertical scale is set back to 1 each time a hint is shown.
            Vector3 v = hintBG.localScale;
            v.y = 1f;
            hintBG.localScale = v;
        }
    }

    public void HideHint()
    {
        if (hintPanel != null)
        {
            hintPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the message on the title's parent object for four seconds and plays the new-objective
    /// sound. A new title restarts that timer.
    /// </summary>
    public void AddTitle(string txt, string strTitle)
    {
        title.text = txt;
        title.transform.parent.gameObject.SetActive(true);
        titleTitle.text = strTitle;
        CancelInvoke("HideTitle");
        Invoke("HideTitle", 4f);
        RM.code.PlayOneShot(RM.code.sndNewObjective);
    }

    void HideTitle()
    {
        title.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// A prompt lasts three seconds. A newer one replaces the text and color and restarts the
    /// timer.
    /// </summary>
    public void AddPrompt(string txt, Color color)
    {
        promptPanel.SetActive(true);
        prompt.text = txt;
        prompt.color = color;

        CancelInvoke("HidePrompt");
        Invoke("HidePrompt", 3f);
    }

    public void HidePrompt()
    {
        promptPanel.SetActive(false);
    }

    public void Update()
    {
        // The HUD values in this block read the current scene and player, so the block is skipped
        // until both exist. Money and the tooltip position below update regardless.
        if (Scene.code && PlayerControl.code)
        {
            txtPlayerScore.text = Scene.code.wins.ToString();
            txtEnemyScore.text = Scene.code.defeats.ToString();

            

            txtMoneyEarned.text = Scene.code.moneyEarned.ToString();
            
            if (Global.code.playerGirl.rifle)
            {
                rifleGroup.SetActive(true);
                rifleIcon.texture = Global.code.playerGirl.rifle.GetComponent<Item>().icon;
                // A weapon slot is shown only while the girl owns that weapon. Its icon is white
                // when that weapon is in hand and grey otherwise.
                if (PlayerControl.code._ID.itemInHand && PlayerControl.code._ID.itemInHand == Global.code.playerGirl.rifle)
                {
                    rifleIcon.color = Color.white;
                }
                else
                {
                    rifleIcon.color = Color.grey;
                }
            }
            else
                rifleGroup.SetActive(false);
            if (Global.code.playerGirl.pistol)
            {
                pistolGroup.SetActive(true);
                pistolIcon.texture = Global.code.playerGirl.pistol.GetComponent<Item>().icon;
                if (PlayerControl.code._ID.itemInHand && PlayerControl.code._ID.itemInHand == Global.code.playerGirl.pistol)
                {
                    pistolIcon.color = Color.white;
                }
                else
                {
                    pistolIcon.color = Color.grey;
                }
            }
            else
                pistolGroup.SetActive(false);
            // Consumable slots look items up by name and show the carried count as "×n". The
            // in-hand test compares against the RM.code grenade, flashbang and medkit objects.
            if (Global.code.playerGirl.GetItemByName("HE Grenade"))
            {
                grenadeGroup.SetActive(true);
                if (PlayerControl.code._ID.itemInHand && PlayerControl.code._ID.itemInHand == RM.code.grenade)
                {
                    grenadeIcon.color = Color.white;
                }
                else
                {
                    grenadeIcon.color = Color.grey;
                }
                grenadeText.text = "×" + Global.code.playerGirl.GetItemAmountByName("HE Grenade");
            }
            else
                grenadeGroup.SetActive(false);
            if (Global.code.playerGirl.GetItemByName("Flashbang"))
            {
                flashbangGroup.SetActive(true);
                if (PlayerControl.code._ID.itemInHand && PlayerControl.code._ID.itemInHand == RM.code.flashbang)
                {
                    flashbangIcon.color = Color.white;
                }
                else
                {
                    flashbangIcon.color = Color.grey;
                }
                flashbangText.text = "×" + Global.code.playerGirl.GetItemAmountByName("Flashbang");
            }
            else
                flashbangGroup.SetActive(false);
            if (Global.code.playerGirl.GetItemByName("Medkit"))
            {
                medkitGroup.SetActive(true);
                if(PlayerControl.code._ID.itemInHand && PlayerControl.code._ID.itemInHand == RM.code.medkit)
                {
                    medkitIcon.color = Color.white;
                }
                else
                {
                    medkitIcon.color = Color.grey;
                }
                medicalKitText.text = "×" + Global.code.playerGirl.GetItemAmountByName("Medkit");
            }


            else
                medkitGroup.SetActive(false);
            
                // curRounds counts from zero, so curRounds 0 with maxRounds 5 shows "1/5".
                txtWaves.text = (Scene.code.curRounds + 1) + "/" + Scene.code.maxRounds;
                healthBar.fillAmount = PlayerControl.code._ID.health / PlayerControl.code._ID.maxHealth;
                healthText.text = ((int)PlayerControl.code._ID.health).ToString();
                if (PlayerControl.code._ID.armorTorsoMax > 0)
                {
                    armorIcon.SetActive(true);
                    // The fill is one minus the remaining share, so armorTorso 30 of armorTorsoMax
                    // 100 gives 0.7. When the max is 0 the icon is hidden and no division happens.
                    armorFill.fillAmount = 1f - PlayerControl.code._ID.armorTorso / PlayerControl.code._ID.armorTorsoMax;
                }
                else
                {
                    armorIcon.SetActive(false);
                }
                if (PlayerControl.code._ID.armorHeadMax > 0)
                {
                    helmetIcon.SetActive(true);
                    helmetFill.fillAmount = 1f - PlayerControl.code._ID.armorHead / PlayerControl.code._ID.armorHeadMax;
                }
                else
                {
                    helmetIcon.SetActive(false);
                }
                // Hides the crosshair while the drone is on or the RPG camera object is inactive.
                if (PlayerControl.code.drone.ison || !RPGCamera.code.gameObject.activeSelf)
                {
                    crosshairGroup.SetActive(false);
                }
        }

        if (tooltipPanel != null)
        {
            tooltipPanel.transform.position = Input.mousePosition;
        }
        txtMoney.text = Global.code.targetMoney.ToString();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the old icons stay children until then.
    /// Blue team units get the key string "Z" and red team units get "C".
    /// </summary>
    public void GenerateCombatIcons()
    {
        foreach (Transform child in girlCombatIconGroup)
        {
            if(child)
                Destroy(child.gameObject);
        }

        foreach (Transform item in Scene.code.blueteam.items)
        {
            GenerateGirlCombatIcon(item, "Z");
        }
        foreach (Transform item in Scene.code.redteam.items)
        {
            GenerateGirlCombatIcon(item, "C");
        }
    }

    /// <summary>
    /// Null team entries are skipped. A live unit gets an icon under the icon group, initialised
    /// with its ID and key string, and that ID keeps a reference back to the icon.
    /// </summary>
    private void GenerateGirlCombatIcon(Transform unit, string keynum)
    {
        if (unit)
        {
            Transform girlCombatIcon = Utility.Instantiate(girlCombatIconPrefab);
            girlCombatIcon.SetParent(Global.code.uiCombat.girlCombatIconGroup);
            girlCombatIcon.localScale = Vector3.one;
            girlCombatIcon.GetComponent<GirlCombatIcon>().Initiate(unit.GetComponent<ID>(), keynum);
            unit.GetComponent<ID>().girlCombatIcon = girlCombatIcon.GetComponent<GirlCombatIcon>();
        }
    }

    /// <summary>
    /// Calls Refresh on every child, so each child must carry a GirlCombatIcon.
    /// </summary>
    public void RefreshCombatIcons()
    {
        foreach (Transform child in girlCombatIconGroup)
        {
            child.GetComponent<GirlCombatIcon>().Refresh();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
