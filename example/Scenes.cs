/*
 * Registers one builder per scene name, then every prefab builder through Prefabs.Register. Each
 * scene builder creates its root inactive, adds all objects and components with their fields given
 * as name and value pairs, and then activates the root once. That single activation means
 * components wake up only after the whole hierarchy exists. BuildGame connects the board, obstacle
 * sets, darts, the Computer, the cameras, sound, UI and effects, and hands them all to one Game
 * component. Darts and the score effect are made inside UnityPlayer.BuildingAssets rather than in
 * the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;

/// <summary>
/// The game's scenes as the editor holds them: the boot scene, the Agree scene and GameScene with
/// its camera, board, darts, effects, sound and UI root.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene that Host.Boot loads first.
    /// </summary>
    public const string BOOT = "Initialize";
    /// <summary>
    /// The width and height, in world units, of each board's collider.
    /// </summary>
    public const float BOARD_SIZE = 2.0f;

    public static void Register()
    {
        // The boot scene holds only an object with Initialize.
        SceneManager.Register(BOOT, () => Add<Initialize>(Node("Initialize")));
        SceneManager.Register(UIScreens.SCENE_AGREE, BuildAgree);
        SceneManager.Register(UIScreens.SCENE_GDPR, BuildGdpr);
        SceneManager.Register(UIScreens.SCENE_GAME, BuildGame);
        Prefabs.Register();
    }

    /// <summary>A UI root with its camera and safe-area fitting, away from the board so no dart meets its colliders.</summary>
    public static GameObject UIRoot(GameObject parent)
    {
        GameObject root = Node("UI Root", parent, 0, -1000f);
        // The root goes on the UI layer.
        root.layer = LayerMask.NameToLayer("UI");
        UIRoot uiRoot = Add<UIRoot>(root);
        GameObject cam = Node("UICamera", root);
        Add<Camera>(cam);
        UICamera uiCamera = Add<UICamera>(cam);
        // UISafeareaWithNGUI gets the root and camera, with an empty _bg array so it has no
        // backgrounds to stretch.
        Add<UISafeareaWithNGUI>(root, "_uiRoot", uiRoot, "_uiCamera", uiCamera, "_bg", new UIStretch[0]);
        return root;
    }

    private static void BuildAgree()
    {
        GameObject scene = Node("Agree");
        // The root stays inactive while it is filled, then becomes active at the end.
        scene.SetActive(false);
        GameObject ui = UIRoot(scene);
        Child<UILabel>(ui, "Terms").text = "Terms of service and privacy policy";
        MakeButton<AgreeButton>(Node("Agree", ui), null);
        scene.SetActive(true);
    }

    /// <summary>The GDPR module's scene: its consent view, which goes on to GameScene once answered.</summary>
    private static void BuildGdpr()
    {
        GameObject scene = Node(UIScreens.SCENE_GDPR);
        scene.SetActive(false);
        GameObject popup = Node(UIScreens.POPUP_GDPR, UIRoot(scene));
        // _nextScene names GameScene as the scene that follows.
        Add<GdprPopup>(popup, "_nextScene", UIScreens.SCENE_GAME);
        Prefabs.Gdpr(popup);
        scene.SetActive(true);
    }

    private static void BuildGame()
    {
        GameObject scene = Node("GameScene");
        scene.SetActive(false);

        // ScorePanel, at 5, 0.5, −2, is what CameraMove uses as _target.
        GameObject panelTarget = Node("ScorePanel", scene, 5f, 0.5f, -2f);
        GameObject camera = Node("Main Camera", scene);
        camera.tag = "MainCamera";
        // The main camera has a narrow 16° field of view and starts at GameInfo.CAM_ORIGIN.
        Add<Camera>(camera).fieldOfView = 16f;
        camera.transform.position = GameInfo.CAM_ORIGIN;
        Add<CameraMove>(camera, "_target", panelTarget);

        GameObject wall = Node("Wall", scene, 0f, 0f, 0.1f);
        // A 6 by 4.5 wall collider, named Wall, sits just behind the boards at z 0.1.
        Box(wall, 6f, 4.5f, 0.1f, "Wall");

        GameObject boardPanel = Node("DartBoard", scene);
        GameObject[] boards = new GameObject[4];
        string[] boardNames = { "Board1 classic", "Board2 five-number", "Board3 rings", "Board4 four-number" };
        for (int i = 0; i < 4; i++)
        {
            boards[i] = Node(boardNames[i], boardPanel);
            Box(boards[i], BOARD_SIZE, BOARD_SIZE, 0.02f);
            // Only the first, classic board starts active.
            boards[i].SetActive(i == 0);
        }
        GameObject dartSetBoard = Node("DartSet_board", boardPanel);
        GameObject dartSetWall = Node("DartSet_wall", scene);
        // Each _wayPoint array is a movement path. The D and T paths end on their first point, so
        // they close into a loop.
        DartBoardController boardController = Add<DartBoardController>(boardPanel,
            "_board", boards,
            "_blockController", Blocks(scene),
            "_wayPoint_M", new[] { new Vector3(-1f, 0, 0), new Vector3(-0.5f, 0.4f, 0), Vector3.zero, new Vector3(0.5f, 0.4f, 0), new Vector3(1f, 0, 0) },
            "_wayPoint_V", new[] { new Vector3(0, 0.8f, 0), Vector3.zero, new Vector3(0, -0.8f, 0) },
            "_wayPoint_H", new[] { new Vector3(-1f, 0, 0), Vector3.zero, new Vector3(1f, 0, 0) },
            "_wayPoint_D", new[] { new Vector3(0, 0.6f, 0), new Vector3(0.8f, 0, 0), new Vector3(0, -0.6f, 0), new Vector3(-0.8f, 0, 0), new Vector3(0, 0.6f, 0) },
            "_wayPoint_T", new[] { new Vector3(0, 0.6f, 0), new Vector3(0.7f, -0.4f, 0), new Vector3(-0.7f, -0.4f, 0), new Vector3(0, 0.6f, 0) });
        Wire(boardPanel);

        // Game gets both dart sets, but the Computer gets only dartsB.
        GameObject[] darts = new GameObject[4], dartsB = new GameObject[4];
        using (UnityPlayer.BuildingAssets())
        {
            for (int i = 0; i < 4; i++)
            {
                darts[i] = Dart("Dart" + i);
                dartsB[i] = Dart("DartB" + i);
            }
        }
        // The Computer uses the board panel and the DartSet_board holder with the B darts.
        Computer computer = Add<Computer>(Node("Computer", scene), "_dartBoard", boardPanel, "_dartSet", dartSetBoard, "_dart", dartsB);

        GameObject introObject = Node("IntroCam", scene);
        Camera introCamera = Add<Camera>(introObject);
        // The intro camera is disabled here. Its last waypoint is CAM_ORIGIN, where the main
        // camera starts.
        introCamera.enabled = false;
        IntroCam intro = Add<IntroCam>(introObject, "_cam", introCamera,
            "_waypoint", new[] { new Vector3(0, 6f, -40f), new Vector3(8f, 3f, -25f), GameInfo.CAM_ORIGIN },
            "_lookTarget", new[] { new Vector3(0, 2f, 0), Vector3.zero });

        // Wire runs on the SoundManager's object once the manager is added.
        Wire(Add<SoundManager>(Node("SoundManager", scene)).gameObject);

        GameObject ui = UIRoot(scene);
        GameObject screens = Node("Screens", ui);
        GameObject popups = Node("Popups", ui);
        // UIScreenController places screens under Screens and popups under Popups.
        Add<UIScreenController>(ui, "_screenAnchor", screens, "_popupAnchor", popups);
        GameObject effects2d = Node("Effects2D", ui);

        GameObject scoreEffect;
        using (UnityPlayer.BuildingAssets())
        {
            // The score effect template is built outside the scene and wired before EffectCenter
            // receives it.
            scoreEffect = Node("ScoreEffect");
            Add<ScoreEffect>(scoreEffect);
            Wire(scoreEffect);
        }
        EffectCenter effectCenter = Add<EffectCenter>(Node("EffectCenter", scene),
            "_root", ui.GetComponent<UIRoot>(), "_2dEffect", effects2d, "_scoreEffect", scoreEffect,
            "_targetEffect", TargetEffects(scene, boards));

        // The Game component collects the objects built above.
        Add<Game>(Node("Game", scene),
            "_effectCenter", effectCenter, "_dartPanel", boardPanel, "_dart", darts, "_dart_b", dartsB,
            "_dartSet_board", dartSetBoard, "_dartSet_wall", dartSetWall, "_computer", computer,
            "_boardController", boardController, "_introCam", intro);

        // Everything in the scene wakes at once here.
        scene.SetActive(true);
        // In the editor the UI root is a root of the scene, as NGUITools.GetRoot expects.
        ui.transform.SetParent(null);
    }

    /// <summary>One dart: the thrower script, its shadow, and a collider along its shaft on the same object, so OnTriggerEnter reaches Shoot.</summary>
    private static GameObject Dart(string name)
    {
        GameObject dart = Node(name);
        GameObject shadow = Node("Shadow", dart);
        shadow.SetActive(false);
        // A 0.4-long box centered at z −0.2 runs along the shaft from z −0.4 to 0.
        Box(dart, 0.04f, 0.04f, 0.4f, "Dart").center = new Vector3(0, 0, -0.2f);
        // The shadow starts hidden and its transform goes to Shoot.
        Add<Shoot>(dart, "_shadow", shadow.transform);
        return dart;
    }

    /// <summary>
    /// The obstacle sets, by block type: 1 none, 2 a fixed bar, 3 a turning bar, 4 a patrolling
    /// block, 5 two patrolling blocks, 6 two half-way patrols.
    /// </summary>
    private static BlockController Blocks(GameObject scene)
    {
        GameObject blocks = Node("Blocks", scene);
        GameObject[] sets = new GameObject[6];
        // The obstacle sets are stored in order, so block type n is sets[n − 1].
        sets[0] = Node("none", blocks);
        sets[1] = Node("FixedBar", blocks);
        // The fixed bar sits above the board center, in front of it at z −0.15.
        Box(Node("Bar", sets[1], 0, 0.3f, -0.15f), 0.5f, 0.12f, 0.1f, "Obtacle");
        sets[2] = Node("TurningBar", blocks);
        GameObject pivot = Node("Pivot", sets[2], 0, 0, -0.15f);
        Box(Node("Bar", pivot, 0.45f, 0, 0), 0.6f, 0.08f, 0.1f, "ObtacleMove");
        // The turning bar is offset 0.45 from its pivot; the pivot rotates right with a 6 s move
        // duration.
        Add<BlockMoveController>(sets[2], "_action", "ROTATE_RIGHT", "_target1", pivot, "_duration_move", 6f);
        sets[3] = Patrol(blocks, "Patrol", "PATROL_SINGLE", 1);
        sets[4] = Patrol(blocks, "PatrolDual", "PATROL_DUAL", 2);
        sets[5] = Patrol(blocks, "PatrolDualHalf", "PATROL_DUAL_HARF", 2);
        // Only "none" stays active, so a game starts with no obstacle.
        for (int i = 1; i < sets.Length; i++) sets[i].SetActive(false);
        return Add<BlockController>(blocks, "_block", sets);
    }

    private static GameObject Patrol(GameObject parent, string name, string action, int count)
    {
        GameObject set = Node(name, parent);
        GameObject a = Node("BlockA", set);
        Box(a, 0.2f, 0.2f, 0.1f, "ObtacleMove");
        // With count 1 there is no BlockB, and _target2 is null.
        GameObject b = count > 1 ? Node("BlockB", set) : null;
        if (b != null) Box(b, 0.2f, 0.2f, 0.1f, "ObtacleMove");
        // Block A patrols left to right at y 0.25 and block B right to left at y −0.35, both at z
        // −0.15.
        Add<BlockMoveController>(set, "_action", action, "_target1", a, "_target2", b,
            "_waypoint1", new[] { new Vector3(-0.9f, 0.25f, -0.15f), new Vector3(0.9f, 0.25f, -0.15f) },
            "_waypoint2", new[] { new Vector3(0.9f, -0.35f, -0.15f), new Vector3(-0.9f, -0.35f, -0.15f) },
            "_duration_move", 3f, "_duration_show", 0.5f);
        return set;
    }

    /// <summary>
    /// The target highlight: one selecter per board, one TargetEffect per number it can light,
    /// each with its single, double and triple rings.
    /// </summary>
    private static TargetEffectController TargetEffects(GameObject scene, GameObject[] boards)
    {
        // One list per board, in the same order as the board array built in BuildGame.
        int[][] numbers =
        {
            new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 25 },
            new[] { 5, 10, 15, 20, 25 },
            new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 },
            new[] { 1, 8, 15, 20, 25 },
        };
        GameObject root = Node("TargetEffect", scene);
        TargetEffectSelecter[] selecters = new TargetEffectSelecter[4];
        for (int b = 0; b < 4; b++)
        {
            selecters[b] = Child<TargetEffectSelecter>(boards[b], "Targets");
            TargetEffect[] effects = new TargetEffect[numbers[b].Length];
            for (int i = 0; i < effects.Length; i++)
            {
                // Each effect is named after its number and stores it in _num: number 20 gives
                // Target20 with _num 20, which Host.Show prints.
                effects[i] = Child<TargetEffect>(selecters[b].gameObject, "Target" + numbers[b][i], "_num", numbers[b][i]);
                Wire(effects[i].gameObject);
                // Every ring starts disabled, so no target reads as lit until one is turned on.
                foreach (MeshRenderer ring in (MeshRenderer[])Get(effects[i], "_effect")) ring.enabled = false;
            }
            Set(selecters[b], "_effect", effects);
        }
        // The controller holds one selecter per board, in board order.
        TargetEffectController controller = Add<TargetEffectController>(root, "_selecter", selecters);
        Wire(root);
        return controller;
    }
}
