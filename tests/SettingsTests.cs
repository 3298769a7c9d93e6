// Settings and key bindings through the host: the settings panel, its save on leaving, the rebinding panel.
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class SettingsTests
{
    static UISettings S { get { return Global.code.uiSettings; } }

    /// <summary>
    /// The result of TryGetFloat is ignored, so a name the mixer does not expose reads as 0.
    /// </summary>
    static float Mixer(string name) { S.masterMixer.TryGetFloat(name, out float v); return v; }

    /// <summary>
    /// This reads the button's label; the bound key itself lives in InputControl.keyactions.
    /// </summary>
    static string Key(int i) { return S.keybindingButtons.items[i].GetComponent<KeybindingButton>().txtkey.text; }

    [Fact]
    public void SettingsOpenFromThePauseMenuApplyResetByTabAndSaveOnLeaving()
    {
        string data = Play.Fresh();
        Host.Start(data);
        Do("wait 2", "call UIMenu Open", "call UIMenu ButtonSettings");
        Assert.True(Host.Shown(S.transform));
        // Setting the selector index to 1 and then calling ChangeLanguage applies language 1,
        // which swaps the panel title text and the logo sprite.
        Do("call UISettings ChangeMusicVolume -30", "call UISettings ChangeSFXVolume -10", "call UISettings ChangeRadioVolume -5",
            "call UISettings ChangeFOV 90", "set HorizontalSelector#0 index 1", "call UISettings ChangeLanguage selectorLanguage");
        Assert.Equal(new[] { -30f, -10f, -5f }, new[] { Mixer("MusicVolume"), Mixer("SFXVolume"), Mixer("RadioVolume") });
        Assert.Equal("设置", S.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("logo zh", S.transform.Find("Logo").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Default on the first tab resets the audio and FOV values, for example music back to -20
        // and FOV from 90 back to 60.
        Do("call UISettings ButtonDefault");
        Assert.Equal(new[] { -20f, 60f }, new[] { Mixer("MusicVolume"), S.fov });
        // PanelAnim 2 switches the settings tab, and Default then resets that tab's values: vsync
        // back to 0, full screen and quality level 2.
        Do("call MainPanelManager#3 PanelAnim 2", "call UISettings ChangeVsync true", "call UISettings ChangeWindowed true", "call UISettings ButtonDefault");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.True(Screen.fullScreen);
        Assert.Equal(2, QualitySettings.qualityLevel);
        // Close writes Settings.txt, where the chosen language is stored as its index.
        Do("call UISettings Close");
        Assert.Contains("\"language\": 1", File.ReadAllText(Path.Combine(data, "Settings.txt")));
    }

    [Fact]
    public void SavedSettingsLoadAndApplyAtTheNextStart()
    {
        string data = Play.Fresh();
        Host.Start(data);
        Do("wait 2", "call UIMenu ButtonSettings", "call UISettings ChangeRadioVolume -15", "call UISettings InvertY true",
            "call UISettings ChangeWindowed true", "set HorizontalSelector#0 index 1", "call UISettings ChangeLanguage selectorLanguage",
            "call KeybindingButton#7 Click", "key G", "call UISettings Close");

        // The second start on the same folder loads Settings.txt and applies it at once, with no
        // settings panel opened, including the language of the desktop title.
        Host.Start(data);
        Do("wait 2");
        Assert.Equal(-15f, Mixer("RadioVolume"));
        Assert.True(S.invertY && S.switchInvertY.isOn);
        Assert.False(Screen.fullScreen);
        Assert.Equal("小队", Global.code.uiDesktop.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text);
        // The rebinding reaches both places, the InputControl action and the button label.
        Assert.Equal(KeyCode.G, InputControl.code.keyactions[7].keycode);
        Assert.Equal("G", Key(7));
    }

    [Fact]
    public void AKeyPressedInTheRebindingPanelBindsItsActionWorksInPlayAndDefaultRestoresTheKeys()
    {
        Host.Start(Play.Fresh());
        Do("wait 2", "call UIMenu ButtonSettings");
        // Action 7 is titled Reload in the rebinding panel and is bound to R by default.
        Assert.Equal("R", Key(7));
        Do("call KeybindingButton#7 Click");
        Assert.True(Global.code.uiKeybinding.gameObject.activeSelf);
        Assert.Equal("Reload", Global.code.uiKeybinding.txtTitle.text);
        // The first key pressed while the rebinding panel is open becomes the binding, and the
        // panel closes.
        Do("key G");
        Assert.False(Global.code.uiKeybinding.gameObject.activeSelf);
        Assert.Equal("G", Key(7));
        // The new binding is live in a mission: pressing G there sets reloadPress.
        Do("call UISettings Close", "call UINewGame Open", "call GameSlotIcon#0 Click", "call UIPreparation Open Raid",
            "call UIPreparation ButtonReady", "wait 4", "key G");
        Assert.True(!Scene.code.isWorld && InputControl.code.reloadPress);
        // The keys are reset by Default on tab 1, not on the audio tab.
        Do("call UIMenu ButtonSettings", "call MainPanelManager#3 PanelAnim 1", "call UISettings ButtonDefault");
        Assert.Equal("R", Key(7));
        Assert.Equal(KeyCode.R, InputControl.code.keyactions[7].keycode);
    }

    [Fact]
    public void AKeyHeldByAnotherActionLeavesItWithNoneWhicheverComesFirst()
    {
        Host.Start(Play.Fresh());
        // F held by action 8 moves to action 7 and leaves 8 with None; Space then moves from
        // action 6 to 8, so the clearing works whether the holder comes before or after in the
        // list.
        Do("wait 2", "call UIMenu ButtonSettings", "call KeybindingButton#7 Click", "key F");
        Assert.Equal(new[] { "F", "None" }, new[] { Key(7), Key(8) });
        Do("call KeybindingButton#8 Click", "key Space");
        Assert.Equal(new[] { "Space", "None" }, new[] { Key(8), Key(6) });
        Assert.Equal(KeyCode.None, InputControl.code.keyactions[6].keycode);
    }
}
