// The editor's part: makes scene objects and prefabs in code, with their inspector fields, blank art
// and text in two languages.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Build
{
    // A new object under parent; ui objects get a RectTransform.
    public static GameObject Obj(string name, Transform parent = null, bool ui = false)
    {
        var go = new GameObject(name, ui);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool ui = false) where T : Component
    {
        return Obj(name, parent, ui).AddComponent<T>();
    }

    // A prefab of the project's assets outside Resources: referenced by fields only, never in a scene.
    public static Transform Asset(string name, bool ui = false)
    {
        GameObject go = Obj(name, null, ui);
        go.isPrefab = true;
        return go.transform;
    }

    // Fields of Transform type that hold game data (an item, a girl model), not UI: Fill leaves them empty.
    static readonly string[] DataFields = { "item", "selectedItem", "girlPrefab", "girlModel" };

    // Fills each empty UI field of a panel (texts, images, buttons, sliders, groups, child objects)
    // with a blank child object named after the field, as the panel's scene object has them.
    public static T Fill<T>(T panel) where T : Component
    {
        foreach (FieldInfo f in panel.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(panel) is UnityEngine.Object o && o || Array.IndexOf(DataFields, f.Name) >= 0) continue;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(panel, Obj(f.Name, panel.transform, true));
            else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(panel, Obj(f.Name, panel.transform, true).transform);
            else if (Array.IndexOf(Leaves, t) >= 0) f.SetValue(panel, Obj(f.Name, panel.transform, true).AddComponent(t));
        }
        return panel;
    }

    static readonly Type[] Leaves =
    {
        typeof(Text), typeof(Image), typeof(RawImage), typeof(Button), typeof(Slider), typeof(Toggle), typeof(Scrollbar),
        typeof(ScrollRect), typeof(CanvasGroup), typeof(Animation), typeof(AudioSource), typeof(Michsky.UI.Zone.HorizontalSelector),
        typeof(Michsky.UI.Zone.SwitchManager),
    };

    public static Texture2D Tex(string name) { return new Texture2D { name = name }; }

    public static Sprite Sprite(string name) { return new Sprite { name = name }; }

    public static AudioClip Clip(string name, float seconds = 1f) { return new AudioClip { name = name, length = seconds }; }

    // Text in the game's two languages, as UISettings.language indexes it.
    public static string[] Two(string english, string chinese) { return new[] { english, chinese }; }

    // A prefab of the Resources folders: never in a scene, copied by Instantiate.
    public static T Prefab<T>(string path, T asset) where T : UnityEngine.Object
    {
        Resources.Register(path, asset);
        return asset;
    }
}
