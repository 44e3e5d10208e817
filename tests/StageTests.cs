/*
 * Plays and loads stage mode. It covers a full clear with its stars and saved grade, a loss with
 * the continue offer and the failed result, and the stage table read row by row into Game, the
 * board and MissionHandler. Throw is a fixed straight swipe whose end height picks the hit,
 * followed by a wait for the dart to settle. The last test walks every stage from 1 to
 * GameInfo.MAX_STAGE, checking that each row can be won and that the table uses every board, move
 * type and block.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    private const float MISS = 0.95f;

    /// <summary>A straight swipe ending at viewport height y: 0.6 single 20, 0.445 bull, 0.3 single 3, 0.95 the wall.</summary>
    private static void Throw(float y)
    {
        Host.Swipe(0.5f, 0.2f, 0.5f, y);
        Host.Wait(3f);
    }

    private static string Popup()
    {
        return UIScreenController.Instance.getCurrentPopupName();
    }

    private static T View<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    [Fact]
    public void StageOnePlayedToAClearGivesThreeStarsSavesTheGradeAndGoesOnToStageTwo()
    {
        // On a phone whose language writes one and a half as 1,5 the screen scale "1.0|1.0" is still one.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
        Assert.Equal(Vector2.one, UISafeareaWithNGUI.getScreenScaleVector());
        Boot();
        Click("Stage");
        // Stage 2 stays locked, with its slot collider off, until stage 1 is cleared.
        Assert.False(Host.Find("StageSlot2").GetComponent<BoxCollider>().enabled);
        Click("StageSlot1");
        Host.Wait(8.5f);
        // Stage 1: 18 darts, 3 stars with 12 left, 2 stars with 6 left; targets 20, 25, 3.
        Assert.Equal(6f / 18f * 338f, View<UISprite>("star2_line").transform.localPosition.x, 3);
        Assert.Equal(12f / 18f * 338f, View<UISprite>("star3_line").transform.localPosition.x, 3);

        // Three misses first: 12 darts left is exactly the 3-star limit.
        for (int i = 0; i < 3; i++) Throw(MISS);
        // Next come 20, the bull and 3, the three targets in order, for 6 darts used and 12 left.
        Throw(0.6f);
        Throw(0.445f);
        Throw(0.3f);
        Host.Wait(3f);

        Assert.Equal("ResultPopup", Popup());
        Assert.True(Host.Find("Clear").activeSelf);
        // nowScore shows the darts left, 12.
        Assert.Equal("12", View<UILabel>("nowScore").text);
        foreach (string star in new[] { "StarLeft", "StarRight", "StarCenter" })
            Assert.NotEqual(Vector3.zero, Host.Find(star).transform.localScale);

        Click("Next");
        Host.Wait(8.5f);
        Assert.Equal("2", View<UILabel>("stage").text);
        Assert.Equal(21, Game.Instance.maxDart);

        UnityPlayer.Reset();
        Boot();
        // After a restart the save holds grade 3, best 12 and clearStage 1. The stage 1 slot shows
        // the Stage4 sprite, and slot 2 is open.
        Assert.Equal(3, PlayerInfo.Instance.getGrade(1));
        Assert.Equal(12, PlayerInfo.Instance.getBestNum(1));
        Assert.Equal(1, PlayerInfo.Instance.clearStage);
        Click("Stage");
        Assert.Equal("Stage4", ((UISprite)Build.Get(View<StageButton>("StageSlot1"), "_sprite")).spriteName);
        Assert.True(Host.Find("StageSlot2").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ALostStageOffersAContinueThatBillingLeavesUnpaidThenShowsTheFailedResult()
    {
        Boot();
        Click("Stage");
        Click("StageSlot1");
        Host.Wait(8.5f);
        // Eighteen misses use every dart of stage 1 and bring up the continue offer.
        for (int i = 0; i < 18; i++) Throw(MISS);
        Assert.Equal("ContinuePopup", Popup());

        // Paid (only a test can pay): three darts back, and the last of them loses again.
        Game.Instance.isContinue = true;
        Host.Step(1);
        Assert.Equal(Game.GameState.READY_FIRE, Game.Instance.gameState);
        // The count of thrown darts drops from 18 to 15, three back to throw.
        Assert.Equal(15, Game.Instance.getThrowCount(0));
        for (int i = 0; i < 3; i++) Throw(MISS);
        Assert.Equal("ContinuePopup", Popup());

        Host.Wait(10f);
        // The purchase is not cancelled and leaves no wait popup open, but it adds no darts.
        Click("Buy");
        Assert.False(Game.Instance.isInappCancel);
        Assert.False(Build.GetObject(Object.FindObjectOfType<ContinuePopup>(), "_waitProgressPopup").activeSelf);
        // The purchase restarted the 30 s count.
        Host.Wait(25f);
        Assert.Equal("ContinuePopup", Popup());
        // The 25 s and 8.5 s waits add up to 33.5 s after the purchase, past the 30 s count, so
        // the offer has timed out into the result.
        Host.Wait(8.5f);

        Assert.Equal("ResultPopup", Popup());
        Assert.True(Host.Find("Fail").activeSelf);
        Assert.Null(Host.Find("Clear"));
        Assert.Null(Host.Find("Next"));
        // The failed result saves nothing: clearStage and the grade stay 0.
        Assert.Equal(0, PlayerInfo.Instance.clearStage);
        Assert.Equal(0, PlayerInfo.Instance.getGrade(1));

        // A retry that clears shows the clear layout in the same result popup.
        Click("Retry");
        Host.Wait(8.5f);
        // Retry restores all 18 darts.
        Assert.Equal("18", View<UILabel>("leftDart").text);
        Throw(0.6f);
        Throw(0.445f);
        Throw(0.3f);
        Host.Wait(3f);
        Assert.True(Host.Find("Clear").activeSelf);
        Assert.Null(Host.Find("Fail"));
        Click("StageList");
        Assert.Equal("StageSelect", UIScreenController.Instance.getCurrentScreenName());
    }

    [Fact]
    public void StageRowsSetTheBoardTheDartLimitTheStarsAndTheTargets()
    {
        Boot();
        Game game = Game.Instance;
        MissionHandler mission = MissionHandler.Instance;

        // 86,26,17,8,2,7,48,11,4,1,0,10,15,25,0,0,0,0,0
        PlayerInfo.Instance.currentStage = 86;
        mission.readStageData();
        // The values read from this row are 26 darts, star limits 17 and 8, board 2, move type 6
        // with length 48 and value 11, and a round-the-clock game with 3 targets running from 10
        // to 25.
        Assert.Equal(26, game.maxDart);
        Assert.Equal(17, mission.star3limit);
        Assert.Equal(8, mission.star2limit);
        Assert.Equal(2, game.boardType);
        Assert.True(Host.Find("Board2 five-number").activeSelf);
        DartBoardController board = Host.Find("DartBoard").GetComponent<DartBoardController>();
        Assert.Equal(6, board.moveType);
        Assert.Equal(48f, board.moveLength);
        Assert.Equal(11f, board.moveValue);
        Assert.True(Host.Find("Patrol").activeSelf);
        Assert.Null(Host.Find("none"));
        Assert.Equal(Game.GameType.ROUND_THE_CLOCK, game.gameType);
        Assert.Equal(3, mission.getMissionCount());
        Assert.Equal(10, game.getTargetNumber(0));
        Assert.Equal(25, mission.getLastMission());

        // 61,23,15,7,1,5,46,11,...: the zigzag path at 46 %, whose x the board's moves scale by 0.46;
        // each rail lies along its leg of that path.
        PlayerInfo.Instance.currentStage = 61;
        mission.readStageData();
        // Both arrays are private and read through Build.Get. Rail i lies on the leg from waypoint
        // i to waypoint i+1, so there is one more waypoint than rails.
        Vector3[] path = (Vector3[])Build.Get(board, "_wayPoint_M");
        GameObject[] rails = (GameObject[])Build.Get(board, "_rail_M");
        for (int i = 0; i < rails.Length; i++)
        {
            Vector3 a = path[i], b = path[i + 1];
            a.x *= 0.46f;
            b.x *= 0.46f;
            Transform rail = rails[i].transform;
            // Each rail is centred on its leg, scaled in x to the leg length and turned to the
            // leg's angle. DeltaAngle compares the angles modulo 360, so -90 and 270 match.
            Assert.Equal((a.x + b.x) / 2f, rail.localPosition.x, 4);
            Assert.Equal((a.y + b.y) / 2f, rail.localPosition.y, 4);
            Assert.Equal(Vector3.Distance(a, b), rail.localScale.x, 4);
            Assert.Equal(0f, Mathf.DeltaAngle(Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg, rail.localEulerAngles.z), 2);
        }

        // 599,40,14,7,4,2,0,4,2,1,0,120,8,20,8,1,220,301,125
        PlayerInfo.Instance.currentStage = 599;
        mission.readStageData();
        Assert.Equal(8, mission.getMissionCount());

        // 10,12,8,4,2,1,0,0,1,2,40,...: zero-one from 40 on the five-number board.
        PlayerInfo.Instance.currentStage = 10;
        mission.readStageData();
        Assert.Equal(Game.GameType.ZERO_ONE_STAGE, game.gameType);
        // A zero-one row carries its start score, 40, and no targets.
        Assert.Equal(40, mission.defaultScore);
        Assert.Equal(0, mission.getMissionCount());
    }

    [Fact]
    public void EveryStageIsWinnableOnItsBoardAndTheListUsesEveryBoardActionAndBlock()
    {
        Boot();
        Game game = Game.Instance;
        MissionHandler mission = MissionHandler.Instance;
        DartBoardController board = Host.Find("DartBoard").GetComponent<DartBoardController>();
        // The block tag is the active index plus one, so a stage with no active block adds block0,
        // because FindIndex gives -1.
        GameObject[] blocks = (GameObject[])Build.Get(Host.Find("Blocks").GetComponent<BlockController>(), "_block");
        // numbers[t] lists the numbers board t has. Index 0 is unused because board types start at
        // 1.
        int[][] numbers = { null, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 25 },
            new[] { 5, 10, 15, 20, 25 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, new[] { 1, 8, 15, 20, 25 } };
        var used = new System.Collections.Generic.HashSet<string>();
        for (int stage = 1; stage <= GameInfo.MAX_STAGE; stage++)
        {
            PlayerInfo.Instance.currentStage = stage;
            mission.readStageData();
            int type = game.boardType, count = mission.getMissionCount();
            used.Add("board" + type);
            used.Add("action" + (board.moveType + 1));
            used.Add("block" + (System.Array.FindIndex(blocks, b => b.activeSelf) + 1));
            // The limits must satisfy 1 ≤ star2 < star3 ≤ maxDart − targets, so three stars stay
            // reachable. Stage 86 gives 8 < 17 ≤ 26 − 3.
            Assert.InRange(mission.star2limit, 1, mission.star3limit - 1);
            Assert.InRange(mission.star3limit, 1, game.maxDart - count);
            if (game.gameType == Game.GameType.ZERO_ONE_STAGE)
            {
                // A double must finish: the ring board has none, and the five-number board busts at 9 or less.
                Assert.NotEqual(3, type);
                // The start score must be even, a multiple of 10 on board 2, and at least 20.
                Assert.Equal(0, mission.defaultScore % (type == 2 ? 10 : 2));
                Assert.True(mission.defaultScore >= 20, "stage " + stage);
                continue;
            }
            Assert.Equal(Game.GameType.ROUND_THE_CLOCK, game.gameType);
            for (int i = 0; i < count; i++)
            {
                // Mission info packs ring × 100 + number, so 120 is number 20 on ring 1.
                int number = mission.getMissionInfo(i) % 100, ring = mission.getMissionInfo(i) / 100;
                Assert.Contains(number, numbers[type]);
                // Board 3 allows only rings 0–1, the bull 0–2, and every other number 0–3.
                Assert.InRange(ring, 0, type == 3 ? 1 : number == 25 ? 2 : 3);
            }
        }
        // 4 + 7 + 6 distinct tags in all means every board, move type and block tag appears in
        // some stage.
        Assert.Equal(4 + 7 + 6, used.Count);
    }
}
