/*
 * Plays online matches against a peer scripted through Host.Run commands. The tests check the
 * messages this side sends through SocialManager, the score and turn flow, and how results and
 * leaving are recorded. StartMatch signs in, opens Multiplayer, has the peer join, send its dart
 * type and ready up, then waits until a player can throw. WaitForTurn, Throw and PeerTurn step
 * frames until throwing is ready again, so every assertion after them sees the state between
 * turns. Sent reduces the raw outgoing messages to their kinds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
    private static string Popup => UIScreenController.Instance.getCurrentPopupName();

    /// <summary>
    /// Steps one frame at a time, up to 600 frames, until throwing is ready for the given player,
    /// or for any player when it is negative. It returns quietly on FINISH or when the frames run
    /// out, leaving the caller's assertions to catch a stuck game.
    /// </summary>
    private static void WaitForTurn(int player = -1)
    {
        Game game = Game.Instance;
        for (int i = 0; i < 600 && game.gameState != Game.GameState.FINISH; i++)
        {
            if (game.gameState == Game.GameState.READY_FIRE && (player < 0 || game.currentPlayer == player)) return;
            Host.Step(1);
        }
    }

    private static void Throw(float x, float y)
    {
        // Swipes up from 0.2 of the screen height to y at the same x. The end point decides where
        // the dart lands.
        Host.Swipe(x, 0.2f, x, y);
        WaitForTurn();
    }

    private static void PeerTurn(string dart)
    {
        // A peer turn is three darts sent with the same command; waiting for player 0 means the
        // turn has come back to this side.
        for (int i = 0; i < 3; i++) Host.Run("peer dart " + dart);
        WaitForTurn(0);
    }

    /// <summary>
    /// Casts the first byte of each sent message to its kind, so Sent lists the kinds in sending
    /// order.
    /// </summary>
    private static SocialManager.Msg[] Sent => SocialManager.Instance.sent.Select(m => (SocialManager.Msg)m[0]).ToArray();

    /// <summary>Signs in, asks for a quick match and lets the peer (from France) join and get ready.</summary>
    private void StartMatch(bool peerFirst = false)
    {
        Boot();
        // Signing in first matters: without it, Multiplayer opens the sign-in popup, as the first
        // match test checks.
        SocialManager.Instance.SignIn();
        Click("Multiplayer");
        Host.Step(1);
        Assert.Equal("WaitPopup", Popup);
        // peerFirst makes the peer throw first; FR is the nation that later shows on the enemy
        // flag.
        Host.Run(peerFirst ? "peer join first FR" : "peer join FR");
        // The peer's dart type 2 shows up on this side as WIN_100 for the enemy.
        Host.Run("peer dart_type 2");
        Host.Run("peer ready");
        WaitForTurn();
    }

    [Fact]
    public void PlayerWinsAShortMatchAgainstThePeersDartsThenBothAskForARematch()
    {
        Boot();
        Click("Multiplayer");
        Host.Step(1);
        Assert.Equal("SelectPopup_SignInReq", Popup);
        // Resets after the sign-in check so StartMatch boots afresh.
        UnityPlayer.Reset();

        StartMatch();
        // Both counts start at 2, so the win at the end brings winCount to 3, the state in which
        // the Pin1 reward is checked.
        PlayerInfo.Instance.winCount = PlayerInfo.Instance.rewardCount = 2;
        Assert.Equal("IngameUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Equal(Game.GameMode.MULTI, Game.Instance.gameMode);
        Assert.Equal(Game.GameType.ZERO_ONE_3, Game.Instance.gameType);
        Assert.Equal(PlayerInfo.DartType.WIN_100, PlayerInfo.Instance.dartTypeEnemy);
        // The start handshake sends exactly nation, dart type and ready, in that order.
        Assert.Equal(new[] { SocialManager.Msg.NATION, SocialManager.Msg.DART_TYPE, SocialManager.Msg.READY }, Sent);
        Assert.Equal("NATION " + PlayerInfo.Instance.nationalCode, SocialManager.Describe(SocialManager.Instance.sent[0]));
        // The flag sprite is read from a private field through Build.Get.
        Assert.Equal("FR", ((UISprite)Build.Get(Host.Find("EnemyPanel").GetComponent<SetFlag>(), "_flag")).spriteName);
        Assert.Equal(0, Game.Instance.currentPlayer);

        for (int i = 0; i < 3; i++) Throw(0.5f, 0.575f);            // treble 20 three times: 121 left
        Assert.Equal(121, Game.Instance.getPlayerScore(0));
        // The last message sent is the third dart, decoded back into its position, score and
        // multiple.
        byte[] dart = SocialManager.Instance.sent.Last();
        Vector3 pos;
        int score, multiple;
        Assert.Equal(SocialManager.Msg.DART, SocialManager.Read(dart, out pos, out score, out multiple));
        Assert.Equal(20, score);
        Assert.Equal(3, multiple);

        Assert.Equal(1, Game.Instance.currentPlayer);
        // Each peer dart names score 20 and multiple 3, so three of them bring the peer to 121 as
        // well.
        PeerTurn("0 0.46 20 3");
        Assert.Equal(121, Game.Instance.getPlayerScore(1));
        Assert.Equal(0, Game.Instance.currentPlayer);

        Throw(0.5f, 0.575f);                                      // 61
        Throw(0.55f, 0.52f);                                      // single 1: 60
        Throw(0.5f, 0.52f);                                       // single 20: 40
        // Three single 20s leave the peer on 61, still above this side's 40.
        PeerTurn("0 0.3 20 1");
        Assert.Equal(61, Game.Instance.getPlayerScore(1));
        Throw(0.5f, 0.67f);                                       // double 20 goes out
        Assert.Equal(1, Game.Instance.isWin);
        // The wait lets the finish run on to the result popup.
        Host.Wait(8.5f);

        Assert.Equal("ResultPopup", Popup);
        Assert.Equal(3, PlayerInfo.Instance.winCount);
        Assert.Equal(SocialManager.Msg.GAME_CLEAR, Sent.Last());
        Assert.Equal("Pin1", ((UISprite)Build.Get(Host.Find("AlertPopup_Reward").GetComponent<RewardPopup>(), "_sprite")).spriteName);
        Click("Close");

        // Retry sends REMATCH but stays on the result popup until the peer asks too.
        Click("Retry");
        Assert.Equal(SocialManager.Msg.REMATCH, Sent.Last());
        Assert.Equal("ResultPopup", Popup);
        Host.Run("peer rematch");
        Host.Wait(4.5f);
        Assert.Equal("GameStartPopup", Popup);
        Assert.Equal(301, Game.Instance.getPlayerScore(0));
        Assert.Equal(301, Game.Instance.getPlayerScore(1));
        Host.Run("peer ready");
        WaitForTurn();
        Assert.Equal(Game.GameState.READY_FIRE, Game.Instance.gameState);
    }

    [Fact]
    public void OutOfTimeThePlayerLosesAndMenuLeavesTheRoom()
    {
        StartMatch();
        // Waiting 27 s without a throw runs out the time, and the match ends as a loss.
        Host.Wait(27f);
        Assert.Equal(Game.GameState.FINISH, Game.Instance.gameState);
        Assert.Equal(-1, Game.Instance.isWin);
        Host.Wait(3f);
        Assert.Equal("ResultPopup", Popup);
        Assert.Equal(1, PlayerInfo.Instance.loseCount);
        Assert.Equal(SocialManager.Msg.GAME_OVER, Sent.Last());

        // Menu leaves the room and sends LEFT without counting a second loss.
        Click("Menu");
        Host.Step(2);
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Null(Popup);
        Assert.Equal(1, PlayerInfo.Instance.loseCount);
        Assert.Equal(SocialManager.Msg.LEFT, Sent.Last());
        Assert.False(SocialManager.Instance.isInRoom);
    }

    [Fact]
    public void ThePeerLeavingMidMatchEndsItAsAWin()
    {
        // The peer throws first, so its turn and then this side's make the first round.
        StartMatch(peerFirst: true);
        Assert.Equal(1, Game.Instance.currentPlayer);
        PeerTurn("0 0.46 20 3");
        // The round counter only moves once the second thrower finishes, so it reads 0 after the
        // peer's turn and 1 after this side's.
        Assert.Equal(0, Game.Instance.gameRound);
        for (int i = 0; i < 3; i++) Throw(0.5f, 0.575f);
        Assert.Equal(1, Game.Instance.gameRound);
        Assert.Equal(1, Game.Instance.currentPlayer);
        // Console output is captured around the peer leaving to catch the toast line, and the
        // earlier writer is put back straight away so later output prints normally.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        Host.Run("peer left");
        System.Console.SetOut(console);
        Assert.Contains("[phone] toast: Your opponent left the match.", printed.ToString());
        Assert.Equal(Game.GameState.FINISH, Game.Instance.gameState);
        Assert.Equal(1, Game.Instance.isWin);
        Host.Wait(3f);
        Assert.Equal("ResultPopup", Popup);
        Assert.Equal(1, PlayerInfo.Instance.winCount);
    }

    [Fact]
    public void ThePeerLeavingDuringTheStartBannerEndsTheMatchOnceAsAWin()
    {
        Boot();
        SocialManager.Instance.SignIn();
        Click("Multiplayer");
        // The peer sends no dart type and no ready here, and it leaves while the start banner is
        // still showing.
        Host.Run("peer join");
        Host.Wait(6f);
        Assert.Equal("GameStartPopup", Popup);
        Host.Run("peer left");
        // The long wait shows the leave is counted only once: one win and no loss.
        Host.Wait(36f);
        Assert.Equal("ResultPopup", Popup);
        Assert.Equal(1, Game.Instance.isWin);
        Assert.Equal(1, PlayerInfo.Instance.winCount);
        Assert.Equal(0, PlayerInfo.Instance.loseCount);

        Click("Menu");
        Host.Step(2);
        Assert.Equal("MainUI", UIScreenController.Instance.getCurrentScreenName());
        Assert.Null(Popup);
        Assert.Null(Host.Find("GameStartPopup"));
    }

    [Fact]
    public void EveryKindOfMessageReadsBackAsWritten()
    {
        foreach (SocialManager.Msg kind in System.Enum.GetValues(typeof(SocialManager.Msg)))
        {
            Vector3 pos;
            int score, multiple;
            // Every kind is written with the same data, with score 255 only for DART and 3
            // otherwise. Reading back shows which kinds carry which fields: position and multiple
            // only in DART, score in DART and DART_TYPE, zeros elsewhere.
            byte[] data = SocialManager.Write(kind, new Vector3(0.25f, -0.5f, 0.04f), kind == SocialManager.Msg.DART ? 255 : 3, 2);
            Assert.Equal(kind, SocialManager.Read(data, out pos, out score, out multiple));
            bool dart = kind == SocialManager.Msg.DART;
            Assert.Equal(dart ? new Vector3(0.25f, -0.5f, 0.04f) : Vector3.zero, pos);
            Assert.Equal(dart ? 255 : kind == SocialManager.Msg.DART_TYPE ? 3 : 0, score);
            Assert.Equal(dart ? 2 : 0, multiple);
        }
    }
}
