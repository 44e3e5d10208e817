/*
 * Fits the NGUI root to the device screen. Static properties compute a scaled resolution from a
 * 720 x 1280 reference and the screen's aspect ratio, caching each result on first read. Awake
 * applies the results to UIRoot.manualHeight, the UI camera's scale and the stretched backgrounds.
 * getScreenScale returns "1.0|1.0", so the scale is (1, 1) and shiftValue works out to (0, 0).
 */
using UnityEngine;

public class UISafeareaWithNGUI : MonoBehaviour {
	
	[SerializeField]
	UIRoot _uiRoot;
	[SerializeField]
	UICamera _uiCamera;
	[SerializeField]
	UIStretch[] _bg;

	static Vector2 _defaultResolution = new Vector2 (720f, 1280f);
	static Vector2 _scaledResolution = Vector2.zero;

	/// <summary>
	/// (-1, -1) marks shiftValue as not yet computed; Vector2.zero plays the same role for the
	/// other two caches.
	/// </summary>
	static Vector2 _shiftValue = new Vector2(-1f ,-1f);
	static Vector2 _screenScale = Vector2.zero;

	public static Vector2 defaultReferenceResolution{
		get{ return _defaultResolution; }
	}

	public static Vector2 scaledResolution{
		get{
			if(_scaledResolution.Equals(Vector2.zero))
			{
				float xScale = screenScale.x;
				float yScale = screenScale.y;

				float invX = 1.0f/xScale;
				float invY = 1.0f/yScale;
				float invMax = invX > invY ? invX : invY;
				
				Vector2 res = _defaultResolution;
				float ratio = res.y / res.x;
				
				float currentRatio = (float)Screen.height / Screen.width;
				float slope = 1f;
				
				_scaledResolution = res;
				
				// Taller screens grow the height: on 1080 x 2340 the ratio 2.17 exceeds 1280 / 720
				// = 1.78, so the height becomes 1280 * 1.22 = 1560 and the width stays 720.
				if(currentRatio > ratio)
				{
					slope = currentRatio / ratio;
					_scaledResolution.y = res.y * slope * invMax;
					
				}
				else
				{
					// Wider screens keep at least the reference height and grow the width. E.g.
					// 1536 x 2048 (ratio 1.33) gives a height of 960, which is raised to 1280, and
					// the width becomes 1280 / 1.33 = 960.
					slope = currentRatio / ratio;
					_scaledResolution.y = res.y * slope * invMax;
					if(_scaledResolution.y < res.y * invMax)
					{
						_scaledResolution.y = res.y * invMax;
					}
					_scaledResolution.x = _scaledResolution.y/ currentRatio;
				}
			}
			
			return _scaledResolution;
		}
	}

	public static Vector2 shiftValue{
		get{
			if(_shiftValue.Equals(new Vector2(-1f, -1f)))
			{
				float xScale = screenScale.x;
				float yScale = screenScale.y;
				_shiftValue = scaledResolution;
				// Half the scaled size times the share the scale leaves out, e.g. a scale of 0.9
				// on a width of 720 gives 36.
				_shiftValue.x = (_shiftValue.x * 0.5f) * (1 - xScale);
				_shiftValue.y = (_shiftValue.y * 0.5f) * (1 - yScale);
			}
			
			return _shiftValue;
		}
	}

	void Awake () {
		if(_uiRoot == null)
		{
			_uiRoot = FindObjectOfType<UIRoot>();
		}

		if(_uiRoot == null)
			return;

		if(scaledResolution.y != _uiRoot.manualHeight)
		{
			if(!scaledResolution.Equals(Vector2.zero))
			{
				// NGUI lays the UI out against this height; the cast drops any fraction.
				_uiRoot.manualHeight = (int)scaledResolution.y;
			}
		}

		if(shiftValue.Equals(new Vector2(-1f, -1f)))
			return;

		if(_uiCamera != null)
		{
			Vector3 newScale = _uiCamera.transform.localScale;
			newScale.x = getScreenScaleVector().x;
			newScale.y = getScreenScaleVector().y;
			_uiCamera.transform.localScale = newScale;
		}

		if(_bg.Length > 0)
		{
			for(int i=0; i < _bg.Length; i++)
			{
				if(_bg[i] != null)
				{
					Vector2 relativeSize = _bg[i].relativeSize;
					// Backgrounds are stretched by the inverse of the camera scale set above.
					relativeSize.x *= 1/getScreenScaleVector().x;
					relativeSize.y *= 1/getScreenScaleVector().y;
					_bg[i].relativeSize = relativeSize;
				}
			}
		}
	}

	public static string getScreenScale()
	{
		return "1.0|1.0";
	}

	public static  Vector2 getScreenScaleVector()
	{
		Vector2 ret = Vector2.one;
		string scale = getScreenScale();
		string[] scaleSplit = scale.Split('|');
		if(scaleSplit.Length >= 2)
		{
			// Invariant culture parses "1.0" the same way on locales that use a decimal comma. A
			// zero part keeps the default of 1, and a string without "|" returns (1, 1).
			float val1 = float.Parse(scaleSplit[0], System.Globalization.CultureInfo.InvariantCulture);
			float val2 = float.Parse(scaleSplit[1], System.Globalization.CultureInfo.InvariantCulture);
			if(val1 != 0) ret.x = val1;
			if(val2 != 0) ret.y = val2;
		}
		
		return ret;
	}

	public static Vector2 screenScale{
		get{
            // Cached on first read, and a value given to the setter takes its place; a zero value
            // reads as (1, 1).
            if(_screenScale == Vector2.zero)
                _screenScale = getScreenScaleVector();
            
			if(_screenScale == Vector2.zero)
				return Vector2.one;
			else 
				return _screenScale;
		}
		
		set{
			_screenScale = value;
		}
	}
}
