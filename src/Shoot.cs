/*
 * Drives one dart from aiming to landing and turns where it lands into game score. While aiming,
 * touch events from InputManager move and tilt the dart. On release, the last few drag deltas set
 * its launch velocity. setBezierInfo instead launches it along a fixed cubic curve toward a chosen
 * board point, with a pre-encoded score. Once launched, Update moves it each frame under gravity
 * or along the curve and ray-casts the step; on impact it sticks the dart, reads angle and
 * distance from the board centre, scores it per board type, updates the game type's rules in
 * checkMode and commits the result in applyScore. The flags _isBurst, _isSkip and _isFail carry
 * results from scoring into Update's turn logic, which then either readies the next throw or ends
 * the turn through the Game singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    /// <summary>
    /// Shadow object, switched on and laid flat once the dart sticks.
    /// </summary>
    [SerializeField]
    private Transform _shadow = null;
    /// <summary>
    /// Set when the dart leaves the hand, on touch release or by setBezierInfo; Update does nothing
    /// before that, and touch aiming stops after it.
    /// </summary>
    private bool _isShoot = false;
    /// <summary>
    /// Set by stopDart on the first impact; from then on Update returns at once, so the dart stays
    /// where it stuck.
    /// </summary>
    private bool _isHit = false;
    /// <summary>
    /// Set when the throw busts, either by a curve score of 255 or by checkMode's zero-one rules;
    /// it ends the turn and makes applyScore restore burstScore instead of adding this throw.
    /// </summary>
    private bool _isBurst = false;
    /// <summary>
    /// Set when a win or the stage dart allowance finishes play, so Update ends the turn after this
    /// dart.
    /// </summary>
    private bool _isSkip = false;
    /// <summary>
    /// Set by round-the-clock misses; applyScore then commits nothing.
    /// </summary>
    private bool _isFail = false;
    /// <summary>
    /// Value handed to Game.scoreEffect after a hit. 0 means not yet decided, so checkScore fills
    /// it from the board only when no earlier step set it.
    /// </summary>
    private int _effectScore = 0;
    /// <summary>
    /// Board whose position is the centre for angle and distance scoring and the origin for curve
    /// targets; it must be assigned before a hit or a call to setBezierInfo.
    /// </summary>
    [HideInInspector]
    public GameObject _dartBoard = null;
    /// <summary>
    /// Parent that stuck darts are attached to, except for stage-mode wall hits.
    /// </summary>
    [HideInInspector]
    public GameObject _dartSet_board = null;
    /// <summary>
    /// Enabled after the dart sticks, so OnTriggerEnter starts reacting.
    /// </summary>
    private bool _needCheckObtacle = false;
    /// <summary>
    /// Moving obstacle the dart is stuck in; OnTriggerEnter ignores contact with it.
    /// </summary>
    private GameObject _hitObtacle = null;
    /// <summary>
    /// Selects curve flight in Update and disables touch input.
    /// </summary>
    private bool _isBezier = false;
    /// <summary>
    /// Encoded result of a curve throw: 255 marks a burst; otherwise value % 100 is the number and
    /// value / 100 the multiplier, with 0 treated as 1.
    /// </summary>
    private int bezierScore { get; set; }
    //떠 있는 상태에서 이동 거리를 계산 함
    private Vector3 _moveDistance = Vector3.zero;

    //플레이어가 입력한 방향 값 (발사각에 영향을 줌)
    [SerializeField] 
    private Vector3 force = Vector3.forward;
    /// <summary>
    /// Position at the previous frame; the difference from it gives the direction the dart faces.
    /// </summary>
    private Vector3 _lastPos = Vector3.zero;

    //다트를 회전시키는 각도 (게임의 재미를 위한 값)
    private float rotateZ;
    /// <summary>
    /// Whether a score effect is shown on impact; cricket turns it off for throws that only add
    /// marks.
    /// </summary>
    private bool _isScoreEffect = true;
    
    //조준키를 조작한 값을 캐싱해 두는 리스트 (다트를 발사하기 직전의 프레임에 값을 이용하는 방식을 변경함)
    private ArrayList _deltaList = new ArrayList();

    /// <summary>
    /// Curve end points and control points, filled by setBezierInfo and sampled by GetPointAtTime.
    /// </summary>
    private Vector3 _startPosition;
    private Vector3 _targetPosition;
    private Vector3 _waypoint1;
    private Vector3 _waypoint2;
    /// <summary>
    /// Seconds flown on the curve, held at _time once it passes, so the sample ends at the target.
    /// </summary>
    private float _flyingTime = 0.0f;
    private float _time = 0.3f;

    /// <summary>
    /// Spin speed about the dart's own axis, in degrees per second; Start replaces this default
    /// with a random whole number.
    /// </summary>
    private float rotateDegree = 684.0f;
    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so the spin speed is 514 to 855.
    /// </summary>
    void Start()
    {
        InputManager.Instance.touchEvent += onTouch;
        rotateDegree = UnityEngine.Random.Range(514, 856);
    }

    void OnDestroy()
    {
        // Pairs with the subscription in Start so a destroyed dart stops receiving touches;
        // onTouch also unsubscribes itself at launch.
        InputManager.Instance.touchEvent -= onTouch;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isHit)
        {
            return;
        }

        // Before launch, only onTouch positions the dart.
        if (!_isShoot)
        {
            return;
        }

        // Set when the dart sticks in an obstacle; it skips the facing and spin update below.
        bool hitFlag = false;
        Vector3 destPos = transform.position;

        //베지어 곡선 인 데스 체크
        if (_isBezier)
        {
            // Advances curve time until it passes _time and then holds it there, so the curve
            // parameter settles at 1.
            if (_flyingTime <= _time)
            {
                _flyingTime += Time.deltaTime;
            }
            else
            {
                _flyingTime = _time;
            }

            destPos = GetPointAtTime(_flyingTime / _time);
        }

        else //포물선운동
        {

            // Ballistic step: gravity adds -20.6 units per second squared to the vertical
            // velocity, then the position advances by the velocity for this frame.
            force += new Vector3(0, -20.6f, 0) * Time.deltaTime;
            destPos = transform.position + force * Time.deltaTime;
        }

        Vector3 deltaPos = destPos - transform.position;
        // The ray covers only this frame's step, so a collider further ahead is not reached until
        // a later frame.
        Ray ray = new Ray(transform.position, deltaPos);
        RaycastHit hit;

        float deltaDist = Vector3.Distance(transform.position, destPos);
        // The limited ray only decides whether anything was hit. RaycastAll, which has no distance
        // limit, then supplies the list that picks which collider counts.
        if (Physics.Raycast(ray, out hit, deltaDist))
        {
            RaycastHit[] hits = Physics.RaycastAll(ray);
            // First pass, nearest collider that is not another dart: if hits[0] is a dart, the
            // first non-dart replaces it, and after that only a shorter distance replaces the
            // choice. If every hit is a dart, nearest stays a dart.
            RaycastHit nearest = hits[0];

            //다트와 충돌한 경우, 다트보다 가까운 경우
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.tag.Equals("Dart"))
                {
                    continue;
                }
                if (nearest.collider.tag.Equals("Dart"))
                {
                    nearest = hits[i];
                }

                if (nearest.distance > hits[i].distance)
                {
                    nearest = hits[i];
                }
            }

            //장애물과 충돌한 경우, 가까운 경우
            for (int i = 0; i < hits.Length; i++)
            {
                // An obstacle anywhere along the ray overrides the distance choice; with several,
                // the last one in the list wins.
                if (hits[i].collider.tag.Equals("Obtacle") ||
                    hits[i].collider.tag.Equals("ObtacleMove"))
                {
                    nearest = hits[i];
                }
            }

            //벽과 충돌한 경우, 보드와 충돌한 경우
            if (nearest.collider.tag.Equals("Wall"))
            {
                // When a wall is chosen, any closer non-dart collider, such as the board in front
                // of it, takes precedence.
                for (int i = 0; i < hits.Length; i++)
                {
                    if (!hits[i].collider.tag.Equals("Dart") && hits[i].distance < nearest.distance)
                    {
                        nearest = hits[i];
                    }
                }
            }
            hit = nearest;

            //다트가 충돌하면 다트판의 자식으로 둔다.
            if (!hit.collider.tag.Equals("Dart"))
            {
                // From here the dart is stuck, and later frames return immediately. A hit that
                // resolves to a dart instead lets it keep flying below.
                stopDart();

                //벽에는 다트가 붙지 않도록 하기 위해 처리.
                if (hit.collider.tag.Equals("Wall") && 
                    Game.Instance.gameMode == Game.GameMode.STAGE)
                {
                    // In stage mode, a wall hit removes the dart through Game instead of attaching
                    // it to the board set.
                    Game.Instance.removeDart();
                }
                else
                {
                    transform.parent = _dartSet_board.transform;
                }



                // Places the dart at the contact point, offset 0.05 along +Z.
                transform.position = hit.point + new Vector3(0, 0, 0.05f);

                Game.Instance.lastDartPos = transform.position;

                // Converting to Vector2 drops Z, so angle and distance are measured in the XY
                // plane and depth does not affect them.
                Vector2 center = _dartBoard.transform.position;
                Vector2 center2d = hit.point;
                // Rad2Deg converts radians to degrees, so angleOnBoard is measured
                // counterclockwise from the board's +X axis; e.g. a hit straight above centre
                // gives 90.
                float angleOnBoard = Mathf.Atan2(center2d.y - center.y, center2d.x - center.x) * Mathf.Rad2Deg;
                // Subtracting the board's own Z rotation makes the angle relative to the board; it
                // is then wrapped into -180..180 to match the segment limits. Example: raw 170
                // with the board at -30 gives 200, which wraps to -160.
                angleOnBoard -= _dartBoard.transform.eulerAngles.z;
                if (angleOnBoard > 180)
                {
                    angleOnBoard -= 360.0f;
                }

                if (angleOnBoard < -180)
                {
                    angleOnBoard += 360.0f;
                }
                // Distance from the board centre in world units, compared against the ring radii
                // in the check functions.
                float rangeOnBoard = Vector2.Distance(center, center2d);
                if (hit.collider.tag.Equals("Obtacle") ||
                    hit.collider.tag.Equals("ObtacleMove"))
                {
                    // Obstacle hit gives no board score. The dart is re-parented to the obstacle
                    // with its world position and rotation restored, so it rides along with the
                    // obstacle.
                    hitFlag = true;

                    _isScoreEffect = true;
                    _effectScore = -2;
                    Vector3 pos = transform.position;
                    Vector3 rot = transform.eulerAngles;
                    transform.parent = hit.collider.transform;
                    transform.position = pos;
                    transform.eulerAngles = rot;
                    // Only moving obstacles are remembered, so OnTriggerEnter can ignore the one
                    // the dart is stuck in.
                    if (hit.collider.tag.Equals("ObtacleMove"))
                    {
                        _hitObtacle = hit.collider.gameObject;
                    }
                }
                else
                {
                    // Curve throws score from bezierScore instead of the landing point. Example:
                    // 320 gives number 20, multiplier 3, effect 60; 7 gives 7 with multiplier 1;
                    // 100 gives 0 points and effect -2. A 255 throw still runs checkMode, with 0
                    // and 1.
                    if (_isBezier)
                    {
                        int tempScore = 0;
                        int tempMag = 1;
                        if (bezierScore == 255)
                        {
                            _effectScore = -1;
                            _isBurst = true;
                        }
                        else
                        {
                            tempScore = bezierScore % 100;
                            tempMag = bezierScore / 100;
                            tempMag = tempMag < 1 ? 1 : tempMag;
                            _effectScore = tempScore * tempMag;
                            if (_effectScore == 0) _effectScore = -2;
                        }
                        checkMode(tempScore, tempMag);
                    }
                    else
                    {
                        // Touch throws score from board geometry; checkScore also runs checkMode.
                        checkScore(angleOnBoard, rangeOnBoard);
                    }
                }

                // A burst always shows effect -1, whatever _effectScore holds.
                if (_isScoreEffect)
                {
                    if (_isBurst)
                    {
                        Game.Instance.scoreEffect(-1);
                    }
                    else
                    {
                        Game.Instance.scoreEffect(_effectScore);
                    }
                }
                // The throw count was raised at launch, so it already includes this dart.
                int playerIndex = Game.Instance.currentPlayer;
                int throwCount = Game.Instance.getThrowCount(playerIndex);
                applyScore();
                SoundManager.Instance.playSound(SoundID.DART);
                int maxDart = Game.Instance.maxDart;

                bool limitCheck = Game.Instance.gameMode == Game.GameMode.STAGE;

                // In stage mode, reaching the dart allowance finishes the game after this throw.
                if (limitCheck && throwCount >= maxDart)
                {
                    _isSkip = true;
                    Game.Instance.gameState = Game.GameState.FINISH;
                }
                
                // The turn ends after DART_THROW_COUNT_LIMIT throws, a burst or a finished game:
                // the camera resets, non-stage throw counts return to 0 and nextTurn runs, and the
                // state becomes TURN_SWAP unless it is already FINISH. Otherwise the same player
                // throws again.
                if (throwCount >= Game.Instance.DART_THROW_COUNT_LIMIT || _isBurst || _isSkip)
                {
                    // 한턴에 3번 다트를 던졌을 경우
                    // 실패 or 성공으로 인해 이미 턴이 종료되었을 경우

                    Game.Instance.burstScore = 0;
                    
                    CameraMove cm = Camera.main.GetComponent<CameraMove>();
                    cm.setApproach(autoApproach: true, removeDart: true, isSkip: false, isReset: true);
                    if (Game.Instance.gameMode != Game.GameMode.STAGE)
                    {
                        Game.Instance.setThrowCount(playerIndex, 0);
                    }
                    
                    Game.Instance.nextTurn();
                    if (Game.Instance.gameState != Game.GameState.FINISH)
                    {
                        Game.Instance.gameState = Game.GameState.TURN_SWAP;
                    }
                }
                else
                {
                    Game.Instance.gameState = Game.GameState.READY_FIRE;
                }
            }
            else
            {
                // The ray resolved to another dart, so this dart keeps flying.
                transform.position = destPos;
            }

            // In stage mode, any frame whose ray found a collider schedules this dart's removal
            // one second later.
            if (Game.Instance.gameMode == Game.GameMode.STAGE)
            {
                StartCoroutine(removeSelf());
            }
        }
        else
        {
            transform.position = destPos;
            //입력받은 경로로 이동
        }

        // An obstacle hit keeps the world rotation copied above, arms the trigger check and skips
        // the facing and spin code.
        if (hitFlag)
        {
            _needCheckObtacle = true;
            return;
        }
        
        //떨어지는 운동

        _moveDistance = transform.position - _lastPos;
        _lastPos = transform.position;
        // The dart points along its movement since the last frame; a zero step leaves its facing
        // unchanged.
        Vector3 velocity = _moveDistance.normalized;
        if (velocity != Vector3.zero)
        {
            transform.LookAt(transform.position + velocity);
        }

        // Pitch and yaw are then held within 10 degrees of level. Euler angles read back as
        // 0..360, so values from 10 to 180 clamp to 10 and values from 180 to 350 clamp to 350.
        // Example: pitch 40 becomes 10, and pitch 300 becomes 350.
        velocity = transform.localEulerAngles;
        if (velocity.x > 10 && velocity.x < 180)
        {
            velocity.x = 10;
        }
        if (velocity.x < 350 && velocity.x > 180)
        {
            velocity.x = 350;
        }
        if (velocity.y > 10 && velocity.y < 180)
        {
            velocity.y = 10;
        }
        if (velocity.y < 350 && velocity.y > 180)
        {
            velocity.y = 350;
        }
        // Roll decreases every frame by rotateDegree degrees per second, giving the spin.
        velocity.z = rotateZ -= rotateDegree * Time.deltaTime;
        transform.localEulerAngles = velocity;

        // On the impact frame, the shadow is shown flat and the trigger check is armed.
        if (_isHit)
        {
            _shadow.gameObject.SetActive(true);
            _shadow.eulerAngles = new Vector3(0, 0, 180);
            _needCheckObtacle = true;
        }

        //z축과 충돌하지 않았고 다트의 z좌표가 너무 먼 지점으로 나가버린 경우
        if (transform.localPosition.z > 10)
        {
            // A dart whose local Z passes 10 left the play area without a scoring hit, so the
            // throw count is taken back and the player may throw again.
            Game.Instance.gameState = Game.GameState.READY_FIRE;
            int playerIndex = Game.Instance.currentPlayer;
            int throwCount = Game.Instance.getThrowCount(playerIndex);
            throwCount -= 1;
            Game.Instance.setThrowCount(playerIndex, throwCount);
            GameObject.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Marks the dart as stuck; repeat calls change nothing.
    /// </summary>
    void stopDart()
    {
        if (_isHit)
        {
            return;
        }

        _isHit = true;
    }

    /// <summary>
    /// After the dart sticks, touching a moving obstacle other than the one it is stuck in destroys
    /// the dart; other colliders are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!_needCheckObtacle)
        {
            return;
        }
        if (other.gameObject.Equals(_hitObtacle))
        {
            return;
        }
        if (other.tag.Equals("ObtacleMove"))
        {
             GameObject.Destroy(gameObject);
        }
        
    }

    /// <summary>
    /// Scores a board hit by the configured board type, with unknown types using the classic board.
    /// It records the effect value and runs checkMode. For touch throws in multiplayer it also
    /// sends the landing position and result, replacing the number with 255 when the throw busted.
    /// </summary>
    void checkScore(float angle, float range)
    {
        int score = 0;
        int multiple = 1;
        switch (Game.Instance.boardType)
        {
            case 1:
            default:
                checkClassic(angle, range, out score, out multiple);
                break;
            case 2:
                check5Dart(angle, range, out score, out multiple);
                break;
            case 3:
                checkTDart(angle, range, out score, out multiple);
                break;
            case 4:
                check4Dart(angle, range, out score, out multiple);
                break;
        }

        // Keeps a value set earlier, such as the -2 that an off-board hit sets inside the check
        // functions.
        if (_effectScore == 0)
        {
            _effectScore = score * multiple;
        }
        checkMode(score, multiple);


        if (!this._isBezier)
        {
            if (Game.Instance.gameMode == Game.GameMode.MULTI)
            {
                Vector3 pos = this.transform.position;
                if(_isBurst)
                {
                    score = 255;
                }

                SocialManager.Instance.sendDartInfo(pos, score, multiple);
            }
        }
    }
    /// <summary>
    /// Classic board: rings first, then the segment by angle. Inside the double bull the result is
    /// 25 x 2, and inside the bull 25 x 1. Further out, the triple or double band sets the
    /// multiplier, and a distance past the double ring is an off-board miss with effect -2. The
    /// ANGLE_n limits pick the number; an angle matching none keeps score 0.
    /// </summary>
    void checkClassic(float angle, float range, out int score, out int multiple)
    {
        score = 0;
        multiple = 1;
        if (range < GameInfo.RANGE_D_BULL)
        {
            score = 25;
            multiple = 2;
        }
        else if (range < GameInfo.RANGE_BULL)
        {
            score = 25;
        }
        else
        {
            if (range >= GameInfo.RANGE_TRIPLE_MIN && range < GameInfo.RANGE_TRIPLE_MAX)
            {
                multiple = 3;
            }
            else if (range >= GameInfo.RANGE_DOUBLE_MIN && range < GameInfo.RANGE_DOUBLE_MAX)
            {
                multiple = 2;
            }
            else if (range >= GameInfo.RANGE_DOUBLE_MAX)
            {
                score = 0;
                _effectScore = -2;
                return;
            }


            if (angle >= GameInfo.ANGLE_2 && angle < GameInfo.ANGLE_1)
            {
                score = 1;
            }
            else if (angle >= GameInfo.ANGLE_9 && angle < GameInfo.ANGLE_8)
            {
                score = 2;
            }
            else if (angle >= GameInfo.ANGLE_11 && angle < GameInfo.ANGLE_10)
            {
                score = 3;
            }
            else if (angle >= GameInfo.ANGLE_4 && angle < GameInfo.ANGLE_3)
            {
                score = 4;
            }
            else if (angle >= GameInfo.ANGLE_20 && angle < GameInfo.ANGLE_19)
            {
                score = 5;
            }
            else if (angle >= GameInfo.ANGLE_6 && angle < GameInfo.ANGLE_5)
            {
                score = 6;
            }
            else if (angle >= GameInfo.ANGLE_13 && angle < GameInfo.ANGLE_12)
            {
                score = 7;
            }
            else if (angle >= GameInfo.ANGLE_15 && angle < GameInfo.ANGLE_14)
            {
                score = 8;
            }
            else if (angle >= GameInfo.ANGLE_18 && angle < GameInfo.ANGLE_17)
            {
                score = 9;
            }
            else if (angle >= GameInfo.ANGLE_7 && angle < GameInfo.ANGLE_6)
            {
                score = 10;
            }
            else if (angle >= GameInfo.ANGLE_16 || angle < GameInfo.ANGLE_15)
            {
                // OR rather than AND lets this segment's range wrap across the ±180 seam of the
                // wrapped angle.
                score = 11;
            }
            else if (angle >= GameInfo.ANGLE_19 && angle < GameInfo.ANGLE_18)
            {
                score = 12;
            }
            else if (angle >= GameInfo.ANGLE_5 && angle < GameInfo.ANGLE_4)
            {
                score = 13;
            }
            else if (angle >= GameInfo.ANGLE_17 && angle < GameInfo.ANGLE_16)
            {
                score = 14;
            }
            else if (angle >= GameInfo.ANGLE_8 && angle < GameInfo.ANGLE_7)
            {
                score = 15;
            }
            else if (angle >= GameInfo.ANGLE_14 && angle < GameInfo.ANGLE_13)
            {
                score = 16;
            }
            else if (angle >= GameInfo.ANGLE_10 && angle < GameInfo.ANGLE_9)
            {
                score = 17;
            }
            else if (angle >= GameInfo.ANGLE_3 && angle < GameInfo.ANGLE_2)
            {
                score = 18;
            }
            else if (angle >= GameInfo.ANGLE_12 && angle < GameInfo.ANGLE_11)
            {
                score = 19;
            }
            else if (angle >= GameInfo.ANGLE_1 && angle < GameInfo.ANGLE_20)
            {
                score = 20;
            }
        }
    }
    /// <summary>
    /// Same ring rules as the classic board, using the D5_ limits; the twelve angle sectors repeat
    /// the values 20, 5, 15 and 10 in turn.
    /// </summary>
    void check5Dart(float angle, float range, out int score, out int multiple)
    {
        score = 0;
        multiple = 1;
        if (range < GameInfo.D5_RANGE_D_BULL)
        {
            score = 25;
            multiple = 2;
        }
        else if (range < GameInfo.D5_RANGE_BULL)
        {
            score = 25;
        }
        else
        {
            if (range >= GameInfo.D5_RANGE_TRIPLE_MIN && range < GameInfo.D5_RANGE_TRIPLE_MAX)
            {
                multiple = 3;
            }
            else if (range >= GameInfo.D5_RANGE_DOUBLE_MIN && range < GameInfo.D5_RANGE_DOUBLE_MAX)
            {
                multiple = 2;
            }
            else if (range >= GameInfo.D5_RANGE_DOUBLE_MAX)
            {
                score = 0;
                _effectScore = -2;
                return;
            }


            if (angle >= GameInfo.D5_ANGLE_1 && angle < GameInfo.D5_ANGLE_12)
            {
                score = 20;
            }

            else if (angle >= GameInfo.D5_ANGLE_2 && angle < GameInfo.D5_ANGLE_1)
            {
                score = 5;
            }

            else if (angle >= GameInfo.D5_ANGLE_3 && angle < GameInfo.D5_ANGLE_2)
            {
                score = 15;
            }

            else if (angle >= GameInfo.D5_ANGLE_4 && angle < GameInfo.D5_ANGLE_3)
            {
                score = 10;
            }

            else if (angle >= GameInfo.D5_ANGLE_5 && angle < GameInfo.D5_ANGLE_4)
            {
                score = 20;
            }

            else if (angle >= GameInfo.D5_ANGLE_6 && angle < GameInfo.D5_ANGLE_5)
            {
                score = 5;
            }

            else if (angle >= GameInfo.D5_ANGLE_7 && angle < GameInfo.D5_ANGLE_6)
            {
                score = 15;
            }

            else if (angle >= GameInfo.D5_ANGLE_8 && angle < GameInfo.D5_ANGLE_7)
            {
                score = 10;
            }

            else if (angle >= GameInfo.D5_ANGLE_9 && angle < GameInfo.D5_ANGLE_8)
            {
                score = 20;
            }

            else if (angle >= GameInfo.D5_ANGLE_10 || angle < GameInfo.D5_ANGLE_9)
            {
                // OR lets this sector wrap across the ±180 seam.
                score = 5;
            }

            else if (angle >= GameInfo.D5_ANGLE_11 && angle < GameInfo.D5_ANGLE_10)
            {
                score = 15;
            }

            else if (angle >= GameInfo.D5_ANGLE_12 && angle < GameInfo.D5_ANGLE_11)
            {
                score = 10;
            }
        }
    }
    /// <summary>
    /// Same ring rules with the D4_ limits and four angle sectors worth 20, 8, 15 and 1; the 15
    /// sector uses OR to wrap across ±180.
    /// </summary>
    void check4Dart(float angle, float range, out int score, out int multiple)
    {
        score = 0;
        multiple = 1;
        if (range < GameInfo.D4_RANGE_DOUBLE_BULL)
        {
            score = 25;
            multiple = 2;
        }
        else if (range < GameInfo.D4_RANGE_BULL)
        {
            score = 25;
        }
        else
        {
            if (range >= GameInfo.D4_RANGE_TRIPLE_MIN && range < GameInfo.D4_RANGE_TRIPLE_MAX)
            {
                multiple = 3;
            }
            else if (range >= GameInfo.D4_RANGE_DOUBLE_MIN && range < GameInfo.D4_RANGE_DOUBLE_MAX)
            {
                multiple = 2;
            }
            else if (range >= GameInfo.D4_RANGE_DOUBLE_MAX)
            {
                score = 0;
                _effectScore = -2;
                return;
            }


            if (angle < GameInfo.D4_ANGLE_1 && angle >= GameInfo.D4_ANGLE_2)
            {
                score = 20;
            }
            else if (angle < GameInfo.D4_ANGLE_2 && angle >= GameInfo.D4_ANGLE_3)
            {
                score = 8;
            }
            else if (angle < GameInfo.D4_ANGLE_3 || angle >= GameInfo.D4_ANGLE_4)
            {
                score = 15;
            }
            else if (angle < GameInfo.D4_ANGLE_4 && angle >= GameInfo.D4_ANGLE_1)
            {
                score = 1;
            }
        }
    }
    /// <summary>
    /// Target board: concentric rings only, scored 10 at the centre down to 1, and 0 beyond the
    /// last ring. The angle is not consulted and the multiplier stays 1.
    /// </summary>
    void checkTDart(float angle, float range, out int score, out int multiple)
    {
        score = 0;
        multiple = 1;
        if(range < GameInfo.T_RANGE_BULL)
        {
            score = 10;
        }
        else if (range < GameInfo.T_RANGE_9)
        {
            score = 9;
        }
        else if (range < GameInfo.T_RANGE_8)
        {
            score = 8;
        }
        else if (range < GameInfo.T_RANGE_7)
        {
            score = 7;
        }
        else if (range < GameInfo.T_RANGE_6)
        {
            score = 6;
        }
        else if (range < GameInfo.T_RANGE_5)
        {
            score = 5;
        }
        else if (range < GameInfo.T_RANGE_4)
        {
            score = 4;
        }
        else if (range < GameInfo.T_RANGE_3)
        {
            score = 3;
        }
        else if (range < GameInfo.T_RANGE_2)
        {
            score = 2;
        }
        else if (range < GameInfo.T_RANGE_1)
        {
            score = 1;
        }
        else if (range >= GameInfo.T_RANGE_1)
        {
            score = 0;
        }
    }
    /// <summary>
    /// Applies one throw to the current game type's rules and leaves the points to commit in
    /// Game.tempScore for applyScore. Along the way it sets the flags Update reads, may set the
    /// effect value, and may finish the game.
    /// </summary>
    void checkMode(int score, int multiple)
    {
        int playerIndex = Game.Instance.currentPlayer;
        int tempScore = Game.Instance.tempScore;
        int tempScoreMXM = score * multiple;
        int playerScore = Game.Instance.getPlayerScore();
        switch (Game.Instance.gameType)
        {
            // 제로원 게임의 경우
            case Game.GameType.ZERO_ONE_3:
            case Game.GameType.ZERO_ONE_5:
            case Game.GameType.ZERO_ONE_STAGE:

                // Zero-one counts down: the throw's points are subtracted from a trial remainder.
                // Board type 2 needs more than 9 left, instead of more than 1, to continue
                // normally.
                tempScore = -tempScoreMXM;
                playerScore += tempScore;
                int minScore = 1;
                if(Game.Instance.boardType == 2)
                {
                    minScore = 9;
                }
                
                // A normal throw leaves more than minScore. Outside stage mode its points are
                // added to burstScore, so a later bust in this turn can give them back.
                if (playerScore > minScore)
                {
                    if (Game.Instance.gameMode != Game.GameMode.STAGE)
                    {
                        Game.Instance.burstScore += tempScoreMXM;
                    }
                }
                else if (playerScore == 0 && multiple == 2)
                {
                    // 승리.
                    _isSkip = true;
                    // Exact checkout wins: reaching 0 on a double, where the 25 x 2 bull counts.
                    // isWin is WIN for player 0 and LOSE otherwise, and the darts left from player
                    // 0's allowance become the recorded score.
                    Game.Instance.isWin = (playerIndex == 0 ? GameInfo.WIN : GameInfo.LOSE);

                    int useDart = Game.Instance.maxDart - Game.Instance.getThrowCount(0);
                    PlayerInfo.Instance.currentScore = useDart;

                    Game.Instance.gameState = Game.GameState.FINISH;
                }
                else
                {
                    // Anything else busts: a remainder of minScore or less that is not 0 on a
                    // double, including a negative one. Example: with 20 left, a single 20 reaches
                    // 0 but busts.
                    _isBurst = true;
                }

                break;
            // Cricket: a hit on one of the CRIKET_TARGET numbers adds marks, and once three are
            // reached it scores face value. The game ends when every count read through
            // getRoundScore(i) is at least three. A throw on no target shows effect -2.
            case Game.GameType.CRICKET:
                {
                    bool isWin = true;
                    bool isTarget = false;
                    _isScoreEffect = false;
                    
                    for (int i = 0; i < GameInfo.CRIKET_ROUND_LIMIT; i++)
                    {
                        int nCount = Game.Instance.getRoundScore(i);
                        if (score == GameInfo.CRIKET_TARGET[i])
                        {
                            isTarget = true;
                            _isScoreEffect = true;

                            // The opponent's highest mark count on this target; only player
                            // indices 0 and 1 are checked.
                            int otherCounter = 0;
                            for(int j = 0; j < 2; j ++)
                            {
                                if(j != playerIndex)
                                {
                                    int count = Game.Instance.getRoundScore(j, i);
                                    otherCounter = Mathf.Max(otherCounter, count);
                                }
                            }
                            
                            // Each multiplier step adds one mark; marks beyond the third score the
                            // face value only while the opponent has fewer than three, e.g. triple
                            // 20 with two marks gives one mark and 40 points.
                            for (int j = 0; j < multiple; j++)
                            {
                                if (nCount < 3)
                                {
                                    _isScoreEffect = false;
                                    nCount += 1;
                                    Game.Instance.setRoundScore(i, nCount);
                                }
                                else
                                {
                                    if (otherCounter < 3)
                                    {
                                        tempScore += score;
                                    }
                                    _isScoreEffect = true;
                                    _effectScore = tempScore;
                                }
                            }
                        }
                        if (nCount < 3)
                        {
                            isWin = false;
                        }
                    }

                    if(!isTarget)
                    {
                        _isScoreEffect = true;
                        _effectScore = -2;
                    }
                    if (isWin)
                    {
                        // Win
                        _isSkip = true;
                        int player1Score = Game.Instance.getPlayerScore(0) + (playerIndex == 0 ? tempScore : 0);
                        int player2Score = Game.Instance.getPlayerScore(1) + (playerIndex == 1 ? tempScore : 0);
                        // A cricket win compares totals, this throw's points included: WIN when
                        // player 0 leads, DRAW on a tie, LOSE otherwise.
                        Game.Instance.isWin = player1Score > player2Score ? GameInfo.WIN : (
                            (player1Score == player2Score) ? GameInfo.DRAW : GameInfo.LOSE);
                        Game.Instance.gameState = Game.GameState.FINISH;
                        //finish
                    }
                }

                break;
            // Count-up adds the throw's points to the round score.
            case Game.GameType.COUNT_UP:
                tempScore = tempScoreMXM;
                int roundScore = Game.Instance.getRoundScore();

                Game.Instance.setRoundScore(roundScore + tempScore);
                break;
            // Round the clock: the target packs a required multiplier in the hundreds and the
            // number in the rest, e.g. 320 needs triple 20 and 5 accepts any 5. A wrong multiplier
            // or number fails the throw. A hit shows -3 and advances the mission, and a hit on the
            // last mission wins.
            case Game.GameType.ROUND_THE_CLOCK:
                int targetNumber = Game.Instance.getTargetNumber();
                int tempMagTarget = targetNumber / 100;

                targetNumber %= 100;

                // Index of the last mission; the player and the computer keep separate mission
                // indexes.
                int missionCountMax = MissionHandler.Instance.getMissionCount() - 1;
                int missionIndexTemp = 0;
                if (Game.Instance.currentPlayer == 0)
                {
                    missionIndexTemp = MissionHandler.Instance.missionIndex;
                }
                else
                {
                    missionIndexTemp = MissionHandler.Instance.missionIndexCom;
                }

                // The hit number becomes tempScore, which applyScore stores with setPlayerScore
                // rather than adding.
                tempScore = score;

                if (tempMagTarget != 0)
                {
                    if (tempMagTarget != multiple)
                    {
                        _isFail = true;
                        _effectScore = -2;
                        break;
                    }
                }
                if (score == targetNumber)
                {
                    _effectScore = -3;
                    if (missionIndexTemp < missionCountMax)
                    {
                        int nextMission = 0;
                        if (Game.Instance.currentPlayer == 0)
                        {
                            nextMission = MissionHandler.Instance.getNextMission();
                        }
                        else
                        {
                            nextMission = MissionHandler.Instance.getNextMissionCom();
                        }
                        Game.Instance.setTargetNumber(nextMission);
                    }
                    else
                    {
                        int lastMission = 0;
                        // Stage mode also steps past the last mission and loads its final target.
                        if (Game.Instance.gameMode == Game.GameMode.STAGE)
                        {
                            MissionHandler.Instance.missionIndex++;
                            lastMission = MissionHandler.Instance.getLastMission();
                            Game.Instance.setTargetNumber(lastMission);
                        }

                        int toWin = (playerIndex == 0 ? GameInfo.WIN : GameInfo.LOSE);
                        Game.Instance.isWin = toWin;

                        // 승리.

                        _isSkip = true;

                        // As in zero-one, the darts left from player 0's allowance are recorded as
                        // the score.
                        int useDart = Game.Instance.maxDart - Game.Instance.getThrowCount(0);
                        PlayerInfo.Instance.currentScore = useDart;

                        Game.Instance.gameState = Game.GameState.FINISH;
                        //finish

                    }
                }
                else
                {
                    _isFail = true;
                    _effectScore = -2;
                }

                break;
            // Same packed target as round the clock: value / 100 is the required multiplier, with
            // 0 accepting any, and value % 100 is the number. A match adds one to the round score
            // and the throw's points to tempScore; anything else shows -2.
            case Game.GameType.HARF_IT:
                {
                    int targetSingleNumber = Game.Instance.getTargetNumber();
                    int targetMultipleNumber = targetSingleNumber % 100;
                    int targetScore = targetSingleNumber / 100;

                    if (score == targetMultipleNumber)
                    {
                        if (targetScore > 0)
                        {
                            if (multiple == targetScore)
                            {
                                int nRoundScore = Game.Instance.getRoundScore();
                                nRoundScore += 1;
                                Game.Instance.setRoundScore(nRoundScore);

                                tempScore += tempScoreMXM;
                            }
                            else
                            {
                                _effectScore = -2;
                            }
                        }
                        else
                        {
                            int nRoundScore = Game.Instance.getRoundScore();
                            nRoundScore += 1;
                            Game.Instance.setRoundScore(nRoundScore);

                            tempScore += tempScoreMXM;
                        }
                    }
                    else
                    {
                        _effectScore = -2;
                    }
                }
                break;
        }

        // Zero-one stores a negative amount for the subtraction, while cricket and half-it add to
        // the tempScore already held.
        Game.Instance.tempScore = tempScore;
    }
    /// <summary>
    /// Commits Game.tempScore for the current player and clears it; a failed round-the-clock throw
    /// commits nothing. A bust adds burstScore back, undoing the points subtracted earlier in the
    /// turn, and marks turnScore -1; this throw's own subtraction is not applied. Example: with 50
    /// left, a 20 leaves 30 and burstScore 20, then a bust adds 20 back for 50.
    /// </summary>
    void applyScore()
    {
        if(_isFail)
        {
            return;
        }
        
        int addScore = Game.Instance.tempScore;
        Game.Instance.turnScore += addScore;
        if (!_isBurst)
        {
            if (Game.Instance.gameType == Game.GameType.ROUND_THE_CLOCK)
            {
                Game.Instance.setPlayerScore(addScore);
            }
            else
            {
                Game.Instance.addPlayerScore(addScore);
            }


            // For zero-one and round the clock, round score slot 0 mirrors the player's total.
            if (Game.Instance.gameType == Game.GameType.ZERO_ONE_3 ||
                Game.Instance.gameType == Game.GameType.ZERO_ONE_5 ||
                Game.Instance.gameType == Game.GameType.ZERO_ONE_STAGE ||
                Game.Instance.gameType == Game.GameType.ROUND_THE_CLOCK)
            {
                int playerscore = Game.Instance.getPlayerScore();
                Game.Instance.setRoundScore(0, playerscore);
            }
        }
        else
        {
            int tempScore = Game.Instance.burstScore;
            Game.Instance.addPlayerScore(tempScore);
            int playerScore = Game.Instance.getPlayerScore();
            Game.Instance.setRoundScore(0, playerScore);
            Game.Instance.burstScore = 0;

            Game.Instance.turnScore = -1;
            
        }
        Game.Instance.tempScore = 0;
    }



    /// <summary>
    /// Destroys the dart one second after starting; stage mode uses this for landed darts.
    /// </summary>
    IEnumerator removeSelf()
    {
        yield return new WaitForSeconds(1.0f);
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Pausing the app discards a dart that has not been thrown yet; a dart already launched is
    /// kept.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {        
        if (this._isShoot)
        {
            return;
        }
        if (isPause)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Launch and aim tuning. SCALE_X and SCALE_Y turn touch position into yaw, pitch and vertical
    /// launch speed. FORCE_Y and FORCE_Z are the base upward and forward speeds. MIN_DELTA_COUNT is
    /// how many recent drag deltas are averaged.
    /// </summary>
    const float SCALE_X = 8.0f;
    const float SCALE_Y = 10.0f;
    const float FORCE_Y = 2.0f;
    const float FORCE_Z = 35.0f;
    const int MIN_DELTA_COUNT = 5;
    /// <summary>
    /// Touch handler for hand-thrown darts; curve throws ignore it. x and y are used as viewport
    /// coordinates from 0 to 1. While touching, the dart follows the finger and drag deltas are
    /// buffered; on release they are averaged into the launch velocity.
    /// </summary>
    void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy)
    {
        if (_isBezier)
        {
            return;
        }
        switch (phase)
        {
            case TouchPhase.Began:
            case TouchPhase.Moved:
                if(this._isShoot)
                {
                    break;
                }
                Vector3 viewportPointPos = Camera.main.WorldToViewportPoint(this.transform.position);
                // The touch point is clamped to the screen and kept at the dart's current camera
                // depth, so the dart moves only across the view.
                Vector3 mouseViewportPoint = new Vector3(x, y, viewportPointPos.z);
                if (mouseViewportPoint.x < 0.0f) { mouseViewportPoint.x = 0.0f; }
                if (mouseViewportPoint.x > 1.0f) { mouseViewportPoint.x = 1.0f; }
                if (mouseViewportPoint.y < 0.0f) { mouseViewportPoint.y = 0.0f; }
                if (mouseViewportPoint.y > 1.0f) { mouseViewportPoint.y = 1.0f; }

                if (!_isBezier)
                {
                    this.transform.position = Camera.main.ViewportToWorldPoint(mouseViewportPoint);
                }

                _deltaList.Add(new Vector2(dx, dy));
                // Keeps only the newest MIN_DELTA_COUNT deltas, so the launch uses the end of the
                // swipe. Since one entry is added per event, one removal brings the list back to
                // five.
                if (_deltaList.Count > MIN_DELTA_COUNT)
                {
                    for (int i = 0; i < _deltaList.Count - MIN_DELTA_COUNT; i++)
                    {
                        _deltaList.RemoveAt(0);
                    }
                }
                // Aim tilt follows the finger, with yaw (x - 0.5) * 8 and pitch -y * 10. Example:
                // a touch at x = 1, y = 0.5 gives yaw 4 and pitch -5.
                float newRotY = (x - 0.5f) * SCALE_X;
                Vector3 roundAngle = transform.eulerAngles;
                roundAngle.x = y * -SCALE_Y;
                roundAngle.y = newRotY;
                transform.eulerAngles = roundAngle;

                break;
            case TouchPhase.Ended:
                // Releasing without any drag cancels the dart, showing the tutorial popup if this
                // mode's tutorial has not been shown; multiplayer shows nothing.
                if (_deltaList.Count <= 0)
                {
                    if (Game.Instance.gameMode == Game.GameMode.STAGE)
                    {
                        //스테이지 튜토리얼..
                        if (!PlayerInfo.Instance.isShowStageTutorial)
                        {
                            UIScreenController.Instance.pushPopup("TutorialGuidePopup");
                        }
                    }
                    else if (Game.Instance.gameMode == Game.GameMode.MULTI)
                    {

                    }
                    else
                    {
                        //일반 튜토리얼..
                        if (!PlayerInfo.Instance.isShowClassicTutorial)
                        {
                            UIScreenController.Instance.pushPopup("TutorialGuidePopup");
                        }
                    }

                    GameObject.Destroy(this.gameObject);
                    return;
                }
                if (this._isShoot)
                {
                    break;
                }
                // Unsubscribing first stops later touches from moving or relaunching this dart.
                InputManager.Instance.touchEvent -= onTouch;
                float deltaX = 0, deltaY = 0;
                for (int i = 0; i < _deltaList.Count; i++)
                {
                    Vector2 deltaPerFrame = (Vector2)_deltaList[i];

                    deltaX += deltaPerFrame.x;
                    deltaY += deltaPerFrame.y;
                }
                // A swipe whose average is not upward (deltaY <= 0) cancels the dart just like an
                // empty one.
                deltaX /= _deltaList.Count;
                deltaY /= _deltaList.Count;
                if (deltaY <= 0)
                {
                    if (Game.Instance.gameMode == Game.GameMode.STAGE)
                    {
                        //스테이지 튜토리얼..
                        if (!PlayerInfo.Instance.isShowStageTutorial)
                        {
                            UIScreenController.Instance.pushPopup("TutorialGuidePopup");
                        }
                    }
                    else if (Game.Instance.gameMode == Game.GameMode.MULTI)
                    {

                    }
                    else
                    {
                        //일반 튜토리얼..
                        if (!PlayerInfo.Instance.isShowClassicTutorial)
                        {
                            UIScreenController.Instance.pushPopup("TutorialGuidePopup");
                        }
                    }
                    GameObject.Destroy(this.gameObject);
                    break;
                }

                // Sideways drift is limited to ±0.05.
                if (deltaX < -0.05f)
                {
                    deltaX = -0.05f;
                }

                if (deltaX > 0.05f)
                {
                    deltaX = 0.05f;
                }

                Vector3 viewport = Camera.main.transform.position;
                
                // Launch velocity: x is drift plus the touch ray's sideways direction, y is screen
                // height offset plus FORCE_Y, and z is FORCE_Z plus 300 times the upward swipe
                // speed. x is then scaled by z over the ray's forward part, so with no drift the
                // x:z ratio matches the ray. Example: y = 0.5 and deltaY = 0.01 give y speed 2 and
                // z speed 38.
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(x, y, viewport.z));
                float ox = ray.direction.x;
                float oy = (y - 0.5f) * SCALE_Y;

                force = new Vector3(deltaX + ox, oy + FORCE_Y, FORCE_Z + deltaY * 300.0f);
                force.x *= force.z / ray.direction.z;
                // Starting direction tracking at the launch point makes the first flight frame
                // face along the motion.
                _lastPos = transform.position;
                _moveDistance = Vector3.zero;
                _isShoot = true;

                // A real throw marks this mode's tutorial as shown.
                if (Game.Instance.gameMode == Game.GameMode.STAGE)
                {
                    //스테이지 튜토리얼..
                    PlayerInfo.Instance.isShowStageTutorial = true;
                }
                else if (Game.Instance.gameMode == Game.GameMode.MULTI)
                {

                }
                else
                {
                    //일반 튜토리얼..
                    PlayerInfo.Instance.isShowClassicTutorial = true;
                }
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform t = transform.GetChild(i);
                    t.gameObject.layer = LayerMask.NameToLayer("Dart");
                }
                Game.Instance.disableTargetEffect();
                Game.Instance.gameState = Game.GameState.SHOOTED;
                // The throw is counted at launch; Update reads this count on impact, and the
                // out-of-range branch takes it back.
                int playerIndex = Game.Instance.currentPlayer;
                int throwCount = Game.Instance.getThrowCount(playerIndex);
                throwCount += 1;
                Game.Instance.setThrowCount(playerIndex, throwCount);
                break;
        }
    }
    /// <summary>
    /// Cubic Bezier from _startPosition to _targetPosition, with _waypoint1 and _waypoint2 as
    /// control points; t = 0 returns the start and t = 1 the target.
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        var u = 1f - t;
        var tt = t * t;
        var uu = u * u;
        var uuu = uu * u;
        var ttt = tt * t;

        var p = uuu * _startPosition;
        p += 3 * uu * t * _waypoint1;
        p += 3 * u * tt * _waypoint2;
        p += ttt * _targetPosition;

        return p;
    }

    /// <summary>
    /// Launches a scripted dart without touch input. target is relative to the board's position,
    /// and score uses the encoding read in Update: 255 bursts, and the hundreds give the
    /// multiplier. _dartBoard must be set first.
    /// </summary>
    public void setBezierInfo(Vector3 target, int score)
    {
        bezierScore = score;
        Vector3 start = GameInfo.CAM_ORIGIN;
        // The flight starts a fixed fraction of the way from the camera origin to the target.
        Vector3 startPos = Vector3.Lerp(start, target, 0.2857143f);
        this._startPosition = startPos;
        _lastPos = this._startPosition;

        transform.position = this._startPosition;
        // The target point is offset 0.04 toward -Z from the board point.
        this._targetPosition = target + new Vector3(0, 0, -0.04f) + _dartBoard.transform.position;
        transform.LookAt(this._targetPosition);
        // The control points sit half the XY offset along the path, raised 0.2, and 5 units ahead
        // of the start or behind the target along Z. Example: start (0,0,0) and target (1,2,10)
        // give tx 0.5 and ty 1, and both waypoints land at (0.5,1.2,5).
        float tx = (this._targetPosition.x - startPos.x) * 0.5f;
        float ty = (this._targetPosition.y - startPos.y) * 0.5f;

        this._waypoint1 = this._startPosition + new Vector3(tx, ty + 0.2f, 5f);
        this._waypoint2 = this._targetPosition + new Vector3(-tx, -ty + 0.2f, -5f);
        // These flags make Update fly the curve from the next frame and make onTouch ignore input.
        this._isBezier = true;
        this._isShoot = true;


        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            t.gameObject.layer = LayerMask.NameToLayer("Dart");
        }
        // Counts the throw the same way onTouch does at release.
        Game.Instance.gameState = Game.GameState.SHOOTED;
        int playerIndex = Game.Instance.currentPlayer;
        int throwCount = Game.Instance.getThrowCount(playerIndex);
        throwCount += 1;
        Game.Instance.setThrowCount(playerIndex, throwCount);
    }
}
