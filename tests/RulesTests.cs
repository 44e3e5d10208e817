/*
 * Checks each game type's scoring rules by setting Game's state directly and throwing chosen darts
 * through Darts. Begin boots, starts the type at the given level and waits out the opening. The
 * last test calls private board lookups of Shoot and Computer by reflection and compares them with
 * each other and with a regulation board at chosen radii.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    private static Game G => Game.Instance;

    private void Begin(string type, string level)
    {
        Boot();
        Darts.Start(type, level);
        Host.Wait(8.5f);
    }

    [Fact]
    public void ZeroOneBustsAtOneBelowZeroOrOnASingleZeroAndWinsOnADouble()
    {
        Begin("301", "Practice");
        G.gameRound = GameInfo.MAX_ROUND;
        G.setPlayerScore(0, 40);
        // Single 20 from 40 leaves 20.
        Darts.Throw(120);
        Assert.Equal(20, G.getPlayerScore(0));
        // Single 19 from 20 would leave 1, which busts: the score goes back to 40 and the throw
        // count to 0, with B shown.
        Darts.Throw(119);
        Assert.Equal("B", Darts.Text("ScoreEffect"));
        Assert.Equal(40, G.getPlayerScore(0));
        Assert.Equal("40", Darts.Text("ZeroOneBoard1P"));
        Assert.Equal(0, G.getThrowCount(0));
        Host.Wait(1.5f);
        Assert.Equal("B", Darts.Text("specialLabel"));

        // Treble 20 from 40 goes below zero, another bust.
        Darts.Throw(320);
        Assert.Equal(40, G.getPlayerScore(0));
        Assert.Equal(0, G.getThrowCount(0));
        // Two single 20s reach 0 without a double, which busts too.
        Darts.Throw(120);
        Darts.Throw(120);
        Assert.Equal(40, G.getPlayerScore(0));
        Assert.Equal(0, G.getThrowCount(0));

        // Double 20 takes exactly 40 and wins.
        Darts.Throw(220);
        Assert.Equal(0, G.getPlayerScore(0));
        Assert.Equal(Game.GameState.FINISH, G.gameState);
        Assert.Equal(1, G.isWin);

        // The game-shot banner's background opens to its full width.
        for (int i = 0; i < 300 && Darts.Popup != "GameshotPopup"; i++) Host.Step(1);
        Host.Wait(0.3f);
        // The background's x scale has reached 1 after 0.3 s.
        Assert.Equal(1f, ((UISprite)Build.Get(Host.Find("GameshotPopup").GetComponent<GameshotPopup>(), "_background")).transform.localScale.x);
    }

    [Fact]
    public void CricketMarksCloseOnThreeThenScoreWhileTheOtherHasNotClosed()
    {
        Begin("Cricket", "Dual");
        // A treble 20 closes 20 in one dart with marks only; getRoundScore index 0 holds the 20
        // marks and index 1 the 19 marks.
        Darts.Throw(320);
        Assert.Equal(3, G.getRoundScore(0, 0));
        Assert.Equal(0, G.getPlayerScore(0));
        // Double 20 on a closed 20 scores 40 because player 1 has not closed it.
        Darts.Throw(220);
        Assert.Equal(40, G.getPlayerScore(0));
        Darts.Throw(119);
        Assert.Equal(1, G.getRoundScore(0, 1));

        // Player 1's first treble closes 20 with no score, since player 0 had closed it; with both
        // closed, the second scores nothing.
        Darts.Throw(320);
        Darts.Throw(320);
        Assert.Equal(3, G.getRoundScore(1, 0));
        Assert.Equal(0, G.getPlayerScore(1));
        // 5 is not a cricket number, so it shows as a miss.
        Darts.Throw(105);
        Assert.Equal("M", Darts.Text("ScoreEffect"));

        // All closed ends the game; the closing triple's two extra marks count towards the result.
        for (int i = 0; i < 6; i++) G.setRoundScore(0, i, 3);
        G.setRoundScore(0, 6, 2);
        string board = Host.Show();
        Assert.Contains("CricketBoard1P/Marks5 <UiCricket3>", board);
        Assert.Contains("CricketBoard1P/Marks6 <UiCricket2>", board);
        // Player 1 is given 60, so the result rests on points.
        G.setPlayerScore(1, 60);
        // Treble 15 closes the last number with one mark, and its two extra marks add 30 to 40 for
        // 70. That is above 60, so player 0 wins.
        Darts.Throw(315);
        Assert.Equal(70, G.getPlayerScore(0));
        Assert.Equal(Game.GameState.FINISH, G.gameState);
        Assert.Equal(1, G.isWin);
    }

    [Fact]
    public void RoundTheClockCountsEachPlayerOnTheirOwnNumber()
    {
        Begin("RoundTheClock", "Dual");
        // Single 1 moves player 0 to 2; a 20 then misses; treble 2 hits and moves it on to 3, with
        // 2 hits scored.
        Darts.Throw(101);
        Assert.Equal(2, G.getTargetNumber(0));
        Darts.Throw(120);
        Assert.Equal("M", Darts.Text("ScoreEffect"));
        Darts.Throw(302);
        Assert.Equal(3, G.getTargetNumber(0));
        Assert.Equal(2, G.getPlayerScore(0));
        Assert.Equal("3", Darts.Text("ZeroOneBoard1P"));

        // Single 2 does not count for player 1, whose target is still 1.
        Darts.Throw(102);
        Assert.Equal(1, G.getTargetNumber(1));
        Darts.Throw(101);
        Assert.Equal(2, G.getTargetNumber(1));
        Assert.Equal(3, G.getTargetNumber(0));
    }

    [Fact]
    public void HalfItAimsAtItsSixTargetsAndARoundWithNoHitHalvesTheTotal()
    {
        Begin("HalfIt", "Practice");
        int[][] rounds =
        {
            new[] { 120, 120, 320 },  // 20: 100
            new[] { 0, 120, 0 },      // 16 missed: 50
            new[] { 107, 207, 0 },    // D7, a single 7 does not count: 64
            new[] { 114, 0, 0 },      // 14: 78
            new[] { 110, 210, 0 },    // T10 missed: 39
            new[] { 125, 225, 0 },    // inner bull: 89
        };
        // Targets read as codes: D7 is 207, T10 is 310 and the inner bull is 225. A round with no
        // hit halves the total, as 100 to 50 and 78 to 39.
        int[] targets = { 20, 16, 207, 14, 310, 225 }, totals = { 100, 50, 64, 78, 39, 89 };
        for (int r = 0; r < rounds.Length; r++)
        {
            Assert.Equal(targets[r], G.getTargetNumber());
            foreach (int code in rounds[r]) Darts.Throw(code);
            Assert.Equal(totals[r], G.getPlayerScore(0));
        }
        Assert.Equal(Game.GameState.FINISH, G.gameState);
    }

    [Fact]
    public void ShootAndComputerBoardTablesAgreeWithEachOtherAndARealBoard()
    {
        // Reflection reaches the private lookup methods, so they can be called with exact angles
        // and radii.
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        Shoot shoot = new GameObject("Dart").AddComponent<Shoot>();
        Computer computer = new GameObject("Computer").AddComponent<Computer>();
        MethodInfo classic = typeof(Shoot).GetMethod("checkClassic", Private);
        MethodInfo score = typeof(Computer).GetMethod("checkScore", Private);
        MethodInfo aim = typeof(Computer).GetMethod("getTargetAngle", Private);
        MethodInfo range = typeof(Computer).GetMethod("getTargetRange", Private);

        // Radii in mm on a regulation board, whose double ring ends at 170 mm, and the ring each lies in.
        (float mm, int ring)[] rings = { (3f, 2), (11f, 1), (60f, 1), (103f, 3), (135f, 1), (166f, 2), (175f, 0) };
        for (int i = 0; i < Darts.Sectors.Length; i++)
        {
            int number = Darts.Sectors[i];
            // DeltaAngle keeps each sector centre within -180..180 degrees.
            float angle = Mathf.DeltaAngle(0f, 90f - 18f * i);
            foreach ((float mm, int ring) in rings)
            {
                // Radii below 16 mm are the bull and score 25; off the board is 0, with no ring
                // added.
                int expected = ring == 0 ? 0 : (mm < 16f ? 25 : number) + ring * 100;
                // Scaling makes 170 mm 0.769 board units. The last two arguments are out
                // parameters and come back as number and ring.
                object[] args = { angle, mm * 0.769f / 170f, 0, 0 };
                classic.Invoke(shoot, args);
                Assert.Equal(expected, (int)args[2] + (ring == 0 ? 0 : (int)args[3] * 100));
                Assert.Equal(expected, (int)score.Invoke(computer, new object[] { angle, mm * 0.769f / 170f }));
            }
            for (int ring = 1; ring <= 3; ring++)
            {
                // The computer's angle for each number and its radius for each ring must score
                // exactly that ring and number, and the angle must lie within 9 degrees of the
                // sector centre.
                float a = (float)aim.Invoke(computer, new object[] { number });
                float r = (float)range.Invoke(computer, new object[] { true, ring, false });
                Assert.Equal(ring * 100 + number, (int)score.Invoke(computer, new object[] { a, r }));
                Assert.InRange(Mathf.DeltaAngle(angle, a), -9f, 9f);
            }
        }

        // A throw whose ring roll fails lands anywhere but the ring it aimed at.
        for (int i = 0; i < 300; i++)
        {
            // Cycles through rings 1 to 3; with the roll failed at 90 degrees, straight up on 20,
            // the result must not be that ring's 20.
            int ring = 1 + i % 3;
            float r = (float)range.Invoke(computer, new object[] { false, ring, false });
            Assert.NotEqual(ring * 100 + 20, (int)score.Invoke(computer, new object[] { 90f, r }));
        }
    }
}
