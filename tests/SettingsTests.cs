/*
 * Checks the game's settings and in-game controls: the sound switch and its saved state, locked
 * dart types, pausing on lost focus, the pause and menu popups, the move-camera buttons and the
 * order of the back key's targets. StartPractice is the shared way into a Classic 301 practice and
 * fails early unless the game is ready for a throw after 7 s. Music reads SoundManager's private
 * _audio through Build.Get so that playback can be checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    private static AudioSource Music()
    {
        return (AudioSource)Build.Get(SoundManager.Instance, "_audio");
    }

    private static string Popup()
    {
        return UIScreenController.Instance.getCurrentPopupName();
    }

    private void StartPractice()
    {
        Boot();
        Click("Classic");
        Click("301");
        Click("Practice");
        Host.Wait(7f);
        Assert.Equal(Game.GameState.READY_FIRE, Game.Instance.gameState);
    }

    [Fact]
    public void SoundTurnedOffInSettingsStopsTheMusicAndStaysOffOnTheNextStart()
    {
        Boot();
        Assert.True(Music().isPlaying);
        Click("Settings");
        Click("Sound");
        Assert.False(Music().isPlaying);
        // Turning sound off also zeroes NGUITools.soundVolume, the volume NGUI plays its UI sounds
        // at.
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.Equal("ButtonSoundOff", Host.Find("Sound").GetComponent<UISprite>().spriteName);

        UnityPlayer.Reset();
        // The static volume is set back to 1 before the restart, so the off state seen after Boot
        // must come from the saved setting.
        NGUITools.soundVolume = 1f;
        Boot();
        Assert.False(Music().isPlaying);
        Click("Settings");
        Assert.Equal("ButtonSoundOff", Host.Find("Sound").GetComponent<UISprite>().spriteName);
        Click("Sound");
        Assert.True(Music().isPlaying);
        Assert.Equal(1f, NGUITools.soundVolume);
    }

    [Fact]
    public void ALockedDartTypeIsRefusedWithOneToastAndAnUnlockedOneIsChosen()
    {
        Boot();
        // With rewardCount 3, the shown tree lists a lock only on the 100-wins dart.
        PlayerInfo.Instance.rewardCount = 3;
        Click("Settings");
        string shown = Host.Show();
        Assert.DoesNotContain("Dart3Wins/Lock", shown);
        Assert.Contains("Dart100Wins/Lock <Lock>", shown);

        TextWriter console = Console.Out;
        StringWriter phone = new StringWriter();
        Console.SetOut(phone);
        try
        {
            Click("Dart100Wins");
            Click("Dart100Wins");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(PlayerInfo.DartType.NORMAL, PlayerInfo.Instance.dartType);
        // There is exactly one toast line for two clicks on the same locked dart, and the dart
        // type stays NORMAL.
        Assert.Equal("[phone] toast: " + Strings.Get(StringID.REQUIRE_MULTI_100_WIN) + Environment.NewLine, phone.ToString());

        Click("Dart3Wins");
        Assert.Equal(PlayerInfo.DartType.WIN_30, PlayerInfo.Instance.dartType);
        // The SelectedDart marker moves onto the chosen dart.
        Assert.Equal(Host.Find("Dart3Wins").transform.position, Host.Find("SelectedDart").transform.position);
    }

    [Fact]
    public void LosingFocusPausesTheComputersTurnUntilContinue()
    {
        Boot();
        Click("Classic");
        Click("301");
        Click("Easy");
        Host.Wait(7f);
        // Three throws end the player's turn. With CameraPopup clicked away, player 1, the
        // computer, is to play 1.5 s later.
        for (int i = 0; i < 3; i++)
        {
            Host.Swipe(0.5f, 0.2f, 0.5f, 0.5f);
            Host.Wait(2f);
        }
        Click("CameraPopup");
        Host.Wait(1.5f);
        Assert.Equal(1, Game.Instance.currentPlayer);

        // The pause command opens the pause popup and sets timeScale to 0. The computer is frozen:
        // after 10 s it is still player 1 with the full 301.
        Host.Run("pause");
        Assert.Equal("PausePopup", Popup());
        Assert.Equal(0f, Time.timeScale);
        Host.Wait(10f);
        Assert.Equal(1, Game.Instance.currentPlayer);
        Assert.Equal(301, Game.Instance.getPlayerScore(1));

        Click("Continue");
        Host.Step(1);
        Assert.Null(Popup());
        Assert.Equal(1f, Time.timeScale);
        // Once timeScale is back at 1, 10 s let the computer finish its turn, and play returns to
        // player 0 in round 1.
        Host.Wait(10f);
        Assert.Equal(0, Game.Instance.currentPlayer);
        Assert.Equal(1, Game.Instance.gameRound);
    }

    [Fact]
    public void TheCoveredPausePopupComesBackAndGoingToTheMenuClosesAll()
    {
        // The turn camera covers the move-camera popup; pausing switches the camera out for the
        // pause popup alone, and continuing brings the covered popup back.
        StartPractice();
        Click("Camera");
        for (int i = 0; i < 3; i++) Darts.Throw(320);
        Assert.Equal("CameraPopup", Popup());
        Host.Run("pause");
        Host.Step(1);
        Assert.Equal("PausePopup", Popup());
        Assert.Null(Host.Find("MoveCamPopup"));
        Click("Continue");
        Host.Step(1);
        Assert.Equal("MoveCamPopup", Popup());
        Assert.Null(Host.Find("PausePopup"));
        // Reset gives the second half a fresh game.
        UnityPlayer.Reset();

        StartPractice();
        Click("Pause");
        Click("Menu");
        Host.Step(1);
        Assert.Equal("SelectPopup_Main", Popup());
        // The menu confirmation replaces the pause popup. No brings the pause popup back, still at
        // timeScale 0.
        Assert.Null(Host.Find("Continue"));

        Click("No");
        Host.Step(1);
        Assert.Equal("PausePopup", Popup());
        Assert.NotNull(Host.Find("Continue"));
        Assert.Equal(0f, Time.timeScale);

        // NewGame opens a confirmation. The pause command over it shows the pause popup and
        // removes the confirmation's Yes.
        Click("NewGame");
        Host.Run("pause");
        Host.Step(1);
        Assert.Equal("PausePopup", Popup());
        Assert.Null(Host.Find("Yes"));

        Click("Menu");
        Click("Yes");
        // Confirming the menu ends on the main screen with every popup closed and timeScale back
        // at 1.
        Host.Step(2);
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Null(Popup());
        Assert.Null(Host.Find("Continue"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HeldAndDraggedMoveCameraButtonsStayWithinTheClamp()
    {
        StartPractice();
        Click("Camera");
        Host.Run("press Up");
        Host.Wait(0.5f);
        Host.Run("release Up");
        Vector3 offset = Game.Instance.getCameraOffset();
        // Holding Up for 0.5 s moves y to between 0.5 and 0.6, which is a rate of 1 to 1.2 per
        // second.
        Assert.InRange(offset.y, 0.5f, 0.6f);
        Assert.Equal(0f, offset.x);

        Host.Run("press Left");
        Host.Wait(3f);
        Host.Run("release Left");
        // Three seconds of Left would go past the edge, so x stops at -0.8, the left clamp.
        Assert.Equal(-0.8f, Game.Instance.getCameraOffset().x);

        Host.Run("press Drag");
        Host.Swipe(0.5f, 0.5f, 0.5f, 0.2f);
        Host.Run("release Drag");
        // A drag of 0.3 of the view reaches the upper clamp, 1.25, and throws no dart.
        Assert.Equal(1.25f, Game.Instance.getCameraOffset().y);
        Assert.Equal(0, Game.Instance.getThrowCount());

        // A later swipe with no button pressed leaves the camera where it is.
        Host.Swipe(0.5f, 0.5f, 0.5f, 0.9f);
        Assert.Equal(1.25f, Game.Instance.getCameraOffset().y);

        Host.Run("press Down");
        Host.Wait(3f);
        Host.Run("release Down");
        // Three seconds of Down reach the lower clamp, -0.4. x stays at -0.8 and z stays at 0.
        Assert.Equal(new Vector3(-0.8f, -0.4f, 0f), Game.Instance.getCameraOffset());
    }

    [Fact]
    public void BackKeyGoesToTheIntroThenTheReviewThenTheTopPopupThenTheScreen()
    {
        Boot();
        Click("Classic");
        Click("301");
        Click("Practice");
        Host.Wait(1f);
        Assert.Equal(Game.GameState.INIT_GAME, Game.Instance.gameState);
        Host.Run("back");
        Host.Step(1);
        // During the intro, back leaves GameStartPopup up, and 0.3 s later its background is at
        // full scale 1.
        Assert.Equal("GameStartPopup", Popup());
        Host.Wait(0.3f);
        Assert.Equal(1f, ((UISprite)Build.Get(Host.Find("GameStartPopup").GetComponent<GameStartPopup>(), "_background")).transform.localScale.x);
        Host.Wait(3f);
        Assert.Equal("TutorialGuidePopup", Popup());
        // Once the tutorial guide shows, back opens pause, and a second back closes it, returning
        // to the guide at timeScale 1.
        Host.Run("back");
        Assert.Equal("PausePopup", Popup());
        Host.Run("back");
        Host.Step(1);
        Assert.Equal("TutorialGuidePopup", Popup());
        Assert.Equal(1f, Time.timeScale);

        Click("Pause");
        Click("NewGame");
        Click("Yes");
        Host.Step(2);
        Assert.Equal("GameStartPopup", Popup());
        Host.Wait(3f);
        Click("Pause");
        Click("Menu");
        Click("Yes");
        Host.Step(2);
        Click("Classic");
        Click("301");
        Click("Practice");
        Host.Wait(1f);
        Host.Tap(0.5f, 0.5f);
        Host.Step(1);
        Assert.Equal("GameStartPopup", Popup());
        Host.Wait(3f);

        // With adPoint at 10, leaving the game brings a popup with a More button. Back closes only
        // that popup, and the next back, with nothing left open, asks to quit.
        Game.Instance.adPoint = 10;
        Click("Pause");
        Click("Menu");
        Click("Yes");
        Host.Step(2);
        Assert.NotNull(Host.Find("More"));
        Host.Run("back");
        Assert.Null(Host.Find("More"));
        Assert.Null(Popup());
        Host.Run("back");
        Assert.Equal("SelectPopup_QuitApp", Popup());
    }
}
