// The editor's part for the generic dates: one GenaricPlotScenes/<name> prefab per date of Global's
// "Genaric Plots" (a GenaricScene with two dating actions, each with its interaction, two cameras and
// reply lines). The girls' models come from "Girl Prefabs" (Maps.cs).
using UnityEngine;

internal static class Dates
{
    internal static void Register()
    {
        AddDateScene("Coffee", DressCode.casual, Reply("The coffee here is great.", "这里的咖啡很棒。"));
        AddDateScene("Cinema", DressCode.dating, Reply("What a film!", "好电影！"));
    }

    static void AddDateScene(string name, DressCode dress, DatingReply reply)
    {
        GenaricScene scene = Build.Prefab("GenaricPlotScenes/" + name, Build.Add<GenaricScene>(name));
        scene.dressCode = dress;
        scene.music = Build.Clip(name + " music", 120f);
        for (int i = 0; i < 2; i++)
        {
            DatingAction action = Build.Add<DatingAction>("Action " + i, scene.transform);
            action.positiveReplies = i == 0 ? new[] { reply } : new DatingReply[0];
            Interaction it = Build.Add<Interaction>("Interaction " + i, action.transform);
            it.loc = Build.Obj("Loc", it.transform).transform;
            it.cameras = new[] { Build.Add<Camera>("Camera 0", it.transform).gameObject, Build.Add<Camera>("Camera 1", it.transform).gameObject };
            it.positiveReplies = new[] { Reply("I am having fun.", "我玩得很开心。") };
        }
    }

    static DatingReply Reply(string en, string zh) { return new DatingReply { reply = Build.Two(en, zh) }; }
}
