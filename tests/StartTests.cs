// Starting the game as the host does: the World scene and its main menu.
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void WorldStartsOnTheMainMenuWithItsMusicAndNoDlcButton()
    {
        Host.Start(Play.Fresh());
        // Two seconds of frames let the World scene load and the main menu come up.
        Host.Wait(2f);
        Assert.Equal("World", Application.loadedLevelName);
        Assert.True(Host.Shown(Global.code.uiDesktop.transform));
        // The desktop must be the panel at the manager's current index, and its music must be the
        // playing clip while button18 stays hidden.
        Assert.Equal(Global.code.uiDesktop.gameObject, Global.code.mainPanelManager.panels[Global.code.mainPanelManager.currentPanelIndex]);
        Assert.Same(Global.code.uiDesktop.music, MusicPlayer.code.GetComponent<AudioSource>().clip);
        Assert.True(MusicPlayer.code.GetComponent<AudioSource>().isPlaying);
        Assert.False(Global.code.uiDesktop.button18.activeSelf);
    }
}
