// Achievements, Steam achievements and the quest board through the host.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class AchievementTests
{
    /// <summary>
    /// Reads the Text on the child at a slash path under t; Transform.Find returns null for a
    /// missing path, so a wrong path fails the test with an exception rather than yielding an empty
    /// string.
    /// </summary>
    static string Txt(Transform t, string path) { return t.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Matches a Steam entry by the printed name of its key enum, so "LEVEL_30" finds the entry
    /// whose key prints as LEVEL_30; with no match, List.Find gives the default value.
    /// </summary>
    static SteamAchiData Steam(string key) { return SteamMain.code.SteamAchievements.AchiInfo.AllAchievements.Find(a => a.m_eAchievementKey.ToString() == key); }

    [Fact]
    public void PointsFinishAnAchievementWhoseRewardIsReceivedOnceFromTheList()
    {
        NewGame();
        // Three points go to Level_5 before the list is opened, so the entry is built from that
        // state.
        Do("call Global AddAchievementsPoint Level_5 3", "call UIAchievement Open");
        AchievementData level = Global.code.AllAchievement[0];
        Assert.Equal(AchievementState.Doing, level.curState);
        Transform list = ((UIAchievement)Host.Find("UIAchievement")).AchiRect.content;
        Transform entry = list.GetChild(0);
        Assert.Equal(new[] { "Reach Level 5", "Reach Level 5_DES", "500", "100" },
            new[] { Txt(entry, "name"), Txt(entry, "des"), Txt(entry, "rewardCoin/Text"), Txt(entry, "rewardExp/Text") });
        Assert.Equal(1, entry.Find("rewardItems/Scroll View").GetComponent<ScrollRect>().content.childCount);
        // The bar shows the share done: 3 of 5 points gives 0.6, compared to three decimals.
        Assert.Equal(0.6f, entry.Find("Scrollbar").GetComponent<Scrollbar>().size, 3);
        // While the achievement is unfinished, its receive button takes no click.
        Assert.False(entry.Find("receiveBtn").GetComponent<Button>().interactable);

        // Two more points bring it to 5 of 5; reopening rebuilds the list, which then holds two
        // entries.
        Do("call Global AddAchievementsPoint Level_5 2", "call UIAchievement Open");
        Assert.Equal(new[] { 5, 2 }, new[] { level.curNum, list.childCount });
        Assert.Equal(AchievementState.Finish, level.curState);
        Assert.True(list.GetChild(0).Find("receiveBtn").GetComponent<Button>().interactable);
        // Receiving pays the coins, the exp (here enough for the player's girl to level up) and the items.
        Girl player = Global.code.playerGirl;
        // Exp is set to 450 so that the reward's 100 brings it to 550.
        player.exp = 450;
        int money = Global.code.money, stored = Global.code.uiInventory.items.items.Count;
        Do("click receiveBtn");
        Assert.True(level.isReceived);
        Assert.False(list.GetChild(0).Find("receiveBtn").GetComponent<Button>().interactable);
        Assert.True(list.GetChild(0).Find("received").gameObject.activeSelf);
        // Money rises by the 500 shown on the entry, exp ends at 450 + 100 = 550, and the level
        // reads 1.
        Assert.Equal(new[] { money + 500, 550, 1 }, new[] { Global.code.money, player.exp, player.level });
        // Receiving also moved the LEVEL_30 Steam progress to one.
        Assert.Equal(1, Steam("LEVEL_30").CurValue);
        Assert.Equal(stored + 1, Global.code.uiInventory.items.items.Count);
        // The single reward item is appended at the end of the inventory, at the old count.
        Assert.Equal("Medkit", Global.code.uiInventory.items.items[stored].name);
        // A second click on a received entry pays nothing more, as money stays at the first total.
        Do("click receiveBtn");
        Assert.Equal(money + 500, Global.code.money);
    }

    [Fact]
    public void SteamProgressReachingItsTargetUnlocksThatAchievementOnly()
    {
        // Console output is captured so the Steam messages can be checked after the run; the
        // finally block puts the old writer back even when an assertion inside fails.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Host.Start(Play.Fresh());
            // After a second's wait, 4 of 10 kills and 29 of 30 levels are both short of their
            // targets, so nothing unlocks yet.
            Do("wait 1", "call SteamAchiInfo AddSteamAchiPrograss KILL_MAN_10 4", "call SteamAchiInfo AddSteamAchiPrograss LEVEL_30 29");
            Assert.Empty(Steamworks.SteamUserStats.achievements);
            // 4 + 6 reaches 10, so KILL_MAN_10 unlocks while LEVEL_30 stays at 29.
            Do("call SteamAchiInfo AddSteamAchiPrograss KILL_MAN_10 6");
        }
        finally { Console.SetOut(console); }
        Assert.Equal(new[] { "KILL_MAN_10" }, Steamworks.SteamUserStats.achievements);
        foreach (string line in new[] { "Game ID 480", "Received stats and achievements from Steam", "StoreStats - success", "Achievement 'KILL_MAN_10' unlocked!" })
            Assert.Contains(line, log.ToString());
    }

    [Fact]
    public void QuestBoardOpensWithItsListShowsTheClickedQuestAbandonsAndShowsCompletion()
    {
        Host.Start(Play.Fresh());
        Do("wait 2");
        var board = (UIQuest)Host.Find("UIQuest");
        Assert.Equal("Patrol the harbor", board.txtTitle.text);
        // Clicking a quest button shows that quest in the detail fields checked below.
        Do("call QuestButton#2 Clicked");
        Assert.Equal(3, board.questButtonGroup.childCount);
        Assert.Equal("Escort the convoy", board.questButtonGroup.GetChild(1).GetComponent<QuestButton>().text.text);
        Assert.Equal(new[] { "Scout the village", "Find the enemy camp near the village.", "Money: 500       Exp: 80", "0% Complete" },
            new[] { board.txtTitle.text, board.txtDesc.text, board.txtRewards.text, board.txtProgress.text });
        Assert.True(board.detailGroup.activeSelf && board.btnAbandon.activeSelf);
        Do("click btnAbandon");
        // Abandoning the shown quest leaves the selection on the harbor patrol, the title shown
        // when the board opened.
        Assert.Equal("Patrol the harbor", board.selectedQuest.questName);
        // Opened again, the board has nothing selected: its details and their Abandon button are hidden.
        Do("call UIQuest Close", "call UIQuest Open", "click btnAbandon");
        Assert.True(board.selectedQuest == null && !board.detailGroup.activeSelf);
        // The quest is asked for by its object name, Recon, while the window shows its title.
        Do("call UIQuest ShowCompleteQuestWindow Recon");
        Assert.True(board.completeWindow.activeSelf && !board.questWindow.activeSelf);
        Assert.Equal("Scout the village", board.txtTitleComplete.text);
        // After the report and a wait of 1.5 seconds, the third quest in the board's list is
        // completed and the board is hidden.
        Do("call UIQuest ButtonReport", "wait 1.5");
        Assert.True(board.quests.items[2].GetComponent<Quest>().isCompleted && !board.gameObject.activeSelf);

        // A generated quest whose type the editor saved empty picks one.
        Quest generated = Make<Quest>("Generated");
        generated.generate = true;
        generated.questType = "";
        Do("wait 0.1");
        Assert.Contains(generated.questType, new[] { "kill", "deliever", "trainsoldiers", "takeprisoners", "collect" });
    }
}
