// The editor's part for the missions: one map scene per mission map name (Scene, ground, spawners,
// covers, waypoints, an enemy squad with its goal and eliminate objective), the player prefab (RM.fpsPlayer),
// the combat units (enemy, friendly, civilian and each girl's "Girl Prefabs/<name>") and the result
// scene. Art is blank.
using UnityEngine;
using UnityEngine.AI;
using RealisticEyeMovements;

internal static class Maps
{
    /// <summary>
    /// Set by Register; Fill and the squad in BuildMap read them, so Register must run before
    /// either, or they get nulls.
    /// </summary>
    internal static Transform Player, Enemy, Attacker, Friendly, Civilian;

    static Transform Weapon(string path) { return Resources.Load<Transform>("Items/Weapons/" + path); }

    internal static void Register()
    {
        Player = MakePlayer();
        Enemy = Unit("Enemy", false, false);
        // The survival waves' enemy: no squad gives it a goal, so it closes in on the player.
        Attacker = Unit("Enemy", false, false);
        // Attacker is a separate asset, also named Enemy, so this flag leaves the squad's Enemy
        // unchanged.
        Attacker.GetComponent<Character>().canSurroundPlayer = true;
        Friendly = Unit("Friendly", true, false);
        Civilian = Unit("Civilian", false, true);
        foreach (string girl in new[] { "Kate", "Anna", "Vera" })
            Build.Prefab("Girl Prefabs/" + girl, Unit(girl, true, false));
        ResultScene result = Build.Prefab("PlotScenes/Result Scene", Build.Add<ResultScene>("Result Scene"));
        result.locators = new Transform[4];
        for (int i = 0; i < 4; i++) result.locators[i] = Build.Obj("Locator " + i, result.transform).transform;
        result.curCamera = Build.Add<Camera>("Camera", result.transform).transform;
        // Passes a builder, not a built map: Harbor and Village get an enemy squad, and Outpost
        // gets only enemy spawners.
        Engine.RegisterScene("Harbor", () => BuildMap(true));
        Engine.RegisterScene("Village", () => BuildMap(true));
        Engine.RegisterScene("Outpost", () => BuildMap(false));
    }

    // The mission's units and weapons, as the mission's LevelData lists them.
    internal static void Fill(LevelData data, bool survival)
    {
        // Survival missions use Attacker, which needs no squad goal; other missions use the plain
        // Enemy.
        data.possibleEnemies = new[] { survival ? Attacker : Enemy };
        data.possibleFriendlies = new[] { Friendly };
        data.possibleCivilians = new[] { Civilian };
    }

    static T Zone<T>(string name, Transform parent, CrashData.CrashType type, Transform main, Vector3 at) where T : Collider
    {
        // A collider child of the unit whose CrashData marks the hit as head or body and points
        // back at the unit's root through mainObj.
        T c = Build.Add<T>(name, parent);
        c.transform.localPosition = at;
        CrashData d = c.gameObject.AddComponent<CrashData>();
        d.crashtype = type;
        d.mainObj = main.gameObject;
        c.gameObject.layer = 9; // the bones' layer, which sight lines pass through
        return c;
    }

    // A combat unit: Character with its bones, ID, Girl, Animator, NavMeshAgent, MapIcon, head and body zones.
    static Transform Unit(string name, bool friendly, bool civilian)
    {
        // A non-UI prefab asset with no parent, so each call makes a fresh, independent unit.
        Transform t = Build.Asset(name);
        GameObject go = t.gameObject;
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        go.AddComponent<EyeAndHeadAnimator>();
        go.AddComponent<LookTargetController>();
        Character c = go.AddComponent<Character>();
        c.inaccuracy = 2f;
        c.spreadRate = 1f;
        // Zone positions are local to the unit's root: the body sits at 1.2 and the head at 1.7
        // above it.
        c.chestBone = Zone<BoxCollider>("Body", t, CrashData.CrashType.Body, t, new Vector3(0f, 1.2f, 0f)).transform;
        c.head = Zone<SphereCollider>("Head", t, CrashData.CrashType.Head, t, new Vector3(0f, 1.7f, 0f)).transform;
        c.rGrip = Build.Obj("Grip", c.chestBone).transform;
        c.forwardTarget = Build.Obj("Forward", t).transform;
        // Both zones count as bones and get kinematic Rigidbodies, which physics does not move;
        // they move with their parent transform.
        foreach (Transform bone in new[] { c.chestBone, c.head }) { c.bones.Add(bone); bone.gameObject.AddComponent<Rigidbody>().isKinematic = true; }
        ID id = go.AddComponent<ID>();
        id.isFriendly = friendly;
        id.isCivilian = civilian;
        // ID's eye and body reuse the head and chest zones made above, so those zones must exist
        // first.
        id.eye = c.head;
        id.body = c.chestBone;
        Girl girl = go.AddComponent<Girl>();
        girl.characterName = Build.Two(name, name);
        go.AddComponent<MapIcon>();
        return t;
    }

    // The player: PlayerControl, ID, Rigidbody and the FPS stand-ins, camera, effects, drone, the girls' spawning points.
    static Transform MakePlayer()
    {
        // The root holds the player and the drone as siblings, so moving Player does not move the
        // drone.
        GameObject root = Build.Asset("FPS Player").gameObject;
        GameObject p = Build.Obj("Player", root.transform);
        p.tag = "Player";
        Rigidbody rb = p.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        p.AddComponent<ID>().isFriendly = true;
        p.AddComponent<FPSRigidBodyWalker>();
        p.AddComponent<FPSPlayer>();
        p.AddComponent<PlayerWeapons>();
        // On the player's layer, which the player's own aim ray passes through.
        Zone<BoxCollider>("Body", p.transform, CrashData.CrashType.Body, p.transform, new Vector3(0f, 0.2f, 0f)).gameObject.layer = 11;
        // The head zone shares the body's layer 11 for the same reason.
        Zone<SphereCollider>("Head", p.transform, CrashData.CrashType.Head, p.transform, new Vector3(0f, 0.7f, 0f)).gameObject.layer = 11;
        PlayerControl pc = p.AddComponent<PlayerControl>();
        Camera cam = Build.Add<Camera>("Camera", p.transform);
        // The camera sits at 0.7, the head zone's height, and serves as its own muzzle locator.
        cam.transform.localPosition = new Vector3(0f, 0.7f, 0f);
        cam.transform.localEulerAngles = new Vector3(20f, 0f, 0f); // looking at the ground ahead
        cam.gameObject.AddComponent<RPGCamera>().muzzleLocator = cam.transform;
        pc.hitEffect = Build.Add<Animation>("Hit Effect", cam.transform);
        pc.deathEffect = Build.Add<Animation>("Death Effect", cam.transform);
        // The death effect starts inactive and the injury volume at zero weight, so neither shows
        // at spawn.
        pc.deathEffect.gameObject.SetActive(false);
        pc.flashbangEffect = Build.Add<Animation>("Flashbang Effect", cam.transform);
        pc.injuryEffect = Build.Add<UnityEngine.Rendering.Volume>("Injury Effect", cam.transform);
        pc.injuryEffect.weight = 0f;
        pc.scopeEffects = new UnityEngine.Rendering.Volume[0];
        pc.girlsSpawningPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            pc.girlsSpawningPoints[i] = Build.Obj("Girl Point " + i, p.transform).transform;
            // Points are spread 1.5 apart on x, centred on the player, 1 below and 2 behind: i =
            // 0..3 gives x = -2.25, -0.75, 0.75, 2.25.
            pc.girlsSpawningPoints[i].localPosition = new Vector3(i * 1.5f - 2.25f, -1f, -2f);
        }
        Drone drone = pc.drone = Build.Add<Drone>("Drone", root.transform);
        drone.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        drone.camera = Build.Add<Camera>("Drone Camera", drone.transform).transform;
        drone.camera.gameObject.SetActive(false);
        drone.forwardTransform = Build.Obj("Forward", drone.transform).transform;
        drone.marker = Build.Obj("Marker", drone.transform).transform;
        return root.transform;
    }

    /// <summary>
    /// Sets the world position, not the local one, at height 0; with Transform as T it adds no
    /// component.
    /// </summary>
    static Transform Point<T>(string name, Transform parent, float x, float z) where T : Component
    {
        Transform t = Build.Obj(name, parent).transform;
        if (typeof(T) != typeof(Transform)) t.gameObject.AddComponent(typeof(T));
        t.position = new Vector3(x, 0f, z);
        return t;
    }

    static void Spawner(Transform parent, string name, float x, float z, bool player, bool friendly, bool civilian)
    {
        // The three flags pick what the spawner is for; BuildMap leaves all three false for its
        // enemy spawners.
        EnemySpawner s = Point<EnemySpawner>(name, parent, x, z).GetComponent<EnemySpawner>();
        s.isPlayer = player;
        s.isFriendly = friendly;
        s.isCivilian = civilian;
    }

    // A map: ground on layer 10, spawners, two covers, waypoints; an enemy squad and its eliminate
    // objective, or (survival) enemy spawners for the waves.
    static void BuildMap(bool squad)
    {
        // Scene, Ground and Map are made with no parent.
        Build.Add<Scene>("Scene");
        BoxCollider ground = Build.Add<BoxCollider>("Ground");
        ground.gameObject.layer = 10;
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        // Centred at -0.5 with height 1, the ground's top lies at y 0, where Point places
        // everything.
        ground.size = new Vector3(200f, 1f, 200f);
        Transform map = Build.Obj("Map").transform;
        Spawner(map, "Player Spawner", 0f, 0f, true, false, false);
        Spawner(map, "Friendly Spawner 0", 3f, 0f, false, true, false);
        Spawner(map, "Friendly Spawner 1", -3f, 0f, false, true, false);
        Spawner(map, "Civilian Spawner 0", 10f, 15f, false, false, true);
        Spawner(map, "Civilian Spawner 1", -10f, 15f, false, false, true);
        // Enemy spawners sit at x = -6, -2, 2, 6 along z 40, with all three flags false.
        for (int i = 0; i < 4; i++) Spawner(map, "Enemy Spawner " + i, i * 4f - 6f, 40f, false, false, false);
        for (int i = 0; i < 2; i++)
        {
            Transform cover = Point<Cover>("Cover " + i, map, i * 16f - 8f, 20f);
            // Poses are placed by world position at the cover's x, 1 in front and 1 behind: for i
            // = 0 the cover is at (-8, 20), and its poses are at z 19 and 21.
            Point<Transform>("Pose A", cover, i * 16f - 8f, 19f);
            Point<Transform>("Pose B", cover, i * 16f - 8f, 21f);
        }
        // Point puts the door at y 0; it is then lifted to y 1.
        Point<DoorInteraction>("Door", map, 0f, 1f).position = new Vector3(0f, 1f, 1f);
        for (int i = 0; i < 3; i++) Point<Waypoint>("Waypoint " + i, map, i * 10f - 10f, 30f);
        // Survival maps stop here, with enemy spawners but no squad or objective.
        if (!squad) return;
        Squad sq = Point<Squad>("Squad", map, 0f, 40f).GetComponent<Squad>();
        // All three units use Enemy, not Attacker; the weapon list also holds three entries.
        sq.units = new[] { Enemy, Enemy, Enemy };
        sq.weapons = new[] { Weapon("Rifles/Assault Rifle"), Weapon("Rifles/Assault Rifle"), Weapon("Pistols/Pistol") };
        // Found by name, so it depends on the spawner name given above.
        sq.strategicGoal = map.Find("Friendly Spawner 0"); // the squad advances toward the player's squad
        for (int i = 0; i < 3; i++) Point<Transform>("Spawn " + i, sq.transform, i * 3f - 3f, 40f);
        Objective o = Point<Objective>("Eliminate", map, 0f, 40f).GetComponent<Objective>();
        // The winning objective lists that one squad to eliminate.
        o.isWinningCondition = true;
        o.eliminateSquads = new[] { sq };
        o.description = Build.Two("Eliminate the hostiles", "消灭敌人");
    }
}
