// The girls through the host: her screen and file, gifts, story plots, generic dates, and the
// affection rules they rest on.
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class GirlTests
{
    /// <summary>
    /// Returns the Girl on the named transform in the global list; an unknown name throws.
    /// </summary>
    static Girl G(string name) { return Global.code.girls.GetItemWithName(name).GetComponent<Girl>(); }

    /// <summary>
    /// Shorthand for the global instance.
    /// </summary>
    static Global Gl { get { return Global.code; } }

    // A new game on the agent menu, then Anna's screen.
    static void OpenAnna()
    {
        NewGame();
        // The wait lets the new game reach the agent menu before the first icon is clicked.
        Do("wait 1", "call SelectionIcon#0 Click");
    }

    [Fact]
    public void UnlockedGirlOpensOnHerIdleSceneWithPlotsFileAndOutfitsLockedGirlDoesNot()
    {
        OpenAnna();
        // Vera is locked, so clicking her icon leaves the agent menu, panel 7, in place.
        Do("call UIAgentMenu Open", "call SelectionIcon#1 Click");
        Assert.Equal(7, Gl.mainPanelManager.currentPanelIndex);
        // Anna's icon opens her screen, panel 0, whose room scene starts on her idle interaction.
        Do("call SelectionIcon#0 Click", "wait 1");
        Assert.Equal(0, Gl.mainPanelManager.currentPanelIndex);
        PlotScene scene = Gl.curScene.GetComponent<PlotScene>();
        Assert.StartsWith("Anna Room", scene.name);
        Assert.Same(scene.interactions[G("Anna").idleInteractionIndex], Gl.curInteraction);
        PlotIcon[] icons = Gl.uiAgent.senarioGroup.GetComponentsInChildren<PlotIcon>();
        // The first plot icon is unmasked, and the second stays masked until its affection is
        // reached.
        Assert.Equal(new[] { false, true }, System.Array.ConvertAll(icons, i => i.mask.activeSelf));
        Assert.False(Gl.uiAgent.buttonDLC.activeSelf);
        // With language 1 the file shows the name and job in that language.
        Do("set UISettings language 1", "call UIAgent OpenGirlInfo");
        Assert.Equal(6, Gl.overlayPanelManager.currentPanelIndex);
        Assert.Equal("安娜", Gl.uiFile.characterName.text);
        Assert.Equal("步枪手", Gl.uiFile.job.text);
        Do("call UIAgent OpenOutfits");
        // Outfits switch the agent screen's own panel manager to index 2 and close the overlay.
        Assert.Equal(2, Gl.uiAgent.GetComponent<Michsky.UI.Zone.MainPanelManager>().currentPanelIndex);
        Assert.Equal(0, Gl.overlayPanelManager.currentPanelIndex);
    }

    [Fact]
    public void GivingAGiftConsumesItRaisesAffectionStepByStepAndReplies()
    {
        OpenAnna();
        Do("call UIAgent OpenGifts");
        // With no gift in the inventory, the gift panel shows its empty notice.
        Assert.True(Gl.uiAgent.nogift.activeSelf);
        // A gift is bought in the gift shop, then Anna's screen and gift panel are opened again,
        // now with one gift icon.
        Do("call UIShop OpenGiftShop", "call ShopWeaponButton#0 Buy", "call SelectionIcon#0 Click", "call UIAgent OpenGifts");
        Assert.False(Gl.uiAgent.nogift.activeSelf);
        Assert.Single(Gl.uiAgent.giftIconGroup.GetComponentsInChildren<GiftIcon>());
        // Giving removes the gift from the inventory; 0.3 seconds later affection is partway up,
        // between 1 and 19, as it rises in steps.
        Do("call GiftIcon Buy", "wait 0.3");
        Assert.DoesNotContain(Gl.uiInventory.items.items, t => t && t.GetComponent<Item>().itemType == ItemType.gift);
        Assert.InRange(G("Anna").affectionExp, 1, 19);
        Assert.True(Gl.uiAgent.dialogBubble.activeSelf);
        // The bubble shows the first line of one of the gift replies.
        Assert.Contains(Gl.giftReplies, r => r.text[0] == Gl.uiAgent.txtDialogBubble.text);
        Do("wait 2");
        // Once the steps finish, the gift's full 20 affection has been added.
        Assert.Equal(20, G("Anna").affectionExp);
    }

    [Fact]
    public void AffectionLevelsUpAt100CarryingTheExcessAndIsHeldAtFive()
    {
        OpenAnna();
        Girl anna = G("Anna");
        anna.affectionLevel = 4;
        // Exp and its target are both set to 90, so the display starts from one value.
        anna.affectionExp = anna.targetAffectionExp = 90;
        Gl.uiAgent.affectionDisplay.AddAffection(20);
        Do("wait 1");
        Assert.Equal(5, anna.affectionLevel);
        // 90 + 20 = 110 passes 100: level 4 becomes 5, and the 10 over carries into the target.
        Assert.Equal(10, anna.targetAffectionExp);
        // At level 5, more affection raises the level no further.
        Gl.uiAgent.affectionDisplay.AddAffection(100);
        Do("wait 6");
        Assert.Equal(5, anna.affectionLevel);
    }

    [Fact]
    public void PlotsUnlockByAffectionOnlyForAnUnlockedGirl()
    {
        OpenAnna();
        Plot evening = G("Anna").plots[1];
        // The evening plot needs more affection, so the click opens no plot and shows a prompt.
        Do("call PlotIcon#1 Click");
        Assert.Null(Gl.uiDialog.curplot);
        Assert.Equal("Not enough affection.", Gl.uiCombat.prompt.text);
        G("Anna").affectionLevel = 2;
        Girl vera = G("Vera");
        vera.affectionLevel = 5;
        // By the end of the wait, Anna at level 2 has the evening plot unlocked, while Vera's
        // plots stay locked at level 5 because she is not unlocked.
        Do("wait 1.1");
        Assert.True(evening.unlocked);
        Assert.All(vera.plots, p => Assert.False(p.unlocked));
    }

    [Fact]
    public void StoryPlotPlaysStepsFollowsTheChoiceSwitchesInteractionsAndCompletes()
    {
        OpenAnna();
        Plot intro = G("Anna").plots[0];
        // The first plot opens the dialog panel, 4, on the scene's first interaction.
        Do("call PlotIcon#0 Click", "wait 1.2");
        Assert.Equal(4, Gl.mainPanelManager.currentPanelIndex);
        PlotScene scene = Gl.curScene.GetComponent<PlotScene>();
        Assert.Equal("Anna", Gl.uiDialog.npcName.text);
        Assert.Equal("So, you are the one in charge now.", Gl.uiDialog.npcText.text);
        Assert.Same(scene.interactions[0], Gl.curInteraction);
        // A click advances to a step with two choices.
        Do("mouse 0", "wait 1.2");
        Assert.True(Gl.uiDialog.dialogButtonHolder.gameObject.activeSelf);
        Assert.Equal(2, Gl.uiDialog.dialogButtonHolder.childCount);
        // Choice 1 leads to its reply and switches to the second interaction, whose first camera
        // is live.
        Do("call UIDialog ChoiceButtonClicked 1", "wait 1.2");
        Assert.Equal("Yes, commander.", Gl.uiDialog.npcText.text);
        Assert.Same(scene.interactions[1], Gl.curInteraction);
        Assert.True(scene.interactions[1].cameras[0].activeSelf);
        // A camera icon makes camera 1 current and turns camera 0 off.
        Do("call CameraIcon#1 Click");
        Assert.True(scene.interactions[1].cameras[1].activeSelf);
        Assert.False(scene.interactions[1].cameras[0].activeSelf);
        // Without the extension a SeCam camera is refused, and the current camera stays live and current.
        scene.interactions[1].cameras[0].AddComponent<SeCam>();
        // Repeated to show the refusal holds on every call, not just the first.
        for (int i = 0; i < 8; i++)
        {
            scene.interactions[1].SelectCamera(0);
            Assert.Equal(1, scene.interactions[1].curCamIndex);
            Assert.True(scene.interactions[1].cameras[1].activeSelf);
        }
        // Two more steps end the plot, mark it completed and return to the agent menu, panel 7.
        Do("mouse 0", "wait 1.2", "mouse 0", "wait 1.2");
        Assert.True(intro.completed);
        Assert.Equal(7, Gl.mainPanelManager.currentPanelIndex);
    }

    [Fact]
    public void RescuePlotFollowsChoiceZeroAndOpensTheNewGirlPanel()
    {
        OpenAnna();
        // Stars on the first two missions open the rescue's contract, and allstars 3 meets its
        // star check.
        foreach (Transform mission in Gl.missions.items.GetRange(0, 2)) mission.GetComponent<Mission>().stars = 1;
        Do("set Global allstars 3", "call UICampaign Open", "call MissionIcon#2 Click", "wait 1.2", "mouse 0", "wait 1.2",
            "call UIDialog ChoiceButtonClicked 0", "wait 1.2");
        Assert.Equal("Vera", Gl.uiDialog.npcName.text);
        Assert.Equal("Then I trust you.", Gl.uiDialog.npcText.text);
        Do("mouse 0", "wait 1.2", "mouse 0", "wait 1.2");
        Assert.True(G("Vera").plots[0].completed);
        // Completing the rescue plot opens overlay 1, the new girl panel, titled with her name.
        Assert.Equal(1, Gl.overlayPanelManager.currentPanelIndex);
        Assert.Equal("Vera", Gl.uiNewItem.title.text);
    }

    [Fact]
    public void DateCostsItsPriceStepsThroughActionsAndEndsWithThirtyAffection()
    {
        OpenAnna();
        // With 100 money the date is refused: money is unchanged and the screen stays on panel 0.
        Do("call UIAgent OpenGenaricInteractions", "set Global money 100", "call GenaricPlotIcon#0 Click");
        Assert.Equal(100, Gl.money);
        Assert.Equal(0, Gl.mainPanelManager.currentPanelIndex);
        // With 5000 money the date is paid, 500, and after a second the date scene opens on panel
        // 9.
        Do("set Global money 5000", "call GenaricPlotIcon#0 Click", "wait 1");
        Assert.Equal(4500, Gl.money);
        Assert.Equal(9, Gl.mainPanelManager.currentPanelIndex);
        GenaricScene scene = Gl.curScene.GetComponent<GenaricScene>();
        Assert.StartsWith("Coffee", scene.name);
        Assert.Same(scene.interactions[0], Gl.curInteraction);
        Assert.NotNull(Gl.uiGenaricPlot.girlModel);
        Assert.Equal("The coffee here is great.", Gl.uiGenaricPlot.txtDialogBubble.text);
        // Six seconds on, the date has moved to its second action with its own line.
        Do("wait 6");
        Assert.Same(scene.interactions[1], Gl.curInteraction);
        Assert.Equal("I am having fun.", Gl.uiGenaricPlot.txtDialogBubble.text);
        Assert.False(Gl.uiGenaricPlot.endDatePanel.activeSelf);
        // Eight more seconds end the date, showing its end panel, with Anna at 30 affection.
        Do("wait 8");
        Assert.True(Gl.uiGenaricPlot.endDatePanel.activeSelf);
        Assert.Equal(30, G("Anna").affectionExp);
    }

    [Fact]
    public void EmotionSlidersOverTheirSumGiveWayToTheOneTheUserMoved()
    {
        Host.Start(Play.Fresh());
        UpdateSlider emotions = Utility.Instantiate(RM.code.emotionPrefab).GetComponent<UpdateSlider>();
        UnityEngine.UI.Slider[] sliders = { emotions.lovingslider, emotions.sweetslider, emotions.happyslider };
        foreach (UnityEngine.UI.Slider slider in sliders) slider.maxValue = 100f;
        emotions.SliderList.AddRange(sliders);
        // The three sliders may sum to at most 60.
        emotions.MAXValue = 60;
        Do("wait 0.02");
        // sweet is given a value of 50 while its slider shows 10.
        emotions.sweet = 50f;
        emotions.sweetslider.value = 10f;
        // The user moves loving; sweet still eases toward its value, which the slider also reports.
        emotions.loving = 80f;
        emotions.lovingslider.value = 80f;
        Do("wait 0.02");
        // loving keeps the 80 the user set; since 80 alone passes the limit of 60, sweet gives way
        // to 0.
        Assert.Equal(80f, emotions.lovingslider.value);
        Assert.Equal(0f, emotions.sweetslider.value);
    }
}
