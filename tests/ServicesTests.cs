/*
 * Drives the booted game through its outside services and checks what each leaves on screen, in
 * the player's state or on the console. The services covered are the consent scene, sign-in with
 * its cloud save merge, achievement and leaderboard reports, ads with the review prompt, and
 * promotion popups read from files in dataPath. Printed captures console output while an action
 * runs, and Leave writes the JSON or PNG files a test wants the game to find. ToggleSignIn and
 * PlayAndLeave replay fixed click sequences. Several tests call UnityPlayer.Reset and then Boot to
 * check that a choice survives into the next start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter while act runs and restores it in finally, so a failing
    /// click still leaves the console as it was. The phone's store, share and toast calls are
    /// checked only through this captured text.
    /// </summary>
    private static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    private static string Screen() => UIScreenController.Instance.getCurrentScreenName();
    private static string Popup() => UIScreenController.Instance.getCurrentPopupName();

    /// <summary>A file the promotion server would have left; PNGs get the size asked for.</summary>
    private void Leave(string name, string json = null, int width = 100, int height = 100)
    {
        // CreateDirectory lets the write succeed whether or not dataPath exists yet. With json
        // null, the file is a blank Texture2D of width by height encoded as PNG, so a test can
        // check the loaded size, as the cross test does with 600.
        Directory.CreateDirectory(dataPath);
        string path = Path.Combine(dataPath, name);
        if (json != null) File.WriteAllText(path, json);
        else File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
    }

    /// <summary>
    /// One call flips isSignin, which is why the tests call it twice to sign in and back out. The
    /// 0.6 s waits come after opening and after closing the panel, before anything else is clicked.
    /// </summary>
    private static void ToggleSignIn()
    {
        Click("SignIn");
        Host.Wait(0.6f);
        Click("SignInOut");
        Click("Close");
        Host.Wait(0.6f);
    }

    /// <summary>
    /// Starts a Classic count-up practice, pauses it, checks that the middle ad shows over the
    /// pause, then confirms leaving to the menu. The review test counts on each such round trip
    /// adding to Game.Instance.adPoint.
    /// </summary>
    private static void PlayAndLeave()
    {
        Click("Classic");
        Click("CountUp");
        Click("Practice");
        Host.Wait(1f);
        Click("Pause");
        Assert.True(AdmobManager.Instance.isMiddleShown);
        Click("Menu");
        Click("Yes");
        Host.Wait(1f);
    }

    [Fact]
    public void GdprPlayerAnswersOnceAndCanAnswerAgainFromTheSettings()
    {
        // With GDPR_REGION set to yes, Boot puts the consent scene among the roots.
        Environment.SetEnvironmentVariable("GDPR_REGION", "yes");
        Boot();
        Assert.Contains(UnityPlayer.Roots(), r => r.name == UIScreens.SCENE_GDPR);
        Click("Accept");
        Host.Step(2);
        Assert.Equal("MainUI", Screen());

        Click("Settings");
        Click("Gdpr");
        Host.Step(1);
        Assert.Equal("GdprPopup", Popup());
        // The back key closes the consent popup opened from Settings and returns to SettingPopup
        // without recording an answer.
        Host.Run("back");
        Host.Step(1);
        Assert.Equal("SettingPopup", Popup());
        Click("Gdpr");
        Click("Decline");
        Host.Step(1);
        Assert.Equal("SettingPopup", Popup());

        // After a Decline from the settings, a restart still skips the consent scene, so an answer
        // given once is kept even when it is a refusal.
        UnityPlayer.Reset();
        Boot();
        Assert.DoesNotContain(UnityPlayer.Roots(), r => r.name == UIScreens.SCENE_GDPR);
        Assert.Equal("MainUI", Screen());
    }

    [Fact]
    public void RegionStillBeingCheckedAlsoAsks()
    {
        // A region answer still pending is handled like a consent region: the scene is shown
        // rather than skipped.
        Environment.SetEnvironmentVariable("GDPR_REGION", "checking");
        Boot();
        Assert.Contains(UnityPlayer.Roots(), r => r.name == UIScreens.SCENE_GDPR);
    }

    [Fact]
    public void SignInFromThePanelIsCachedForTheNextStart()
    {
        Boot();
        ToggleSignIn();
        Assert.True(PlayerInfo.Instance.isSignin);
        Assert.Null(Popup());
        Click("SignIn");
        Host.Wait(0.6f);
        Assert.Equal("SingOut", Host.Find("SignInOut").transform.GetChild(0).GetComponent<UISprite>().spriteName);

        // The restart signs in from the cached state without a click. Toggling then signs out, and
        // that state is kept for the following start too.
        UnityPlayer.Reset();
        Boot();
        Assert.True(PlayerInfo.Instance.isSignin);
        ToggleSignIn();
        Assert.False(PlayerInfo.Instance.isSignin);

        UnityPlayer.Reset();
        Boot();
        Assert.False(PlayerInfo.Instance.isSignin);
    }

    [Fact]
    public void SigningInMergesTheCloudSaveKeepingTheBetterStarsAndBestScores()
    {
        Boot();
        PlayerInfo player = PlayerInfo.Instance;
        player.setGrade(1, 3);
        player.setBestNum(1, 10);
        player.setGrade(2, 1);
        player.setBestNum(2, 80);
        player.clearStage = 2;
        player.winCount = 5;
        // Signing in and straight back out leaves this progress in the cloud save.
        ToggleSignIn();
        ToggleSignIn();

        // A new phone: the local progress is gone, the cloud save is not.
        UnityPlayer.Reset();
        string local;
        PlayerInfo.getFilePath(out local);
        // Deleting the local save makes the next Boot start from empty progress, as a new device
        // would.
        File.Delete(local);
        Boot();
        player = PlayerInfo.Instance;
        player.setGrade(1, 1);
        player.setBestNum(1, 90);
        player.setGrade(2, 3);
        player.setBestNum(2, 20);
        player.clearStage = 3;
        player.winCount = 1;
        player.loseCount = 4;
        ToggleSignIn();

        // Each field is merged on its own, keeping the larger value. Stage 1 takes 3 stars from
        // the cloud and best 90 from local, while stage 2 takes local 3 stars and cloud best 80.
        // clearStage 3, winCount 5 and loseCount 4 are likewise the larger of the two saves.
        Assert.Equal(3, player.getGrade(1));
        Assert.Equal(3, player.getGrade(2));
        Assert.Equal(90, player.getBestNum(1));
        Assert.Equal(80, player.getBestNum(2));
        Assert.Equal(3, player.clearStage);
        Assert.Equal(5, player.winCount);
        Assert.Equal(4, player.loseCount);
    }

    [Fact]
    public void ProgressReachesPlayGamesUnderItsIdsOnlyWhenSignedIn()
    {
        Boot();
        PlayerInfo player = PlayerInfo.Instance;
        player.winCount = 1;
        player.checkClassicAchi(Game.GameType.ZERO_ONE_3, 6);
        // Nothing is reported before sign-in, and nothing is held back for later either:
        // afterwards the list holds only the two ids reported while signed in.
        Assert.Empty(SocialManager.Instance.achievements);

        ToggleSignIn();
        player.winCount = 2;
        player.checkClassicAchi(Game.GameType.ZERO_ONE_3, 7);
        player.checkClassicAchi(Game.GameType.COUNT_UP, 400);
        // OrderBy on a bool puts the 1-win id first, since false sorts before true. That makes the
        // check independent of the order in which the two were reported.
        Assert.Equal(new[] { GPGSIDs.achievement_multiplayer_1_win, GPGSIDs.achievement_classic_count_up_400_score },
            SocialManager.Instance.achievements.OrderBy(a => a != GPGSIDs.achievement_multiplayer_1_win));
        // The multiplayer leaderboard receives winCount, which is 2 here.
        Assert.Equal(2, SocialManager.Instance.leaderboards[GPGSIDs.leaderboard_multiplayer_rank]);
    }

    [Fact]
    public void AnAchievementUnlockedOnceIsNotAskedAgain()
    {
        Boot();
        ToggleSignIn();
        PlayerInfo.Instance.setGrade(1, 3);
        Assert.Contains(GPGSIDs.achievement_get_3_stars, SocialManager.Instance.achievements);

        // The next start signs in from the cache with a fresh Play Games session.
        UnityPlayer.Reset();
        Boot();
        PlayerInfo.Instance.setGrade(2, 3);
        // The stage leaderboard gets the star total, 3 + 3 = 6. The 3-star achievement, already
        // unlocked in the earlier session, is not sent again.
        Assert.Equal(6, SocialManager.Instance.leaderboards[GPGSIDs.leaderboard_stage_rank]);
        Assert.DoesNotContain(GPGSIDs.achievement_get_3_stars, SocialManager.Instance.achievements);
    }

    [Fact]
    public void TenAdPointsBringTheReviewThenTheInterstitial()
    {
        Boot();
        PlayAndLeave();
        // One round trip does not bring the review popup, but the second does. It comes instead of
        // an interstitial, so interCount stays 0.
        Assert.Null(Host.Find("SelectPopup_Review(Clone)"));
        PlayAndLeave();
        Assert.NotNull(Host.Find("SelectPopup_Review(Clone)"));
        Assert.Equal(0, AdmobManager.Instance.interCount);
        Assert.True(PlayerInfo.Instance.isReview);
        Assert.Contains("[phone] open store page: com.velrovo.dart", Printed(() => Click("Yes")));

        PlayAndLeave();
        // The third trip shows the interstitial and resets adPoint to 0. Afterwards the banner is
        // back and the middle ad is hidden.
        Assert.Equal(1, AdmobManager.Instance.interCount);
        Assert.Equal(0, Game.Instance.adPoint);
        Assert.True(AdmobManager.Instance.isBannerShown);
        Assert.False(AdmobManager.Instance.isMiddleShown);
    }

    [Fact]
    public void CrossPopupSkipsAMissingImageAndTurnsOffAfterTheLast()
    {
        // There are three entries but only golf.png exists, so the popup skips bowling, whose
        // image is missing, and shows golf at its real 600 px width.
        Leave("cross.json", "[{\"url\": \"https://cdn/x/bowling.png\", \"package\": \"com.bowling\"},"
            + " {\"url\": \"https://cdn/x/golf.png\", \"package\": \"com.golf\"}, {\"url\": \"https://cdn/x/pool.png\", \"package\": \"com.pool\"}]");
        Leave("golf.png", width: 600, height: 900);
        Boot();
        Assert.Equal("CrossPopup", Popup());
        Assert.Equal(600, Host.Find("CrossImage").GetComponent<UITexture>().mainTexture.width);

        // Clicking the image opens that entry's package, after which the popup closes and cross
        // promotion reports off.
        Assert.Contains("[phone] open store page: com.golf", Printed(() => Click("CrossImage")));
        Host.Step(1);
        Assert.Null(Popup());
        Assert.False(CrossManager.Instance.getCrossOn());
    }

    [Fact]
    public void MoreGamesScreenOpensStorePagesAndLeadsToTheMenu()
    {
        Leave("more.json", "[{\"package\": \"com.bowling\", \"image\": \"bowling.png\", \"installed\": true},"
            + " {\"package\": \"com.golf\", \"image\": \"golf.png\"}, {\"package\": \"com.pool\", \"image\": \"pool.png\"}]");
        // The first entry is marked installed, so only its button shows the gotit mark. Every
        // screen picture and icon is written so the screen can load all of them.
        foreach (string picture in new[] { "background", "btnback", "gotit", "xbtn", "morebtn", "startbtn" }) Leave("more_" + picture + ".png");
        foreach (string icon in new[] { "bowling", "golf", "pool" }) Leave(icon + ".png");
        Boot();
        Assert.Equal("MoreSceneUI", Screen());
        Assert.True(Host.Find("Icon0").GetComponent<MoreButton>()._gotit.gameObject.activeSelf);
        Assert.False(Host.Find("Icon1").GetComponent<MoreButton>()._gotit.gameObject.activeSelf);

        // Icons fill the two rows column by column: the second button holds the third app.
        string opened = Printed(() => { Click("Icon0"); Click("Icon1"); Click("Icon2"); Click("More"); });
        // Icon1 opens pool, the third entry, because of the column-by-column fill. Carriage
        // returns are stripped so the expected text holds under either newline convention.
        Assert.Equal("[phone] open store page: com.bowling\n[phone] open store page: com.pool\n[phone] open developer page\n", opened.Replace("\r", ""));
        Click("Start");
        Assert.Equal("MainUI", Screen());
    }

    [Fact]
    public void ToastAndResultShareReachThePhone()
    {
        Boot();
        Click("Settings");
        // Clicking a locked dart in Settings sends the REQUIRE_MULTI_3_WIN text as a toast.
        Assert.Contains("[phone] toast: " + Strings.Get(StringID.REQUIRE_MULTI_3_WIN), Printed(() => Click("Dart3Wins")));
        Click("Close");
        Click("Classic");
        Click("HalfIt");
        Click("Practice");
        Host.Wait(8.5f);
        // Keeps throwing in the Half-It practice until the result popup shows, for at most 30
        // tries, so a game that never ends fails the share assert instead of looping forever.
        for (int i = 0; i < 30 && Popup() != "ResultPopup"; i++)
        {
            Host.Swipe(0.5f, 0.2f, 0.5f, 0.5f);
            Host.Wait(3f);
        }
        Assert.Contains("[phone] share: Dart King https://play.google.com/store/apps/details?id=com.velrovo.dart", Printed(() => Click("Share")));
    }
}
