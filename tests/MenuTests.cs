/*
 * Drives the menus through GameTest's Boot and Click helpers and checks which scene, screen and
 * popup each step leaves showing. Each test boots afresh. The Korean test sets the culture before
 * Boot so the agreement scene comes up, then resets and boots again to show the agreement is kept
 * across a restart. SceneLoaded answers whether a scene is present, not which screen is current.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Compares root object names with the given string, so it only finds a scene whose root object
    /// carries that name.
    /// </summary>
    private static bool SceneLoaded(string name)
    {
        return UnityPlayer.Roots().Any(r => r.name == name);
    }

    [Fact]
    public void KoreanPlayerAgreesOnceThenBootGoesStraightToTheGame()
    {
        // Set before Boot: with this culture the boot shows the agreement scene instead of the
        // game scene, which the other tests never see.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("ko-KR");
        Boot();
        Assert.True(SceneLoaded(UIScreens.SCENE_AGREE));
        Assert.False(SceneLoaded(UIScreens.SCENE_GAME));

        Click("Agree");
        // Two frames give the Agree click time to move on to the main menu before it is checked.
        Host.Step(2);
        Assert.True(PlayerInfo.Instance.isAgree);
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());

        // Reset and a second Boot stand for a restart, so the stored agreement is what keeps the
        // agreement scene away this time.
        UnityPlayer.Reset();
        Boot();
        Assert.False(SceneLoaded(UIScreens.SCENE_AGREE));
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());
    }

    [Fact]
    public void OtherPlayersBootToTheMainMenu()
    {
        Boot();
        Assert.True(SceneLoaded(UIScreens.SCENE_GAME));
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());
        // With no culture set, the strings come up in English.
        Assert.Equal("en", Strings.Language);
    }

    [Fact]
    public void ClassicMenusLeadTo301AgainstTheComputer()
    {
        Boot();
        Click("Classic");
        Assert.Equal("ModeSelectUI", UIScreenController.Instance.getCurrentScreenName());
        Click("301");
        Assert.Equal("LevelSelectUI", UIScreenController.Instance.getCurrentScreenName());
        Click("Normal");
        Assert.Equal("IngameUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Equal(Game.GameMode.SINGLE, Game.Instance.gameMode);
        Assert.Equal(Game.GameType.ZERO_ONE_3, Game.Instance.gameType);
        Assert.Equal(Game.GameLevel.NORMAL, Game.Instance.gameLevel);

        // Waits out the opening before the first throw, when both 301 players still hold the full
        // 301.
        Host.Wait(8.5f);
        Assert.Equal(Game.GameState.READY_FIRE, Game.Instance.gameState);
        Assert.Equal(301, Game.Instance.getPlayerScore(0));
        Assert.Equal(301, Game.Instance.getPlayerScore(1));
    }

    [Fact]
    public void DualSkipsTheLevelAndKeepsTheSecondPlayer()
    {
        Boot();
        Click("Classic");
        Click("CountUp");
        Click("Practice");
        // Leaves a practice Count Up mid-game through pause and confirm, so the dual game starts
        // after an abandoned one.
        Click("Pause");
        Click("Menu");
        Click("Yes");
        Host.Step(2);
        Click("Dual");
        Click("CountUp");
        Assert.Equal("IngameUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Equal(Game.GameMode.DUAL, Game.Instance.gameMode);
        // Dual takes no level click, and the practice level from the game before must not carry
        // over.
        Assert.NotEqual(Game.GameLevel.PRACTICE, Game.Instance.gameLevel);
    }

    [Fact]
    public void BackOnTheMainMenuAsksBeforeQuitting()
    {
        Boot();
        // The back command on the main menu opens the quit confirmation rather than quitting.
        Host.Run("back");
        Assert.Equal("SelectPopup_QuitApp", UIScreenController.Instance.getCurrentPopupName());
        Click("No");
        Host.Step(1);
        Assert.Null(UIScreenController.Instance.getCurrentPopupName());
        // After No, the popup must be gone from the hierarchy too, not merely no longer current.
        Assert.Null(Host.Find("No"));
        Assert.False(Application.isQuitRequested);
    }
}
