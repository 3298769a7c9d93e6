// The editor's part for the World scene and the Resources prefabs: Global with its girls, missions and
// generic plots, RM, Scene, InputControl, MusicPlayer, SteamMain and the cameras (the UI panels come
// from Panels.cs); the items by kind, the achievements and the girls' plot scenes. Art is blank, text
// comes in two languages.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Builds the game's content in code. Register fills the prefabs dictionary with every item,
/// achievement and plot scene, and registers BuildWorld as the builder of the World scene.
/// BuildWorld then looks up items by name in that dictionary to wire the girls, missions and RM to
/// prefab transforms.
/// </summary>
internal static class World
{
    // The prefabs the scene's fields point at, by name.
    static Dictionary<string, Transform> prefabs;

    /// <summary>
    /// Order matters. RegisterItems must run before AddAchievement and before BuildWorld, because
    /// both look up items in prefabs by bare name, and an unknown name throws KeyNotFoundException.
    /// Host.Start calls Register before it loads the World scene.
    /// </summary>
    internal static void Register()
    {
        // A new dictionary on each call, so a second Start does not keep the earlier run's
        // entries.
        prefabs = new Dictionary<string, Transform>();
        RegisterItems();
        Maps.Register();
        // The reward names passed here, Medkit and HE Grenade, must already be keys of prefabs,
        // which RegisterItems has just added.
        AddAchievement("Reach Level 5", AchievementType.Level_5, 5, 500, 100, "Medkit");
        AddAchievement("Kill 10 Enemies", AchievementType.Kill_10, 10, 1000, 200, "HE Grenade");
        // Idle scenes pass false for story, so they get their interactions but no music or steps.
        // Their names follow the idleSceneName that AddGirl gives each girl: her name plus "
        // Room".
        AddPlotScene("Anna Room", "Anna", false);
        AddPlotScene("Vera Room", "Vera", false);
        // Story scene names match the names of the Plot objects that BuildWorld creates with
        // AddPlot.
        AddPlotScene("Intro", "Anna", true);
        AddPlotScene("Natalia Office", "Anna", true);
        AddPlotScene("Extraction", "Vera", true);
        AddPlotScene("Confession", "Vera", true);
        Engine.RegisterScene("World", BuildWorld);
        Dates.Register();
    }

    // ---- prefabs ----

    // A prefab of the Resources folders, at <folder>/<name>.
    static GameObject Prefab(string folder, string name)
    {
        // Keys are bare names, not folder paths, so every prefab name must be unique across
        // folders; a repeated name replaces the earlier entry.
        GameObject go = Build.Prefab(folder + "/" + name, Build.Obj(name));
        prefabs[name] = go.transform;
        return go;
    }

    /// <summary>
    /// Shared by guns, mods and gear. Names and descriptions are each built by Build.Two from
    /// English and Chinese text, and the icon and its background are named after the object.
    /// </summary>
    static Item NewItem(GameObject go, string zh, int cost, ItemType type, SlotType slot, string desc, string descZh)
    {
        Item item = go.AddComponent<Item>();
        item.names = Build.Two(go.name, zh);
        item.descriptions = Build.Two(desc, descZh);
        item.icon = Build.Tex(go.name);
        item.iconbg = Build.Sprite(go.name + " bg");
        item.cost = cost;
        item.itemType = type;
        item.slotType = slot;
        return item;
    }

    static Item Gun(string kind, string name, string zh, int cost, float damage, float muzzle, float recoil, float inaccuracy, int mag, int rof)
    {
        GameObject go = Prefab("Items/Weapons/" + kind, name);
        // Only the Pistols kind goes to the pistol slot; every other kind, shotguns and machine
        // guns included, takes the rifle slot. The English text turns the folder name into a
        // singular, for example "SMGs" gives "smg" after ToLower and TrimEnd('s').
        Item item = NewItem(go, zh, cost, ItemType.none, kind == "Pistols" ? SlotType.pistol : SlotType.rifle,
            "A " + kind.ToLower().TrimEnd('s') + " in good order.", "保养良好的" + zh + "。");
        WeaponRaycast w = go.AddComponent<WeaponRaycast>();
        w.muzzleSpeed = muzzle;
        w.recoil = recoil;
        w.locator = Build.Obj("Locator", go.transform).transform;
        w.iktarget = Build.Obj("IK Target", go.transform).transform;
        // This chained assignment makes curMag, magSize and bulletsToReload all equal to mag, so a
        // new gun starts full. Reserve ammo below is six magazines, for example 30 rounds gives
        // 180.
        w.curMag = w.magSize = w.bulletsToReload = mag;
        w.ammo = mag * 6;
        w.damage = damage;
        // Piercing scales with damage: 90 for the sniper gives 0.9, and 12 for the shotgun gives
        // 0.12.
        w.piercing = damage / 100f;
        w.firingNoise = 100f;
        // Spread is half the inaccuracy, for example 3 for the SMG gives 1.5.
        w.spread = inaccuracy / 2f;
        w.inaccuracy = inaccuracy;
        w.range = 300f;
        // Weight is 1 for pistols and 4 for every other kind.
        w.weight = kind == "Pistols" ? 1f : 4f;
        w.rof = rof;
        // Seconds between shots, derived from rounds per minute: 900 for the SMG gives 60/900,
        // about 0.067 s, and 50 for the sniper gives 1.2 s. A rof of 0 would give an infinite
        // float, not an exception.
        w.interval = 60f / rof;
        // Only the Shotguns kind fires eight pellets a shot; every other gun fires one.
        w.shotNum = kind == "Shotguns" ? 8 : 1;
        w.sndUnsilenced = Build.Clip(name + " shot", 0.3f);
        w.sndsilenced = Build.Clip(name + " silenced shot", 0.3f);
        w.sndReload = Build.Clip(name + " reload", 2f);
        go.AddComponent<Ballistics.Weapon>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<AudioSource>();
        return item;
    }

    // A mod of a gun: a child Item listed in the gun's mods.
    static Item Mod(Item gun, string name, string zh, int cost, string desc, string descZh)
    {
        // The mod's object is created as a child of the gun prefab rather than through Prefab, so
        // it never enters the prefabs dictionary. It is reachable only through gun.mods.items.
        Item mod = NewItem(Build.Obj(name, gun.transform), zh, cost, ItemType.none, SlotType.none, desc, descZh);
        gun.mods.items.Add(mod.transform);
        return mod;
    }

    static Item Gear(string folder, string name, string zh, int cost, ItemType type, SlotType slot, string desc, string descZh)
    {
        return NewItem(Prefab(folder, name), zh, cost, type, slot, desc, descZh);
    }

    // A thrown grenade: Explosive with its fuse. The equipment grenades are also the ones thrown.
    static Transform Throwable(GameObject go, float damage, float radius, float stun)
    {
        // The components are added to the object that is passed in, so an equipment grenade's own
        // item prefab becomes its thrown body. The returned transform lets FillRM assign the
        // result directly.
        Explosive e = go.AddComponent<Explosive>();
        e.damage = damage;
        e.radius = radius;
        e.stunLength = stun;
        e.pitch = 1f;
        e.sfxClose = Build.Clip(go.name + " blast", 2f);
        e.explotionFx = Build.Asset(go.name + " Fx");
        // Every throwable gets the same 3-second fuse; they differ only in damage, radius and
        // stun.
        go.AddComponent<Grenade>().fuseTime = 3f;
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>();
        return go.transform;
    }

    static void RegisterItems()
    {
        Gun("Pistols", "Pistol", "手枪", 500, 25f, 350f, 0.8f, 2f, 15, 400);
        Gun("SMGs", "SMG", "冲锋枪", 1500, 22f, 400f, 0.4f, 3f, 30, 900);
        Gun("Shotguns", "Shotgun", "霰弹枪", 1800, 12f, 300f, 1.5f, 6f, 8, 80);
        // Only the assault rifle's Item is kept, because it is the parent of the three mods below.
        Item rifle = Gun("Rifles", "Assault Rifle", "突击步枪", 2500, 35f, 850f, 0.5f, 1.5f, 30, 700);
        Gun("Rifles", "Battle Rifle", "战斗步枪", 3500, 45f, 800f, 0.7f, 1.2f, 20, 600);
        Gun("Snipers", "Sniper Rifle", "狙击步枪", 8000, 90f, 950f, 2f, 0.3f, 5, 50);
        Gun("Machineguns", "Machinegun", "机枪", 6000, 38f, 820f, 0.9f, 3f, 100, 750);
        Item dot = Mod(rifle, "Red Dot Sight", "红点瞄准镜", 400, "Faster aim, better accuracy.", "更快瞄准，更高精度。");
        dot.isScope = true;
        // The dot's 0.8 against the scope's 0.6, and its 1.1 handling against the scope's 0.9,
        // match the descriptions: the scope gives more accuracy but slower handling.
        dot.modInaccuracyReduction = 0.8f;
        dot.modHandlingIncrease = 1.1f;
        Item scope = Mod(rifle, "4x Scope", "四倍瞄准镜", 800, "Much better accuracy, slower handling.", "精度大增，操控变慢。");
        scope.isScope = true;
        scope.modInaccuracyReduction = 0.6f;
        scope.modHandlingIncrease = 0.9f;
        Item silencer = Mod(rifle, "Silencer", "消音器", 600, "Quieter shots, a little less punch.", "枪声更小，威力略减。");
        silencer.isSilencer = true;
        silencer.modFiringNoiseReduction = 0.3f;
        // The silencer lowers noise to 0.3 and takes 0.95 of muzzle speed and damage, matching its
        // "a little less punch" text.
        silencer.muzzleSpeedIncrease = 0.95f;
        silencer.modDamageIncrease = 0.95f;

        // Gear returns the new Item, so the trailing assignment sets a field on it. Armour has a
        // larger speedReduction than the helmet, 0.1 against 0.02.
        Gear("Items/Equipments", "Body Armor", "防弹衣", 1200, ItemType.equipment, SlotType.armor, "Stops rounds to the torso.", "挡住射向躯干的子弹。").speedReduction = 0.1f;
        Gear("Items/Equipments", "Helmet", "头盔", 800, ItemType.equipment, SlotType.helmet, "Stops rounds to the head.", "挡住射向头部的子弹。").speedReduction = 0.02f;
        Gear("Items/Equipments", "Medkit", "医疗包", 300, ItemType.equipment, SlotType.equipment, "Restores health.", "恢复生命。");
        // Throwable takes a GameObject, so .gameObject reaches the object behind the returned
        // Item. The HE grenade deals damage with no stun; the flashbang stuns for 5 with no
        // damage.
        Throwable(Gear("Items/Equipments", "HE Grenade", "高爆手雷", 400, ItemType.equipment, SlotType.equipment, "Blasts everyone nearby.", "炸伤附近所有人。").gameObject, 150f, 12f, 0f);
        Throwable(Gear("Items/Equipments", "Flashbang", "闪光弹", 300, ItemType.equipment, SlotType.equipment, "Stuns everyone nearby.", "震晕附近所有人。").gameObject, 0f, 15f, 5f);
        // Only the gifts set addaffection: 20 for flowers and 15 for chocolate.
        Gear("Items/Gifts", "Flowers", "鲜花", 200, ItemType.gift, SlotType.none, "A bunch of fresh flowers.", "一束鲜花。").addaffection = 20;
        Gear("Items/Gifts", "Chocolate", "巧克力", 150, ItemType.gift, SlotType.none, "A box of chocolate.", "一盒巧克力。").addaffection = 15;
    }

    static void AddAchievement(string name, AchievementType type, int max, int coin, int exp, string reward)
    {
        // An achievement is itself a prefab under Achievements, so its name also becomes a key of
        // prefabs.
        Achievement a = Prefab("Achievements", name).AddComponent<Achievement>();
        a.SelfType = type;
        a.Icon = Build.Sprite(name);
        a.MaxNum = max;
        a.RewardCoin = coin;
        a.RewardExp = exp;
        // The reward is the Item component of a registered prefab, found by bare name.
        a.RewardItems.Add(prefabs[reward].GetComponent<Item>());
    }

    // A girl's idle or story scene: two interactions with two cameras each; a story has steps, one with choices.
    static void AddPlotScene(string name, string girl, bool story)
    {
        GameObject root = Prefab("PlotScenes", name);
        PlotScene scene = root.AddComponent<PlotScene>();
        // Only stories get music, a 120-second clip named after the scene.
        if (story) scene.music = Build.Clip(name + " music", 120f);
        for (int i = 0; i < 2; i++)
        {
            Interaction it = Build.Add<Interaction>("Interaction " + i, root.transform);
            it.loc = Build.Obj("Loc", it.transform).transform;
            // The cameras are stored as GameObjects, not Camera components, with two per
            // interaction.
            it.cameras = new[] { Build.Add<Camera>("Camera 0", it.transform).gameObject, Build.Add<Camera>("Camera 1", it.transform).gameObject };
        }
        // Idle scenes stop here, without a Steps child.
        if (!story) return;
        Transform steps = Build.Obj("Steps", root.transform).transform;
        // Four steps in a fixed order: a line, a choice, a reply, and a farewell. The first two
        // use interaction 0 and the last two use interaction 1.
        Step(steps, girl, 0, Build.Two("So, you are the one in charge now.", "所以，现在由你指挥了。"), null);
        // The choice step has an empty dialog0 and sets only choice0 and choice1.
        PlotStep choice = Step(steps, girl, 0, new string[0], null);
        choice.choice0 = Build.Two("I will keep you safe.", "我会保护你的安全。");
        choice.choice1 = Build.Two("Just follow orders.", "服从命令就好。");
        // This is the only step that passes other, so it is the only one whose dialog1 is set.
        Step(steps, girl, 1, Build.Two("Then I trust you.", "那我信任你。"), Build.Two("Yes, commander.", "是，指挥官。"));
        Step(steps, girl, 1, Build.Two("See you on the field.", "战场上见。"), null);
    }

    static PlotStep Step(Transform steps, string girl, int interaction, string[] line, string[] other)
    {
        // The name's argument is evaluated before Build.Add runs, so childCount numbers the new
        // step by its position. The calls above give Step 0 to Step 3.
        PlotStep s = Build.Add<PlotStep>("Step " + steps.childCount, steps);
        s.girlName = girl;
        s.dialog0 = line;
        // When other is null, dialog1 keeps the component's own default.
        if (other != null) s.dialog1 = other;
        s.interactionIndex = interaction;
        return s;
    }

    // ---- the World scene ----

    static void BuildWorld()
    {
        // Global is created first with its child trees, because the girls, plots, missions and
        // camera objects made below are assigned to its fields further down.
        Global global = Build.Add<Global>("Global");
        Transform g = global.transform;

        Transform girls = Build.Obj("Girls", g).transform;
        // The flags are unlocked, then hidden. The commander is unlocked and hidden and becomes
        // playerGirl below. The rifleman is unlocked, and the medic is locked and later named as
        // the rescue mission's target.
        Girl kate = AddGirl(girls, "Kate", "凯特", "Commander", "指挥官", true, true);
        Girl anna = AddGirl(girls, "Anna", "安娜", "Rifleman", "步枪手", true, false);
        Girl vera = AddGirl(girls, "Vera", "薇拉", "Medic", "医疗兵", false, false);
        // Only two of the three girls are equipped, and only the commander carries a flashbang;
        // the medic keeps Girl's defaults.
        Equip(kate, "Assault Rifle", "Pistol", "Medkit", "HE Grenade", "Flashbang");
        Equip(anna, "Assault Rifle", "Pistol", "Medkit", "HE Grenade");
        // The number is the affection requirement and the last flag marks a rescue plot. Only the
        // intro plot is kept, because it becomes Global's tutorialPlot.
        Plot intro = AddPlot(anna, "Intro", "First Day", "第一天", 0, false);
        AddPlot(anna, "Natalia Office", "In the Office", "在办公室", 2, false);
        AddPlot(vera, "Extraction", "Extraction", "撤离", 0, true);
        AddPlot(vera, "Confession", "Confession", "告白", 3, false);

        Transform missions = Build.Obj("Missions", g).transform;
        // After the map come the reward multiplier, the stars needed to unlock, and the girl to
        // rescue. Only the rescue mission needs stars (3) and names a girl; the others pass an
        // empty string.
        Mission first = AddMission(missions, "Raid", "Harbor Raid", "港口突袭", MissionType.eliminate, "Harbor", 1f, 0, "");
        AddMission(missions, "Defense", "Hold the Line", "坚守阵线", MissionType.survival, "Outpost", 1.2f, 0, "");
        AddMission(missions, "Rescue", "Rescue Vera", "营救薇拉", MissionType.rescue, "Harbor", 1f, 3, "Vera");
        AddMission(missions, "Sweep", "Village Sweep", "清扫村庄", MissionType.eliminate, "Village", 1.5f, 0, "");
        AddMission(missions, "Siege", "Last Stand", "最后防线", MissionType.survival, "Outpost", 2f, 0, "");
        AddMission(missions, "Nightfall", "Night Strike", "夜袭", MissionType.eliminate, "Village", 2.5f, 0, "");

        // Dates take cost, then scene type index, then required affection: the coffee date costs
        // 500 at index 0 and needs level 1.
        Transform dates = Build.Obj("Genaric Plots", g).transform;
        AddDate(dates, "Coffee", "Coffee Date", "咖啡约会", 500, 0, 1);
        AddDate(dates, "Cinema", "Movie Night", "电影之夜", 1000, 1, 2);

        InputControl input = Build.Add<InputControl>("InputControl", g);
        // Each KeyAction starts with keycode equal to defaultKeycode, so every binding begins at
        // its default.
        input.keyactions = new[]
        {
            Key("PrimaryWeapon", KeyCode.Alpha1), Key("SecondaryWeapon", KeyCode.Alpha2), Key("Grenade", KeyCode.Alpha3),
            Key("Medkit", KeyCode.Alpha4), Key("Crouch", KeyCode.LeftControl), Key("Sprint", KeyCode.LeftShift),
            Key("Jump", KeyCode.Space), Key("Reload", KeyCode.R), Key("Interact", KeyCode.F), Key("MoveLeft", KeyCode.A),
            Key("MoveRight", KeyCode.D), Key("MoveForward", KeyCode.W), Key("MoveBack", KeyCode.S), Key("Fire", KeyCode.Mouse0),
            Key("Zoom", KeyCode.Mouse1), Key("LeanLeft", KeyCode.Q), Key("LeanRight", KeyCode.E), Key("Flashbang", KeyCode.Alpha5),
            Key("SmokeGrenade", KeyCode.Alpha6), Key("BlueTeam", KeyCode.Z), Key("RedTeam", KeyCode.X), Key("FireMode", KeyCode.B),
            Key("AllFollow", KeyCode.C),
        };

        MusicPlayer music = Build.Add<MusicPlayer>("MusicPlayer", g);
        // The player's AudioSource is added on its own object and set to loop.
        music.aud = music.gameObject.AddComponent<AudioSource>();
        music.aud.loop = true;

        InteractionManager interactions = Build.Add<InteractionManager>("InteractionManager", g);
        interactions.cameraIconGroup = Build.Obj("Camera Icons", interactions.transform, true).transform;
        interactions.cameraIconPrefab = Build.Asset("Camera Icon", true);
        // A Button on the icon prefab lets the host's click command reach each camera icon by its
        // object name.
        interactions.cameraIconPrefab.gameObject.AddComponent<Button>();
        Build.Fill(interactions.cameraIconPrefab.gameObject.AddComponent<CameraIcon>());

        GameObject mainCamera = Build.Add<Camera>("Main Camera", g).gameObject;
        FreeLookCam rig = Build.Add<FreeLookCam>("Free Camera", g);
        rig.gameObject.AddComponent<ProtectCameraFromWallClip>();
        rig.pivot = Build.Obj("Pivot", rig.transform).transform;
        rig.cam = Build.Add<Camera>("Camera", rig.pivot);
        Animation blackout = Build.Add<Animation>("Blackout Effect", g, true);
        Transform formation = Build.Obj("Formation", g).transform;
        // Four formation points sit 2 units behind. For i from 0 to 3, i * 2 - 3 gives x values of
        // -3, -1, 1 and 3, which are evenly spaced and centred.
        for (int i = 0; i < 4; i++) Build.Obj("Point " + i, formation).transform.localPosition = new Vector3(i * 2f - 3f, 0f, -2f);

        // Global's inspector, in the order of its fields.
        global.showDesktop = true;
        global.tutorialPlot = intro;
        global.LoadingHints = new[]
        {
            Hint("Take cover before you shoot.", "射击前先找掩体。"),
            Hint("Armour and helmets wear out: repair them before a mission.", "防弹衣和头盔会损耗：出任务前修好。"),
            Hint("Gifts raise a girl's affection.", "礼物能提升好感度。"),
        };
        global.interactionManager = interactions;
        global.defaultCamera = mainCamera;
        global.freecamera = rig.gameObject;
        global.blackoutEffect = blackout;
        // The first mission, the harbour raid, starts as the current mission at level 1.
        global.curmission = first;
        global.curMissionLevel = 1;
        // The list always has four slots: the rifleman in the first and null in the other three,
        // so readers of combatagents must allow null entries.
        global.combatagents.items = new List<Transform> { anna.transform, null, null, null };
        global.formation1 = formation;
        global.playerGirl = kate;
        // Money and targetMoney start equal, both at 5000.
        global.money = global.targetMoney = 5000;
        global.giftReplies = new[]
        {
            Lines("Thank you, I love it!", "谢谢，我很喜欢！"),
            Lines("For me? That is sweet.", "给我的？真贴心。"),
            Lines("You remembered!", "你还记得！"),
        };

        // RM sits at the scene root rather than under Global. FillRM reads prefabs, so the items
        // must already be registered.
        RM rm = Build.Add<RM>("RM");
        rm.gameObject.AddComponent<AudioSource>();
        FillRM(rm);

        // The Scene component is marked as the world scene.
        Build.Add<Scene>("Scene").isWorld = true;

        // The achievements component goes on the same object as SteamMain and is assigned to it.
        // The three entries each pair a name and key with a target value.
        GameObject steam = Build.Obj("SteamMain");
        SteamMain steamMain = steam.AddComponent<SteamMain>();
        steamMain.SteamAchievements = steam.AddComponent<SteamStatsAndAchievements>();
        SteamAchiInfo info = steam.AddComponent<SteamAchiInfo>();
        info.AllAchievements.Add(new SteamAchiData { Name = "KILL_MAN_10", m_eAchievementKey = SteamAchievementKeys.KILL_MAN_10, Value = 10 });
        info.AllAchievements.Add(new SteamAchiData { Name = "LEVEL_30", m_eAchievementKey = SteamAchievementKeys.LEVEL_30, Value = 30 });
        info.AllAchievements.Add(new SteamAchiData { Name = "TIME_500M", m_eAchievementKey = SteamAchievementKeys.TIME_500M, Value = 500 });

        // Panels and Boards are built last, after every Global field above is set, and each is
        // given Global.
        Panels.Build(global);
        Boards.Build(global);
    }

    /// <summary>
    /// Every girl shares the same profile values; only her names, job, flags and the assets named
    /// after her differ.
    /// </summary>
    static Girl AddGirl(Transform parent, string name, string zh, string job, string jobZh, bool unlocked, bool hidden)
    {
        Girl girl = Build.Add<Girl>(name, parent);
        girl.hidden = hidden;
        girl.unlocked = unlocked;
        girl.characterName = Build.Two(name, zh);
        girl.description = Build.Two(name + " joined the squad after years of service abroad.", zh + "在海外服役多年后加入了小队。");
        girl.job = Build.Two(job, jobZh);
        girl.birthday = "March 3";
        girl.height = "168 cm";
        girl.weight = "54 kg";
        girl.measurement = "86-60-88";
        girl.bloodType = "A";
        girl.single = true;
        girl.age = 24;
        girl.nationality = Build.Two("Canadian", "加拿大");
        girl.flag = Build.Tex(name + " flag");
        girl.profile = Build.Tex(name + " profile");
        girl.icon = Build.Tex(name + " icon");
        girl.longIcon = Build.Tex(name + " long icon");
        girl.dialogIcon = Build.Tex(name + " dialog icon");
        girl.pitch = 1f;
        girl.idleSceneName = name + " Room";
        girl.affectionLevel = 1;
        // All five clothing fields share one array holding her name, so replacing an element
        // through one field changes all five.
        girl.combatClothes = girl.casualClothes = girl.datingClothes = girl.swimmingSuits = girl.sportClothes = new[] { name };
        IdleDialog[] idle = { Lines("Ready when you are.", "随时待命。") };
        // The five idle dialog fields likewise share a single array.
        girl.idleDialogs1 = girl.idleDialogs2 = girl.idleDialogs3 = girl.idleDialogs4 = girl.idleDialogs5 = idle;
        return girl;
    }

    // Her gear as prefabs, which her Start swaps for her own copies: rifle, pistol, armour, helmet, then equipment.
    static void Equip(Girl girl, string rifle, string pistol, params string[] equipment)
    {
        // Each lookup throws KeyNotFoundException for an unknown name. The equipment list needs at
        // least one entry, because equipment[0] is read unguarded; entries past the third are
        // ignored.
        girl.rifle = prefabs[rifle];
        girl.pistol = prefabs[pistol];
        girl.armor = prefabs["Body Armor"];
        girl.helmet = prefabs["Helmet"];
        girl.equipment1 = prefabs[equipment[0]];
        // Missing second and third equipment slots are set to null rather than left unset.
        girl.equipment2 = equipment.Length > 1 ? prefabs[equipment[1]] : null;
        girl.equipment3 = equipment.Length > 2 ? prefabs[equipment[2]] : null;
    }

    static Plot AddPlot(Girl girl, string name, string en, string zh, int affection, bool rescue)
    {
        // The plot is created as a child of its girl's object, which is how each plot is tied to
        // her.
        Plot plot = Build.Add<Plot>(name, girl.transform);
        plot.plotName = Build.Two(en, zh);
        plot.isRescuePlot = rescue;
        plot.basicRewards = 100;
        plot.icon = Build.Tex(name);
        plot.affectionRequirement = affection;
        plot.idleDialogs = new[] { Lines("Let us talk later.", "我们待会再聊。") };
        return plot;
    }

    static Mission AddMission(Transform parent, string name, string title, string zh, MissionType type, string map, float reward, int stars, string rescue)
    {
        Mission m = Build.Add<Mission>(name, parent);
        m.missionType = type;
        m.mapname = map;
        m.icon = Build.Tex(name);
        m.missionName = Build.Two(title, zh);
        // The English and Chinese descriptions are chosen by type: survival, then rescue, with
        // eliminate as the fallback for any other type.
        m.description = Build.Two(type == MissionType.survival ? "Hold out against waves of enemies." : type == MissionType.rescue
            ? "Bring her back alive." : "Eliminate every hostile in the area.", type == MissionType.survival ? "顶住一波波敌人。"
            : type == MissionType.rescue ? "把她活着带回来。" : "消灭区域内所有敌人。");
        m.unlockingStars = stars;
        m.rewardMultiplier = reward;
        m.enemyGenerationDelay = 2;
        m.rescueGirlName = rescue;
        LevelData data = m.gameObject.AddComponent<LevelData>();
        data.enemyNumber = 4;
        // Only survival missions get {3, 4}; other types get an empty array, not null.
        data.enemyNumbersSurvival = type == MissionType.survival ? new[] { 3, 4 } : new int[0];
        data.possibleWeapons = new[] { prefabs["Assault Rifle"], prefabs["Pistol"] };
        data.civilianNumber = 2;
        data.friendlyNumber = 2;
        data.possibleFriendlyWeapons = new[] { prefabs["Assault Rifle"] };
        // Maps.Fill runs after the counts and weapon lists are set, and is told whether the
        // mission is survival.
        Maps.Fill(data, type == MissionType.survival);
        return m;
    }

    static void AddDate(Transform parent, string name, string title, string zh, int cost, int sceneType, int affection)
    {
        // Every date starts unlocked, unlike the girls' own plots, which carry no unlocked flag
        // here.
        GenaricPlot date = Build.Add<GenaricPlot>(name, parent);
        date.plotName = Build.Two(title, zh);
        date.unlocked = true;
        date.cost = cost;
        date.sceneTypeIndex = sceneType;
        date.icon = Build.Tex(name);
        date.affectionRequirement = affection;
        date.idleDialogs = new[] { Lines("This is nice.", "真不错。") };
    }

    static KeyAction Key(string name, KeyCode key) { return new KeyAction { keyname = name, keycode = key, defaultKeycode = key }; }

    static LoadingHint Hint(string en, string zh) { return new LoadingHint { hint = Build.Two(en, zh) }; }

    static IdleDialog Lines(string en, string zh) { return new IdleDialog { text = Build.Two(en, zh) }; }

    // RM's inspector: the prefabs, icons, voices, sounds and music the code reads.
    static void FillRM(RM rm)
    {
        rm.indicatorIconDot = Build.Tex("indicator dot");
        rm.indicatorIconDiamond = Build.Tex("indicator diamond");
        rm.indicatorIconPlayerSquadUnit = Build.Tex("indicator squad");
        rm.objectIndicator = Build.Asset("Object Indicator", true);
        Build.Add<RawImage>("Icon", rm.objectIndicator, true);
        rm.targetMarkerBlue = Build.Asset("Target Marker Blue");
        rm.targetMarkerRed = Build.Asset("Target Marker Red");
        rm.openDoorMarkerBlue = Build.Asset("Open Door Marker Blue");
        rm.openDoortMarkerRed = Build.Asset("Open Door Marker Red");
        rm.emotionPrefab = Build.Asset("Emotion");
        Build.Fill(rm.emotionPrefab.gameObject.AddComponent<UpdateSlider>());
        rm.medkit = prefabs["Medkit"];
        rm.grenade = prefabs["HE Grenade"];
        rm.flashbang = prefabs["Flashbang"];
        rm.rifleGrenade = Throwable(Build.Asset("Rifle Grenade").gameObject, 120f, 10f, 0f);
        // The smoke grenade reuses Throwable with zero damage and zero stun, so it still gets an
        // Explosive with a radius of 10 and the 3-second fuse.
        rm.smokeGrenade = Throwable(Build.Asset("Smoke Grenade").gameObject, 0f, 10f, 0f);
        rm.muzzleFlash = Build.Asset("Muzzle Flash");
        rm.fpsPlayer = Maps.Player;
        // There are two voices, each a full set of lines built by MakeVoice.
        rm.femaleVoices = new[] { MakeVoice("voice A"), MakeVoice("voice B") };
        rm.emptyIcon = Build.Tex("empty");
        rm.emptyAgent = Build.Tex("empty agent");
        rm.iconEmptyRifle = Build.Tex("empty rifle");
        rm.iconEmptyPistol = Build.Tex("empty pistol");
        rm.iconEmptyArmor = Build.Tex("empty armor");
        rm.iconEmptyGrenade = Build.Tex("empty grenade");
        rm.iconEmptyHelmet = Build.Tex("empty helmet");
        rm.iconStar1 = Build.Tex("star 1");
        rm.iconStar2 = Build.Tex("star 2");
        rm.iconStar3 = Build.Tex("star 3");
        // The UI sound source and the radio are separate AudioSource children of RM, apart from
        // the one on RM's own object.
        rm.uiSFXAudioSource = Build.Add<AudioSource>("UI SFX", rm.transform);
        rm.sndNewObjective = Build.Clip("new objective");
        rm.sndAffectionLevelup = Build.Clip("affection level up");
        rm.sndAddAffection = Build.Clip("add affection");
        rm.sndEquipWeapon = Build.Clip("equip weapon");
        rm.sndEquipArmor = Build.Clip("equip armor");
        rm.sndEquipEquipment = Build.Clip("equip equipment");
        rm.sndUnequip = Build.Clip("unequip");
        rm.sndCoin = Build.Clip("coin");
        rm.sndNoMoney = Build.Clip("no money");
        rm.sndVictory = Build.Clip("victory", 3f);
        rm.sndDefeat = Build.Clip("defeat", 3f);
        rm.sndUseMedkit = Build.Clip("use medkit");
        rm.sndRepair = Build.Clip("repair");
        rm.combatMusics = new[] { Build.Clip("combat music", 120f) };
        rm.worldMusics = new[] { Build.Clip("world music", 120f) };
        rm.cursorNormal = Build.Tex("cursor");
        rm.radio = Build.Add<AudioSource>("Radio", rm.transform);
    }

    static Voice MakeVoice(string name)
    {
        // Each voice line is a single-clip array named after the voice and the line, for example
        // "voice A hurt".
        AudioClip[] Line(string what) { return new[] { Build.Clip(name + " " + what) }; }
        return new Voice
        {
            idle = Line("idle"), moving = Line("moving"), engaging = Line("engaging"), fragout = Line("frag out"), flashout = Line("flash out"),
            tangoDown = Line("tango down"), reloading = Line("reloading"), needHelp = Line("need help"), hurt = Line("hurt"),
        };
    }
}
