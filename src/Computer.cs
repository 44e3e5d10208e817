/*
 * Drives the computer opponent's darts: in single play it decides and throws the computer's darts,
 * and in multiplayer it replays the opponent's darts received from elsewhere. In single mode,
 * Update starts the fireDart coroutine. fireDart draws a two-bit hit flag from per-mode, per-level
 * rates, turns the chosen target number into an angle and radius on the board, rescores that
 * point, and spawns a dart. In multiplayer, createMultiDart queues position and score pairs, and
 * Update dequeues them one per frame. Both paths share _isDartControl, which stops a second throw
 * from starting while one is in progress, and both end in createDart.
 */
using System.Collections;
using UnityEngine;

public class Computer : MonoBehaviour
{
    // ── Инспектор ─────────────────────────────────────────────────────────────

    [SerializeField] private GameObject _dartBoard;
    [SerializeField] private GameObject _dartSet;

    /// <summary>
    /// Dart prefabs indexed by the player's dart type. createDart uses the enum value directly as
    /// the index, so every dart type value must fall inside this array's length.
    /// </summary>
    [SerializeField] private GameObject[] _dart = new GameObject[4];

    // ── Состояние ─────────────────────────────────────────────────────────────

    private bool             _isDartControl;
    /// <summary>
    /// When false, Update does nothing in single mode, and fireDart ends without throwing.
    /// </summary>
    private bool             _isUseComputer;
    /// <summary>
    /// Non-generic queue of boxed Vector4 values: xyz is the dart position and w is the encoded
    /// score stored as a float. Filled by createMultiDart and drained by Update.
    /// </summary>
    private Queue            _multiDartQueue = new Queue();

    // ─────────────────────────────────────────────────────────────────────────

    public void setUseComputer(bool isUse)
    {
        // Only sets the flag. A throw already in progress is not stopped here; reset does that.
        _isUseComputer = isUse;
    }

    public void reset()
    {
        // The string overload only stops coroutines started by name. That matches the
        // StartCoroutine("fireDart") call in Update, so the two names must stay in step.
        StopCoroutine("fireDart");
        // Clearing the flag lets Update start a fresh throw on the next READY_FIRE frame, even
        // though the stopped coroutine never reached its own reset line.
        _isDartControl = false;
    }

    // ── Update ────────────────────────────────────────────────────────────────

    private void Update()
    {
        // Any mode other than SINGLE takes the multiplayer branch below.
        if (Game.Instance.gameMode == Game.GameMode.SINGLE)
        {
            // Only the single-mode path checks this flag. Queued multiplayer darts are replayed
            // regardless of it.
            if (!_isUseComputer) return;

            // ── Одиночная игра ──
            if (Game.Instance.currentPlayer == 0) return; // ход игрока
            // Darts are only thrown while the game reports READY_FIRE, so the computer waits for
            // the game to become ready between throws.
            if (Game.Instance.gameState != Game.GameState.READY_FIRE) return;

            // StartCoroutine runs fireDart up to its first yield in the same call, so
            // _isDartControl is already true before the next frame. That stops Update from
            // starting a second throw during the half-second wait.
            if (!_isDartControl)
                StartCoroutine("fireDart");
        }
        else
        {
            // ── Мультиплеер: обрабатываем дротики соперника вне корутины ──
            if (Game.Instance.currentPlayer == 0) return;
            // Replayed darts obey the same turn and state gating as computer throws: player index
            // 1 must be active and the game must be READY_FIRE.
            if (Game.Instance.gameState != Game.GameState.READY_FIRE) return;
            // Lets reset and the single-mode coroutine share this guard. In this branch nothing
            // sets it, so it only blocks when something else has set it.
            if (_isDartControl) return;

            // An empty queue just means no opponent dart has arrived yet. The check is repeated
            // every frame.
            if (_multiDartQueue.Count <= 0) return;

            // Only one dart is taken per frame. The next one waits until the game returns to
            // READY_FIRE for the following throw.
            Vector4 data = (Vector4)_multiDartQueue.Dequeue();
            Vector3 pos  = new Vector3(data.x, data.y, data.z);
            // The score was stored as a float in w. Casting it back truncates, which is exact for
            // the small integer scores this class produces (for example 320 stays 320).
            int     score = (int)data.w;
            createDart(pos, score);
        }
    }

    // ── Корутина: ИИ бросает дротик ──────────────────────────────────────────

    private IEnumerator fireDart()
    {
        // Set before any yield so that Update sees the throw as in progress from the moment it
        // starts.
        _isDartControl = true;

        // When the computer is disabled, the coroutine exits here without clearing the flag. Only
        // reset clears it in that case.
        if (!_isUseComputer) yield break;

        yield return new WaitForSeconds(0.5f); // пауза перед броском

        // Game.pickNumber returns the intended target in the same encoding getTargetPos decodes:
        // values of 100 or more carry a multiplier in the hundreds.
        int targetNum = Game.Instance.pickNumber();   // выбираем секцию
        // Bit 0 of the result means the number sector is hit, and bit 1 means the intended ring is
        // hit. The two are decided independently.
        int isHit = isSuccessfulHit();                  // успешный ли бросок
        // targetNum goes in as the intended target and comes back, via checkScore, as the score
        // actually landed. That rescored value is what createDart passes on.
        Vector3 targetPos = getTargetPos(isHit, ref targetNum);

        createDart(targetPos, targetNum);

        _isDartControl = false;
    }

    // ── Расчёт попадания ─────────────────────────────────────────────────────

    private int isSuccessfulHit()
    {
        // Result flag: bit 0 (value 1) is set when the number sector is hit, bit 1 (value 2) when
        // the multiplier ring is hit. For example, 3 means both, 2 means right ring but wrong
        // sector.
        int     flag        = 0;
        bool    isNumHit    = false;
        bool    isMultiHit  = false;

        // Unity's float Random.Range includes both ends, so a rate of 1 succeeds on every draw
        // except an exact 1.0.
        float rand     = Random.Range(0f, 1f);
        float numRate  = 1f;
        float multiRate = 1f;

        switch (Game.Instance.gameType)
        {
            case Game.GameType.ZERO_ONE_3:
            case Game.GameType.ZERO_ONE_5:
            case Game.GameType.ZERO_ONE_STAGE:
            // default shares the zero-one rates, so any game type not listed below uses the
            // zero-one tables.
            default:
                numRate   = getNumHitZero();
                multiRate = getMultipleHitZero();
                break;
            case Game.GameType.COUNT_UP:
                numRate   = getNumHitCount();
                multiRate = getMultipleHitCount();
                break;
            case Game.GameType.CRICKET:
                numRate   = getNumHitCriket();
                multiRate = getMultipleHitCriket();
                break;
            case Game.GameType.HARF_IT:
                numRate   = getNumHitHarf();
                multiRate = getMultipleHitHarf();
                break;
            case Game.GameType.ROUND_THE_CLOCK:
                numRate   = getNumHitRTC();
                multiRate = getMultipleHitRTC();
                break;
        }

        // A separate draw follows for the multiplier, so the two outcomes are independent. With
        // numRate 0.7 and multiRate 0.4, all four flag values can occur.
        if (rand < numRate)   isNumHit  = true;
        rand = Random.Range(0f, 1f);
        if (rand < multiRate) isMultiHit = true;

        if (isNumHit)   flag |= 1;
        if (isMultiHit) flag |= 2;

        return flag;
    }

    // ── Вероятности попадания по числу (каждый режим отдельно) ───────────────

    private float getNumHitZero()
    {
        float rate         = 1f;
        // Counts darts thrown across turns at three per turn. For example, turn 4 with throw count
        // 2 gives 4*3+2 = 14.
        int   throwCount   = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        // Fallback limit, used only if the level matches none of the three cases.
        int   throwCountMax = 36;

        int   score0   = Game.Instance.getPlayerScore(0);
        int   score1   = Game.Instance.getPlayerScore(1);
        // Zero-one uses score1 minus score0, the reverse of the other modes. Integer division by
        // 10 truncates: 245 and 120 give 12. A negative difference is clamped to 0, so the extra
        // rate only ever adds to the base.
        int   scoreDiff = (score1 - score0) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        Game.GameType type = Game.Instance.gameType;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                // Rate grows linearly with the score gap: base plus the EXT step times scoreDiff.
                // Nothing here caps it at 1.
                rate = GameInfo.LEVEL_ZERO_EASY_HIT_NUM + GameInfo.LEVEL_ZERO_EASY_HIT_NUM_EXT * scoreDiff;
                // Only ZERO_ONE_3 uses the 301 limit. ZERO_ONE_5 and ZERO_ONE_STAGE both take the
                // 501 limit.
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_EASY_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_ZERO_NORMAL_HIT_NUM + GameInfo.LEVEL_ZERO_NORMAL_HIT_NUM_EXT * scoreDiff;
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_NORMAL_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_ZERO_HARD_HIT_NUM + GameInfo.LEVEL_ZERO_HARD_HIT_NUM_EXT * scoreDiff;
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_HARD_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_HARD_THROW_LIMIT;
                break;
        }

        // Once the dart count passes the level's limit, the rate is forced to 1, so later throws
        // succeed on every draw but an exact 1.0. With a limit of 24, the 25th counted throw
        // onward is affected.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getNumHitCount()
    {
        float rate    = 1f;
        // Same three-per-turn count as the zero-one version.
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0 = Game.Instance.getPlayerScore(0);
        int score1 = Game.Instance.getPlayerScore(1);
        // Outside zero-one, the gap is score0 minus score1, truncated to tens and clamped at 0.
        // For example, 183 and 150 give 3.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_COUNT_EASY_HIT_NUM + GameInfo.LEVEL_COUNT_EASY_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_COUNT_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_COUNT_NORMAL_HIT_NUM + GameInfo.LEVEL_COUNT_NORMAL_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_COUNT_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_COUNT_HARD_HIT_NUM + GameInfo.LEVEL_COUNT_HARD_HIT_NUM_EXT * scoreDiff;
                // This HARD case assigns no limit, so the initial 48 set above stays in effect for
                // it.
                break;
        }

        // Past the limit, the rate is forced to 1, as in the zero-one version.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getNumHitCriket()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0 = Game.Instance.getPlayerScore(0);
        int score1 = Game.Instance.getPlayerScore(1);
        // Gap is player 0 minus player 1 in tens, clamped at 0, feeding the EXT step below.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_CRI_EASY_HIT_NUM + GameInfo.LEVEL_CRI_EASY_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_CRI_NORMAL_HIT_NUM + GameInfo.LEVEL_CRI_NORMAL_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_CRI_HARD_HIT_NUM + GameInfo.LEVEL_CRI_HARD_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getNumHitHarf()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0 = Game.Instance.getPlayerScore(0);
        int score1 = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1, divided by 10 with truncation toward zero, then clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_HARF_EASY_HIT_NUM + GameInfo.LEVEL_HARF_EASY_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_HARF_NORMAL_HIT_NUM + GameInfo.LEVEL_HARF_NORMAL_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_HARF_HARD_HIT_NUM + GameInfo.LEVEL_HARF_HARD_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getNumHitRTC()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0 = Game.Instance.getPlayerScore(0);
        int score1 = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1 in tens, clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_RTC_EASY_HIT_NUM + GameInfo.LEVEL_RTC_EASY_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_RTC_NORMAL_HIT_NUM + GameInfo.LEVEL_RTC_NORMAL_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_RTC_HARD_HIT_NUM + GameInfo.LEVEL_RTC_HARD_HIT_NUM_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    // ── Вероятности попадания в множитель (каждый режим отдельно) ───────────

    private float getMultipleHitZero()
    {
        float rate        = 1f;
        // Same dart count as getNumHitZero. Only the HIT_MULTI constants differ, and these rates
        // feed bit 1 of the hit flag.
        int   throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int   throwCountMax = 36;

        int score0   = Game.Instance.getPlayerScore(0);
        int score1   = Game.Instance.getPlayerScore(1);
        // Reversed gap (score1 minus score0) in tens, clamped at 0, exactly as in getNumHitZero.
        int scoreDiff = (score1 - score0) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        Game.GameType type = Game.Instance.gameType;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_ZERO_EASY_HIT_MULTI + GameInfo.LEVEL_ZERO_EASY_HIT_MULTI_EXT * scoreDiff;
                // Shares the 301 and 501 throw limits with getNumHitZero, so both rates are forced
                // to 1 after the same throw.
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_EASY_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_ZERO_NORMAL_HIT_MULTI + GameInfo.LEVEL_ZERO_NORMAL_HIT_MULTI_EXT * scoreDiff;
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_NORMAL_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_ZERO_HARD_HIT_MULTI + GameInfo.LEVEL_ZERO_HARD_HIT_MULTI_EXT * scoreDiff;
                if      (type == Game.GameType.ZERO_ONE_3) throwCountMax = GameInfo.LEVEL_ZERO_301_HARD_THROW_LIMIT;
                else                                       throwCountMax = GameInfo.LEVEL_ZERO_501_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getMultipleHitCount()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0   = Game.Instance.getPlayerScore(0);
        int score1   = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1 in tens, clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_COUNT_EASY_HIT_MULTI + GameInfo.LEVEL_COUNT_EASY_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_COUNT_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_COUNT_NORMAL_HIT_MULTI + GameInfo.LEVEL_COUNT_NORMAL_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_COUNT_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_COUNT_HARD_HIT_MULTI + GameInfo.LEVEL_COUNT_HARD_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_COUNT_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getMultipleHitCriket()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0   = Game.Instance.getPlayerScore(0);
        int score1   = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1 in tens, clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_CRI_EASY_HIT_MULTI + GameInfo.LEVEL_CRI_EASY_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_CRI_NORMAL_HIT_MULTI + GameInfo.LEVEL_CRI_NORMAL_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_CRI_HARD_HIT_MULTI + GameInfo.LEVEL_CRI_HARD_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_CRI_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getMultipleHitHarf()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0   = Game.Instance.getPlayerScore(0);
        int score1   = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1 in tens, clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_HARF_EASY_HIT_MULTI + GameInfo.LEVEL_HARF_EASY_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_HARF_NORMAL_HIT_MULTI + GameInfo.LEVEL_HARF_NORMAL_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_HARF_HARD_HIT_MULTI + GameInfo.LEVEL_HARF_HARD_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_HARF_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    private float getMultipleHitRTC()
    {
        float rate    = 1f;
        int throwCount  = Game.Instance.getThrowTurn() * 3 + Game.Instance.getThrowCount();
        int throwCountMax = 48;

        int score0   = Game.Instance.getPlayerScore(0);
        int score1   = Game.Instance.getPlayerScore(1);
        // Player 0 minus player 1 in tens, clamped at 0.
        int scoreDiff = (score0 - score1) / 10;
        if (scoreDiff < 0) scoreDiff = 0;

        switch (Game.Instance.gameLevel)
        {
            case Game.GameLevel.EASY:
                rate = GameInfo.LEVEL_RTC_EASY_HIT_MULTI + GameInfo.LEVEL_RTC_EASY_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_EASY_THROW_LIMIT;
                break;
            case Game.GameLevel.NORMAL:
                rate = GameInfo.LEVEL_RTC_NORMAL_HIT_MULTI + GameInfo.LEVEL_RTC_NORMAL_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_NORMAL_THROW_LIMIT;
                break;
            case Game.GameLevel.HARD:
                rate = GameInfo.LEVEL_RTC_HARD_HIT_MULTI + GameInfo.LEVEL_RTC_HARD_HIT_MULTI_EXT * scoreDiff;
                throwCountMax = GameInfo.LEVEL_RTC_HARD_THROW_LIMIT;
                break;
        }

        // Rate is forced to 1 once the throw count exceeds the level limit.
        if (throwCount > throwCountMax) rate = 1f;
        return rate;
    }

    // ── Итоговая позиция дротика ──────────────────────────────────────────────

    private Vector3 getTargetPos(int isHit, ref int num)
    {
        float angle  = 0f;
        float range  = 0f;

        int baseNum    = num;
        int multiplier = 0;

        // Decodes the target. 320 gives base 20 with multiplier 3, and 225 gives base 25 with
        // multiplier 2. Values below 100 keep multiplier 0, which getTargetRange treats as "any
        // ring of this number".
        if (num >= 100)
        {
            baseNum    = num % 100;
            multiplier = num / 100;
        }

        Vector3 pos = Vector3.zero;

        // Bit 0 chooses an angle inside the target sector or just beyond one of its edges.
        if ((isHit & 1) != 0)
            angle = getTargetAngle(baseNum);
        else
            angle = getTargetFakeAngle(baseNum);

        // Bit 1 chooses a radius inside or outside the intended ring. Bull targets (base 25) use a
        // separate radius scheme.
        if ((isHit & 2) != 0)
            range = getTargetRange(true,  multiplier, baseNum == 25);
        else
            range = getTargetRange(false, multiplier, baseNum == 25);

        // The point is rescored from its actual angle and radius, so a near miss reports the
        // neighbouring sector or ring. The result is written back through the ref parameter.
        num = checkScore(angle, range);

        // Polar to Cartesian: angles are in degrees measured from +x, and z stays 0 from
        // Vector3.zero.
        float x = Mathf.Cos(angle * Mathf.Deg2Rad) * range;
        float y = Mathf.Sin(angle * Mathf.Deg2Rad) * range;
        pos.x = x;
        pos.y = y;

        return pos;
    }

    // ── Угол попадания ───────────────────────────────────────────────────────

    private float getTargetAngle(int num)
    {
        // Returned unchanged for any number without a case, such as 0.
        float angle = 90f;

        switch (num)
        {
            // Each sector lies between two adjacent ANGLE boundaries, lower first. The same pairs
            // appear in checkScore, so an angle drawn here scores back to the same number.
            case 1:  angle = Random.Range(GameInfo.ANGLE_2, GameInfo.ANGLE_1); break;
            case 2:  angle = Random.Range(GameInfo.ANGLE_9, GameInfo.ANGLE_8); break;
            case 3:  angle = Random.Range(GameInfo.ANGLE_11, GameInfo.ANGLE_10); break;
            case 4:  angle = Random.Range(GameInfo.ANGLE_4, GameInfo.ANGLE_3); break;
            case 5:  angle = Random.Range(GameInfo.ANGLE_20, GameInfo.ANGLE_19); break;
            case 6:  angle = Random.Range(GameInfo.ANGLE_6, GameInfo.ANGLE_5); break;
            case 7:  angle = Random.Range(GameInfo.ANGLE_13, GameInfo.ANGLE_12); break;
            case 8:  angle = Random.Range(GameInfo.ANGLE_15, GameInfo.ANGLE_14); break;
            case 9:  angle = Random.Range(GameInfo.ANGLE_18, GameInfo.ANGLE_17); break;
            case 10: angle = Random.Range(GameInfo.ANGLE_7, GameInfo.ANGLE_6); break;
            case 11:
                // Sector 11 straddles the ±180 seam, so one of its two halves is chosen with equal
                // odds instead of drawing across the seam.
                if (Random.Range(0, 2) == 0) angle = Random.Range(-180f, GameInfo.ANGLE_15);
                else                          angle = Random.Range(GameInfo.ANGLE_16,  180f);
                break;
            case 12: angle = Random.Range(GameInfo.ANGLE_19, GameInfo.ANGLE_18); break;
            case 13: angle = Random.Range(GameInfo.ANGLE_5, GameInfo.ANGLE_4); break;
            case 14: angle = Random.Range(GameInfo.ANGLE_17, GameInfo.ANGLE_16); break;
            case 15: angle = Random.Range(GameInfo.ANGLE_8, GameInfo.ANGLE_7); break;
            case 16: angle = Random.Range(GameInfo.ANGLE_14, GameInfo.ANGLE_13); break;
            case 17: angle = Random.Range(GameInfo.ANGLE_10, GameInfo.ANGLE_9); break;
            case 18: angle = Random.Range(GameInfo.ANGLE_3, GameInfo.ANGLE_2); break;
            case 19: angle = Random.Range(GameInfo.ANGLE_12, GameInfo.ANGLE_11); break;
            case 20: angle = Random.Range(GameInfo.ANGLE_1, GameInfo.ANGLE_20); break;
            // The int overload returns a whole number from -180 to 179, since its upper bound is
            // exclusive. Any direction is fine because the bull is scored by radius alone.
            case 25: angle = Random.Range(-180, 180);  break;
        }

        return angle;
    }

    private float getTargetFakeAngle(int num)
    {
        // Decides which side of the sector the miss falls on: forward goes past the upper
        // boundary, otherwise below the lower one.
        bool forward = Random.Range(0, 2) == 0;

        float angle = 90f;
        Game.GameLevel level = Game.Instance.gameLevel;
        // The miss width comes from the zero-one angle constants for every game type. HARD is the
        // fallback for any level other than EASY and NORMAL.
        float degree = GameInfo.LEVEL_ZERO_HARD_ANGLE;
        if (level == Game.GameLevel.EASY)   degree = GameInfo.LEVEL_ZERO_EASY_ANGLE;
        else if (level == Game.GameLevel.NORMAL) degree = GameInfo.LEVEL_ZERO_NORMAL_ANGLE;

        // A missed bull is decided by radius, so its angle is random in any direction, as in
        // getTargetAngle.
        if (num == 25)
        {
            angle = Random.Range(-180, 180);
            return angle;
        }

        switch (num)
        {
            case 1:
                // The miss lands within degree of the sector edge, in the adjacent sector. For
                // example, an upper edge of 90 and a degree of 10 give an angle between 90 and
                // 100.
                if (forward)  { angle = GameInfo.ANGLE_1; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_2; angle = Random.Range(angle - degree, angle); }
                break;
            case 2:
                if (forward)  { angle = GameInfo.ANGLE_8; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_9; angle = Random.Range(angle - degree, angle); }
                break;
            case 3:
                if (forward)  { angle = GameInfo.ANGLE_10; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_11; angle = Random.Range(angle - degree, angle); }
                break;
            case 4:
                if (forward)  { angle = GameInfo.ANGLE_3; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_4; angle = Random.Range(angle - degree, angle); }
                break;
            case 5:
                if (forward)  { angle = GameInfo.ANGLE_19; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_20; angle = Random.Range(angle - degree, angle); }
                break;
            case 6:
                if (forward)  { angle = GameInfo.ANGLE_5; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_6; angle = Random.Range(angle - degree, angle); }
                break;
            case 7:
                if (forward)  { angle = GameInfo.ANGLE_12;angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_13;angle = Random.Range(angle - degree, angle); }
                break;
            case 8:
                if (forward)  { angle = GameInfo.ANGLE_14;angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_15;angle = Random.Range(angle - degree, angle); }
                break;
            case 9:
                if (forward)  { angle = GameInfo.ANGLE_17; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_18; angle = Random.Range(angle - degree, angle); }
                break;
            case 10:
                if (forward)  { angle = GameInfo.ANGLE_6; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_7; angle = Random.Range(angle - degree, angle); }
                break;
            case 11:
                if (forward)  { angle = GameInfo.ANGLE_15;angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_16; angle = Random.Range(angle - degree, angle); }
                break;
            case 12:
                if (forward)  { angle = GameInfo.ANGLE_18; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_19; angle = Random.Range(angle - degree, angle); }
                break;
            case 13:
                if (forward)  { angle = GameInfo.ANGLE_4; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_5; angle = Random.Range(angle - degree, angle); }
                break;
            case 14:
                if (forward)  { angle = GameInfo.ANGLE_16; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_17; angle = Random.Range(angle - degree, angle); }
                break;
            case 15:
                if (forward)  { angle = GameInfo.ANGLE_7; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_8; angle = Random.Range(angle - degree, angle); }
                break;
            case 16:
                if (forward)  { angle = GameInfo.ANGLE_13;angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_14;angle = Random.Range(angle - degree, angle); }
                break;
            case 17:
                if (forward)  { angle = GameInfo.ANGLE_9; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_10; angle = Random.Range(angle - degree, angle); }
                break;
            case 18:
                if (forward)  { angle = GameInfo.ANGLE_2; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_3; angle = Random.Range(angle - degree, angle); }
                break;
            case 19:
                if (forward)  { angle = GameInfo.ANGLE_11; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_12;angle = Random.Range(angle - degree, angle); }
                break;
            case 20:
                if (forward)  { angle = GameInfo.ANGLE_20; angle = Random.Range(angle, angle + degree); }
                else          { angle = GameInfo.ANGLE_1; angle = Random.Range(angle - degree, angle); }
                break;
        }

        // Folds a value pushed past ±180 back into range. For example, 185 becomes -175, keeping
        // it consistent with checkScore's comparisons.
        if (angle > 180f)  angle -= 360f;
        if (angle < -180f) angle += 360f;

        return angle;
    }

    // ── Радиус попадания ──────────────────────────────────────────────────────

    private float getTargetRange(bool isHit, int multiple, bool isBull)
    {
        // Left at 0 (centre of the board) when multiple matches no case below.
        float range = 0f;

        if (isBull)
        {
            if (isHit)
            {
                // Multiple 2 targets the inner bull, below RANGE_D_BULL. Any other multiplier
                // targets the ring between RANGE_D_BULL and RANGE_BULL.
                if (multiple == 2)  range = Random.Range(0.000f, GameInfo.RANGE_D_BULL);
                else                range = Random.Range(GameInfo.RANGE_D_BULL, GameInfo.RANGE_BULL);
            }
            else
                range = Random.Range(0.17500001f, GameInfo.RANGE_MAXIMUM);

            // Bull radii never reach the number rings below, so a bull target only lands off the
            // bull through the miss radius.
            return range;
        }

        if (isHit)
        {
            switch (multiple)
            {
                // Multiplier 0 accepts any radius from the bull edge out to the double's outer
                // edge, so singles, triples and doubles of the number are all possible.
                case 0: range = Random.Range(GameInfo.RANGE_BULL, GameInfo.RANGE_DOUBLE_MAX); break;
                case 1:
                    // A single is hit either inside the triple ring or between triple and double,
                    // with even odds for each band.
                    if (Random.Range(0, 2) == 0) range = Random.Range(GameInfo.RANGE_BULL, GameInfo.RANGE_TRIPLE_MIN);
                    else                          range = Random.Range(GameInfo.RANGE_TRIPLE_MAX, GameInfo.RANGE_DOUBLE_MIN);
                    break;
                case 2: range = Random.Range(GameInfo.RANGE_DOUBLE_MIN, GameInfo.RANGE_DOUBLE_MAX); break;
                case 3: range = Random.Range(GameInfo.RANGE_TRIPLE_MIN, GameInfo.RANGE_TRIPLE_MAX); break;
            }
        }
        else
        {
            // Integer draw from 0 to 5. The thresholds below split the miss cases into halves or
            // thirds.
            int rand = Random.Range(0, 6);
            switch (multiple)
            {
                case 0:
                    // Half of these misses land inside the bull radius, so checkScore reports a
                    // bull. The other half fall in the outer band up to RANGE_MAXIMUM.
                    if (rand < 3) range = Random.Range(0.000f, GameInfo.RANGE_BULL);
                    else          range = Random.Range(0.869f, GameInfo.RANGE_MAXIMUM);
                    break;
                case 1:
                    // Three equal thirds: bull area, triple ring, or double ring outward. Each
                    // misses the single the target asked for.
                    if (rand < 2)       range = Random.Range(0.000f, GameInfo.RANGE_BULL);
                    else if (rand < 4)  range = Random.Range(GameInfo.RANGE_TRIPLE_MIN, GameInfo.RANGE_TRIPLE_MAX);
                    else                range = Random.Range(GameInfo.RANGE_DOUBLE_MIN, GameInfo.RANGE_MAXIMUM);
                    break;
                case 2:
                    // A missed double lands inside the double ring or in the outer band, with even
                    // odds.
                    if (rand < 3) range = Random.Range(0.000f, GameInfo.RANGE_DOUBLE_MIN);
                    else          range = Random.Range(0.869f, GameInfo.RANGE_MAXIMUM);
                    break;
                case 3:
                    // A missed triple lands inside the triple ring or in a band outward from a
                    // fixed start, with even odds.
                    if (rand < 3) range = Random.Range(0.000f, GameInfo.RANGE_TRIPLE_MIN);
                    else          range = Random.Range(0.58500004f, GameInfo.RANGE_MAXIMUM);
                    break;
            }
        }

        return range;
    }

    // ── Создание дротика ─────────────────────────────────────────────────────

    public void createDart(Vector3 pos, int score)
    {
        // The enum value is used directly as an index into _dart.
        int dartType = (int)PlayerInfo.Instance.dartType;

        // In multiplayer, player 1's darts use the opponent's dart type so the two sides can look
        // different.
        if (Game.Instance.gameMode == Game.GameMode.MULTI
            && Game.Instance.currentPlayer == 1)
        {
            dartType = (int)PlayerInfo.Instance.dartTypeEnemy;
        }

        GameObject obj = Instantiate(
            _dart[dartType],
            pos,
            Quaternion.identity);

        // The Shoot component is given the board and set references before setBezierInfo, in case
        // it needs them when its path is set up.
        obj.GetComponent<Shoot>()._dartBoard = _dartBoard;
        obj.transform.parent = _dartSet.transform;
        obj.GetComponent<Shoot>()._dartSet_board = _dartSet;
        // Receives the encoded score (base plus multiplier times 100) along with the landing
        // position.
        obj.GetComponent<Shoot>().setBezierInfo(pos, score);
    }

    public void createMultiDart(Vector3 pos, int score)
    {
        // Does not throw immediately. Update plays the dart later, once it is player 1's turn and
        // the game is READY_FIRE. The score rides in w as a float.
        _multiDartQueue.Enqueue(new Vector4(pos.x, pos.y, pos.z, score));
    }

    // ── Проверка счёта по углу и радиусу ─────────────────────────────────────

    private int checkScore(float angle, float range)
    {
        int baseNum    = 0;
        // Starts at 1 so a plain single encodes as 100 plus the number. For example, single 20
        // gives 120.
        int multiplier = 1;

        // Inner bull encodes as 225 and the outer bull ring as 125, checked before any angle test.
        if      (range < GameInfo.RANGE_D_BULL) { baseNum = 25; multiplier = 2; }
        else if (range < GameInfo.RANGE_BULL) { baseNum = 25; }
        else
        {
            if      (range >= GameInfo.RANGE_TRIPLE_MIN && range < GameInfo.RANGE_TRIPLE_MAX) multiplier = 3;
            else if (range >= GameInfo.RANGE_DOUBLE_MIN && range < GameInfo.RANGE_DOUBLE_MAX) multiplier = 2;
            else if (range >= GameInfo.RANGE_DOUBLE_MAX) { baseNum = 0; return 0; }

            // The angle chain matches getTargetAngle's boundary pairs with lower bounds inclusive.
            // Sector 11 is the one test using OR, because it wraps across ±180.
            if      (angle >= GameInfo.ANGLE_2 && angle < GameInfo.ANGLE_1) baseNum =  1;
            else if (angle >= GameInfo.ANGLE_9 && angle < GameInfo.ANGLE_8) baseNum =  2;
            else if (angle >= GameInfo.ANGLE_11 && angle < GameInfo.ANGLE_10) baseNum =  3;
            else if (angle >= GameInfo.ANGLE_4 && angle < GameInfo.ANGLE_3) baseNum =  4;
            else if (angle >= GameInfo.ANGLE_20 && angle < GameInfo.ANGLE_19) baseNum =  5;
            else if (angle >= GameInfo.ANGLE_6 && angle < GameInfo.ANGLE_5) baseNum =  6;
            else if (angle >= GameInfo.ANGLE_13 && angle < GameInfo.ANGLE_12) baseNum =  7;
            else if (angle >= GameInfo.ANGLE_15 && angle < GameInfo.ANGLE_14) baseNum =  8;
            else if (angle >= GameInfo.ANGLE_18 && angle < GameInfo.ANGLE_17) baseNum =  9;
            else if (angle >= GameInfo.ANGLE_7 && angle < GameInfo.ANGLE_6) baseNum = 10;
            else if (angle >= GameInfo.ANGLE_16 || angle < GameInfo.ANGLE_15) baseNum = 11;
            else if (angle >= GameInfo.ANGLE_19 && angle < GameInfo.ANGLE_18) baseNum = 12;
            else if (angle >= GameInfo.ANGLE_5 && angle < GameInfo.ANGLE_4) baseNum = 13;
            else if (angle >= GameInfo.ANGLE_17 && angle < GameInfo.ANGLE_16) baseNum = 14;
            else if (angle >= GameInfo.ANGLE_8 && angle < GameInfo.ANGLE_7) baseNum = 15;
            else if (angle >= GameInfo.ANGLE_14 && angle < GameInfo.ANGLE_13) baseNum = 16;
            else if (angle >= GameInfo.ANGLE_10 && angle < GameInfo.ANGLE_9) baseNum = 17;
            else if (angle >= GameInfo.ANGLE_3 && angle < GameInfo.ANGLE_2) baseNum = 18;
            else if (angle >= GameInfo.ANGLE_12 && angle < GameInfo.ANGLE_11) baseNum = 19;
            else if (angle >= GameInfo.ANGLE_1 && angle < GameInfo.ANGLE_20) baseNum = 20;
        }

        // Encoding: the number plus the multiplier in the hundreds. For example, triple 19 gives
        // 319 and double 5 gives 205. getTargetPos decodes values of 100 or more the same way.
        return baseNum + multiplier * 100;
    }
}
