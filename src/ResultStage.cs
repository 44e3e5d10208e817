/*
 * Shows the stage result each time the object is enabled. It turns on the clear or fail panel from
 * Game.Instance.isWin. On a win it also records the cleared stage, fills the stage, score and
 * best-score labels, and grades the score against the two MissionHandler limits into one to three
 * stars. It then saves that grade and starts a coroutine that pops the stars in. OnEnable and
 * OnDisable both stop every coroutine, so a run left from an earlier showing cannot keep moving
 * the shared star sprites.
 */
using UnityEngine;
using System.Collections;

public class ResultStage : MonoBehaviour {

	[SerializeField]
	private UISprite[] _star = new UISprite[3];
	/// <summary>
	/// Used both as each star's tween length and as the wait between stars, so each star starts
	/// growing just as the one before finishes.
	/// </summary>
	private const float SCALE_DURATION = 0.3f;
	[SerializeField]
	private GameObject _clear;
	[SerializeField]
	private GameObject _fail;

	[SerializeField]
	private UILabel _stageNum;
	[SerializeField]
	private UILabel _nowScore;
	[SerializeField]
	private UILabel _bestScore;

	[SerializeField]
	private GameObject _shareBtn;

	private void OnEnable()
	{
		if( Game.Instance.isWin == GameInfo.WIN ) {
			_shareBtn.SetActive(true);
		} else {
			_shareBtn.SetActive(false);
		}

		// Tweens left from an earlier showing are switched off so they do not keep scaling stars
		// after drawClear sets them to zero.
		StopAllCoroutines();

		foreach( UISprite star in _star ) {

			TweenScale tw = star.gameObject.GetComponent<TweenScale>();
			if( tw != null ) {
				tw.enabled = false;
			}
		}

		// クリア・失敗表示
		bool isWin = Game.Instance.isWin == GameInfo.WIN;

		if( _clear.activeSelf != isWin ) {
			_clear.SetActive(isWin);
		}

		if( _fail.activeSelf == isWin ) {
			_fail.SetActive(!isWin);
		}

		if( isWin ) {
			drawClear();
		} else {
			drawFail();
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// クリア時のリザルト表示
	/// </summary>
	private void drawClear()
	{
		int stage = PlayerInfo.Instance.currentStage;
		PlayerInfo.Instance.clearStage = stage;

		_stageNum.text = PlayerInfo.Instance.currentStage.ToString();
		_nowScore.text = PlayerInfo.Instance.currentScore.ToString();
		_bestScore.text = PlayerInfo.Instance.getBestNum( stage ).ToString();

		int star2limit = MissionHandler.Instance.star2limit;
		int star3limit = MissionHandler.Instance.star3limit;
		int score = PlayerInfo.Instance.currentScore;

		foreach( UISprite star in _star ) {
			star.transform.localScale = Vector3.zero;
		}

		// Both limits are inclusive. With star2limit 1000 and star3limit 2000, a score of 1500
		// plays star2 and saves grade 2, and a score of 2000 plays star3.
		if( score >= star3limit ) {
			StartCoroutine( "star3" );
			PlayerInfo.Instance.setGrade( stage, 3 );
		} else if( score >= star2limit ) {
			StartCoroutine( "star2" );
			PlayerInfo.Instance.setGrade( stage, 2 );
		} else {
			StartCoroutine( "star1" );
			PlayerInfo.Instance.setGrade( stage, 1 );
		}
	}

	/// <summary>
	/// 失敗時のリザルト表示
	/// </summary>
	private void drawFail()
	{
	}

	private IEnumerator star3()
	{
		// The two side stars spread to x -143 and 143 around _star[2], and the three grow from
		// zero one after another, the last to a larger size.
		_star[0].transform.localPosition = new Vector3( -143.0f, 0.0f, 0.0f );
		_star[1].transform.localPosition = new Vector3( 143.0f, 0.0f, 0.0f );
		TweenScale.Begin( _star[0].gameObject,
				SCALE_DURATION,
				new Vector3( 175.0f, 167.0f, 1.0f ) );
		yield return new WaitForSeconds( SCALE_DURATION );
		TweenScale.Begin( _star[1].gameObject,
				SCALE_DURATION,
				new Vector3( 175.0f, 167.0f, 1.0f ) );
		yield return new WaitForSeconds( SCALE_DURATION );
		TweenScale.Begin( _star[2].gameObject,
				SCALE_DURATION,
				new Vector3( 221.0f, 211.0f, 1.0f ) );
	}

	private IEnumerator star2()
	{
		// The side stars sit closer, at x -88 and 88. _star[2] is not tweened and stays at the
		// zero scale drawClear gave it.
		_star[0].transform.localPosition = new Vector3( -88.0f, 0.0f, 0.0f );
		_star[1].transform.localPosition = new Vector3( 88.0f, 0.0f, 0.0f );
		TweenScale.Begin( _star[0].gameObject,
				SCALE_DURATION,
				new Vector3( 175.0f, 167.0f, 1.0f ) );
		yield return new WaitForSeconds( SCALE_DURATION );
		TweenScale.Begin( _star[1].gameObject,
				SCALE_DURATION,
				new Vector3( 175.0f, 167.0f, 1.0f ) );
	}

	private IEnumerator star1()
	{
		// Only _star[2] grows. The yield break keeps this an iterator like the others, so it can
		// be started by name.
		TweenScale.Begin( _star[2].gameObject,
				SCALE_DURATION,
				new Vector3( 221.0f, 211.0f, 1.0f ) );
		yield break;
	}
}
