// Stand-in for NGUI: tweens (UITweener, TweenScale), advanced by Time.deltaTime each Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor;
	float mDirection = 1f;

	protected abstract void OnUpdate(float factor);

	protected void Restart()
	{
		mFactor = 0f;
		mDirection = 1f;
	}

	protected virtual void Update()
	{
		if (duration <= 0f)
		{
			mFactor = 1f;
		}
		else
		{
			mFactor += mDirection * Time.deltaTime / duration;
			if (style == Style.Loop)
			{
				if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			}
			else if (style == Style.PingPong)
			{
				// Reflect off either end; a step longer than a whole swing still lands inside 0..1.
				while (mFactor > 1f || mFactor < 0f)
				{
					if (mFactor > 1f) mFactor = 2f - mFactor;
					else mFactor = -mFactor;
					mDirection = -mDirection;
				}
			}
			else if (mFactor > 1f)
			{
				mFactor = 1f;
			}
		}

		// The factor is applied linearly; NGUI first passes it through the tweener's easing method
		// and animation curve.
		OnUpdate(mFactor);
		if (style == Style.Once && mFactor >= 1f) enabled = false;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = go.GetComponent<TweenScale>();
		if (tw == null) tw = go.AddComponent<TweenScale>();
		tw.from = tw.value;
		tw.to = scale;
		tw.duration = duration;
		tw.style = Style.Once;
		tw.Restart();
		if (duration <= 0f)
		{
			tw.OnUpdate(1f);
			tw.enabled = false;
		}
		else
		{
			tw.enabled = true;
		}
		return tw;
	}
}
