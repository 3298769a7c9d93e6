// The campaign's mission pages and the mission preparation, driven through the host as a player clicks them.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CampaignTests
{
    /// <summary>
    /// GetItemWithName returns null for an unknown name, so a missing girl throws here.
    /// </summary>
    static Girl Named(string name) { return Global.code.girls.GetItemWithName(name).GetComponent<Girl>(); }

    /// <summary>
    /// Looked up again on each use, from the global missions list.
    /// </summary>
    static Mission Raid { get { return Global.code.missions.GetItemWithName("Raid").GetComponent<Mission>(); } }

    /// <summary>
    /// The icon at position i on the current page, in child order.
    /// </summary>
    static MissionIcon Icon(int i) { return Global.code.uiCampaign.missionIconGroup.GetChild(i).GetComponent<MissionIcon>(); }

    [Fact]
    public void CampaignPagesMarkMissionsOpenDifficultyAndRescueByStars()
    {
        NewGame();
        UICampaign campaign = Global.code.uiCampaign;
        // Two stars on the first mission show as the two-star image on its icon.
        Raid.stars = 2;
        Do("call UICampaign Open");
        Assert.Equal(8, Global.code.mainPanelManager.currentPanelIndex);
        // A page holds five icons, so the sixth mission goes to page 2.
        Assert.Equal(5, campaign.missionIconGroup.childCount);
        Assert.Equal("Assault", Icon(0).txtMissionType.text);
        Assert.Equal("750", Icon(0).txtReward.text);
        Assert.Same(RM.code.iconStar2, Icon(0).imageStars1.texture);
        Assert.Equal("Contract 1", Icon(0).txtlevel.text);
        // The first mission, already won, has no circle; the mission after it has one.
        Assert.False(Icon(0).circle.activeSelf);
        Assert.True(Icon(1).circle.activeSelf);
        Assert.Equal("Protect", Icon(1).txtMissionType.text);
        // The rescue is locked and shows the 3 stars it asks for.
        Assert.True(Icon(2).locked.activeSelf);
        Assert.Equal("Rescue", Icon(2).txtMissionType.text);
        Assert.Equal("3", Icon(2).txtStarRequirement.text);

        Do("call UICampaign ButtonNextPage");
        Assert.Equal(1, campaign.missionIconGroup.childCount);
        Assert.Equal("2", campaign.txtPageNum.text);
        // Next from the last page wraps back to page 0.
        Do("call UICampaign ButtonNextPage");
        Assert.Equal(0, campaign.curpage);
        // From page 0, two Previous steps wrap to page 1 and back to 0 before the first icon is
        // clicked, which opens the difficulty choice.
        Do("call UICampaign ButtonPreviousPage", "call UICampaign ButtonPreviousPage", "call MissionIcon#0 Click");
        Assert.True(campaign.panelDifficulty.activeSelf);

        // Locked until its contract is reached, the rescue's button takes no click; then it asks for stars.
        Do("call MissionIcon#2 Click");
        // An empty prompt shows that the click did nothing.
        Assert.Equal("", Global.code.uiCombat.prompt.text);
        // A star on the second mission reaches the rescue's contract; the reopened page then lets
        // the click through to the star check.
        Global.code.missions.GetItemWithName("Defense").GetComponent<Mission>().stars = 1;
        Do("call UICampaign Open", "call MissionIcon#2 Click");
        Assert.Equal("You need at least 3 stars to rescue Vera", Global.code.uiCombat.prompt.text);
        Assert.False(Named("Vera").unlocked);
        // The star check reads allstars, so setting it to 3 lets the rescue start its plot and
        // unlocks Vera.
        Global.code.allstars = 3;
        Do("call MissionIcon#2 Click");
        Assert.Equal("Extraction", Global.code.uiDialog.curplot.name);
        Assert.True(Named("Vera").unlocked);
        Assert.Equal(3, Icon(2).mission.stars);
    }

    [Fact]
    public void FiveMissionsMakeOnePageThatNextWrapsOnto()
    {
        NewGame();
        Global.code.missions.RemoveItem(Global.code.missions.GetItemWithName("Nightfall")); // as an inactive mission is left out
        Do("call UICampaign Open", "call UICampaign ButtonNextPage");
        // With five missions left there is one page, and pageCount is 0, the index of that last
        // page; Next wraps to page 0 and keeps all five icons.
        Assert.Equal(0, Global.code.uiCampaign.pageCount);
        Assert.Equal(0, Global.code.uiCampaign.curpage);
        Assert.Equal(5, Global.code.uiCampaign.missionIconGroup.childCount);
    }

    [Fact]
    public void PreparationOpensStorageShowsRefillsAndReadyNeedsEveryoneArmed()
    {
        NewGame();
        // Choosing difficulty 2 for the first mission opens preparation, panel 12, on that
        // mission.
        Do("call UICampaign Open", "call MissionIcon#0 Click", "call UICampaign SelectDifficulty 2");
        Assert.Equal(12, Global.code.mainPanelManager.currentPanelIndex);
        Assert.Same(Raid, Global.code.uiPreparation.curmission);
        Transform prep = Global.code.uiPreparation.transform;
        // Refilling ammo costs nothing and supplies cost 200.
        Assert.Equal("Free", prep.Find("Refill Ammo").GetComponent<RefillIcon>().txtcost.text);
        Assert.Equal("$200", prep.Find("Refill Supplies").GetComponent<RefillIcon>().txtcost.text);

        // Clicking an equipment slot opens the inventory overlay for that slot's name.
        Do("call EquipmentSlot#10 Click");
        Assert.Equal(5, Global.code.overlayPanelManager.currentPanelIndex);
        Assert.Equal("rifle", Global.code.uiInventory.slotname);
        // ShowInfo only shows an item and equips nothing, so Ready is refused while Anna has no
        // weapon.
        Do("call InventoryItemIcon#0 ShowInfo", "call EquipmentSlot#11 Click", "call InventoryItemIcon#0 ShowInfo", "call UIPreparation ButtonReady");
        Assert.Equal("Anna doesn't have any weapon.", Global.code.uiCombat.prompt.text);

        // Clicking the second item equips it; Ready then shows overlay 2, and the map loads after
        // about a second.
        Do("call EquipmentSlot#11 Click", "call InventoryItemIcon#1 Click", "call UIPreparation ButtonReady");
        Assert.Equal(2, Global.code.overlayPanelManager.currentPanelIndex);
        Host.Wait(1.1f);
        Assert.Equal("Harbor", Application.loadedLevelName);
    }

    [Fact]
    public void RepairCostsTwoHundredPerWornArmourOrHelmetAndRestoresThem()
    {
        NewGame();
        Item armor = Global.code.playerGirl.armor.GetComponent<Item>(), helmet = Named("Anna").helmet.GetComponent<Item>();
        armor.condition = 0.5f;
        helmet.condition = 0.25f;
        // Preparation is opened on Raid directly, then repair is asked for the two worn pieces.
        Do("call UIPreparation Open Raid", "call UIPreparation ButtonRepair");
        Assert.Equal("Repair all damaged equipment for $250?", Global.code.uiConfirmation.txt.text);
        Do("call UIConfirmation Confirm");
        // The confirmed repair charges the 250 from the prompt and sets both conditions back to 1.
        Assert.Equal(4750, Global.code.money);
        Assert.Equal(1f, armor.condition);
        Assert.Equal(1f, helmet.condition);
        // With nothing worn, no confirmation opens and a prompt says so.
        Do("call UIPreparation ButtonRepair");
        Assert.False(Global.code.uiConfirmation.gameObject.activeSelf);
        Assert.Equal("Nothing to repair", Global.code.uiCombat.prompt.text);
    }

    [Fact]
    public void SquadSlotsCycleThroughUnlockedGirlsNotInTheSquadAndEmpty()
    {
        NewGame();
        Named("Vera").unlocked = true;
        // Next on the second squad slot fills it with Vera, the one unlocked girl not yet in the
        // squad.
        Do("call UIPreparation Open Raid", "call AgentSelectionIcon#2 ButtonNext");
        Assert.Same(Named("Vera").transform, Global.code.combatagents.items[1]);
        Assert.Equal("Vera", Global.code.uiPreparation.transform.Find("Agent 2").GetComponent<AgentSelectionIcon>().txtname.text);
        // For the third slot no other girl is left, so Next leaves it empty.
        Do("call AgentSelectionIcon#3 ButtonNext");
        Assert.Null(Global.code.combatagents.items[2]);
        // From Vera, Next steps to empty, and Previous steps back to Vera.
        Do("call AgentSelectionIcon#2 ButtonNext");
        Assert.Null(Global.code.combatagents.items[1]);
        Do("call AgentSelectionIcon#2 ButtonPrevious");
        Assert.Same(Named("Vera").transform, Global.code.combatagents.items[1]);
    }
}
