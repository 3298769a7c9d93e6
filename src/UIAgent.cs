/*
 * Drives the interaction screen for one selected girl. Open loads her idle scene and lists her
 * regular plots. The other Open methods switch MainPanelManager panels and rebuild icon lists for
 * DLC plots, generic plots and gift items, destroying the previous icons each time. A one-second
 * repeating timer started in Start counts idle time and periodically asks the current interaction
 * for a random camera. Selecting a plot either shows its dialog or prompts that affection is too
 * low, and a generic plot opens only after its cost is paid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Michsky.UI.Zone;
using Michsky.UI.Reach;

public class UIAgent : MonoBehaviour
{
    public Girl selectedGirl;
    public Transform giftIconPrefab;
    public Transform giftIconGroup;
    public GameObject nogift;
    public AffectionDisplay affectionDisplay;
    public Image[] heartFills;

    public GameObject dialogBubble;
    public Text txtDialogBubble;

    /// <summary>
    /// Counts seconds in CS and goes back to zero once it passes maxIdleLimit.
    /// </summary>
    public int idleTimer;
    public int maxIdleLimit;

    public int randomCameraTimer;
    public int maxRandomCameraTimer;

    [Header("Plots")]
    public Transform senarioGroup;
    public Transform senarioIconPrefab;
    public Plot curPlot;

    public GameObject buttonDLC;

    [Header("DLC")]
    public Transform dlcGroup;
    public Transform dlcIconPrefab;

    [Header("GenaricPlots")]
    public Transform genaricPlotGroup;
    public Transform genaricPlotIconPrefab;
    public GenaricPlot curGenaricPlot;

    [Header("Outfits")]
    public Transform outfitGroup;
    public Transform outfitPrefab;

    /// <summary>
    /// Set by SelectPlot and reset to null whenever OpenDLCs or OpenInterplays rebuilds a plot
    /// list.
    /// </summary>
    public Plot curplot;

    private void Start()
    {
        // Unity's integer Random.Range excludes the upper bound, so the first camera limit is 6 to
        // 11 seconds and the first idle limit is 5 to 9.
        maxRandomCameraTimer = Random.Range(6, 12);
        maxIdleLimit = Random.Range(5, 10);
        InvokeRepeating("CS", 1, 1);
    }

    public void Close()
    {
        Global.code.uiFile.Close();
    }

    public void PanelOut()
    {
        Close();
    }

    /// <summary>
    /// Runs once a second. With maxIdleLimit 5, idleTimer resets on the tick where it reaches 6.
    /// The camera switch fires only while Global.code.randomCamera is on, but randomCameraTimer
    /// keeps counting either way, so turning it on can trigger a switch on the next tick.
    /// </summary>
    void CS()
    {
        idleTimer++;
        if (idleTimer > maxIdleLimit)
        {
            idleTimer = 0;
            maxIdleLimit = Random.Range(12, 26);
        }

        randomCameraTimer++;
        if (randomCameraTimer > maxRandomCameraTimer && Global.code.randomCamera)
        {
            randomCameraTimer = 0;
            maxRandomCameraTimer = Random.Range(5, 12);
            // A camera switch also adds 3 to a generic scene's nextActionStepCD.
            if (Global.code.curInteraction)
                Global.code.curInteraction.SelectRandomCamera();
            if (Global.code.curScene && Global.code.curScene.GetComponent<GenaricScene>())
                Global.code.curScene.GetComponent<GenaricScene>().nextActionStepCD += 3;
        }
    }


    public void Open(Girl girl)
    {
        // A locked girl is ignored, and nothing on the screen changes.
        if (!girl.unlocked)
            return;
        if (Global.code.extention)
        {
            buttonDLC.SetActive(true);
        }
        else
        {
            buttonDLC.SetActive(false);
        }

        Global.code.mainPanelManager.PanelAnim(0);
        selectedGirl = girl;
        affectionDisplay.Initiate(girl);

        // The previous scene is destroyed before the new one loads, and Unity is then asked to
        // release assets nothing references.
        if (Global.code.curScene)
            Destroy(Global.code.curScene.gameObject);

        Resources.UnloadUnusedAssets();

        // Loads the prefab from Resources at "PlotScenes/" plus the girl's idleSceneName, places
        // it at the world origin and starts her idle interaction index.
        Global.code.curScene = Utility.Instantiate(Resources.Load<Transform>("PlotScenes/" + girl.idleSceneName)).gameObject;
        Global.code.curScene.transform.position = Vector3.zero;
        Global.code.curScene.GetComponent<PlotScene>().Initeract(girl.idleInteractionIndex, false, -1);
        OpenInterplays();
    }

    public void OpenGirlInfo()
    {
        Global.code.uiAgent.GetComponent<MainPanelManager>().PanelAnim(0);
        Global.code.uiFile.Open(selectedGirl);
    }

    public void OpenGenaricInteractions()
    {
        GetComponent<MainPanelManager>().PanelAnim(4);
        Global.code.uiFile.Close();

        foreach (Transform child in genaricPlotGroup)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform item in Global.code.genaricPlots.items)
        {
            {
                Transform icon = Instantiate(genaricPlotIconPrefab);
                icon.GetComponent<GenaricPlotIcon>().Initiate(item.GetComponent<GenaricPlot>());
                icon.SetParent(genaricPlotGroup);
                icon.localScale = Vector3.one;
            }
        }
    }

    public void OpenDLCs()
    {
        GetComponent<MainPanelManager>().PanelAnim(5);
        Global.code.uiFile.Close();
        curplot = null;

        foreach (Transform child in dlcGroup)
        {
            Destroy(child.gameObject);
        }
        // Only plots flagged extention are listed here. OpenInterplays lists the rest, so each
        // plot of the girl appears in exactly one of the two lists.
        foreach (Plot item in selectedGirl.plots)
        {
            bool show = false;
            if (item.extention)
                show = true;
            if (show)
            {
                {
                    Transform icon = Instantiate(dlcIconPrefab);
                    icon.GetComponent<PlotIcon>().Initiate(item);
                    icon.SetParent(dlcGroup);
                    icon.localScale = Vector3.one;
                }
            }
        }
    }

    public void OpenInterplays()
    {
        GetComponent<MainPanelManager>().PanelAnim(1);
        Global.code.uiFile.Close();
        curplot = null;

        foreach (Transform child in senarioGroup)
        {
            Destroy(child.gameObject);
        }
        foreach (Plot item in selectedGirl.plots)
        {
            bool show = true;
            if (item.extention)
                show = false;
            if (show)
            {
                {
                    Transform icon = Instantiate(senarioIconPrefab);
                    icon.GetComponent<PlotIcon>().Initiate(item);
                    icon.SetParent(senarioGroup);
                    icon.localScale = Vector3.one;
                }
            }
        }
    }

    public void SelectPlot(Plot plot)
    {
        if (plot.unlocked)
        {
            curplot = plot;
            Global.code.uiDialog.ShowPlot(plot, selectedGirl);
        }
        else
        {
            Global.code.uiCombat.AddPrompt("Not enough affection.", Color.red);
        }
    }

    public void SelectGenaricPlot(GenaricPlot plot)
    {
        // AddMoney receives the negated cost, and the plot opens only when that call returns true.
        if (Global.code.AddMoney(-plot.cost))
        {
            Global.code.uiGenaricPlot.Open(plot);
        }
    }

    public void OpenOutfits()
    {
        Global.code.uiFile.Close();
        GetComponent<MainPanelManager>().PanelAnim(2);
    }

    public void OpenGifts()
    {
        Global.code.uiFile.Close();
        GetComponent<MainPanelManager>().PanelAnim(3);
        affectionDisplay.gameObject.SetActive(true);
        foreach (Transform child in giftIconGroup)
        {
            Destroy(child.gameObject);
        }
        // Stays true until a gift is found, so the no-gift notice shows only when the inventory
        // has no gifts.
        var empty = true;
        foreach (Transform item in Global.code.uiInventory.items.items)
        {
            if (item.GetComponent<Item>().itemType == ItemType.gift)
            {
                Transform icon = Utility.Instantiate(giftIconPrefab);
                icon.SetParent(giftIconGroup);
                icon.localScale = Vector3.one;
                icon.GetComponent<GiftIcon>().Initiate(item);
                empty = false;
            }
        }
        if (empty)
            nogift.SetActive(true);
        else
            nogift.SetActive(false);
    }

    public void ShowDialogBubble(string dialog)
    {
        dialogBubble.SetActive(true);
        txtDialogBubble.text = dialog;
        txtDialogBubble.GetComponent<Animation>().Rewind();
        txtDialogBubble.GetComponent<Animation>().Play();

        // Cancelling the pending hide first gives each new line a full five seconds, even when
        // bubbles arrive in quick succession.
        CancelInvoke("DisableDialogBubble");
        Invoke("DisableDialogBubble", 5f);
    }

    void DisableDialogBubble()
    {
        dialogBubble.SetActive(false);
    }
}
