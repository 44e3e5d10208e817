/*
 * Registers a builder for every screen and popup under a Resources-style path, the SCREEN or POPUP
 * prefix plus a UIScreens name. Each builder makes an inactive root named after the last path
 * segment and adds the view component T. An optional fill then adds child buttons, sprites and
 * labels and assigns them to the view's fields by name, and Wire runs on the root last. Select
 * builds the family of SelectPopup dialogs that differ only in type and buttons. Pair, Panel and
 * Many make the repeated per-player boards, per-mode result panels and numbered label or sprite
 * arrays.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The screens and popups that UIScreenController loads from Resources, each holding the buttons a
/// person uses on it. Roots are saved inactive: the controller shows them.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Joined with UIScreens names to form the path of each prefab.
    /// </summary>
    public const string SCREEN = "Prefab/Screen/";
    public const string POPUP = "Prefab/Popup/";

    private static GameObject Root(string name)
    {
        GameObject root = Node(name);
        // Nothing built under the root is active until the root is activated.
        root.SetActive(false);
        return root;
    }

    /// <summary>A prefab whose root holds T, with every other reference made fresh.</summary>
    private static void View<T>(string path, System.Action<GameObject, T> fill = null) where T : Component
    {
        Prefab(path, () =>
        {
            // The view is named after the last segment: "Prefab/Popup/X" gives a root named "X".
            GameObject root = Root(path.Substring(path.LastIndexOf('/') + 1));
            T view = Add<T>(root);
            // The fill runs before Wire, so every child it adds already exists when Wire runs on
            // the root.
            fill?.Invoke(root, view);
            Wire(root);
            return root;
        });
    }

    public static void Register()
    {
        View<MainUI>(SCREEN + UIScreens.MAIN_UI, (root, c) =>
        {
            // Wire runs first here, before GetObject and Get read the holder objects that the
            // buttons are placed under.
            Wire(root);
            GameObject center = GetObject(c, "_center_android_ios");
            Button<MainButton>(center, "Classic", "CLASSIC");
            Button<MainButton>(center, "Dual", "DUAL");
            Button<MainButton>(center, "Multiplayer", "MULTI");
            Button<MainButton>(center, "Stage", "STAGE");
            GameObject bottom = GetObject(c, "_bottomAndroid");
            Button<MainButton>(bottom, "Settings", "SETTING");
            Button<MainButton>(bottom, "SignIn", "SIGNIN");
            // Named renames these buttons so commands can use readable names, such as "click
            // YouTube".
            Named(MakeButton<MainButton>(GetObject(c, "_youtube_android"), "YOUTUBE"), "YouTube");
            Named(MakeButton<MainButton>(GetObject(c, "_facebook_android"), "FACEBOOK"), "Facebook");
            Named(MakeButton<MainButton>(GetObject(c, "_gameQuitBtn"), "QUIT"), "Quit");
            ((UISprite)Get(c, "_titleAndroid")).spriteName = "Title";
        });
        View<ModeSelectUI>(SCREEN + UIScreens.MODE_SELECT_UI, (root, c) =>
        {
            // Array index equals the Game.GameType value. The null at index 2 builds no button for
            // that type, so "Cricket" at index 4 carries ((Game.GameType)4).ToString() as its
            // type.
            string[] names = { "301", "501", null, "CountUp", "Cricket", "RoundTheClock", "HalfIt" };
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != null) Button<ModeSelectButton>(root, names[i], ((Game.GameType)i).ToString());
            }
        });
        View<LevelSelectUI>(SCREEN + UIScreens.LEVEL_SELECT_UI, (root, c) =>
        {
            foreach (string level in new[] { "Practice", "Easy", "Normal", "Hard" })
            {
                // The button name is the level and its type is the upper-case level: "Easy" gets
                // "EASY".
                Button<LevelSelectButton>(root, level, level.ToUpperInvariant());
            }
        });
        View<IngameUI>(SCREEN + UIScreens.INGAME_UI, Ingame);
        View<StageSelectUI>(SCREEN + UIScreens.STAGE_SELECT_UI, StageSelect);
        View<MoreSceneUI>(SCREEN + UIScreens.MORE_SCENE_UI, (root, c) =>
        {
            // Each of the 12 MoreButtons made for _moreBtns gets the type ICON.
            foreach (MoreButton b in Many<MoreButton>(c, "_moreBtns", 12, "Icon")) Set(b, "_btnType", "ICON");
            // Each button is stored in the field matching its lower-cased name: "Close" goes to
            // _close with type CLOSE.
            foreach (string b in new[] { "Close", "More", "Start" }) Set(c, "_" + b.ToLowerInvariant(), Button<MoreButton>(root, b, b.ToUpperInvariant()));
        });

        // The camera popup's root gets a 720 by 1280 collider.
        View<CameraPopup>(POPUP + UIScreens.POPUP_CAMERA, (root, c) => Box(root, 720, 1280));
        View<GameStartPopup>(POPUP + UIScreens.POPUP_GAMESTART, (root, c) =>
        {
            // Wire runs before the fill reads the popup's sprites through Get.
            Wire(root);
            ((UISprite)Get(c, "_start")).spriteName = "Start";
            ((UISprite)Get(c, "_rule")).spriteName = "Rule";
            ((UISprite)Get(c, "_stage_RTC")).spriteName = "RuleRoundTheClock";
            ((UISprite)Get(c, "_stage_01")).spriteName = "RuleZeroOne";
        });
        View<ContinuePopup>(POPUP + UIScreens.POPUP_CONTINUE, (root, c) =>
        {
            // The countdown bar is a sprite stored in _progress; Host.Show prints its fill while
            // partial.
            Set(c, "_progress", Sprite(root, "Countdown", "Countdown"));
            Button<ContinueButton>(root, "Buy", "BUY", root);
        });
        View<ResultPopup>(POPUP + UIScreens.POPUP_RESULT, Result);
        View<PausePopup>(POPUP + UIScreens.POPUP_PAUSE, (root, c) =>
        {
            Button<PauseButton>(root, "Back", "BACK");
            // The Sound button also gets its own UISprite, stored in _soundButton, beside the
            // button component.
            Set(c, "_soundButton", Add<UISprite>(Button<PauseButton>(root, "Sound", "SOUND", root).gameObject));
            Button<PauseButton>(root, "Menu", "MENU");
            Button<PauseButton>(root, "NewGame", "NEWGAME");
            Button<PauseButton>(root, "Continue", "CONTINUE");
        });
        View<GPlusPopup>(POPUP + UIScreens.POPUP_GPLUS, (root, c) =>
        {
            GameObject slide = Node("Slide", root);
            Set(c, "_slide", slide.transform);
            // The sign-in button's icon sprite is what _signinButton holds, not the button itself.
            Set(c, "_signinButton", Sprite(Button<GPlusButton>(slide, "SignInOut", "SIGNIN").gameObject, "Icon", "SingIn"));
            Button<GPlusButton>(slide, "Achievements", "ACHIEVEMENT");
            Button<GPlusButton>(slide, "Leaderboards", "LEADERBOARD");
            // Close is a plain NGUI UIButtonMessage whose functionName is setSlideOut.
            Button<UIButtonMessage>(slide, "Close", null, root).functionName = "setSlideOut";
        });
        View<SettingPopup>(POPUP + UIScreens.POPUP_SETTING, Setting);
        View<GameshotPopup>(POPUP + UIScreens.POPUP_GAMESHOT, (root, c) =>
        {
            // Wire runs before the fill reads _shot through Get.
            Wire(root);
            ((UISprite)Get(c, "_shot")).spriteName = "GameShot";
        });
        View<MoveCamPopup>(POPUP + UIScreens.POPUP_MOVECAM, (root, c) =>
        {
            // Five camera buttons, each named in title case with an upper-case type: "Up" gets
            // "UP".
            foreach (string b in new[] { "Up", "Right", "Down", "Left", "Drag" }) Button<MoveCamButton>(root, b, b.ToUpperInvariant(), root);
        });
        // The Cancel button's object, not its component, goes into _button.
        View<WaitPopup>(POPUP + UIScreens.POPUP_WAIT, (root, c) => Set(c, "_button", Button<WaitButton>(root, "Cancel", null).gameObject));
        View<TutorialPopup>(POPUP + UIScreens.POPUP_TUTORIAL, (root, c) =>
        {
            Set(c, "_duration", 1f);
            // The tutorial moves along two points, from y −300 to y 100, over the 1 s duration
            // above.
            Set(c, "_waypoint", new[] { new Vector3(0, -300, 0), new Vector3(0, 100, 0) });
        });
        View<CrossPopup>(POPUP + UIScreens.POPUP_CROSS, (root, c) =>
        {
            // Both buttons are UIButtonMessages: the image sends clickPopup and Close sends
            // backKey.
            UIButtonMessage image = Button<UIButtonMessage>(root, "CrossImage", null, root), close = Button<UIButtonMessage>(root, "Close", null, root);
            image.functionName = "clickPopup";
            close.functionName = "backKey";
            // CrossPopup's fields are assigned directly here rather than through Set.
            c._crossBtn = image.gameObject;
            c._sprite = Add<UITexture>(image.gameObject);
            c._closeBtn = close.gameObject;
            c._close = Add<UITexture>(close.gameObject);
        });
        // The same consent view is built into Scenes' GDPR scene.
        View<GdprPopup>(POPUP + UIScreens.POPUP_GDPR, (root, c) => Gdpr(root));

        // Each confirmation dialog is one SelectPopup, differing only in its type string and its
        // buttons.
        Select(UIScreens.POPUP_SELECT_GOMAIN, "GOTO_MAIN", "YES", "NO");
        Select(UIScreens.POPUP_SELECT_RESTART, "RESTART", "YES", "NO");
        Select(UIScreens.POPUP_SELECT_QUIT_APP, "QUIT_APP", "YES", "NO");
        // The review dialog is the only one with a third button, MORE.
        Select(UIScreens.POPUP_SELECT_REVIEW, "REVIEW", "YES", "NO", "MORE");
        Select(UIScreens.POPUP_SELECT_INVITE, "INVITE", "YES", "NO");
        Select(UIScreens.POPUP_SIGN_IN_REQUIRE, "SIGNIN_REQUIRE", "OK");
        // The reward popup's single Close button uses the NO type.
        View<RewardPopup>(POPUP + UIScreens.POPUP_REWARD, (root, c) => Button<SelectButton>(root, "Close", "NO", root));
    }

    /// <summary>The GDPR module's consent view, on the object holding its GdprPopup.</summary>
    public static void Gdpr(GameObject root)
    {
        // The consent text, Accept sending agree and Decline sending disagree, are shared by the
        // GDPR popup and scene.
        Child<UILabel>(root, "Consent").text = "May we and our partners use your data to show personalised ads?";
        Button<UIButtonMessage>(root, "Accept", null, root).functionName = "agree";
        Button<UIButtonMessage>(root, "Decline", null, root).functionName = "disagree";
    }

    private static UISprite Sprite(GameObject parent, string name, string spriteName)
    {
        // Returns the component so callers can store either it or its gameObject.
        UISprite sprite = Child<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite;
    }

    private static void Named(Component c, string name)
    {
        // Renames the object holding the given component.
        c.gameObject.name = name;
    }

    private static void Select(string name, string type, params string[] buttons)
    {
        View<SelectPopup>(POPUP + name, (root, c) =>
        {
            Set(c, "_popupType", type);
            foreach (string b in buttons)
            {
                // The button name keeps only the first letter capital and its type is the word as
                // given: "YES" is named "Yes", "MORE" is named "More".
                Button<SelectButton>(root, b.Substring(0, 1) + b.Substring(1).ToLowerInvariant(), b, root);
            }
        });
    }

    private static T[] Pair<T>(Component owner, string field, GameObject parent, string name, int labels) where T : ScoreBoardController
    {
        // One board per player. Names end in 1P and 2P, and _player is set to 0 and 1:
        // "ZeroOneBoard2P" gets _player 1.
        T[] boards = new T[2];
        for (int p = 0; p < 2; p++)
        {
            boards[p] = Child<T>(parent, name + (p + 1) + "P", "_player", p);
            // A labels count of 0 creates no score labels; the Cricket and Half-It boards get
            // sprites instead below.
            Many<UILabel>(boards[p], "_scoreLabel", labels, "Score");
        }
        Set(owner, field, boards);
        return boards;
    }

    private static void Ingame(GameObject root, IngameUI c)
    {
        GameObject normal = Node("NormalPanel", root);
        Set(c, "_normalPanel", normal);
        PlayerPanelController[] panels = new PlayerPanelController[2];
        // Panels are named PlayerPanel1 and PlayerPanel2, holding _player 0 and 1.
        for (int p = 0; p < 2; p++) panels[p] = Child<PlayerPanelController>(normal, "PlayerPanel" + (p + 1), "_player", p);
        Set(c, "_panelController", panels);
        GameObject multi = Node("MultiPanel", root);
        GameObject my = Node("MyPanel", multi), enemy = Node("EnemyPanel", multi);
        // SetFlag marks the own multiplayer panel as player 0 and the enemy panel as player 1.
        Add<SetFlag>(my, "player", 0);
        Add<SetFlag>(enemy, "player", 1);
        Set(c, "_multiPanel_my", my);
        Set(c, "_multiPanel_enemy", enemy);
        PlayerPanelController[] multiPanels = new PlayerPanelController[2];
        GameObject[] gauges = new GameObject[2];
        for (int p = 0; p < 2; p++)
        {
            multiPanels[p] = Child<PlayerPanelController>(multi, "MultiPlayerPanel" + (p + 1), "_player", p);
            // The time gauges are stored as GameObjects, not as MultiTimeGage components.
            gauges[p] = Child<MultiTimeGage>(multi, "TimeGauge" + (p + 1), "_player", p).gameObject;
        }
        Set(c, "_multiPanelController", multiPanels);
        Set(c, "_multiTimegage", gauges);

        GameObject boards = Node("Boards", root);
        Pair<ScoreBoardController>(c, "_zerooneBoard", boards, "ZeroOneBoard", 1);
        // A count-up board gets one score label per count-up round.
        Pair<CountUpBoardController>(c, "_countupBoard", boards, "CountUpBoard", GameInfo.COUNT_UP_ROUND_LIMIT);
        foreach (CriketBoardController b in Pair<CriketBoardController>(c, "_criketBoard", boards, "CricketBoard", 0))
            Many<UISprite>(b, "_scoreSprite", GameInfo.CRIKET_ROUND_LIMIT, "Marks");
        foreach (HarfitBoardController b in Pair<HarfitBoardController>(c, "_harfitBoard", boards, "HalfItBoard", 0))
            Many<UISprite>(b, "_scoreSprite", GameInfo.HARF_IT_ROUND_LIMIT, "Round");

        GameObject stage = Node("StageBoard", root);
        Set(c, "_stageBoard", stage);
        ScoreBoardController stage01 = Child<ScoreBoardController>(stage, "StageZeroOneBoard");
        Many<UILabel>(stage01, "_scoreLabel", 1, "Score");
        Set(c, "_stageBoard_zeroOne", stage01);
        StageRTCBoardController rtc = Child<StageRTCBoardController>(stage, "StageRTCBoard");
        // The round-the-clock stage board has nine each of target labels, hit circles and panels.
        Many<UILabel>(rtc, "_scoreLabel", 9, "Target");
        Many<UISprite>(rtc, "_hitCircle", 9, "Hit");
        Many<UISprite>(rtc, "_panel", 9, "Panel");
        GameObject[] body = new GameObject[8];
        // Eight plain Body0 to Body7 objects form the board's _body array.
        for (int i = 0; i < body.Length; i++) body[i] = Node("Body" + i, rtc.gameObject);
        Set(rtc, "_body", body);
        Set(c, "_stageBoard_RTC", rtc);
        StageUI stagePanel = Child<StageUI>(root, "StagePanel");
        // The stage panel's dart bar is a sprite stored in _progress.
        Set(stagePanel, "_progress", Sprite(stagePanel.gameObject, "DartBar", "DartBar"));
        Set(c, "_stagePanel", stagePanel.gameObject);

        GameObject cameraBoard = Node("CameraBoard", root);
        Set(c, "_cameraBoard", cameraBoard);
        Button<IngameButton>(cameraBoard, "Camera", "CAMERA");
        Set(c, "_pause", Button<IngameButton>(root, "Pause", "PAUSE").gameObject);
        // An empty array is set so the field is never left null.
        Set(c, "_normalBoard", new GameObject[0]);
    }

    private static void StageSelect(GameObject root, StageSelectUI c)
    {
        // Five rows of six slots, each row placed 150 units below the previous one.
        const int rows = 5, perRow = 6;
        const float rowHeight = 150f;
        GameObject slide = Node("Slide", root);
        StageBtnDataController[] rowSet = new StageBtnDataController[rows];
        for (int r = 0; r < rows; r++)
        {
            rowSet[r] = Child<StageBtnDataController>(slide, "Row" + r);
            rowSet[r].transform.localPosition = new Vector3(0, -r * rowHeight, 0);
            StageButton[] buttons = new StageButton[perRow];
            // Slots are numbered across rows from 1: row 2, position 3 gives 2*6+3+1, so
            // StageSlot16.
            for (int i = 0; i < perRow; i++) buttons[i] = Button<StageButton>(rowSet[r].gameObject, "StageSlot" + (r * perRow + i + 1), "STAGE_BTN");
            Set(rowSet[r], "_btn", buttons);
        }
        Set(c, "_slide", slide.transform);
        Set(c, "_buttonSet", rowSet);
        Set(c, "_buttonSetHeight", rowHeight);
        // Integer division, so stages beyond a whole row are dropped; with MAX_STAGE 60 this would
        // be 60/6 − 5 = 5.
        Set(c, "_maxIndex", GameInfo.MAX_STAGE / perRow - rows);
        // BottomBG gets a 1 by 1 collider stored in _bottomBGCollider.
        Set(c, "_bottomBGCollider", Box(Node("BottomBG", root), 1, 1));
        Button<StageButton>(root, "Back", "BACK");
    }

    private static void Result(GameObject root, ResultPopup c)
    {
        // The normal set, stage-win set and stage-lose set each hold their own Retry button.
        // Host.Find therefore picks whichever Retry is last among the active sets.
        GameObject normal = Node("NormalSet", root);
        Button<ResultButton>(normal, "Retry", "RETRY");
        Button<ResultButton>(normal, "Menu", "MENU");
        Set(c, "_normalSet", normal);
        GameObject win = Node("StageWinSet", root);
        Button<ResultButton>(win, "Next", "NEXT");
        Button<ResultButton>(win, "Retry", "RETRY");
        Button<ResultButton>(win, "StageList", "STAGE");
        Set(c, "_stageSet_win", win);
        GameObject lose = Node("StageLoseSet", root);
        Button<ResultButton>(lose, "Retry", "RETRY");
        Button<ResultButton>(lose, "StageList", "STAGE");
        Set(c, "_stageSet_lose", lose);

        // Each mode's panel is built by Panel, starting inactive with Share, Win, Lose and Draw
        // children.
        c._zeroOne = Panel<ResultZeroOne>(root, "ZeroOneResult");
        c._countUp = Panel<ResultCountUp>(root, "CountUpResult");
        // Count-up results get one label per round for each side.
        Many<UILabel>(c._countUp.GetComponent<ResultCountUp>(), "_myRound", GameInfo.COUNT_UP_ROUND_LIMIT, "MyRound");
        Many<UILabel>(c._countUp.GetComponent<ResultCountUp>(), "_enemyRound", GameInfo.COUNT_UP_ROUND_LIMIT, "EnemyRound");
        c._criket = Panel<ResultCriket>(root, "CricketResult");
        // Cricket results get mark sprites per round for each side.
        Many<UISprite>(c._criket.GetComponent<ResultCriket>(), "_mySprite", GameInfo.CRIKET_ROUND_LIMIT, "MyMarks");
        Many<UISprite>(c._criket.GetComponent<ResultCriket>(), "_enemySprite", GameInfo.CRIKET_ROUND_LIMIT, "EnemyMarks");
        c._harfIt = Panel<ResultHarfit>(root, "HalfItResult");
        Many<UISprite>(c._harfIt.GetComponent<ResultHarfit>(), "_mySprite", GameInfo.HARF_IT_ROUND_LIMIT, "MyRound");
        Many<UISprite>(c._harfIt.GetComponent<ResultHarfit>(), "_enemySprite", GameInfo.HARF_IT_ROUND_LIMIT, "EnemyRound");
        c._RTC = Panel<ResultRTC>(root, "RoundTheClockResult");
        c._stage = Node("StageResult", root);
        ResultStage stage = Add<ResultStage>(c._stage);
        Set(stage, "_shareBtn", Button<ResultButton>(c._stage, "Share", "SHARE_SCREENSHOT").gameObject);
        GameObject clear = Sprite(c._stage, "Clear", "StageClear").gameObject;
        Set(stage, "_clear", clear);
        Set(stage, "_fail", Sprite(c._stage, "Fail", "StageFail").gameObject);
        Set(stage, "_star", new[] { Sprite(clear, "StarLeft", "Star"), Sprite(clear, "StarRight", "Star"), Sprite(clear, "StarCenter", "Star") });
        // Each field's label child is named without the underscore: _stageNum gets a child named
        // stageNum.
        foreach (string label in new[] { "_stageNum", "_nowScore", "_bestScore" }) Set(stage, label, Child<UILabel>(clear, label.Substring(1)));
        // The stage result starts hidden like the per-mode panels.
        c._stage.SetActive(false);
        // The reward progress object is stored as its GameObject.
        c._rewardProgress = Child<RewardProgressController>(root, "RewardProgress").gameObject;
    }

    private static GameObject Panel<T>(GameObject root, string name) where T : ResultPanel
    {
        // T must be a ResultPanel, so every panel gets the same share button and win, lose and
        // draw sprites.
        T panel = Child<T>(root, name);
        Set(panel, "_shareButton", Button<ResultButton>(panel.gameObject, "Share", "SHARE_SCREENSHOT").gameObject);
        Set(panel, "_win", Sprite(panel.gameObject, "Win", "Win"));
        Set(panel, "_lose", Sprite(panel.gameObject, "Lose", "Lose"));
        Set(panel, "_draw", Sprite(panel.gameObject, "Draw", "Draw"));
        // Panels start inactive and only the returned GameObject is kept.
        panel.gameObject.SetActive(false);
        return panel.gameObject;
    }

    private static void Setting(GameObject root, SettingPopup c)
    {
        Button<SettingButton>(root, "Close", "CLOSE");
        // The Sound button's added UISprite is assigned directly to _soundSprite.
        c._soundSprite = Add<UISprite>(Button<SettingButton>(root, "Sound", "SOUND", root).gameObject);
        Button<SettingButton>(root, "Facebook", "FACEBOOK");
        Button<SettingButton>(root, "Info", "INFO");
        // One SelectedDart marker sprite is shared by all four dart buttons, passed to each as an
        // extra argument.
        GameObject marker = Sprite(root, "SelectedDart", "Selected").gameObject;
        Button<SettingButton>(root, "DartNormal", "DART_NORMAL", marker);
        // Each locked dart's Lock sprite is stored in _reward_1 to _reward_3.
        c._reward_1 = Sprite(Button<SettingButton>(root, "Dart3Wins", "DART_30", marker).gameObject, "Lock", "Lock");
        c._reward_2 = Sprite(Button<SettingButton>(root, "Dart100Wins", "DART_100", marker).gameObject, "Lock", "Lock");
        c._reward_3 = Sprite(Button<SettingButton>(root, "Dart200Wins", "DART_200", marker).gameObject, "Lock", "Lock");
        Set(c, "_gdprBtn", Button<SettingButton>(root, "Gdpr", "GDPR").gameObject);
    }
}
