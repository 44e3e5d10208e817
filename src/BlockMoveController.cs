/*
 * Moves one or two scene objects in a loop chosen by _action. It either spins _target1 at constant
 * speed about its local z axis, or patrols back and forth between the first two points of
 * _waypoint1, and of _waypoint2 as well in the dual modes. OnEnable resets the timer and puts the
 * targets at their start pose. Update then advances _time each frame and, for patrols, steps a
 * four-state cycle: move out, wait, move back, wait. _duration_move sets the length of one full
 * turn or one leg, and _duration_show sets the wait at each end.
 */
using UnityEngine;

public class BlockMoveController : MonoBehaviour 
{
    /// <summary>
    /// Patrol phases in cycle order; the rotation modes never read this state, and NONE is never
    /// assigned here.
    /// </summary>
    enum State
    {
        NONE,

        ACTION_1,
        ACTION_1_SHOW,
        ACTION_2,
        ACTION_2_SHOW,
    }

    /// <summary>
    /// Unity stores enum fields by their integer value, so renumbering these changes what existing
    /// objects are set to.
    /// </summary>
    enum ActionType
    {
        NONE = 0,

        ROTATE_RIGHT = 1,
        ROTATE_LEFT = 2,
        PATROL_SINGLE = 3,
        PATROL_DUAL = 4,
        PATROL_DUAL_HARF = 5,
    }

    [SerializeField]
    private ActionType _action;

    [SerializeField]
    private GameObject _target1;

    [SerializeField]
    private Vector3[] _waypoint1;

    [SerializeField]
    private GameObject _target2;

    [SerializeField]
    private Vector3[] _waypoint2;

    [SerializeField]
    private float _duration_move = 8.0f;

    //적 유닛의 대기시간.
    [SerializeField]
    private float _duration_show = 0.0f;

    private State _state;
    /// <summary>
    /// Seconds elapsed in the current phase or current turn; every state change resets it to 0.
    /// </summary>
    private float _time;

    /// <summary>
    /// Re-enabling restarts the cycle from the first leg, so targets snap back to waypoint 0 or
    /// zero rotation. Patrol modes read index 0 here and index 1 in Update, so each array they use
    /// needs at least two entries.
    /// </summary>
    void OnEnable()
    {
        _time = 0;
        _state = State.ACTION_1;

        switch (_action)
        {
            case ActionType.ROTATE_RIGHT:
            case ActionType.ROTATE_LEFT:
                _target1.transform.localEulerAngles = Vector3.zero;
                break;
            case ActionType.PATROL_SINGLE:
                _target1.transform.position = _waypoint1[0];
                break;
            case ActionType.PATROL_DUAL_HARF:
            case ActionType.PATROL_DUAL:
                _target1.transform.position = _waypoint1[0];
                _target2.transform.position = _waypoint2[0];
                break;
            default:
                break;
        }
    }

    void Update()
    {
        _time += Time.deltaTime;

        if(_action == ActionType.ROTATE_LEFT || _action == ActionType.ROTATE_RIGHT)
        {
            // Wraps once per frame so t stays below 1 for normal frame times; with an 8 s
            // duration, _time 10 becomes 2.
            if(_time >= _duration_move)
            {
                _time -= _duration_move;
            }

            float t = _time / _duration_move;

            // With _time 2 and 8 s, t is 0.25 and angle is 90; ROTATE_RIGHT negates it to -90, so
            // it turns the other way.
            float angle = Mathf.Lerp(0, 360, t);

            if(_action == ActionType.ROTATE_RIGHT)
            {
                angle = -angle;
            }            
            
            // Only z is replaced, so any x and y rotation already on the target is kept.
            Vector3 euler = _target1.transform.localEulerAngles;
            euler.z = angle;
            _target1.transform.localEulerAngles = euler;
        }

        else if(_action == ActionType.PATROL_SINGLE)
        {
            // Each leg lerps from start to end by elapsed/duration; on timeout the target is set
            // to the exact end point, because the last lerp frame stops short of t = 1.
            if(_state == State.ACTION_1)
            {
                if(_time < _duration_move)
                {
                    float t = _time / _duration_move;
                    Vector3 pos = Vector3.Lerp(_waypoint1[0], _waypoint1[1], t);

                    _target1.transform.position = pos;
                }
                else
                {
                    _target1.transform.position = _waypoint1[1];
                    // Resetting to 0 rather than subtracting drops the frame's overshoot, so each
                    // phase runs slightly past its duration.
                    _time = 0;
                    _state = State.ACTION_1_SHOW;
                }
            }
            else if(_state == State.ACTION_1_SHOW)
            {
                // Empty branch: the target stays where it is until the wait has run out.
                if (_time < _duration_show)
                {
                    //sleep
                }
                else
                {
                    _time = 0;
                    _state = State.ACTION_2;
                }                    
            }
            else if(_state == State.ACTION_2)
            {
                if(_time < _duration_move)
                {            
                    float t = _time / _duration_move;
                    Vector3 pos = Vector3.Lerp(_waypoint1[1], _waypoint1[0], t);

                    _target1.transform.position = pos;
                }
                else
                {
                    _target1.transform.position = _waypoint1[0];
                    _time = 0;
                    _state = State.ACTION_2_SHOW;
                }
            }
            else if (_state == State.ACTION_2_SHOW)
            {
                if (_time < _duration_show)
                {
                    //sleep
                }
                else
                {
                    _time = 0;
                    _state = State.ACTION_1;
                }
            }
        }

        else if(_action == ActionType.PATROL_DUAL || _action == ActionType.PATROL_DUAL_HARF)
        {
            // Same cycle as PATROL_SINGLE with both targets sharing one t, so they start, arrive
            // and wait together; PATROL_DUAL_HARF takes this same path.
            if (_state == State.ACTION_1)
            {
                if (_time < _duration_move)
                {
                    float t = _time / _duration_move;
                    Vector3 pos = Vector3.Lerp(_waypoint1[0], _waypoint1[1], t);

                    _target1.transform.position = pos;

                    pos = Vector3.Lerp(_waypoint2[0], _waypoint2[1], t);

                    _target2.transform.position = pos;
                }
                else
                {
                    _target1.transform.position = _waypoint1[1];
                    _target2.transform.position = _waypoint2[1];
                    _time = 0;
                    _state = State.ACTION_1_SHOW;
                }
            }
            else if (_state == State.ACTION_1_SHOW)
            {
                if (_time < _duration_show)
                {
                    //sleep
                }
                else
                {
                    _time = 0;
                    _state = State.ACTION_2;
                }
            }
            else if (_state == State.ACTION_2)
            {
                if (_time < _duration_move)
                {
                    float t = _time / _duration_move;
                    Vector3 pos = Vector3.Lerp(_waypoint1[1], _waypoint1[0], t);

                    _target1.transform.position = pos;

                    pos = Vector3.Lerp(_waypoint2[1], _waypoint2[0], t);

                    _target2.transform.position = pos;
                }
                else
                {
                    _target1.transform.position = _waypoint1[0];
                    _target2.transform.position = _waypoint2[0];

                    _time = 0;
                    _state = State.ACTION_2_SHOW;
                }
            }
            else if (_state == State.ACTION_2_SHOW)
            {
                if (_time < _duration_show)
                {
                    //sleep
                }
                else
                {
                    _time = 0;
                    _state = State.ACTION_1;
                }
            }
        }
    }
}
