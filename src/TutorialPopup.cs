/*
 * Tutorial popup that loops a sprite from _waypoint[0] to _waypoint[1] over _duration seconds;
 * going back closes it and returns to the pause popup.
 */
using UnityEngine;

public class TutorialPopup : UIPopup
{

	[SerializeField]
	private UISprite _sprite;
	[SerializeField]
	private float _duration;
	private float _time;
	[SerializeField]
	private Vector3[] _waypoint = new Vector3[2];

	void OnEnable ()
	{

		_time = 0.0f;
	}

	void Update ()
	{
		_time += Time.deltaTime;
		// t is the fraction of the pass: with _duration 2 and _time 0.5, t is 0.25, a quarter of
		// the way. At or past _duration the sprite snaps to the end and restarts from the start.
		if (_time < _duration) {
			float t = _time / _duration;

			Vector3 pos = Vector3.Lerp (_waypoint [0], _waypoint [1], t);
			_sprite.transform.localPosition = pos;
		} else {
			_sprite.transform.localPosition = _waypoint [1];
			_time = 0.0f;
		}
	}

	public override void backKey ()
	{
		base.backKey ();
		UIScreenController.Instance.pushPopup ("PausePopup");
	}
}
