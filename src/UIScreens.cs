/*
 * String names for scenes, screens and popups, grouped by the SCENE_, _UI and POPUP_ prefixes.
 * These are passed around as plain strings, for example UIScreens.MAIN_UI to
 * UIScreenController.pushScreen, so each value must match exactly what it is compared against. The
 * class derives from MonoBehaviour but only holds constants. Several select popups share the
 * SelectPopup prefix with a suffix. STAGE_SELECT_UI's value is StageSelect, and INTRO_UI's value
 * is Intro, with no UI suffix.
 */
using UnityEngine;

public class UIScreens : MonoBehaviour {

    public const string SCENE_AGREE = "Agree";
    public const string SCENE_GDPR = "GdprScene";
    public const string SCENE_GAME = "GameScene";

    public const string MAIN_UI = "MainUI";
    public const string MODE_SELECT_UI = "ModeSelectUI";
    public const string INGAME_UI = "IngameUI";
    public const string STAGE_SELECT_UI = "StageSelect";
    public const string LEVEL_SELECT_UI = "LevelSelectUI";
    public const string INTRO_UI = "Intro";
    public const string MORE_SCENE_UI = "MoreSceneUI";

    public const string POPUP_CAMERA = "CameraPopup";
    public const string POPUP_GAMESTART = "GameStartPopup";
    public const string POPUP_CONTINUE = "ContinuePopup";
    public const string POPUP_RESULT = "ResultPopup";
    public const string POPUP_PAUSE = "PausePopup";
    public const string POPUP_GPLUS = "GPlusPopup";
    public const string POPUP_SETTING = "SettingPopup";
    public const string POPUP_GAMESHOT = "GameshotPopup";
    public const string POPUP_MOVECAM = "MoveCamPopup";
    public const string POPUP_WAIT = "WaitPopup";
    public const string POPUP_TUTORIAL = "TutorialGuidePopup";
    public const string POPUP_CROSS = "CrossPopup";
    public const string POPUP_GDPR = "GdprPopup";
    public const string POPUP_SELECT = "SelectPopup";
    public const string POPUP_SELECT_GOMAIN = "SelectPopup_Main";
    public const string POPUP_SELECT_RESTART = "SelectPopup_Restart";
    public const string POPUP_SELECT_QUIT_APP = "SelectPopup_QuitApp";
    public const string POPUP_SELECT_REVIEW = "SelectPopup_Review";
    public const string POPUP_SELECT_INVITE = "SelectPopup_Invite";
    public const string POPUP_SIGN_IN_REQUIRE = "SelectPopup_SignInReq";
    public const string POPUP_REWARD = "AlertPopup_Reward";
}
