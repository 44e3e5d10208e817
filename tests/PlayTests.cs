/*
 * Plays whole games by swipe, against the computer, in practice and in dual, and checks the
 * scores, the on-screen effects and the result screens. Darts turns a target code into a swipe,
 * waits for a turn a person at the host may take, and plays a game out to its result popup with a
 * chosen aim. PlayTests uses it for 301, 501, Count Up, Cricket, Round the Clock and Half It.
 * Throw and PlayOut step frames until MyTurn holds, so computer turns pass between the person's
 * throws.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Throws by swipe at a board target, as a person at the host does, and plays games out.</summary>
public static class Darts
{
    /// <summary>A real board's numbers clockwise from the top.</summary>
    public static readonly int[] Sectors = { 20, 1, 18, 4, 13, 6, 10, 15, 2, 17, 3, 19, 7, 16, 8, 11, 14, 9, 12, 5 };

    public static Game G => Game.Instance;

    /// <summary>
    /// Dual goes straight from its mode button to the game type; the other levels are picked after
    /// the type.
    /// </summary>
    public static void Start(string type, string level)
    {
        Assert.True(Host.Click(level == "Dual" ? "Dual" : "Classic"));
        Assert.True(Host.Click(type));
        if (level != "Dual") Assert.True(Host.Click(level));
    }

    /// <summary>
    /// Swipes up at ring*100 + number as pickNumber codes it (320 triple 20, 225 inner bull, 114 single
    /// 14 or 14, 0 off the board); the swipe's end sets where the dart lands, measured on the host's board.
    /// </summary>
    public static void Aim(int code)
    {
        // Ring is the hundreds digit with a floor of 1, so 14 and 114 both aim at single 14.
        int number = code % 100, ring = Math.Max(1, code / 100);
        // Radius as a share of the board: 0.95 lands off the board for code 0, 0.015 or 0.055 for
        // the bull, then the treble and double ring radii, and 0.3 for singles inside the treble
        // ring. For example, 320 gives number 20, ring 3, r 0.4625.
        float r = code == 0 ? 0.95f : number == 25 ? (ring == 2 ? 0.015f : 0.055f) : ring == 3 ? 0.4625f : ring == 2 ? 0.7465f : 0.3f;
        // Sector 20 has index 0 and sits straight up at 90 degrees, each next index 18 degrees
        // clockwise. A number not in Sectors, 0 or 25, gets index -1 and so 108 degrees, which
        // matters little at the bull's tiny radius.
        float angle = (90f - 18f * Array.IndexOf(Sectors, number)) * Mathf.Deg2Rad;
        float bx = r * Mathf.Cos(angle), by = r * Mathf.Sin(angle);
        // Board x maps linearly onto screen x around 0.5, and screen y is a quadratic in board y.
        // For 320, bx is 0 and by is 0.4625, so the swipe ends at x 0.5 and y ≈ 0.4445 + 0.1168 +
        // 0.0134 ≈ 0.575, the treble 20 swipe the multiplayer tests use.
        float x = 0.5f + bx * 0.4505f;
        Host.Swipe(x, 0.2f, x, 0.4445f + 0.2526f * by + 0.0628f * by * by);
    }

    /// <summary>
    /// A person may throw on READY_FIRE in player 0's turn, or in any turn in dual. FINISH counts
    /// too, so the waiting loops stop once the game ends.
    /// </summary>
    public static bool MyTurn => G.gameState == Game.GameState.FINISH
        || G.gameState == Game.GameState.READY_FIRE && (G.currentPlayer == 0 || G.gameMode == Game.GameMode.DUAL);

    /// <summary>Waits for a person's turn (the computer throws meanwhile), throws, and lets the dart land.</summary>
    public static void Throw(int code)
    {
        // Allows up to 900 frames for the computer to take its throws first.
        for (int i = 0; i < 900 && !MyTurn; i++) Host.Step(1);
        Assert.True(MyTurn, "no turn to throw");
        // Throwing into a finished game fails the test rather than doing nothing.
        Assert.NotEqual(Game.GameState.FINISH, G.gameState);
        Aim(code);
        // Half a second lets the dart land and score before the caller reads the state.
        Host.Wait(0.5f);
    }

    /// <summary>Throws at aim() until the game ends, then waits for the result popup.</summary>
    public static void PlayOut(Func<int> aim)
    {
        // At most 200 throws guard against a game that never ends. aim is called afresh for each
        // throw, so it can follow the current target.
        for (int i = 0; i < 200 && G.gameState != Game.GameState.FINISH; i++)
        {
            for (int f = 0; f < 900 && !MyTurn; f++) Host.Step(1);
            if (G.gameState != Game.GameState.FINISH) Throw(aim());
        }
        // The result popup comes some frames after FINISH, so up to 300 more frames are stepped.
        for (int i = 0; i < 300 && Popup != "ResultPopup"; i++) Host.Step(1);
        Assert.Equal("ResultPopup", Popup);
    }

    public static string Popup => UIScreenController.Instance.getCurrentPopupName();

    /// <summary>The first label shown under the named object.</summary>
    public static string Text(string name) => Host.Find(name).GetComponentInChildren<UILabel>().text;
}

public class PlayTests : GameTest
{
    private static Game G => Game.Instance;

    [Fact]
    public void Game301AgainstTheEasyComputerEndsInItsResultPopup()
    {
        Boot();
        SocialManager.Instance.SignIn();
        Darts.Start("301", "Easy");
        Host.Wait(4.5f);
        Assert.Equal("GameStartPopup", Darts.Popup);
        // At 4.5 s the start popup is up and no target is lit; 5 s later, 20 is lit and pickNumber
        // agrees, suggesting treble 20.
        Assert.DoesNotContain("target lit", Host.Show());
        Host.Wait(5f);
        Assert.Contains("target lit: 20", Host.Show());
        Assert.Equal(320, G.pickNumber());

        // The hit's score fades in from nothing over 0.2 s, shows, then fades out from full.
        Darts.Aim(320);
        for (int i = 0; i < 30 && Host.Find("ScoreEffect") == null; i++) Host.Step(1);
        UILabel effect = Host.Find("ScoreEffect").GetComponentInChildren<UILabel>();
        // One frame after the effect appears, its alpha is between 0.1 and 0.4, still fading in.
        Host.Step(1);
        Assert.InRange(effect.alpha, 0.1f, 0.4f);
        Host.Wait(0.35f);
        Assert.InRange(effect.alpha, 0.7f, 1f);
        // A treble 20 takes 60 off 301.
        Assert.Equal(241, G.getPlayerScore(0));
        Assert.Equal("60", Darts.Text("ScoreEffect"));
        Assert.Equal("60", Darts.Text("PlayerPanel1"));
        Darts.Throw(320);
        Darts.Throw(320);
        // The turn total label is a private field of CameraPopup. It is watched until it reads
        // -180 for the three treble 20s, and then checked to be fading in.
        UILabel turn = (UILabel)Build.Get(Host.Find("CameraPopup").GetComponent<CameraPopup>(), "_scoreLabel");
        for (int i = 0; i < 60 && turn.text != "-180"; i++) Host.Step(1);
        Host.Step(1);
        Assert.InRange(turn.alpha, 0f, 0.4f);
        Host.Wait(1f);
        Assert.Equal("CameraPopup", Darts.Popup);
        Assert.Equal("-180", Darts.Text("scoreLabel"));
        // 121 is 301 less 180.
        Assert.Equal("121", Darts.Text("ZeroOneBoard1P"));

        Host.Wait(3f);
        // After the turn camera the computer throws, and PlayOut lets its turns pass while this
        // side keeps aiming where pickNumber suggests.
        Assert.Equal(1, G.currentPlayer);
        Darts.PlayOut(() => G.pickNumber());
        Assert.Equal(1, G.isWin);
        string show = Host.Show();
        Assert.Contains("ZeroOneResult/Win <Win>", show);
        Assert.Contains("ZeroOneResult/myRound \"2\"", show);
        Assert.Contains("ZeroOneResult/myTotalScore \"0\"", show);
        // The private achievement flag _achi_classic_301_six is set by this win.
        Assert.True((bool)Build.Get(PlayerInfo.Instance, "_achi_classic_301_six"));
    }

    [Fact]
    public void TheTurnCameraShowsOnlyThisGamesTurnAfterAGameLeftMidTurn()
    {
        Boot();
        Darts.Start("301", "Practice");
        Host.Wait(8.5f);
        Darts.Throw(320);
        Darts.Throw(225);
        Click("Pause");
        Click("Menu");
        // The first game is left after two darts, mid-turn.
        Click("Yes");
        Host.Wait(1f);
        Darts.Start("301", "Practice");
        Host.Wait(8.5f);
        Darts.Throw(320);
        Darts.Throw(320);
        // T20, T20 and single 20 make 140, so the camera must show -140 with nothing from the
        // abandoned turn.
        Darts.Throw(120);
        Host.Wait(1f);
        Assert.Equal("CameraPopup", Darts.Popup);
        Assert.Equal("-140", Darts.Text("scoreLabel"));
    }

    [Fact]
    public void ASwipeThatIsNoThrowShowsTheTutorialAndADartPastEverythingIsGivenBack()
    {
        Boot();
        Darts.Start("CountUp", "Practice");
        Host.Wait(8.5f);
        Assert.Equal("TutorialGuidePopup", Darts.Popup);
        // A downward swipe is no throw: the tutorial stays and no dart is counted.
        Host.Swipe(0.5f, 0.5f, 0.5f, 0.3f);
        Host.Step(1);
        Assert.Equal("TutorialGuidePopup", Darts.Popup);
        Assert.Equal(0, G.getThrowCount(0));

        // With the camera raised, an upward swipe sends the dart past the whole board. It reaches
        // SHOOTED and is then given back: throwing is ready again, with no throw counted and no
        // score.
        G.setCameraOffset(new Vector3(0f, 1.25f, 0f));
        Host.Swipe(0.5f, 0.6f, 0.5f, 1f);
        Assert.Null(Darts.Popup);
        Assert.Equal(Game.GameState.SHOOTED, G.gameState);
        Host.Wait(1f);
        Assert.Equal(Game.GameState.READY_FIRE, G.gameState);
        Assert.Equal(0, G.getThrowCount(0));
        Assert.Equal(0, G.getPlayerScore(0));
    }

    [Fact]
    public void Game501LostToTheHardComputerWhileEveryDartMisses()
    {
        Boot();
        Darts.Start("501", "Hard");
        Host.Wait(8.5f);
        Assert.DoesNotContain("target lit", Host.Show());
        // Code 0 lands off the board and shows M.
        Darts.Throw(0);
        Assert.Equal("M", Darts.Text("ScoreEffect"));
        Darts.PlayOut(() => 0);
        Assert.Equal(-1, G.isWin);
        // Every dart missed, so this side is still on 501 while the hard computer reached 0.
        Assert.Equal(501, G.getPlayerScore(0));
        Assert.Equal(0, G.getPlayerScore(1));
        string show = Host.Show();
        Assert.Contains("ZeroOneResult/Lose <Lose>", show);
        Assert.Contains("ZeroOneResult/enemyTotalScore \"0\"", show);
    }

    [Fact]
    public void CountUpInDualRunsEightRoundsAndTheSecondPlayerWins()
    {
        Boot();
        Darts.Start("CountUp", "Dual");
        Host.Wait(8.5f);
        // Player 0 throws single 20s and player 1 treble 20s, so eight rounds of three darts give
        // 8 × 60 = 480 and 8 × 180 = 1440.
        Darts.PlayOut(() => G.currentPlayer == 0 ? 120 : 320);
        Assert.Equal(8 * 60, G.getPlayerScore(0));
        Assert.Equal(8 * 180, G.getPlayerScore(1));
        string show = Host.Show();
        Assert.Contains("CountUpResult/Win <Win>", show);
        Assert.Contains("CountUpResult/MyRound7 \"60\"", show);
        Assert.Contains("CountUpResult/EnemyRound7 \"180\"", show);
        Assert.Contains("CountUpResult/myTotalScore \"480\"", show);
    }

    [Fact]
    public void CricketAgainstTheNormalComputerEndsWhenOneSideHasClosedAll()
    {
        Boot();
        Darts.Start("Cricket", "Normal");
        Host.Wait(8.5f);
        // Aims at the treble of the suggested number, or at the inner bull when the suggestion is
        // 25.
        Darts.PlayOut(() => G.pickNumber() == 25 ? 225 : 300 + G.pickNumber());
        int me = G.getPlayerScore(0), com = G.getPlayerScore(1);
        // At least one player must hold three or more marks on all seven numbers.
        Assert.Contains(new[] { 0, 1 }, p => Enumerable.Range(0, 7).All(i => G.getRoundScore(p, i) >= 3));
        // isWin follows the sign of the point difference: 1, 0 or -1.
        Assert.Equal(Math.Sign(me - com), G.isWin);
        Assert.Contains("CricketResult/" + (me > com ? "Win <Win>" : me == com ? "Draw <Draw>" : "Lose <Lose>"), Host.Show());
        Assert.Contains("CricketResult/myTotalScore \"" + me + "\"", Host.Show());
    }

    [Fact]
    public void RoundTheClockInPracticeGoesFromOneToTwenty()
    {
        Boot();
        Darts.Start("RoundTheClock", "Practice");
        Host.Wait(8.5f);
        // A single 1 hits the first target, shows H and moves the target on to 2.
        Darts.Throw(101);
        Assert.Equal("H", Darts.Text("ScoreEffect"));
        Assert.Equal(2, G.getTargetNumber());
        // Aiming at each target as a single, twenty hits in a row finish within seven rounds of
        // three darts.
        Darts.PlayOut(() => G.getTargetNumber());
        Assert.Equal(20, G.getPlayerScore(0));
        string show = Host.Show();
        Assert.Contains("RoundTheClockResult/Win <Win>", show);
        Assert.Contains("RoundTheClockResult/myRound \"7\"", show);
        Assert.Contains("RoundTheClockResult/myPoint \"20\"", show);
        // A practice game shows no opponent points.
        Assert.DoesNotContain("enemyPoint", show);
    }

    [Fact]
    public void HalfItAgainstTheEasyComputerPlaysSixTargets()
    {
        Boot();
        Darts.Start("HalfIt", "Easy");
        Host.Wait(8.5f);
        Darts.PlayOut(() => G.pickNumber());
        // The targets, as RulesTests shows, are 20, 16, double 7 worth 14, 14, treble 10 worth 30
        // and inner bull worth 50. Three hits on each give 3 × 144 = 432.
        Assert.Equal(3 * (20 + 16 + 14 + 14 + 30 + 50), G.getPlayerScore(0));
        Assert.Equal(1, G.isWin);
        string show = Host.Show();
        Assert.Contains("HalfItResult/Win <Win>", show);
        Assert.Contains("HalfItResult/MyRound5 <halfItCheck4>", show);
        Assert.Contains("HalfItResult/myTotalScore \"432\"", show);
    }
}
