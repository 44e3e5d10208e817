/// <summary>
/// Identifiers for text messages, with NULL as the zero default and TEST last. Values follow
/// declaration order from zero, so inserting a member shifts every later value wherever the numbers
/// are stored or compared.
/// </summary>
public enum StringID
{
    NULL,
    UPDATE_STRONG,
    UPDATE_CHOICE,
    LOADING,
    QUIT_APPLICATION,
    INVITED_FRIEND,
    QUIT_GAME,
    RETRY,
    PLEASE_WAIT,
    SERVER_CONNECT_FAIL,
    ERROR,
    ME,
    ENEMY_LEFT_ROOM,
    NETWORK_DISCONNECT,
    NETWORK_CONNECT_WARNING,
    REQUIRED_NETWORK,
    LOGIN_SUCCESS,
    LOGIN_FAILED,
    REQUIRED_GAMECENTER,
    YES,
    NO,
    DISCONNECTED,
    INCORRECT_VERSION,
    CONNECT_PLEASE_WAIT,
    CONNECTED,
    TIME_PAUSE_EXCEEDED,
    ERROR_GOTO_MAIN,
    RESTART,
    CONNECT_FAIL,
    EXIT_WAITING_ROOM,
    USER_CANCEL,
    ROOM_CREATE_FAIL,
    ROOM_CONNECT_FAIL,
    INVITE,
    WAIT_RESPONSE,
    RECEIVE_GIFT,
    REVIEW_RECOMMAND,
    NOT_ENOUGH_ITEM,
    REQUIRE_MULTI_3_WIN,
    REQUIRE_MULTI_100_WIN,
    REQUIRE_MULTI_200_WIN,

    TEST,
}
