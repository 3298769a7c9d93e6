/*
 * Keeps one persistent game-wide object that other code reaches through the static code field. On
 * Awake it fills the girl, mission and plot lists from named children. One second after Start,
 * Initiate opens the first screens, copies the achievement list and tries to load an extra asset
 * bundle. Each frame it updates cursor, keys, time scale, camera and displayed money. Saving and
 * loading are paired: ButtonSaveGame and its helpers write values under tags built from
 * curGameSlot and a name or instance ID, and ButtonLoadGame with LoadGirl, LoadItem and
 * LoadStorage reads those same tags back.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Global : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake and read elsewhere as Global.code, for example by
    /// AddMoney for its prompt.
    /// </summary>
    public static Global code;

    public bool showDesktop;
    public bool showTutorial;
    public bool randomCamera;
    public bool testing;
    public bool invinsible;
    public bool datingSceneDebugger;
    public bool onGUI;
    public bool hidingUI;
    public int tutorialIndex;
    public Plot tutorialPlot;
    /// <summary>
    /// Becomes true only when LoadExtention finds the bundle and instantiates its ExtentionManager;
    /// it then decides whether uiDesktop.button18 is shown.
    /// </summary>
    public bool extention = false;
    /// <summary>
    /// Prefix of every save key, so slot 2 writes money under "2.txt?tag=money"; both new-game and
    /// load buttons set it.
    /// </summary>
    public int curGameSlot;
    public Item testingGunMod;
    public LoadingHint[] LoadingHints;
    public bool testingGuns;
    public bool crouch;

    /// <summary>
    /// Empty until Initiate runs about one second after Start, so AddAchievementsPoint calls made
    /// before then find nothing to update.
    /// </summary>
    public List<AchievementData> AllAchievement = new List<AchievementData>();

    public CanvasGroup uiMainPanel;
    public UIInventory uiInventory;
    public UIShop uiShop;
    public UICombat uiCombat;
    public UIAgentMenu uiAgentMenu;
    public UIAgent uiAgent;
    public UIFile uiFile;
    public UICampaign uiCampaign;
    public UIResult uiResult;
    public UIRound uiRound;
    public UIDialog uiDialog;
    public UIGenaricPlot uiGenaricPlot;
    public UINewItem uiNewItem;
    public UIPreparation uiPreparation;
    public UIDesktop uiDesktop;
    public UINewGame uiNewGame;
    public UISettings uiSettings;
    public UILoading uiLoading;
    public UIKeybinding uiKeybinding;
    public UIMenu uiMenu;
    public UIPlayer uiPlayer;
    public UIConfirmation uiConfirmation;
    public UIPDA uiPDA;
    public UITutorial uiTutorial;
    public Michsky.UI.Zone.MainPanelManager mainPanelManager;
    public Michsky.UI.Zone.MainPanelManager overlayPanelManager;
    public InteractionManager interactionManager;

    public GameObject defaultCamera;
    public GameObject freecamera;
    public Animation blackoutEffect;

    public CommonArray genaricPlots;
    public CommonArray missions;
    public Mission curmission;
    public int allstars;
    public int curMissionLevel;

    public CommonArray girls;
    public CommonArray allCharacters;

    //world stuff
    public GameObject curScene;
    public Interaction curInteraction;

    public CommonArray combatagents;
    public Transform formation1;

    private string loadingScenename;

    [Header("玩家装备")]
    public Girl playerGirl;

    [Header("玩家Stats")]
    public int money;
    /// <summary>
    /// Update copies money into this every frame, and ButtonLoadGame sets it right after loading.
    /// </summary>
    public int targetMoney;
    public int playerKills;
    public int playerTotalKills;
    public int partyKills;
    public int playerDeathes;
    public int partyDeathes;
    public int battlesWon;
    public int battlesLose;
    public int moneyMade;
    public IdleDialog[] giftReplies;

    public bool cheatActivated;
    public int cheatCountDown;

    public void Awake()
    {
        //singleton
        if (code == null)
        {
            // The first instance keeps itself and survives scene changes; CS is then invoked every
            // second, starting after one second.
            code = this;
            DontDestroyOnLoad(gameObject);
            InvokeRepeating("CS", 1, 1);

        }
        else
        {
            Destroy(gameObject);
        }

        // Only direct children are searched, and the first child named "Girls" is used.
        Transform girlsRoot = null;
        foreach (Transform child in transform)
        {
            if (child.name == "Girls")
            {
                girlsRoot = child;
                break;
            }
        }

        // Children whose Girl is hidden stay out of girls, so the save and load loops over
        // girls.items skip them as well.
        foreach (Transform child in girlsRoot)
        {
            if(!child.GetComponent<Girl>().hidden)
            {
                girls.AddItemDifferentName(child);
            }
        }

        Transform missionsRoot = null;
        foreach (Transform child in transform)
        {
            if (child.name == "Missions")
            {
                missionsRoot = child;
                break;
            }
        }

        // The counter rises for every child, active or not, so a mission's level is its position
        // among its siblings: with children A (active), B (inactive), C (active), A gets level 1
        // and C gets level 3.
        int i = 0;
        foreach (Transform child in missionsRoot)
        {
            i++;
            if(child.gameObject.activeSelf)
            {
                missions.AddItemDifferentName(child);
                child.GetComponent<Mission>().level = i;
            }
        }

        Transform plotsRoot = null;
        foreach (Transform child in transform)
        {
            if (child.name == "Genaric Plots")
            {
                plotsRoot = child;
                break;
            }
        }

        i = 0;
        // Only active plot children are added to genaricPlots.
        foreach (Transform child in plotsRoot)
        {
            i++;
            if(child.gameObject.activeSelf)
            {
                genaricPlots.AddItemDifferentName(child);
            }
        }
    }

    public void Start()
    {
        // The free camera starts off, and Initiate runs one second later rather than now.
        freecamera.SetActive(false);
        Invoke("Initiate", 1f);

        // With testing on: money gains 1,000,000, every listed girl is unlocked at affection 5,
        // and the mission level becomes 150. A later ButtonLoadGame replaces any of these values
        // whose tags exist in the slot.
        if(testing)
        {
            money = money + 1000000;

            foreach(Transform girl in girls.items)
            {
                girl.GetComponent<Girl>().unlocked = true;
                girl.GetComponent<Girl>().affectionLevel = 5;
            }

            curMissionLevel = 150;
        }
    }

    void Initiate()
    {
        // showDesktop picks between starting at the desktop screen and going straight to combat
        // with the agent menu.
        if (showDesktop)
        {
            uiCombat.Close();
            uiDesktop.Open();
        }
        else
        {
            uiCombat.Open();
            uiAgentMenu.Open();
        }

        // Each template gets its own new AchievementData, so progress is tracked on these copies.
        foreach (var item in RM.code.AllAchievement)
        {
            AllAchievement.Add(new AchievementData(item));
        }

        LoadExtention();
    }

    void LoadExtention()
    {
        // Passing true also unloads objects taken from bundles. This clears any bundle still
        // loaded, for example by an earlier Global, before the same file is opened again.
        AssetBundle.UnloadAllAssetBundles(true);
        // The bundle file is "war18" in the streaming assets folder. When it cannot be loaded, the
        // method logs and returns early, so extention stays false and button18 keeps its current
        // state.
        AssetBundle myLoadedAssetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "war18"));

        if (myLoadedAssetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
            return;
        }

        GameObject dementobj = myLoadedAssetBundle.LoadAsset<GameObject>("ExtentionManager");
        if (dementobj)
        {
            Instantiate(dementobj);
            extention = true;
        }

        if (extention)
        {
            uiDesktop.button18.SetActive(true);
        }
        else
        {
            uiDesktop.button18.SetActive(false);
        }
    }

    public void CS()
    {
        if (Application.loadedLevelName == "World")
        {
            if (MusicPlayer.code.aud.isPlaying)
            {

            }
            else
            {

            }
        }

    }

    /// <summary>
    /// Only the first entry of the given type that is not yet full gets points, then the loop
    /// stops. Full entries are skipped, so a second entry of the same type takes points once the
    /// first is done. The amount may overshoot: curNum 8, MaxNum 10, amount 5 gives 13 and state
    /// Finish.
    /// </summary>
    public void AddAchievementsPoint(AchievementType _achivementType, int amount = 1)
    {
        foreach (var item in AllAchievement)
        {
            if (item.SelfType == _achivementType && item.curNum < item.MaxNum)
            {
                item.curNum += amount;
                if (item.curNum >= item.MaxNum)
                {
                    item.curState = AchievementState.Finish;
                }
                break;
            }
        }
    }


    /// <summary>
    /// Each frame the order is: cursor and onGUI, then keys, then time scale, then camera choice,
    /// then targetMoney.
    /// </summary>
    public void Update()
    {
        CheckOnGUI();
        HandleKeys();
        HandleTimeScale();
        
        // The default camera is on only when no curScene is set, the scene is the world, and the
        // desktop scene is hidden; otherwise it is switched off.
        if (!curScene && Scene.code.isWorld && !uiDesktop.desktopScene.activeSelf)
        {
            defaultCamera.SetActive(true);
        }
        else
        {
            defaultCamera.SetActive(false);
        }

        targetMoney = money;

    }

    void CheckOnGUI()
    {
        // A CanvasGroup alpha above 0.1 counts as an open panel here and in ButtonEscape. In the
        // world, or with results, menu or settings open, the cursor is freed and shown; otherwise
        // it is hidden and locked.
        if (Scene.code.isWorld || uiResult.GetComponent<CanvasGroup>().alpha > 0.1f || uiMenu.GetComponent<CanvasGroup>().alpha > 0.1f || uiSettings.GetComponent<CanvasGroup>().alpha > 0.1f)
        {            
            onGUI = true;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Cursor.SetCursor(RM.code.cursorNormal, Vector2.zero, CursorMode.Auto);
        }
        else
        {
            onGUI = false;
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    void HandleKeys()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonEscape();
        }

        // While canWin is set, the win indicator shows. Tab calls uiResult.Win once and clears the
        // flag, which hides the indicator on the next frame.
        if (Scene.code.canWin)
        {
            if(Input.GetKeyDown(KeyCode.Tab))
            {
                uiResult.Win();
                Scene.code.canWin = false;
            }
            uiCombat.txtWinIndicator.gameObject.SetActive(true);
        }
        else
        {
            uiCombat.txtWinIndicator.gameObject.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.F5))
        {
            ButtonSaveGame();
        }

        // H toggles the whole main panel between alpha 0 and 1.
        if (Input.GetKeyDown(KeyCode.H))
        {
            hidingUI = !hidingUI;
            if (hidingUI)
            {
                uiMainPanel.alpha = 0;
            }
            else
            {
                uiMainPanel.alpha = 1;
            }
        }

    }

    /// <summary>
    /// Escape closes one panel per press, in fixed priority: settings, inventory, shop,
    /// preparation, campaign. The agent screen goes back to the agent menu. When none of these is
    /// open and the scene is not the world, the main menu is toggled.
    /// </summary>
    public void ButtonEscape()
    {
        if (uiSettings.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiSettings.Close();
        }
        else if (uiInventory.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiInventory.Close();
        }
        else if (uiShop.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiShop.Close();
        }
        else if (uiPreparation.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiPreparation.Close();
        }
        else if (uiCampaign.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiCampaign.Close();
        }
        else if (uiAgent.GetComponent<CanvasGroup>().alpha > 0.1f)
        {
            uiAgentMenu.Open();
        }
        else
        {
            if (Scene.code.isWorld)
            {

            }
            else
            {
                if (uiMenu.GetComponent<CanvasGroup>().alpha > 0.1f)
                {
                    uiMenu.Close();
                }
                else
                {
                    uiMenu.Open();
                }
            }
        }
    }

    /// <summary>
    /// Outside the editor the scale always ends at 1. In the editor, holding Y sets it to 8, and
    /// releasing Y sets it back to 1.
    /// </summary>
    void HandleTimeScale()
    {
        if (Scene.code.isWorld)
        {
            Time.timeScale = 1;
        }
        else
        {
            if (onGUI)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }

        if (Application.isEditor)
        {
            if (Input.GetKey(KeyCode.Y))
            {
                Time.timeScale = 8f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// Gains are always allowed. A zero or negative amount is allowed only if the balance stays at
    /// or above 0: money 50 and amount -80 gives -30, so the result is false.
    /// </summary>
    public bool CanAddMoney(int amount)
    {
        if (amount > 0 || (amount <= 0 && (money + amount >= 0)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same rule as CanAddMoney but also applies the change. Gains are silent. A spend,
    /// including an amount of 0, plays the coin sound. A refused spend plays the no-money sound,
    /// shows a red prompt and leaves money unchanged.
    /// </summary>
    public bool AddMoney(int amount)
    {
        if (amount > 0)
        {
            money = money + amount;
            return true;
        }
        else if (amount <= 0)
        {
            if ((money + amount >= 0))
            {
                RM.code.PlayOneShot(RM.code.sndCoin);
                money = money + amount;
                return true;
            }
            else
            {
                RM.code.PlayOneShot(RM.code.sndNoMoney);
                Global.code.uiCombat.AddPrompt("Not Enough Money", Color.red);
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// The scene name is kept in a field because Invoke cannot pass arguments. The one-second delay
    /// lets the loading screen open before LoadingScene starts the async load.
    /// </summary>
    public void LoadScene(string scenename)
    {
        loadingScenename = scenename;
        uiLoading.Open();
        Invoke("LoadingScene", 1);
    }

    void LoadingScene()
    {
        SceneManager.LoadSceneAsync(loadingScenename);
    }

    public void ButtonBackToDesktop()
    {
        uiConfirmation.ShowConfirmation("MainMenu", "Return to main menu?", null, true);
    }

    /// <summary>
    /// Saves first, then destroys this persistent object so it does not carry into the reloaded
    /// "World" scene. A destroyed object compares equal to null, so the new scene's Global passes
    /// the check in Awake and becomes code.
    /// </summary>
    public void ConfirmGoBackToMainMenu()
    {
        ButtonSaveGame();
        Destroy(gameObject);
        SceneManager.LoadScene("World");
    }

    public void ButtonPlay()
    {
        uiNewGame.Open();
    }

    /// <summary>
    /// Only the slot and the screens change here; money, stars and girls keep their current values
    /// until the first save.
    /// </summary>
    public void ButtonNewGame(int slot)
    {
        curGameSlot = slot;
        uiDesktop.Close();

        if (showTutorial)
        {
            uiAgent.SelectPlot(tutorialPlot);
        }
        else
        {
            uiAgentMenu.Open();
        }

        uiCombat.gameObject.SetActive(true);
    }

    public void ButtonSettings()
    {

    }

    public void ButtonCredits()
    {

    }

    public void ButtonAlbum()
    {

    }

    public void ButtonQuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Every read is guarded by Exists, so a tag missing from the slot leaves the field at its
    /// current value.
    /// </summary>
    public void ButtonLoadGame(int slot)
    {
        curGameSlot = slot;

        if (ES2.Exists(curGameSlot + ".txt?tag=money"))
        {
            money = ES2.Load<int>(curGameSlot + ".txt?tag=money");
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=allstars"))
        {
            allstars = ES2.Load<int>(curGameSlot + ".txt?tag=allstars");
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=curMissionLevel"))
        {
            curMissionLevel = ES2.Load<int>(curGameSlot + ".txt?tag=curMissionLevel");
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=showTutorial"))
        {
            showTutorial = ES2.Load<bool>(curGameSlot + ".txt?tag=showTutorial");
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=tutorialIndex"))
        {
            tutorialIndex = ES2.Load<int>(curGameSlot + ".txt?tag=tutorialIndex");
        }
        targetMoney = money;

        // Agent positions are restored by index from saved girl names. A missing tag, or a name
        // with no matching girl (such as the empty string saved for an empty position), leaves
        // that position null.
        for (int i = 0; i < this.combatagents.items.Count; i++)
        {
            if (ES2.Exists(curGameSlot + ".txt?tag=combatagents" + i))
            {
                string id = ES2.Load<string>(curGameSlot + ".txt?tag=combatagents" + i);
                Transform girl = girls.GetItemWithName(id);
                if (girl)
                {
                    this.combatagents.items[i] = girl;
                }
                else
                {
                    this.combatagents.items[i] = null;
                }
            }
            else
            {
                this.combatagents.items[i] = null;
            }
        }

        // Stars are keyed by mission name, so they attach to whichever mission currently has that
        // name.
        foreach (Transform mission in missions.items)
        {
            if(mission)
            {
                if (ES2.Exists(curGameSlot + ".txt?tag=stars" + mission.name))
                {
                    mission.GetComponent<Mission>().stars = ES2.Load<int>(curGameSlot + ".txt?tag=stars" + mission.name);
                }
            }
        }

        // The player girl loads before the listed girls, and the inventory loads last.
        LoadGirl(playerGirl);
        foreach (Transform girl in girls.items)
        {
            LoadGirl(girl.GetComponent<Girl>());
        }

        LoadStorage();

        uiCombat.gameObject.SetActive(true);
        uiDesktop.Close();
        uiAgentMenu.Open();

    }

    public void ButtonSaveGame()
    {
        // The whole slot file is deleted before writing, so no tag from an older save survives.
        // LoadEquipment relies on this when it treats a missing slot tag as empty.
        if(ES2.Exists(curGameSlot + ".txt"))
        {
            ES2.Delete(curGameSlot + ".txt");
        }

        // The current UTC time is stored as text under the "date" tag.
        System.DateTime dateTime = System.DateTime.UtcNow;
        ES2.Save(dateTime.ToString(), curGameSlot + ".txt?tag=date");
        ES2.Save(money, curGameSlot + ".txt?tag=money");
        ES2.Save(allstars, curGameSlot + ".txt?tag=allstars");
        ES2.Save(curMissionLevel, curGameSlot + ".txt?tag=curMissionLevel");
        ES2.Save(showTutorial, curGameSlot + ".txt?tag=showTutorial");
        ES2.Save(tutorialIndex, curGameSlot + ".txt?tag=tutorialIndex");

        // Every agent position gets a tag; empty positions store an empty string.
        for (int i = 0; i < this.combatagents.items.Count; i++)
        {
            if (combatagents.items[i])
            {
                ES2.Save(this.combatagents.items[i].name, curGameSlot + ".txt?tag=combatagents" + i);
            }
            else
            {
                ES2.Save("", curGameSlot + ".txt?tag=combatagents" + i);
            }
        }

        foreach (Transform mission in missions.items)
        {
            if(mission)
            {
                ES2.Save(mission.GetComponent<Mission>().stars, curGameSlot + ".txt?tag=stars" + mission.name);
            }
        }

        SaveGirl(playerGirl);
        foreach (Transform girl in girls.items)
        {
            SaveGirl(girl.GetComponent<Girl>());
        }

        SaveStorage();

        uiCombat.AddPrompt("Saving...", Color.white);
    }

    /// <summary>
    /// Each inventory item's instance ID is collected and its data saved under that ID, then the ID
    /// list itself is saved. On load the IDs serve only as keys that connect the list to the item
    /// records in the same file.
    /// </summary>
    void SaveStorage()
    {
        List<int> idArray = new List<int>();
        if (uiInventory.items.items.Count > 0)
        {
            foreach (Transform item in uiInventory.items.items)
            {
                if (item)
                {
                    idArray.Add(item.GetInstanceID());
                    SaveItem(item);
                }
            }
        }
        ES2.Save(idArray, curGameSlot + ".txt?tag=inventoryIdArray");
    }

    /// <summary>
    /// Only filled equipment slots are written. An empty slot writes nothing, so after the file
    /// deletion in ButtonSaveGame it loads back as null.
    /// </summary>
    void SaveGirl(Girl girl)
    {
        ES2.Save(girl.unlocked, curGameSlot + ".txt?tag=unlocked" + girl.name);
        ES2.Save(girl.affectionLevel, curGameSlot + ".txt?tag=affectionLevel" + girl.name);
        ES2.Save(girl.targetAffectionExp, curGameSlot + ".txt?tag=targetAffectionExp" + girl.name);

        if (girl.rifle)
        {
            SaveEquipment(girl, girl.rifle, "rifle");
        }
        if (girl.pistol)
        {
            SaveEquipment(girl, girl.pistol, "pistol");
        }
        if (girl.armor)
        {
            SaveEquipment(girl, girl.armor, "armor");
        }
        if (girl.helmet)
        {
            SaveEquipment(girl, girl.helmet, "helmet");
        }
        if (girl.equipment1)
        {
            SaveEquipment(girl, girl.equipment1, "equipment1");
        }
        if (girl.equipment2)
        {
            SaveEquipment(girl, girl.equipment2, "equipment2");
        }
        if (girl.equipment3)
        {
            SaveEquipment(girl, girl.equipment3, "equipment3");
        }
        if (girl.equipment4)
        {
            SaveEquipment(girl, girl.equipment4, "equipment4");
        }
        if (girl.equipment5)
        {
            SaveEquipment(girl, girl.equipment5, "equipment5");
        }
        if (girl.equipment6)
        {
            SaveEquipment(girl, girl.equipment6, "equipment6");
        }

        foreach (Plot plot in girl.plots)
        {
            ES2.Save(plot.completed, curGameSlot + ".txt?tag=completed" + plot.name + girl.name);
        }
    }

    /// <summary>
    /// The key joins girl name and slot name, so for a girl "G1" the rifle goes under "G1rifle".
    /// The stored value is the instance ID under which SaveItem writes the item's record.
    /// </summary>
    void SaveEquipment(Girl girl, Transform item, string slot)
    {
        ES2.Save(item.GetInstanceID(), curGameSlot + ".txt?tag=" + girl.name + slot);
        SaveItem(item);
    }

    /// <summary>
    /// Stores the item's name, its condition, and the names of mods marked purchased; unpurchased
    /// mods are left out.
    /// </summary>
    void SaveItem(Transform item)
    {
        Item itemComp = item.GetComponent<Item>();
        ES2.Save(item.name, curGameSlot + ".txt?tag=itemname" + item.GetInstanceID());
        ES2.Save(itemComp.condition, curGameSlot + ".txt?tag=itemcondition" + item.GetInstanceID());

        List<string> modsArray = new List<string>();
        if (itemComp.mods.items.Count > 0)
        {
            foreach (Transform mod in itemComp.mods.items)
            {
                if (mod)
                {
                    if (mod.GetComponent<Item>().purchased)
                    {
                        modsArray.Add(mod.name);
                    }
                }
            }
        }

        ES2.Save(modsArray, curGameSlot + ".txt?tag=modsArray" + item.GetInstanceID());
    }


    /// <summary>
    /// Existing equipment objects are destroyed before loading so that loaded copies do not stack
    /// on old ones. Every slot is then reassigned, becoming null where nothing was saved.
    /// </summary>
    void LoadGirl(Girl girl)
    {
        if (ES2.Exists(curGameSlot + ".txt?tag=unlocked" + girl.name))
        {
            girl.unlocked = ES2.Load<bool>(curGameSlot + ".txt?tag=unlocked" + girl.name);
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=affectionLevel" + girl.name))
        {
            girl.affectionLevel = ES2.Load<int>(curGameSlot + ".txt?tag=affectionLevel" + girl.name);
        }
        if (ES2.Exists(curGameSlot + ".txt?tag=targetAffectionExp" + girl.name))
        {
            girl.targetAffectionExp = ES2.Load<int>(curGameSlot + ".txt?tag=targetAffectionExp" + girl.name);
        }

        ClearGirlEquipment(girl);
        girl.rifle = LoadEquipment(girl, "rifle");
        girl.pistol = LoadEquipment(girl, "pistol");
        girl.armor = LoadEquipment(girl, "armor");
        girl.helmet = LoadEquipment(girl, "helmet");
        girl.equipment1 = LoadEquipment(girl, "equipment1");
        girl.equipment2 = LoadEquipment(girl, "equipment2");
        girl.equipment3 = LoadEquipment(girl, "equipment3");
        girl.equipment4 = LoadEquipment(girl, "equipment4");
        girl.equipment5 = LoadEquipment(girl, "equipment5");
        girl.equipment6 = LoadEquipment(girl, "equipment6");

        foreach (Plot plot in girl.plots)
        {
            if (ES2.Exists(curGameSlot + ".txt?tag=completed" + plot.name + girl.name))
            {
                plot.completed = ES2.Load<bool>(curGameSlot + ".txt?tag=completed" + plot.name + girl.name);
            }
        }
    }

    /// <summary>
    /// Returns null when the slot tag or its item record is missing. A loaded item is parented
    /// under the girl's transform.
    /// </summary>
    Transform LoadEquipment(Girl girl, string slot)
    {
        Transform item = null;
        if (ES2.Exists(curGameSlot + ".txt?tag=" + girl.name + slot))
        {
            int id = ES2.Load<int>(curGameSlot + ".txt?tag=" + girl.name + slot);
            item = LoadItem(id);
            if (item)
            {
                item.SetParent(girl.transform);
            }
        }

        return item;
    }

    /// <summary>
    /// Looks up the saved name with RM.code.allItems.GetItemWithName, instantiates a copy, and
    /// restores its condition. Each saved mod name found among the copy's mods is marked purchased
    /// and installed through WeaponRaycast. An unknown name yields null, which both callers skip.
    /// </summary>
    Transform LoadItem(int id)
    {
        Transform item = null;
        if (ES2.Exists(curGameSlot + ".txt?tag=itemname" + id))
        {
            string itemname = ES2.Load<string>(curGameSlot + ".txt?tag=itemname" + id);
            Transform loadtarget = RM.code.allItems.GetItemWithName(itemname);
            if (loadtarget)
            {
                item = Utility.Instantiate(loadtarget);
                item.GetComponent<Item>().condition = ES2.Load<float>(curGameSlot + ".txt?tag=itemcondition" + id);
                List<string> modsArray = ES2.LoadList<string>(curGameSlot + ".txt?tag=modsArray" + id);
                if (modsArray.Count > 0)
                {
                    foreach (string mod in modsArray)
                    {
                        if (item.GetComponent<Item>().mods.GetItemWithName(mod))
                        {
                            item.GetComponent<Item>().mods.GetItemWithName(mod).GetComponent<Item>().purchased = true;
                            item.GetComponent<WeaponRaycast>().InstallMod(item.GetComponent<Item>().mods.GetItemWithName(mod).GetComponent<Item>());
                        }
                    }
                }
            }
        }

        return item;
    }

    /// <summary>
    /// Destroys each equipped object but leaves the fields as they are; LoadGirl overwrites every
    /// slot right after calling this.
    /// </summary>
    public void ClearGirlEquipment(Girl girl)
    {
        if (girl.rifle)
        {
            Destroy(girl.rifle.gameObject);
        }
        if (girl.pistol)
        {
            Destroy(girl.pistol.gameObject);
        }
        if (girl.armor)
        {
            Destroy(girl.armor.gameObject);
        }
        if (girl.helmet)
        {
            Destroy(girl.helmet.gameObject);
        }
        if (girl.equipment1)
        {
            Destroy(girl.equipment1.gameObject);
        }
        if (girl.equipment2)
        {
            Destroy(girl.equipment2.gameObject);
        }
        if (girl.equipment3)
        {
            Destroy(girl.equipment3.gameObject);
        }
        if (girl.equipment4)
        {
            Destroy(girl.equipment4.gameObject);
        }
        if (girl.equipment5)
        {
            Destroy(girl.equipment5.gameObject);
        }
        if (girl.equipment6)
        {
            Destroy(girl.equipment6.gameObject);
        }

    }

    /// <summary>
    /// Nothing happens unless the slot has an inventory list. When it does, current items are
    /// destroyed and the list is cleared before each saved ID is rebuilt through LoadItem and added
    /// to storage.
    /// </summary>
    public void LoadStorage()
    {
        if (ES2.Exists(curGameSlot + ".txt?tag=inventoryIdArray"))
        {
            foreach (Transform item in uiInventory.items.items)
            {
                if (item)
                {
                    Destroy(item.gameObject);
                }
            }
            uiInventory.items.ClearItems();

            List<int> idArray = ES2.LoadList<int>(curGameSlot + ".txt?tag=inventoryIdArray");
            if (idArray.Count > 0)
            {
                foreach (int id in idArray)
                {
                    Transform item = LoadItem(id);
                    if (item)
                    {
                        uiInventory.AddItemToStorage(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps levels 1 to 5 to labels; any other level returns an empty string.
    /// </summary>
    public string GetAffectionString(int affectionLevel)
    {
        string output = "";
        if (affectionLevel == 1) { output = "Stranger"; }
        else if (affectionLevel == 2) { output = "Friendly"; }
        else if (affectionLevel == 3) { output = "Attracted"; }
        else if (affectionLevel == 4) { output = "Intimate"; }
        else if (affectionLevel == 5) { output = "In Love"; }

        return output;
    }
}
