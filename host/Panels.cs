// The World's UI, as the editor's scene holds it: a "Canvas" under Global (so it lives as long as
// Global does) with every panel that a Global.ui* field names, each on its own object with a
// CanvasGroup, its UI fields filled with blank named children, its icon prefabs registered under
// "UI/<name>", and the two MainPanelManagers listing the panels at the indices the code passes to
// PanelAnim:
//   main:    0 UIAgent, 1 UIShop, 2 -, 3 UICombat's combat HUD (combatGUIGroup), 4 UIDialog, 5 UIResult,
//            6 UIRound, 7 UIAgentMenu, 8 UICampaign, 9 UIGenaricPlot, 10 UIDesktop, 11 UINewGame,
//            12 UIPreparation, 13 UIPDA (its first page holds UIPlayer)
//   overlay: 0 - (none shown), 1 UINewItem, 2 UILoading, 3 -, 4 UIMenu, 5 UIInventory, 6 UIFile, 7 UISettings
// UICombat (the HUD of prompts, hints and money) sits in the main panel outside the manager;
// UIConfirmation, UIKeybinding and UITutorial are shown by SetActive and start hidden.
using System;
using System.Collections.Generic;
using System.Reflection;
using Michsky.UI.Zone;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

internal static class Panels
{
    static readonly string[] Slots = { "rifle", "pistol", "armor", "helmet", "equipment1", "equipment2", "equipment3", "equipment4", "equipment5", "equipment6" };

    internal static void Build(Global global)
    {
        Transform canvas = global::Build.Obj("Canvas", global.transform, true).transform;
        Transform mainRoot = global::Build.Obj("Main Panel", canvas, true).transform;
        Transform overlayRoot = global::Build.Obj("Overlay Panel", canvas, true).transform;
        global.uiMainPanel = mainRoot.gameObject.AddComponent<CanvasGroup>();
        global.mainPanelManager = mainRoot.gameObject.AddComponent<MainPanelManager>();
        global.overlayPanelManager = overlayRoot.gameObject.AddComponent<MainPanelManager>();

        // The HUD first: prompts and roll hints show over every screen.
        UICombat combat = global.uiCombat = Panel<UICombat>(mainRoot);
        Put(combat, "combatGUIGroup", combat.transform).AddComponent<CanvasGroup>();
        Put(combat, "title", Group(combat.transform, "Title"));
        Put(combat, "titleTitle", combat.title.transform.parent);
        Put(combat, "txtWaves", Group(combat.transform, "Waves"));
        Put(combat, "objectiveGroup", combat.transform);
        Put(combat, "optionalObjectiveGroup", combat.objectiveGroup);
        Put(combat, "medicalKitText", Put(combat, "medkitGroup", combat.transform).transform);
        combat.rollHintTextPrefab = TextHolder<RollHintText>("Roll Hint");
        combat.objectivePrefab = TextHolder<Transform>("Objective");
        combat.girlCombatIconPrefab = Icon<GirlCombatIcon>("Girl Combat Icon");
        global::Build.Fill(combat);
        combat.txtAddCash.gameObject.AddComponent<Animation>();

        // Main panels.
        UIAgent agent = global.uiAgent = Panel<UIAgent>(mainRoot);
        var agentPages = Pages(agent, "Info", "Plots", "Outfits", "Gifts", "Dates", "DLC");
        Put(agent, "senarioGroup", agentPages[1].transform);
        Put(agent, "outfitGroup", agentPages[2].transform);
        Put(agent, "giftIconGroup", agentPages[3].transform);
        Put(agent, "nogift", agentPages[3].transform);
        Put(agent, "genaricPlotGroup", agentPages[4].transform);
        Put(agent, "dlcGroup", agentPages[5].transform);
        agent.affectionDisplay = global::Build.Fill(global::Build.Add<AffectionDisplay>("affectionDisplay", agent.transform, true));
        Put(agent, "txtDialogBubble", Put(agent, "dialogBubble", agent.transform).transform).AddComponent<Animation>();
        agent.senarioIconPrefab = Icon<PlotIcon>("Plot Icon", i => i.gameObject.AddComponent<Button>());
        agent.dlcIconPrefab = Icon<PlotIcon>("DLC Plot Icon", i => i.gameObject.AddComponent<Button>());
        agent.genaricPlotIconPrefab = Icon<GenaricPlotIcon>("Date Icon");
        agent.giftIconPrefab = Icon<GiftIcon>("Gift Icon");
        agent.outfitPrefab = Icon<Button>("Outfit Icon");
        global::Build.Fill(agent);

        UIShop shop = global.uiShop = Panel<UIShop>(mainRoot);
        shop.itemicon = Icon<ShopWeaponButton>("Shop Item Icon", i => i.gameObject.AddComponent<Button>());
        global::Build.Fill(shop);

        UIDialog dialog = global.uiDialog = Panel<UIDialog>(mainRoot);
        dialog.dialogButtonPrefab = ChoiceButton("Dialog Choice");
        dialog.interactionButtonPrefab = ChoiceButton("Interaction Choice");
        global::Build.Fill(dialog).npcText.gameObject.AddComponent<Animation>();

        UIResult result = global.uiResult = Panel<UIResult>(mainRoot);
        var companions = new List<CompanionResultIcon>();
        for (int i = 0; i < Math.Max(3, global.combatagents.items.Count); i++)
        {
            CompanionResultIcon icon = global::Build.Add<CompanionResultIcon>("Companion " + (i + 1), result.transform, true);
            icon.affectionDisplay = global::Build.Fill(global::Build.Add<AffectionDisplay>("affectionDisplay", icon.transform, true));
            companions.Add(global::Build.Fill(icon));
            foreach (var list in new[] { result.controllerPistols, result.controllerSmgs, result.controllerRifles,
                result.controllerMachineguns, result.controllerSnipers, result.controllerShotguns })
                list.Add(new RuntimeAnimatorController { name = "result pose " + (i + 1) });
        }
        result.companionResultIcons = companions.ToArray();
        global::Build.Fill(result);

        UIRound round = global.uiRound = global::Build.Fill(Panel<UIRound>(mainRoot));

        UIAgentMenu agentMenu = global.uiAgentMenu = Panel<UIAgentMenu>(mainRoot);
        agentMenu.selectionIconPrefab = Icon<SelectionIcon>("Selection Icon", i =>
        {
            i.gameObject.AddComponent<Button>();
            Put(i, "txtNewPlot", i.transform);
            global::Build.Add<Text>("count", i.txtNewPlot.transform, true);
            i.affectionDisplay = global::Build.Fill(global::Build.Add<AffectionDisplay>("affectionDisplay", i.transform, true));
        });
        global::Build.Fill(agentMenu);

        UICampaign campaign = global.uiCampaign = Panel<UICampaign>(mainRoot);
        campaign.missionIconPrefab = Icon<MissionIcon>("Mission Icon", i =>
        {
            i.gameObject.AddComponent<Button>();
            Put(i, "txtReward", Put(i, "groupMoney", i.transform).transform);
            Put(i, "txtStarRequirement", Put(i, "groupStarRequirement", i.transform).transform);
        });
        global::Build.Fill(campaign);

        UIGenaricPlot date = global.uiGenaricPlot = Panel<UIGenaricPlot>(mainRoot);
        Put(date, "txtDialogBubble", Put(date, "dialogBubble", date.transform).transform).AddComponent<Animation>();
        Transform end = Put(date, "endDatePanel", date.transform).transform;
        foreach (string f in new[] { "txtAffectionAdd", "txtCost", "txtConclusion" }) Put(date, f, end);
        date.dialogButtonPrefab = ChoiceButton("Date Interaction Choice");
        global::Build.Fill(date);

        UIDesktop desktop = global.uiDesktop = Panel<UIDesktop>(mainRoot);
        desktop.music = global::Build.Clip("Main Menu", 180f);
        Label(desktop.transform, "Title", "Squad", "小队");
        Label(desktop.transform, "Play", "Play", "开始游戏");
        Label(desktop.transform, "Settings", "Settings", "设置");
        Label(desktop.transform, "Quit", "Quit", "退出");
        global::Build.Fill(desktop);
        desktop.button18.SetActive(false); // the DLC button shows only when its bundle loads

        UINewGame newGame = global.uiNewGame = Panel<UINewGame>(mainRoot);
        var slots = new List<GameSlotIcon>();
        for (int i = 1; i <= 3; i++)
        {
            GameSlotIcon slot = global::Build.Add<GameSlotIcon>("Slot " + i, newGame.transform, true);
            slot.slotindex = i;
            slot.gameObject.AddComponent<Button>();
            Label(Put(slot, "newGame", slot.transform).transform, "label", "New", "新游戏");
            Label(Put(slot, "continueGame", slot.transform).transform, "label", "Continue", "继续");
            Label(slot.transform, "Delete", "Delete", "删除");
            slots.Add(global::Build.Fill(slot));
        }
        newGame.gameSlotIcons = slots.ToArray();

        UIPreparation preparation = global.uiPreparation = global::Build.Fill(Panel<UIPreparation>(mainRoot));
        // Agent and refill icons list themselves in the panel's CommonArrays at their Start.
        for (int i = -1; i < Math.Max(3, global.combatagents.items.Count); i++)
        {
            AgentSelectionIcon icon = global::Build.Add<AgentSelectionIcon>(i < 0 ? "Agent Player" : "Agent " + (i + 1), preparation.transform, true);
            icon.index = i;
            icon.curgirlindex = -1;
            icon.slots = SlotsUnder(icon.transform);
            global::Build.Fill(icon);
        }
        foreach (var (name, cost) in new[] { ("Refill Ammo", 0), ("Refill Supplies", 200) })
            global::Build.Fill(global::Build.Add<RefillIcon>(name, preparation.transform, true)).cost = cost;

        UIPDA pda = global.uiPDA = Panel<UIPDA>(mainRoot);
        var pdaPages = Pages(pda, "Player", "Intel");
        pda.panels = pdaPages;
        UIPlayer player = global.uiPlayer = global::Build.Fill(pdaPages[0].AddComponent<UIPlayer>());
        player.equipmentSlots = SlotsUnder(player.transform);
        Label(pdaPages[1].transform, "Intel", "Mission intel", "任务情报");

        // Overlay panels.
        UINewItem newItem = global.uiNewItem = global::Build.Fill(Panel<UINewItem>(overlayRoot));
        UILoading loading = global.uiLoading = global::Build.Fill(Panel<UILoading>(overlayRoot));
        UIMenu menu = global.uiMenu = Panel<UIMenu>(overlayRoot);
        Label(menu.transform, "Resume", "Resume", "继续");
        Label(menu.transform, "Settings", "Settings", "设置");
        Label(menu.transform, "Abandon", "Abandon mission", "放弃任务");
        UIInventory inventory = global.uiInventory = Panel<UIInventory>(overlayRoot);
        inventory.itemicon = Icon<InventoryItemIcon>("Inventory Item Icon", i => i.gameObject.AddComponent<Button>());
        inventory.modIconPrefab = Icon<GunModIcon>("Gun Mod Icon", i => Put(i, "buttonInstall", i.transform).AddComponent<Button>().onClick.AddPersistentListener(i.ButtonPurchase));
        inventory.modIconPrefab.GetComponent<GunModIcon>().disabled.SetActive(false); // shown only when another scope is bought
        global::Build.Fill(inventory);
        UIFile file = global.uiFile = global::Build.Fill(Panel<UIFile>(overlayRoot));
        UISettings settings = global.uiSettings = BuildSettings(overlayRoot);

        // Shown by SetActive, hidden at start.
        global.uiConfirmation = global::Build.Fill(Panel<UIConfirmation>(canvas));
        global.uiKeybinding = global::Build.Fill(Panel<UIKeybinding>(canvas));
        UITutorial tutorial = global.uiTutorial = Panel<UITutorial>(canvas);
        tutorial.group1 = new[] { Label(tutorial.transform, "Step 1", "Open the shop to buy weapons, then equip your squad.", "打开商店购买武器，然后装备你的小队。").gameObject };
        tutorial.group2 = new[] { Label(tutorial.transform, "Step 2", "Pick a mission in the campaign.", "在战役中选择一个任务。").gameObject };
        foreach (Component c in new Component[] { global.uiConfirmation, global.uiKeybinding, tutorial }) c.gameObject.SetActive(false);

        global.mainPanelManager.panels = new List<GameObject>
        {
            agent.gameObject, shop.gameObject, null, combat.combatGUIGroup, dialog.gameObject, result.gameObject, round.gameObject,
            agentMenu.gameObject, campaign.gameObject, date.gameObject, desktop.gameObject, newGame.gameObject,
            preparation.gameObject, pda.gameObject,
        };
        global.mainPanelManager.currentPanelIndex = 10;
        global.overlayPanelManager.panels = new List<GameObject>
        {
            null, newItem.gameObject, loading.gameObject, null, menu.gameObject, inventory.gameObject, file.gameObject, settings.gameObject,
        };
    }

    static UISettings BuildSettings(Transform parent)
    {
        UISettings settings = Panel<UISettings>(parent);
        settings.masterMixer = new AudioMixer { name = "Master" };
        GameObject[] pages = Pages(settings, "General", "Controls", "Graphics");
        Label(settings.transform, "Title", "Settings", "设置");
        Image logo = global::Build.Add<Image>("Logo", settings.transform, true);
        logo.gameObject.AddComponent<LocalizationPic>().pics = new[] { global::Build.Sprite("logo en"), global::Build.Sprite("logo zh") };
        foreach (string f in new[] { "sliderMusicVolume", "sliderSFXVolume", "sliderRadioVolume", "selectorLanguage", "switchTutorial" })
            Put(settings, f, pages[0].transform);
        foreach (string f in new[] { "sliderSensitivity", "sliderFOV", "switchInvertX", "switchInvertY" })
            Put(settings, f, pages[1].transform);
        global::Build.Fill(settings);
        foreach (Slider s in new[] { settings.sliderMusicVolume, settings.sliderSFXVolume, settings.sliderRadioVolume }) { s.minValue = -80f; s.maxValue = 20f; }
        settings.sliderSensitivity.minValue = 0.1f; settings.sliderSensitivity.maxValue = 10f;
        settings.sliderFOV.minValue = 40f; settings.sliderFOV.maxValue = 100f;
        // A keybinding button under an object named after each of InputControl's key actions: the
        // button takes its action's name from its parent at Start and lists itself in keybindingButtons.
        foreach (InputControl input in UnityEngine.Object.FindObjectsOfType<InputControl>())
            foreach (KeyAction action in input.keyactions)
            {
                Transform row = global::Build.Obj(action.keyname, pages[1].transform, true).transform;
                KeybindingButton button = global::Build.Fill(global::Build.Add<KeybindingButton>("Button", row, true));
                button.gameObject.AddComponent<Button>();
                button.txtTitle.text = action.keyname;
            }
        return settings;
    }

    // A panel: its component on its own object, with the CanvasGroup its manager shows and hides it by.
    static T Panel<T>(Transform parent) where T : Component
    {
        GameObject go = global::Build.Obj(typeof(T).Name, parent, true);
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<T>();
    }

    // Sub-pages of a panel that has its own MainPanelManager (UIAgent, UISettings) or page list (UIPDA).
    static GameObject[] Pages(Component panel, params string[] names)
    {
        GameObject[] pages = Array.ConvertAll(names, n => global::Build.Obj(n, panel.transform, true));
        foreach (GameObject page in pages) page.AddComponent<CanvasGroup>();
        if (!(panel is UIPDA)) panel.gameObject.AddComponent<MainPanelManager>().panels = new List<GameObject>(pages);
        return pages;
    }

    static Transform Group(Transform parent, string name) { return global::Build.Obj(name, parent, true).transform; }

    // Sets the named field to a new blank child of the field's type under parent; returns its object.
    internal static GameObject Put(Component owner, string field, Transform parent)
    {
        FieldInfo f = owner.GetType().GetField(field);
        GameObject go = global::Build.Obj(field, parent, true);
        Type t = f.FieldType;
        f.SetValue(owner, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t));
        return go;
    }

    // A Text in the game's two languages, shown in the one UISettings.language picks.
    internal static Text Label(Transform parent, string name, string english, string chinese)
    {
        Text text = global::Build.Add<Text>(name, parent, true);
        text.text = english;
        text.gameObject.AddComponent<LocalizationText>().texts = global::Build.Two(english, chinese);
        return text;
    }

    // An icon prefab: the icon component on a root object with its fields filled, never in the scene.
    static Transform Icon<T>(string name, Action<T> extra = null) where T : Component
    {
        T icon = global::Build.Add<T>(name, null, true);
        extra?.Invoke(icon);
        global::Build.Fill(icon);
        return global::Build.Prefab("UI/" + name, icon.transform);
    }

    // A prefab whose first child holds its Text (roll hints, objectives).
    static Transform TextHolder<T>(string name) where T : Component
    {
        Transform root = global::Build.Obj(name, null, true).transform;
        if (typeof(T) != typeof(Transform)) root.gameObject.AddComponent<T>();
        global::Build.Add<Text>("Text", root, true);
        return global::Build.Prefab("UI/" + name, root);
    }

    // A choice button prefab: a Button (and ActionChoiceIcon), with its label at children 1/0/0 and 2/0/0
    // (normal and highlighted), as UIDialog and UIGenaricPlot write them.
    static Transform ChoiceButton(string name)
    {
        Transform root = global::Build.Obj(name, null, true).transform;
        root.gameObject.AddComponent<Button>();
        root.gameObject.AddComponent<ActionChoiceIcon>();
        global::Build.Add<Image>("Background", root, true);
        foreach (string state in new[] { "Normal", "Highlighted" })
            global::Build.Add<Text>("Label", Group(Group(root, state), "Content"), true);
        return global::Build.Prefab("UI/" + name, root);
    }

    // Equipment slots named after the girl's slots, as EquipmentSlot reads its slot from its name.
    static EquipmentSlot[] SlotsUnder(Transform parent)
    {
        return Array.ConvertAll(Slots, s => global::Build.Fill(global::Build.Add<EquipmentSlot>(s, parent, true)));
    }
}
