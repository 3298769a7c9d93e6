// The World's panels that no Global field names, under the Canvas and shown from the start: the
// instructions, data, notice and event panels, the achievement list (with its list-entry prefab
// holding the children UIAchievement finds by path) and the quest board listing a few quests.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must run after Panels.Build, which makes the Canvas; without it Find gives null and each panel
/// is made with no parent.
/// </summary>
internal static class Boards
{
    internal static void Build(Global global)
    {
        Transform canvas = global.transform.Find("Canvas");

        UIInstructions instructions = Panel<UIInstructions>(canvas);
        // Fill makes a child named after each empty field, and the loop finds the pages by those
        // names, so Fill must come first.
        global::Build.Fill(instructions);
        foreach (string page in new[] { "General", "Hints", "World", "Strategy", "Combat", "Party" })
            Panels.Label(instructions.transform.Find("panel" + page), "Text", page + " instructions", page + "说明");

        global::Build.Fill(Panel<UIData>(canvas));
        Panels.Label(Panel<UINotice>(canvas).transform, "Text", "New missions are on the board.", "任务板上有新任务。");
        global::Build.Fill(Panel<UIEvent>(canvas));

        UIAchievement achievements = Panel<UIAchievement>(canvas);
        global::Build.Fill(global::Build.Add<ScrollRect>("AchiRect", achievements.transform, true));
        achievements.AchiRect = achievements.transform.Find("AchiRect").GetComponent<ScrollRect>();
        Transform entry = global::Build.Asset("Achievement Entry", true);
        global::Build.Add<Image>("icon", entry, true);
        // The part after the last slash names the Text, and any head is found or made under the
        // entry: "rewardCoin/Text" puts a Text named Text under a new rewardCoin object.
        foreach (string t in new[] { "name", "des", "rewardCoin/Text", "rewardExp/Text" })
        {
            string[] parts = t.Split('/');
            Transform parent = parts.Length > 1 ? entry.Find(parts[0]) ?? Obj(parts[0], entry).transform : entry;
            global::Build.Add<Text>(parts[parts.Length - 1], parent, true);
        }
        global::Build.Fill(global::Build.Add<ScrollRect>("Scroll View", Obj("rewardItems", entry).transform, true));
        global::Build.Add<Scrollbar>("Scrollbar", entry, true);
        global::Build.Add<Button>("receiveBtn", entry, true);
        Obj("received", entry);
        achievements.AchiPrefab = entry;
        achievements.ItemPrefab = global::Build.Asset("Reward Item", true);

        UIQuest board = Panel<UIQuest>(canvas);
        Transform button = global::Build.Asset("Quest Button", true);
        global::Build.Fill(button.gameObject.AddComponent<QuestButton>());
        board.questButtonPrefab = button;
        // The selected quest's details, which the board hides while none is selected.
        Put(board, "detailGroup", "questWindow");
        // Each field is found by path under the detailGroup made just above; without that call,
        // Put would make one object literally named questWindow/detailGroup.
        foreach (string f in new[] { "txtRewards", "txtDesc", "txtTitle", "btnAbandon", "btnAccept", "progressGroup", "txtProgress", "progressBar", "txtTime" })
            Put(board, f, "questWindow/detailGroup");
        // AddComponent works here because Put gave these fields GameObjects; the buttons call the
        // board's own handlers.
        board.btnAbandon.AddComponent<Button>().onClick.AddListener(board.ButtonAbandon);
        board.btnAccept.AddComponent<Button>().onClick.AddListener(board.ButtonAccept);
        foreach (string f in new[] { "txtRewardComplete", "txtDescComplete", "txtTitleComplete", "picComplete" })
            Put(board, f, "completeWindow");
        // Set before Fill, which skips fields already holding an object and would otherwise add
        // second blank windows.
        board.questWindow = board.transform.Find("questWindow").gameObject;
        board.completeWindow = board.transform.Find("completeWindow").gameObject;
        global::Build.Fill(board);
        Transform quests = Obj("Quests", board.transform).transform;
        AddQuest(board, quests, "Patrol", "Patrol the harbor", "Walk the docks and report anything odd.", 300, 50);
        AddQuest(board, quests, "Escort", "Escort the convoy", "Keep the supply trucks safe to the outpost.", 800, 120);
        AddQuest(board, quests, "Recon", "Scout the village", "Find the enemy camp near the village.", 500, 80);
        // Reads the transforms each AddQuest call appended, so all quests must be added first.
        board.InitiateQuests(board.quests.items.ToArray(), false);
    }

    static GameObject Obj(string name, Transform parent) { return global::Build.Obj(name, parent, true); }

    /// <summary>
    /// Named after the component type and, unlike Panels.Panel, given no CanvasGroup.
    /// </summary>
    static T Panel<T>(Transform parent) where T : Component { return global::Build.Add<T>(typeof(T).Name, parent, true); }

    // Fills the board's field with a child of the named window, as the board's scene object has it.
    static void Put(UIQuest board, string field, string window)
    {
        // Looks the window up first, so fields of one window share it: the first completeWindow
        // field makes it, and the other three reuse it.
        Panels.Put(board, field, board.transform.Find(window) ?? Obj(window, board.transform).transform);
    }

    static void AddQuest(UIQuest board, Transform parent, string name, string title, string desc, int coins, int exp)
    {
        // A plain object, not UI, since Add gets no ui flag.
        Quest q = global::Build.Add<Quest>(name, parent);
        q.questName = title;
        q.desc = desc;
        q.rewardCoins = coins;
        q.rewardExp = exp;
        // Every quest starts 120 into its 600 time limit.
        q.timeLimits = 600;
        q.timePassed = 120;
        // A blank texture named after the short name, e.g. Patrol.
        q.icon = global::Build.Tex(name);
        board.quests.items.Add(q.transform);
    }
}
