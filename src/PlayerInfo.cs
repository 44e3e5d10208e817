/*
 * Holds the player's persistent progress, settings and achievement state in a singleton that
 * survives scene loads, and writes it to a file under the persistent data path. Most setters mark
 * the state dirty only on a real change and then call save, which returns early when nothing is
 * dirty. Progress values such as stars, best scores, clear stage and win and lose counts only grow
 * through their setters. Achievement checks ask SocialManager to unlock goals once thresholds are
 * met, and callbackAchievement records confirmed ones so they are not requested again.
 * getSavedData and readSavedData exchange a smaller snapshot that is merged by keeping larger
 * values.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



using Random = UnityEngine.Random;

public class PlayerInfo : MonoBehaviour
{
    private static PlayerInfo _instance = null;

    /// <summary>
    /// Names the entries of the saved dictionary; save, load, getSavedData and readSavedData all
    /// use these keys, so changing one affects how existing files are read.
    /// </summary>
    private enum Key
    {
        NONE,
        BEST_NUM,
        GRADE,
        SOUND,
        CLEARLEVEL,
        AGREE,
        REVIEW,
        TUTORIAL,
        WIN_COUNT,
        LOSE_COUNT,
        ACHI_3STAR,
        ACHI_60STAR,
        ACHI_600STAR,
        ACHI_1300STAR,
        ACHI_1WIN,
        ACHI_10WIN,
        ACHI_100WIN,
        ACHI_301_SIX,
        ACHI_501_TEN,
        ACHI_COUNT_400,
        ACHI_CRIKET_200,
        ACHI_HARF_100,
        ACHI_RTC_24,
        DARTTYPE,
        REWARD_COUNT,
    }

    /// <summary>
    /// Stored by name through ToString and read back with Enum.Parse, so renaming a member makes
    /// older saves fail to parse.
    /// </summary>
    public enum DartType
    {
        NORMAL = 0,
        WIN_30,
        WIN_100,
        WIN_200,
    }

    private bool _isSignin = false;
    private bool _isSignRequire = false;


    private bool _isAgree = false;
    private bool _isReview = false;
    private bool _isShowClassicTutorial = false;

    private DartType _dartType = DartType.NORMAL;

    /// <summary>
    /// Per-stage arrays indexed from 0, while the public methods take 1-based stage numbers.
    /// </summary>
    private int[] _grade = new int[GameInfo.MAX_STAGE];
    private int[] _bestNum = new int[GameInfo.MAX_STAGE];

    private PlayerInfo()
    {
        // Default national code until something else assigns one.
        nationalCode = "en";
    }

    public static PlayerInfo Instance
    {
        get
        {
            init();
            return _instance;
        }
    }

    /// <summary>
    /// AddComponent runs Awake first, which already stores the new component, so the assignment
    /// here stores the same object.
    /// </summary>
    private static void init()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject( "PlayerInfo" );
            DontDestroyOnLoad( obj );
            _instance = obj.AddComponent<PlayerInfo>();
        }
    }

    void Awake()
    {
        if ( _instance != null )
        {
            Destroy( this.gameObject );
            return;
        }

        _instance = this;
    }

    /// <summary>
    /// Set by setters when a value actually changes and cleared at the end of save; save writes
    /// nothing while it is false.
    /// </summary>
    bool _isDirty
    { get; set; }

    private bool _isSound = true;
    public bool isSound
    {
        get
        {
            return _isSound;
        }
        // The volume follows the flag at once, and turning sound off also stops the background
        // music; save runs even without a change but then writes nothing.
        set
        {
            if ( _isSound != value )
            {
                _isDirty = true;
            }
            _isSound = value;

            if ( _isSound )
            {
                NGUITools.soundVolume =1;
            }
            else
            {
                NGUITools.soundVolume = 0;
                SoundManager.Instance.stopBGM();
            }
            save();
        }
    }

    public bool isSignin
    {
        get
        {
            return _isSignin;
        }
        set
        {
            // Signing in or out also sets isSignRequire, which goes through its own setter and
            // saves.
            _isSignin = value;
            isSignRequire = value;
        }
    }

    public bool isSignRequire
    {
        get
        {
            return _isSignRequire;
        }
        set
        {
            if ( _isSignRequire != value )
            {
                _isDirty = true;
            }
            _isSignRequire = value;
            save();
        }
    }

    public bool isAgree
    {
        get
        {
            return _isAgree;
        }
        set
        {
            if ( _isAgree != value )
            {
                _isDirty = true;
            }
            _isAgree = value;
            save();
        }
    }

    public bool isReview
    {
        get
        {
            return _isReview;
        }
        set
        {
            if ( _isReview != value )
            {
                _isDirty = true;
            }
            _isReview = value;
            save();
        }
    }

    public bool isShowClassicTutorial
    {
        get
        {
            return _isShowClassicTutorial;
        }

        set
        {
            if ( _isShowClassicTutorial != value )
            {
                _isDirty = true;
            }
            _isShowClassicTutorial = value;
            save();
        }
    }

    /// <summary>
    /// A plain property with no save call, so it holds only for the running session.
    /// </summary>
    public bool isShowStageTutorial
    {
        get; set;
    }

    private int _currentStage = 1;

    public DartType dartType
    {
        get
        {
            return _dartType;
        }
        set
        {
            _dartType = value;
            _isDirty = true;
            save();
        }
    }

    public DartType dartTypeEnemy
    {
        get; set;
    }

    public bool isCrossPopup
    {
        get; set;
    }

    public int currentStage
    {
        get
        {
            return _currentStage;
        }
        set
        {
            // Values above MAX_STAGE are clamped down; currentScore uses this value minus one as
            // an index into _bestNum.
            if ( value > GameInfo.MAX_STAGE ) value = GameInfo.MAX_STAGE;
            _currentStage = value;
        }
    }

    [SerializeField]
    private int _clearStage = 0;

    public int clearStage
    {
        get
        {
            return _clearStage;
        }
        set
        {
            // Only increases are kept; a lower value is ignored, but save still runs so any
            // pending change is written.
            if ( _clearStage < value )
            {
                _clearStage = value;
                _isDirty = true;
            }
            save();
        }
    }

    public void setGrade( int index, int grade )
    {
        // Stage numbers are 1-based, so stage 1 is element 0. Example: setGrade(5, 3) raises stage
        // 5's grade to 3 if it was lower, then rechecks star achievements.
        index--;
        if ( _grade[index] < grade )
        {
            _grade[index] = grade;
            _isDirty = true;

            checkAchievement();
        }
        save();
    }

    public int getGrade( int index )
    {
        index--;
        return _grade[index];
    }

    /// <summary>
    /// Sum of the best grade of every stage, used as the star total for the leaderboard and the
    /// star achievements.
    /// </summary>
    public int totalStar
    {
        get
        {
            int n = 0;
            for ( int i=0; i<GameInfo.MAX_STAGE; ++i )
            {
                n += _grade[i];
            }
            return n;
        }
    }

    private int _currentScore = 0;
    public int currentScore
    {
        get
        {
            return _currentScore;
        }
        set
        {
            _currentScore = value;
            // A score above the current stage's best becomes the new best straight away, so no
            // separate call is needed.
            if ( _currentScore > _bestNum[currentStage - 1] )
            {
                setBestNum( _currentScore );
            }
        }
    }

    public void setBestNum( int score )
    {
        setBestNum( currentStage, score );
    }

    public void setBestNum( int index, int score )
    {
        // Keeps the highest score per stage; a lower or equal score only triggers save for pending
        // changes.
        if ( _bestNum[index-1] < score )
        {
            _bestNum[index - 1] = score;
            _isDirty = true;
        }
        save();
    }

    public int getBestNum( int index )
    {
        return _bestNum[index - 1];
    }

    public int winCount
    {
        get
        {
            return _winCount;
        }
        set
        {
            // Wins only rise; on a rise, achievements are rechecked and the new count is posted to
            // the win leaderboard when signed in.
            if ( _winCount < value )
            {
                _winCount = value;
                _isDirty = true;

                checkAchievement();

                if ( isSignin )
                {
                    SocialManager.Instance.SubmitLeaderboard( "LEADERBOARD_WIN_COUNT_ID", _winCount );
                }
            }
            save();
        }
    }


    /// <summary>
    /// Public field that load and readSavedData write directly, without the setter's checks.
    /// </summary>
    public int _winCount = 0;

    private int _loseCount = 0;

    public int loseCount
    {
        get
        {
            return _loseCount;
        }
        set
        {
            if ( _loseCount < value )
            {
                _loseCount = value;
                _isDirty = true;
            }
            save();
        }
    }

    private int _rewardCount = 0;
    public int rewardCount
    {
        get
        {
            return _rewardCount;
        }
        set
        {
            // The condition tests the stored count before assignment: once it has reached
            // GameInfo.DART_REWARD_3 further assignments are ignored, while below that any value,
            // lower or higher, replaces it.
            if ( _rewardCount < GameInfo.DART_REWARD_3 )
            {
                _rewardCount = value;
                _isDirty = true;
            }
            save();
        }
    }

    public string nationalCode
    { get; set; }

    public string enemyNationalCode
    { get; set; }

    private bool _achi_3star = false;
    private bool _achi_60star = false;
    private bool _achi_600star = false;
    private bool _achi_1300star = false;
    private bool _achi_1win = false;
    private bool _achi_10win = false;
    private bool _achi_100win = false;
    private bool _achi_classic_301_six = false;
    private bool _achi_classic_501_ten = false;
    private bool _achi_classic_count_400 = false;
    private bool _achi_classic_criket_200 = false;
    private bool _achi_classic_harf_100 = false;
    private bool _achi_classic_RTC_24 = false;

    /// <summary>
    /// Records an achievement ID as done so the threshold checks stop requesting it; an empty ID
    /// returns before saving, and an unknown ID changes nothing.
    /// </summary>
    public void callbackAchievement( string achiID )
    {
        if ( string.IsNullOrEmpty( achiID ) )
        {
            return;
        }

        if ( "ACHIEVEMENT_301_SIX_ID".Equals( achiID ) )
        {
            _achi_classic_301_six = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_501_TEN_ID".Equals( achiID ) )
        {
            _achi_classic_501_ten = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_COUNT_400_ID".Equals( achiID ) )
        {
            _achi_classic_count_400 = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_CRIKET_200_ID".Equals( achiID ) )
        {
            _achi_classic_criket_200 = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_HARF_100_ID".Equals( achiID ) )
        {
            _achi_classic_harf_100 = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_RTC_24_ID".Equals( achiID ) )
        {
            _achi_classic_RTC_24 = true;
            _isDirty = true;
        }

        else if ( "ACHIEVEMENT_3STAR_ID".Equals( achiID ) )
        {
            _achi_3star = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_60STAR_ID".Equals( achiID ) )
        {
            _achi_60star = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_600STAR_ID".Equals( achiID ) )
        {
            _achi_600star = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_1300STAR_ID".Equals( achiID ) )
        {
            _achi_1300star = true;
            _isDirty = true;
        }

        else if ( "ACHIEVEMENT_1WIN_ID".Equals( achiID ) )
        {
            _achi_1win = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_10WIN_ID".Equals( achiID ) )
        {
            _achi_10win = true;
            _isDirty = true;
        }
        else if ( "ACHIEVEMENT_100WIN_ID".Equals( achiID ) )
        {
            _achi_100win = true;
            _isDirty = true;
        }

        save();
    }

    /// <summary>
    /// Nothing is checked or submitted unless the player is signed in.
    /// </summary>
    public void checkAchievement()
    {
        if ( !isSignin )
        {
            return;
        }

        checkStarAchi();
        checkMultiAchi();
    }

    private void checkStarAchi()
    {
        // 별 총갯수.
        int total = totalStar;
        if ( isSignin )
        {
            SocialManager.Instance.SubmitLeaderboard( "LEADERBOARD_STAR_COUNT_ID", total );
        }

        // Example: with 75 stars and no flags set, the 3-star and 60-star achievements are
        // requested; the flags stay false until callbackAchievement sets them, so each later check
        // requests them again until then.
        if ( !_achi_3star &&
            total >= 3 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_3STAR_ID" );
        }

        if ( !_achi_60star &&
            total >= 60 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_60STAR_ID" );
        }

        if ( !_achi_600star &&
            total >= 600 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_600STAR_ID" );
        }

        if ( !_achi_1300star &&
            total >= 1300 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_1300STAR_ID" );
        }
    }

    private void checkMultiAchi()
    {
        // 승리 획득
        int count = winCount;
        // Same pattern as the star checks, using the win count against thresholds 1, 10 and 100.
        if ( !_achi_1win &&
            count >= 1 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_1WIN_ID" );
        }

        if ( !_achi_10win &&
            count >= 10 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_10WIN_ID" );
        }

        if ( !_achi_100win &&
            count >= 100 )
        {
            SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_100WIN_ID" );
        }
    }

    /// <summary>
    /// For ZERO_ONE_3, ZERO_ONE_5 and ROUND_THE_CLOCK a score at or below the threshold qualifies;
    /// for COUNT_UP, CRICKET and HARF_IT a score at or above it does. Any other type unlocks
    /// nothing.
    /// </summary>
    public void checkClassicAchi( Game.GameType type, int score )
    {
        if ( !isSignin )
        {
            return;
        }

        switch ( type )
        {
            case Game.GameType.ZERO_ONE_3:
                if ( !_achi_classic_301_six &&
                    score <= 6 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_301_SIX_ID" );
                }
                break;
            case Game.GameType.ZERO_ONE_5:
                if ( !_achi_classic_501_ten &&
                    score <= 10 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_501_TEN_ID" );
                }
                break;
            case Game.GameType.COUNT_UP:
                if ( !_achi_classic_count_400 &&
                    score >= 400 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_COUNT_400_ID" );
                }
                break;
            case Game.GameType.CRICKET:
                if ( !_achi_classic_criket_200 &&
                    score >= 200 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_CRIKET_200_ID" );
                }
                break;
            case Game.GameType.HARF_IT:
                if ( !_achi_classic_harf_100 &&
                    score >= 100 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_HARF_100_ID" );
                }
                break;
            case Game.GameType.ROUND_THE_CLOCK:
                if ( !_achi_classic_RTC_24 &&
                    score <= 24 )
                {
                    SocialManager.Instance.UnlockAchievement( "ACHIEVEMENT_RTC_24_ID" );
                }
                break;
        }
    }

    public void save()
    {
        // Writes only when a setter has recorded a change since the last save.
        if ( !_isDirty )
        {
            return;
        }

        string path = null;
        getFilePath( out path );

        // The whole dictionary is built in memory and handed to FileUtil.Save as one buffer.
        MemoryStream stream = new MemoryStream( 8192 );
        BinaryWriter writer = new BinaryWriter( stream );

        Dictionary<Key, string> data = new Dictionary<Key, string>();
        data[Key.BEST_NUM] = ConvertArrayToString( _bestNum );
        data[Key.GRADE] = ConvertArrayToString( _grade );
        data[Key.SOUND] = isSound.ToString();
        data[Key.CLEARLEVEL] = clearStage.ToString();
        data[Key.AGREE] = isAgree.ToString();
        data[Key.REVIEW] = isReview.ToString();
        data[Key.TUTORIAL] = isShowClassicTutorial.ToString();

        data[Key.WIN_COUNT] = winCount.ToString();
        data[Key.LOSE_COUNT] = loseCount.ToString();
        data[Key.DARTTYPE] = dartType.ToString();
        data[Key.REWARD_COUNT] = rewardCount.ToString();

        data[Key.ACHI_3STAR] = _achi_3star.ToString();
        data[Key.ACHI_60STAR] = _achi_60star.ToString();
        data[Key.ACHI_600STAR] = _achi_600star.ToString();
        data[Key.ACHI_1300STAR] = _achi_1300star.ToString();
        data[Key.ACHI_1WIN] = _achi_1win.ToString();
        data[Key.ACHI_10WIN] = _achi_10win.ToString();
        data[Key.ACHI_100WIN] = _achi_100win.ToString();
        data[Key.ACHI_301_SIX] = _achi_classic_301_six.ToString();
        data[Key.ACHI_501_TEN] = _achi_classic_501_ten.ToString();
        data[Key.ACHI_COUNT_400] = _achi_classic_count_400.ToString();
        data[Key.ACHI_CRIKET_200] = _achi_classic_criket_200.ToString();
        data[Key.ACHI_HARF_100] = _achi_classic_harf_100.ToString();
        data[Key.ACHI_RTC_24] = _achi_classic_RTC_24.ToString();

        FileUtil.WriteEnumDictionary<Key>( writer, data );

        FileUtil.Save( path, stream.GetBuffer() );

        writer.Close();
        stream.Close();

        // Cleared after writing so later setters that change nothing skip the write.
        _isDirty = false;
    }

    public void load()
    {
        string path = null;
        getFilePath( out path );

        // When FileUtil.Load returns null, an error is logged and every field keeps its current
        // value.
        byte[] data = FileUtil.Load( path );
        if ( data == null )
        {
            Debug.LogError( "data read error" );
            return;
        }
        MemoryStream stream = new MemoryStream( data );
        BinaryReader reader = new BinaryReader( stream );

        Dictionary<Key, string> dic = FileUtil.ReadEnumDictionary<Key>( reader );
        // Arrays are replaced by new ones sized from the stored count, not the current MAX_STAGE.
        if ( dic.ContainsKey( Key.BEST_NUM ) )
        {
            ConvertStringToArray( dic[Key.BEST_NUM], out _bestNum );
        }
        if ( dic.ContainsKey( Key.GRADE ) )
        {
            ConvertStringToArray( dic[Key.GRADE], out _grade );
        }
        // Fields are assigned directly, so no setter runs: nothing is marked dirty or saved, and
        // only the sound volume is applied here. A missing key gives false or 0, so a file without
        // SOUND leaves sound off.
        _isSound = ( dic.ContainsKey( Key.SOUND ) ) ? bool.Parse( dic[Key.SOUND] ) : false;
        NGUITools.soundVolume = _isSound ? 1 : 0;
        _clearStage = ( dic.ContainsKey( Key.CLEARLEVEL ) ) ? int.Parse( dic[Key.CLEARLEVEL] ) : 0;
        _isAgree = ( dic.ContainsKey( Key.AGREE ) ) ? bool.Parse( dic[Key.AGREE] ) : false;
        _isReview = ( dic.ContainsKey( Key.REVIEW ) ) ? bool.Parse( dic[Key.REVIEW] ) : false;
        _isShowClassicTutorial = ( dic.ContainsKey( Key.TUTORIAL ) ) ? bool.Parse( dic[Key.TUTORIAL] ) : false;

        _winCount = ( dic.ContainsKey( Key.WIN_COUNT ) ) ? int.Parse( dic[Key.WIN_COUNT] ) : 0;
        _loseCount = ( dic.ContainsKey( Key.LOSE_COUNT ) ) ? int.Parse( dic[Key.LOSE_COUNT] ) : 0;
        _dartType = ( dic.ContainsKey( Key.DARTTYPE ) ) ? (DartType)Enum.Parse( typeof( DartType ), dic[Key.DARTTYPE] ) : DartType.NORMAL;
        _rewardCount = ( dic.ContainsKey( Key.REWARD_COUNT ) ) ? int.Parse( dic[Key.REWARD_COUNT] ) : 0;

        _achi_3star = ( dic.ContainsKey( Key.ACHI_3STAR ) ) ? bool.Parse( dic[Key.ACHI_3STAR] ) : false;
        _achi_60star = ( dic.ContainsKey( Key.ACHI_60STAR ) ) ? bool.Parse( dic[Key.ACHI_60STAR] ) : false;
        _achi_600star = ( dic.ContainsKey( Key.ACHI_600STAR ) ) ? bool.Parse( dic[Key.ACHI_600STAR] ) : false;
        _achi_1300star = ( dic.ContainsKey( Key.ACHI_1300STAR ) ) ? bool.Parse( dic[Key.ACHI_1300STAR] ) : false;
        _achi_1win = ( dic.ContainsKey( Key.ACHI_1WIN ) ) ? bool.Parse( dic[Key.ACHI_1WIN] ) : false;
        _achi_10win = ( dic.ContainsKey( Key.ACHI_10WIN ) ) ? bool.Parse( dic[Key.ACHI_10WIN] ) : false;
        _achi_100win = ( dic.ContainsKey( Key.ACHI_100WIN ) ) ? bool.Parse( dic[Key.ACHI_100WIN] ) : false;
        _achi_classic_301_six = ( dic.ContainsKey( Key.ACHI_301_SIX ) ) ? bool.Parse( dic[Key.ACHI_301_SIX] ) : false;
        _achi_classic_501_ten = ( dic.ContainsKey( Key.ACHI_501_TEN ) ) ? bool.Parse( dic[Key.ACHI_501_TEN] ) : false;
        _achi_classic_count_400 = ( dic.ContainsKey( Key.ACHI_COUNT_400 ) ) ? bool.Parse( dic[Key.ACHI_COUNT_400] ) : false;
        _achi_classic_criket_200 = ( dic.ContainsKey( Key.ACHI_CRIKET_200 ) ) ? bool.Parse( dic[Key.ACHI_CRIKET_200] ) : false;
        _achi_classic_harf_100 = ( dic.ContainsKey( Key.ACHI_HARF_100 ) ) ? bool.Parse( dic[Key.ACHI_HARF_100] ) : false;
        _achi_classic_RTC_24 = ( dic.ContainsKey( Key.ACHI_RTC_24 ) ) ? bool.Parse( dic[Key.ACHI_RTC_24] ) : false;

        reader.Close();
        stream.Close();
    }

    /// <summary>
    /// Fixed file name under persistentDataPath, shared by save and load.
    /// </summary>
    public static void getFilePath( out string path )
    {
        path = string.Format( "{0}/{1}", Application.persistentDataPath, "playerInfo" );
    }

    /// <summary>
    /// Prefixes the element count. Example: {3,0,2} becomes "3,3,0,2".
    /// </summary>
    private string ConvertArrayToString( int[] data )
    {
        string output = string.Join( ",", Array.ConvertAll<int, string>( data, i => i.ToString() ) );

        output = string.Format( "{0},{1}", data.Length, output );

        return output;
    }

    /// <summary>
    /// The first token gives the array size and the rest the elements; "3,3,0,2" yields {3,0,2}.
    /// int.Parse throws on a token that is not a number.
    /// </summary>
    private void ConvertStringToArray( string str, out int[] data )
    {
        string[] tokens = str.Split( ',' );
        int length = int.Parse( tokens[0] );
        data = new int[length];
        for ( int i = 0; i < length; i++ )
        {
            data[i] = int.Parse( tokens[i + 1] );
        }
    }

    /// <summary>
    /// Merges into the existing array in place for the first stored-count elements; with
    /// biggerIsBetter true an element takes the stored value when that is larger. Example: local
    /// {2,3} merged with "2,3,1" gives {3,3}.
    /// </summary>
    private void ConvertStringToArrayConflict( string str, ref int[] data, bool biggerIsBetter )
    {
        string[] tokens = str.Split( ',' );
        int length = int.Parse( tokens[0] );
        for ( int i = 0; i < length; i++ )
        {
            int saved = int.Parse( tokens[i + 1] );

            bool isSavedBigger = data[i] < saved;
            if ( isSavedBigger == biggerIsBetter )
            {
                data[i] = saved;
            }
        }
    }

    /// <summary>
    /// Packs only clear stage, best scores, grades and win and lose counts; settings and
    /// achievement flags are left out.
    /// </summary>
    public byte[] getSavedData()
    {
        MemoryStream stream = new MemoryStream( 8192 );
        BinaryWriter writer = new BinaryWriter( stream );

        Dictionary<Key, string> data = new Dictionary<Key, string>();
        data[Key.CLEARLEVEL] = _clearStage.ToString();
        data[Key.BEST_NUM] = ConvertArrayToString( _bestNum );
        data[Key.GRADE] = ConvertArrayToString( _grade );
        data[Key.WIN_COUNT] = _winCount.ToString();
        data[Key.LOSE_COUNT] = _loseCount.ToString();

        FileUtil.WriteEnumDictionary<Key>( writer, data );

        byte[] bytes = stream.GetBuffer();

        writer.Close();
        stream.Close();

        return bytes;
    }

    /// <summary>
    /// Merges rather than replaces, and marks nothing dirty, so merged values reach the file only
    /// through a later save that has a change to write.
    /// </summary>
    public void readSavedData( byte[] data )
    {
        if ( data == null )
        {
            Debug.LogError( "data read error" );
            return;
        }
        MemoryStream stream = new MemoryStream( data );
        BinaryReader reader = new BinaryReader( stream );

        Dictionary<Key, string> dic = FileUtil.ReadEnumDictionary<Key>( reader );
        // Per stage, the larger of the local and received best score and grade is kept.
        if ( dic.ContainsKey( Key.BEST_NUM ) )
        {
            ConvertStringToArrayConflict( dic[Key.BEST_NUM], ref _bestNum, true );
        }
        if ( dic.ContainsKey( Key.GRADE ) )
        {
            ConvertStringToArrayConflict( dic[Key.GRADE], ref _grade, true );
        }
        // Like stars and best scores, these three keep the larger of the local and cloud values. A
        // missing key counts as 0.
        _clearStage = Mathf.Max( _clearStage, ( dic.ContainsKey( Key.CLEARLEVEL ) ) ? int.Parse( dic[Key.CLEARLEVEL] ) : 0 );
        _winCount = Mathf.Max( _winCount, ( dic.ContainsKey( Key.WIN_COUNT ) ) ? int.Parse( dic[Key.WIN_COUNT] ) : 0 );
        _loseCount = Mathf.Max( _loseCount, ( dic.ContainsKey( Key.LOSE_COUNT ) ) ? int.Parse( dic[Key.LOSE_COUNT] ) : 0 );

        reader.Close();
        stream.Close();
    }
}
