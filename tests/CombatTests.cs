// Missions through the host: a map loads after Ready, everyone spawns and fights, the player gives
// orders, and the mission ends in its results; with the rules of winning, losing and reward.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
    static void StartMission(int icon, int difficulty, string wait = "wait 5")
    {
        NewGame();
        // The missions before it are won, so that its contract is open.
        foreach (Transform won in Global.code.missions.items.GetRange(0, icon)) won.GetComponent<Mission>().stars = 1;
        Ready(icon, difficulty, wait);
    }

    // A hit as the ballistics stand-in hands it to a unit's body zone.
    static void HitBody(Transform unit, float damage, float piercing)
    {
        unit.GetComponentsInChildren<CrashData>().First(z => z.crashtype == CrashData.CrashType.Body).TakeDamage(null, damage, piercing);
    }

    static Girl Anna { get { return Global.code.girls.GetItemWithName("Anna").GetComponent<Girl>(); } }

    [Fact]
    public void AfterReadyTheMapSpawnsEveryoneWhoFightUntilTheSquadIsEliminated()
    {
        StartMission(0, 1);
        Assert.Equal("Harbor", Application.loadedLevelName);
        Assert.Equal(4, Scene.code.friendlies.items.Count);
        Assert.Equal(3, Scene.code.enemies.items.Count);
        Assert.Equal(2, Scene.code.civilians.items.Count);
        Assert.Single(Global.code.uiCombat.girlCombatIconGroup.Cast<Transform>());
        Assert.StartsWith("4:5", Global.code.uiCombat.timer.text);
        Assert.False(Scene.code.canWin);

        for (int i = 0; i < 60 && Scene.code.moneyEarned == 0; i++) Do("wait 1");
        Assert.Contains(Global.code.uiCombat.rollHintPanel.transform.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text.Contains(" killed Enemy"));
        Do("wait 90");
        Assert.All(Scene.code.enemies.items, e => Assert.Equal("D", e.tag));
        Assert.True(Scene.code.canWin);
        Assert.Equal(3 * (50 + Global.code.curmission.level), Scene.code.moneyEarned);
    }

    [Fact]
    public void PlayerSwitchesWeaponsStartsTheMedkitOrdersTheTeamOpensDoorsAndWatchesTeammatesAfterDeath()
    {
        StartMission(0, 1);
        ID player = PlayerControl.code._ID;
        // The advancing hostiles are downed first, so that only the test's own hits hurt the player.
        foreach (Transform enemy in Scene.code.enemies.items) HitBody(enemy, 1000f, 1f);
        player.health = player.maxHealth;
        Do("key Alpha2");
        Assert.Same(Global.code.playerGirl.pistol, player.itemInHand);
        Do("key Alpha1");
        Assert.Same(Global.code.playerGirl.rifle, player.itemInHand);
        // Smoke grenades are drawn without an HE grenade.
        Global.code.playerGirl.equipment2 = RM.code.smokeGrenade;
        Do("key Alpha6");
        Assert.Same(RM.code.smokeGrenade, player.itemInHand);
        Do("key Alpha1");

        HitBody(player.transform, 60f, 1f);
        Assert.Equal(40f, player.health);
        // A press of one frame: the medkit starts, and stops as it is let go.
        Do("key Alpha4", "mouse 0");
        Assert.Same(RM.code.medkit, player.itemInHand);
        Assert.True(PlayerControl.code.isUsing);
        Do("wait 0.02");
        Assert.True(Global.code.uiCombat.usingItemPanel.activeSelf);
        Assert.Equal("Using Medkit", Global.code.uiCombat.txtUsingTitle.text);
        Assert.Equal(0.01f, Global.code.uiCombat.usingProgressBar.fillAmount);
        Assert.False(PlayerControl.code.isUsing);
        // Held to the end, it heals and is used up; let go early, it healed nothing.
        Assert.Equal(40f, player.health);
        Do("mouse 0 2.5", "wait 2.5");
        Assert.Equal(90f + Global.code.playerGirl.medicalGrade, player.health);
        Assert.Equal(0, Global.code.playerGirl.GetItemAmountByName("Medkit"));

        Character anna = Scene.code.blueteam.items[0].GetComponent<Character>();
        Do("key Z");
        Assert.Equal(0f, PlayerControl.code.targetMarkerBlue.position.y, 3);
        Assert.True(PlayerControl.code.targetMarkerBlue.position.z > player.transform.position.z);
        // The formation faces from the player toward the point.
        Vector3 toPoint = PlayerControl.code.targetMarkerBlue.position - player.transform.position;
        toPoint.y = 0f;
        Assert.True(Vector3.Dot(Global.code.formation1.forward, toPoint.normalized) > 0.99f);
        Assert.Null(anna.goalTarget.parent);
        Do("key C", "wait 0.1");
        Assert.False(PlayerControl.code.targetMarkerBlue);
        Assert.Same(PlayerControl.code.girlsSpawningPoints[0], anna.goalTarget.parent);
        Do("key F", "wait 0.02");
        Assert.True(Scene.code.doors.items[0].GetComponent<DoorInteraction>().doorStatus);
        Assert.Equal("Close door.", Global.code.uiCombat.hint.text);

        HitBody(player.transform, 1000f, 1f);
        Assert.Equal("D", player.tag);
        Do("wait 5.5");
        Assert.True(Global.code.freecamera.activeSelf);
        Assert.False(PlayerControl.code.deathEffect.gameObject.activeSelf);
    }

    [Fact]
    public void AUnitFiresWithTheChanceOfItsTargetsDistance()
    {
        StartMission(0, 1);
        Character anna = Scene.code.blueteam.items[0].GetComponent<Character>();
        FieldInfo chance = typeof(Character).GetField("triggerChance", BindingFlags.NonPublic | BindingFlags.Instance);
        chance.SetValue(anna, 90f);
        Transform enemy = Scene.code.enemies.items[0];
        anna.SetTarget(enemy);
        enemy.position = anna.transform.position + new Vector3(0f, 0f, 80f);
        anna.CS();
        // 30 at this range, or 60 on the rare roll of a gun of 30 rounds or more.
        Assert.Contains((float)chance.GetValue(anna), new[] { 30f, 60f });
    }

    [Fact]
    public void AFinalObjectiveWithoutTextStillWinsTheMission()
    {
        StartMission(0, 1, "wait 1.1");
        // Emptied as the map loads, before the objective starts.
        Objective[] objectives = Object.FindObjectsOfType<Objective>();
        Assert.Single(objectives);
        objectives[0].description = new string[0];
        Do("wait 4");
        foreach (Transform enemy in Scene.code.enemies.items) HitBody(enemy, 1000f, 1f);
        Do("wait 3");
        Assert.True(Scene.code.canWin);
    }

    [Fact]
    public void APlayersKillCountsTowardTheKillAchievements()
    {
        StartMission(0, 1);
        Scene.code.enemies.items.First(e => e.tag != "D").GetComponent<ID>().HitTorso(PlayerControl.code.transform, 1000f, 1f);
        Do("wait 0.1");
        Assert.Equal(1, Scene.code.kills);
        Assert.Equal(1, Global.code.AllAchievement.Find(a => a.SelfType == AchievementType.Kill_10).curNum);
        Assert.Equal(1, SteamMain.code.SteamAchievements.AchiInfo.AllAchievements.Find(a => a.m_eAchievementKey == SteamAchievementKeys.KILL_MAN_10).CurValue);
    }

    [Fact]
    public void WinPaysRewardBonusAndEarningsRaisesStarsLevelAndAffectionAndLeaveShowsThem()
    {
        StartMission(0, 2);
        Mission raid = Global.code.curmission;
        Do("wait 90");
        int money = Global.code.money, earned = Scene.code.moneyEarned, affection = Anna.affectionExp;
        Do("key Tab", "wait 3");
        Assert.Equal(money + 1500 + 300 + earned, Global.code.money);
        Assert.True(Global.code.uiResult.winGroup.activeSelf);
        Assert.Equal(2, raid.stars);
        Assert.Equal(2, Global.code.curMissionLevel);
        Assert.Equal(1, Global.code.uiResult.resultScene.locators[0].childCount);
        Assert.True(Anna.affectionExp > affection);

        Do("call UIResult ButtonLeave", "wait 3");
        Assert.Equal("World", Application.loadedLevelName);
        Assert.Equal("2", Global.code.uiCampaign.txtStarsEarned.text);
        Assert.Equal(750, raid.GetReward());
    }

    [Fact]
    public void SurvivalIsWonAfterItsWavesAndAMissionIsLostWhenEveryFriendlyIsDown()
    {
        StartMission(1, 1);
        Do("wait 40");
        Assert.Equal(Scene.code.maxRounds, Scene.code.curRounds);
        Assert.True(Scene.code.canWin);
        // The next wave removed the dead of the first; the guns they dropped fire no more.
        WeaponRaycast[] dropped = Object.FindObjectsOfType<WeaponRaycast>().Where(gun => gun.owner == null).ToArray();
        Assert.NotEmpty(dropped);
        foreach (WeaponRaycast gun in dropped)
        {
            int rounds = gun.curMag;
            gun.OpenFire();
            Assert.Equal(rounds, gun.curMag);
        }

        StartMission(0, 1);
        foreach (Transform friendly in Scene.code.friendlies.items.ToArray()) HitBody(friendly, 1000f, 1f);
        Do("wait 1.1");
        Assert.True(Global.code.uiResult.defeatGroup.activeSelf);
        Assert.False(Global.code.uiResult.winGroup.activeSelf);
        Assert.Equal(5, Global.code.mainPanelManager.currentPanelIndex);
    }
}
