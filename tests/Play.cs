// Test helpers: a fresh engine with its own data folder, and frames run the way the host runs them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string Fresh()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Engine.Reset(data);
        return data;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    public static readonly StringWriter Out = new StringWriter();

    // Commands typed to the host, one a line.
    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line, Out);
    }

    // A new game in the first slot (of a fresh data folder unless one is given), on the agent menu.
    public static void NewGame(string data = null)
    {
        Host.Start(data ?? Fresh());
        Do("wait 2", "call UINewGame Open", "call GameSlotIcon#0 Click", "wait 1");
    }

    // The mission of that campaign icon, at that difficulty, from the campaign page to Ready.
    public static void Ready(int icon, int difficulty, string wait = "wait 5")
    {
        Do("call UICampaign Open", "call MissionIcon#" + icon + " Click", "call UICampaign SelectDifficulty " + difficulty, "call UIPreparation ButtonReady", wait);
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }
}
