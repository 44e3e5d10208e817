/*
 * Spins the object about its local z axis one full turn every _duration seconds, wrapping elapsed
 * time so the angle restarts from zero.
 */
using UnityEngine;

public class GearRotate : MonoBehaviour {

	private float _time = 0;
	[SerializeField] float _duration = 4f;
	void Update () {
		_time += Time.deltaTime;
		if (_time > _duration) {
			_time -= _duration;
		}
		var value = _time / _duration;
		var angle = Mathf.Lerp(0, 360, value);
		var euler = this.gameObject.transform.localEulerAngles;
		euler.z = angle;
		this.gameObject.transform.localEulerAngles = euler;
	}
}
