// Menus and small panels through the host: Escape and the pause menu, hiding the UI, back to the main
// menu, quit and Discord, the PDA and tutorial, and the instructions, data, notice and event panels.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test starts the engine through Host and drives it with typed commands from Play.Do, then
/// reads state from the live Global; this only works because Play turns off parallel test runs, so
/// one engine is never shared between tests.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Global.code is read again on each access, so after a scene reload G gives the new Global and
    /// not one captured earlier.
    /// </summary>
    static Global G { get { return Global.code; } }

    [Fact]
    public void EscapeClosesTheOpenScreenInOrderAndTogglesThePauseMenuInAMission()
    {
        NewGame();
        // Four screens are stacked here: campaign, preparation, shop and settings, in that order;
        // one Escape closes only the settings panel on top.
        Do("call UICampaign Open", "call UIPreparation Open Raid", "call UIShop Open true", "call UIMenu ButtonSettings", "key Escape");
        Assert.False(Host.Shown(G.uiSettings.transform));
        // Each further Escape unwinds one more screen, and the asserted panel indices show where
        // the stack stands after each press.
        Do("key Escape", "key Escape");
        Assert.Equal(8, G.mainPanelManager.currentPanelIndex);
        Do("key Escape");
        Assert.Equal(7, G.mainPanelManager.currentPanelIndex);
        // The screen opened by the selection icon is closed by Escape without moving the main
        // panel off 7.
        Do("call SelectionIcon#0 Click", "wait 1", "key Escape");
        Assert.Equal(7, G.mainPanelManager.currentPanelIndex);
        // Once nothing is stacked in the world, this Escape leaves the pause menu hidden.
        Do("key Escape");
        Assert.False(Host.Shown(G.uiMenu.transform));
        // Ready plus four seconds of frames loads the mission scene, where isWorld is false and
        // Escape shows the pause menu instead.
        Do("call UIPreparation Open Raid", "call UIPreparation ButtonReady", "wait 4", "key Escape");
        Assert.False(Scene.code.isWorld);
        Assert.True(Host.Shown(G.uiMenu.transform));
        Do("call UIMenu ButtonSettings");
        Assert.True(Host.Shown(G.uiSettings.transform));
        // The two Escapes close settings and then the menu; Abandon, reached by reopening it,
        // needs three seconds of frames before the world scene is back.
        Do("key Escape", "key Escape", "call UIMenu ButtonAbandon", "wait 3");
        Assert.True(Scene.code.isWorld);
        Assert.Equal(8, G.mainPanelManager.currentPanelIndex);
    }

    [Fact]
    public void HHidesAndShowsTheWholeUI()
    {
        NewGame();
        // H is a toggle on the main panel's alpha, so an odd number of presses leaves the whole UI
        // at 0 and hidden.
        Do("key H");
        Assert.Equal(0f, G.uiMainPanel.alpha);
        Do("key H");
        Assert.Equal(1f, G.uiMainPanel.alpha);
    }

    [Fact]
    public void BackToTheMainMenuAsksThenSavesAndStartsTheWorldAnewWithOneGlobal()
    {
        // The data folder is kept so the save written on confirm can be looked for by name
        // afterwards.
        string data = Play.Fresh();
        NewGame(data);
        // This button only raises the confirmation; no save file exists until Confirm is called.
        Do("call Global ButtonBackToDesktop");
        Assert.True(G.uiConfirmation.gameObject.activeSelf);
        Assert.False(File.Exists(Path.Combine(data, "1.txt")));
        // The old Global is kept to show that the reload builds a new one, and Single shows the
        // old one does not linger beside it.
        Global old = G;
        Do("call UIConfirmation Confirm", "wait 1");
        Assert.True(File.Exists(Path.Combine(data, "1.txt")));
        Assert.NotSame(old, G);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Global>());
        Assert.Equal(10, G.mainPanelManager.currentPanelIndex);
    }

    [Fact]
    public void QuitEndsTheHostAndDiscordOpensItsAddress()
    {
        // Without NewGame the host stays on the main menu, where the Discord button is.
        Host.Start(Play.Fresh());
        // OpenURL is seen only as console output, so Console.Out is swapped for a StringWriter and
        // put back in finally, even if a command throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Do("wait 2", "call UIDesktop ButtonDiscord"); } finally { Console.SetOut(console); }
        Assert.Contains("OpenURL https://chat.example/invite", log.ToString());
        // Quitting is seen through Engine.quitRequested; the test process keeps running.
        Do("call Global ButtonQuitGame");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void PdaOpensOnItsFirstPageAndTutorialStepsShowTheirGroups()
    {
        Host.Start(Play.Fresh());
        // With showTutorial set, the new game starts the intro plot instead of landing on the
        // agent menu.
        Do("wait 2", "set Global showTutorial true", "call UINewGame Open", "call GameSlotIcon#0 Click", "wait 1");
        Plot intro = G.uiDialog.curplot;
        Assert.Equal("Intro", intro.name);
        // Played to its end: the PDA and the tutorial's first step open.
        Do("wait 0.2", "mouse 0", "wait 1.2", "call UIDialog ChoiceButtonClicked 1", "wait 1.2", "mouse 0", "wait 1.2", "mouse 0", "wait 1.2");
        Assert.True(intro.completed);
        Assert.Equal(13, G.mainPanelManager.currentPanelIndex);
        Assert.True(G.uiTutorial.gameObject.activeSelf);
        // Tutorial step 1 shows its group1 objects and step 2 its group2 objects, and opening one
        // hides the other; only the first object of each group is checked.
        Assert.Equal(1, G.tutorialIndex);
        Assert.True(G.uiPDA.panels[0].activeSelf && !G.uiPDA.panels[1].activeSelf);
        Assert.True(G.uiTutorial.group1[0].activeSelf && !G.uiTutorial.group2[0].activeSelf);
        Do("call UIPDA SelectPanel 1", "call UITutorial Open 2");
        Assert.True(G.uiPDA.panels[1].activeSelf && !G.uiPDA.panels[0].activeSelf);
        Assert.True(G.uiTutorial.group2[0].activeSelf && !G.uiTutorial.group1[0].activeSelf);
        // Close hides the tutorial panel and also the group that was showing.
        Do("call UITutorial Close");
        Assert.False(G.uiTutorial.gameObject.activeSelf || G.uiTutorial.group2[0].activeSelf);
    }

    [Fact]
    public void InstructionPagesSwitchAndTheDataNoticeAndEventPanelsShowTheirTexts()
    {
        Host.Start(Play.Fresh());
        Do("wait 2");
        // Host.Find returns a component by its type name, so it is cast to reach the panel's
        // fields.
        var help = (UIInstructions)Host.Find("UIInstructions");
        // The instructions start on the world page.
        Assert.True(help.panelWorld.activeSelf && !help.panelGeneral.activeSelf);
        // After two page buttons only the last page is active, so the pages are exclusive.
        Do("call UIInstructions ButtonGeneral", "call UIInstructions ButtonCombat");
        Assert.True(help.panelCombat.activeSelf && !help.panelGeneral.activeSelf && !help.panelWorld.activeSelf);
        Assert.Equal("New missions are on the board.", Host.Find("UINotice").GetComponentInChildren<Text>().text);
        // The word after the method name is passed to ShowEvent as its text.
        Do("call UIEvent ShowEvent Ambush!");
        Assert.Equal("Ambush!", ((UIEvent)Host.Find("UIEvent")).text.text);
        var data = (UIData)Host.Find("UIData");
        Assert.False(data.textFoodMoraleBuff.gameObject.activeSelf);
        Do("call UIData Close");
        Assert.False(data.gameObject.activeSelf);
    }
}
