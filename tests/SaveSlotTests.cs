// Save slots through the host and the ES2 stand-in's real files: new game, save, load, delete.
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class SaveSlotTests
{
    /// <summary>
    /// Anna is looked up by name on every access, so after a load it gives the loaded Girl and not
    /// the one from before the restart.
    /// </summary>
    static Girl Anna { get { return Global.code.girls.GetItemWithName("Anna").GetComponent<Girl>(); } }

    [Fact]
    public void NewGameInAnEmptySlotOpensTheAgentMenuOrTheTutorialPlot()
    {
        Host.Start(Play.Fresh());
        Do("wait 2", "call UINewGame Open");
        // An empty slot shows its newGame object, and a saved slot shows continueGame instead.
        Assert.True(Global.code.uiNewGame.gameSlotIcons[0].newGame.activeSelf);
        Do("call GameSlotIcon#0 Click", "wait 1");
        Assert.Equal(7, Global.code.mainPanelManager.currentPanelIndex);
        Assert.Equal(2, Global.code.uiAgentMenu.selectionIconGroup.childCount);

        // A second fresh start with the tutorial on uses slot 1; curGameSlot takes that icon's
        // slotindex and the dialog starts tutorialPlot.
        Host.Start(Play.Fresh());
        Do("wait 2", "set Global showTutorial true", "call UINewGame Open", "call GameSlotIcon#1 Click", "wait 1");
        Assert.Equal(Global.code.uiNewGame.gameSlotIcons[1].slotindex, Global.code.curGameSlot);
        Assert.Same(Global.code.tutorialPlot, Global.code.uiDialog.curplot);
    }

    [Fact]
    public void SavedSlotLoadsAfterARestartWithItsItemsModsAndConditionThenDeletes()
    {
        string data = Play.Fresh();
        NewGame(data);
        // These values are set directly, and F5 writes them to 1.txt in the data folder.
        Global.code.money = 1234;
        Global.code.curMissionLevel = 3;
        Item rifle = Anna.rifle.GetComponent<Item>();
        rifle.condition = 0.4f;
        Item silencer = rifle.mods.GetItemWithName("Silencer").GetComponent<Item>();
        silencer.purchased = true;
        // The damage is read while the silencer is only flagged and not installed, so after the
        // load its 0.95 multiplier shows on that base, e.g. 40 becomes 38.
        float damage = Anna.rifle.GetComponent<WeaponRaycast>().damage;
        Do("key F5");
        Assert.True(File.Exists(Path.Combine(data, "1.txt")));

        // Restarting on the same folder keeps the save file while building every object anew,
        // which NotSame on the rifle confirms.
        Host.Start(data);
        Do("wait 2", "call UINewGame Open");
        Assert.True(Global.code.uiNewGame.gameSlotIcons[0].continueGame.activeSelf);
        Do("call GameSlotIcon#0 Click", "wait 1");
        Assert.Equal(1234, Global.code.money);
        Assert.Equal(3, Global.code.curMissionLevel);
        Item loaded = Anna.rifle.GetComponent<Item>();
        Assert.NotSame(rifle, loaded);
        Assert.Equal(0.4f, loaded.condition);
        Assert.True(loaded.mods.GetItemWithName("Silencer").GetComponent<Item>().purchased);
        Assert.False(loaded.mods.GetItemWithName("4x Scope").GetComponent<Item>().purchased);
        Assert.Equal(damage * 0.95f, Anna.rifle.GetComponent<WeaponRaycast>().damage, 3);

        // Delete removes 1.txt, and the slot goes back to showing newGame.
        Do("call UIDesktop Open", "call UINewGame Open", "call GameSlotIcon#0 ButtonDelete");
        Assert.False(File.Exists(Path.Combine(data, "1.txt")));
        Assert.True(Global.code.uiNewGame.gameSlotIcons[0].newGame.activeSelf);
    }
}
