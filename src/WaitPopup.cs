using UnityEngine;
using System.Collections;

public class WaitPopup : UIPopup {
	/// <summary>
	/// Spin rate in degrees per second: 90 gives a full turn every 4 seconds.
	/// </summary>
	private const float SPIN_SPEED = 90.0f;
	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private GameObject _button;

	/// <summary>
	/// The cancel button is hidden again on every open and only appears after 5 seconds, restarting
	/// the timer if reopened.
	/// </summary>
	void OnEnable ()
	{
		if (_button != null)
			_button.SetActive (false);

		StopAllCoroutines ();
		StartCoroutine (showCancelButton ());

	}

	void Update ()
	{
		if (sprite == null)
			return;

		Vector3 euler = sprite.transform.localEulerAngles;
		euler.z += SPIN_SPEED * Time.deltaTime;
		sprite.transform.localEulerAngles = euler;
	}

	IEnumerator showCancelButton()
	{
		yield return new WaitForSeconds (5.0f);

		// popup 닫힘.
		if (_button == null)
			yield break;

		_button.SetActive (true);
	}
}
