/*
 * Shows one full screen and at most one current popup, loading each prefab once from Resources and
 * caching it by name for reuse. Screens replace each other. Popups either push, which stacks the
 * current popup so popupClosed can bring it back later, or switch, which replaces it outright.
 * Showing and hiding run in coroutines that wait for the end of the frame, so the new object is
 * active before the old one is hidden. The review, reward and invite popups are built fresh on
 * each call, outside the cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIScreenController : MonoBehaviour
{
	#region INSTANCE
	private static UIScreenController _instance = null;
	/// <summary>
	/// Found lazily with FindObjectOfType and cached; this returns null while the scene has no
	/// instance.
	/// </summary>
	public static UIScreenController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType (typeof(UIScreenController)) as UIScreenController;
			}
			return _instance;
		}
	}
	#endregion
	
	#region VARIABLES
	[SerializeField] private GameObject _screenAnchor;
	[SerializeField] private GameObject _popupAnchor;
	
	private string _currentScreen = null;
	private string _currentPopup = null;

	private const string SCREEN_PATH = "Prefab/Screen/";
	private const string POPUP_PATH = "Prefab/Popup/";
	
	private Dictionary<string, GameObject> _cachedScreen = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> _cachedPopup = new Dictionary<string, GameObject>();

	/// <summary>
	/// Popups hidden by pushPopup, newest on top; popupClosed pops them back.
	/// </summary>
	private Stack<string> _popupStack = new Stack<string>();

	private GameObject _reviewPopup = null;
	private GameObject _rewardPopup = null;
	#endregion
	
	#region UNITY CALLBACKS
	// Use this for initialization
	void Start ()
	{
		if(MoreManager.Instance.isMoreViewOk())
		{
			pushScreen("MoreSceneUI");	
		}
		else
		{
			showMainmenu();	
		}
	}
	#endregion


	public void refreshScreen(bool isAdmob = false)
	{
		// The interstitial shows only when isReview is set, the caller opts in, and at least AD_POINT
		// ad points have built up; the points reset to 0 so the next ad needs AD_POINT again.
		if(PlayerInfo.Instance.isReview && isAdmob && Game.Instance.adPoint >= GameInfo.AD_POINT)
		{
			Game.Instance.adPoint = 0;
			StartCoroutine(_refreshScreen());
		}
		else
		{
			// Without the ad, the current screen is reinitialised at once; it must already be
			// cached under _currentScreen.
			_cachedScreen[_currentScreen].GetComponent<UIScreen>().init();
		}
	}

	#region PRIVATE
	IEnumerator _refreshScreen()
	{
		AdmobManager.Instance.showInter();
		yield return new WaitForSeconds(0.4f);
		_cachedScreen[_currentScreen].GetComponent<UIScreen>().init();
	}

	private void showMainmenu()
	{
		pushScreen("MainUI");
	}

	public string getCurrentScreenName()
	{
		return _currentScreen;
	}
	public string getCurrentPopupName()
	{
		return _currentPopup;
	}
	#endregion
	
	#region PUBLIC



	public void pushScreen(string screenName, bool isAdmob=false)
	{
		// Same ad gate as refreshScreen.
		if(PlayerInfo.Instance.isReview && isAdmob && Game.Instance.adPoint >= GameInfo.AD_POINT)
		{
			Game.Instance.adPoint = 0;
			StartCoroutine(pushScreenWithAdmob(screenName));
		}
		else
		{
			
			_pushScreen(screenName);
		}
	}

	IEnumerator pushScreenWithAdmob(string screenName)
	{
		AdmobManager.Instance.showInter();
		yield return new WaitForSeconds(0.4f);
		// isAdmob defaults to false here, so this call goes straight to _pushScreen and cannot
		// show a second ad.
		pushScreen(screenName);
	}

	void _pushScreen(string screenName)
	{
		if(_cachedScreen.ContainsKey(screenName))
		{
			switchScreen(screenName);
		}
		else
		{
			loadScreenfromResources(screenName);
		}
	}

	void loadScreenfromResources(string screenName)
	{
		GameObject obj = Resources.Load(SCREEN_PATH + screenName, typeof(GameObject)) as GameObject;
		GameObject instance = NGUITools.AddChild(_screenAnchor, obj);
		
		// Dictionary.Add throws on a duplicate name, so this path runs only for names _pushScreen
		// found missing.
		_cachedScreen.Add(screenName, instance);
		switchScreen(screenName);
	}

	void switchScreen(string screenName)
	{
		_currentScreen = screenName;
		// setScreen shows the new screen at once and hides all the others at the end of the frame.
		// It reads _currentScreen again at that point, so the latest switch wins.
		StartCoroutine("setScreen");
	}
	
	IEnumerator setScreen()
	{
		_cachedScreen[_currentScreen].SetActive(true);
		yield return new WaitForEndOfFrame();
		
		foreach (KeyValuePair<string, GameObject> screen in _cachedScreen)
		{
			if(screen.Key==_currentScreen)
				continue;
			
			if(screen.Value.activeSelf) screen.Value.SetActive(false);
		}
	}

	public void closePopup(string popupName)
	{
		if(!String.IsNullOrEmpty(_currentPopup) && _currentPopup.Equals(popupName))
		{
			// Clearing _currentPopup at once lets a popup pushed in the same frame show without
			// stacking this one.
			_currentPopup = null;
		}
		StartCoroutine(_closePopup(popupName));
	}

	public void closeAllPopup()
	{
		// The stack is emptied first, so popupClosed, if it runs for this popup, finds nothing to
		// bring back.
		_popupStack.Clear();
		if(!String.IsNullOrEmpty(_currentPopup))
		{
			closePopup(_currentPopup);
		}
		_currentPopup = null;
	}

	IEnumerator _closePopup(string popupName)
	{
		if(String.IsNullOrEmpty(popupName))
			yield break;
		
		// Hiding waits until the end of the frame, after any popup shown in this frame is active.
		yield return new WaitForEndOfFrame();
        
		if(_cachedPopup.ContainsKey(popupName))
		{
			_cachedPopup[popupName].SetActive(false);
		}
	}


	public void pushPopup(string popupName)
	{
		if(_cachedPopup.ContainsKey(popupName))
		{
			showPopup(popupName);
		}
		else
		{
			loadPopupfromResources(popupName, isPush: true);
		}
	}

	public void switchPopup(string popupName)
	{
		if(_cachedPopup.ContainsKey(popupName))
		{
			_switchPopup(popupName);
		}
		else
		{
			loadPopupfromResources(popupName, isPush: false);
		}
	}

	void loadPopupfromResources(string popupName, bool isPush =true)
	{
		GameObject obj = Resources.Load(POPUP_PATH + popupName, typeof(GameObject)) as GameObject;
		GameObject instance = NGUITools.AddChild(_popupAnchor, obj);
	
		UIPopup popup = instance.GetComponent<UIPopup>();
		popup.popupName = popupName;
		// popupClosed is attached only when isEmptyDelegate reports true, so the handler is not
		// added on top of an existing one.
		if(popup.isEmptyDelegate())
		{
			popup.popupClosedEvent += popupClosed;	
		}
		
		// Cached before showing, because the show coroutines look the popup up by name.
		_cachedPopup.Add(popupName, instance);


		if(isPush)
		{
			showPopup(popupName);
		}
		else
		{
			_switchPopup(popupName);
		}
	}

	void showPopup(string popupName)
	{
		StartCoroutine(showPopupCoroutine(popupName));
	}
	void _switchPopup(string popupName)
	{
		StartCoroutine(switchPopupCoroutine(popupName));
	}

	IEnumerator switchPopupCoroutine(string popupName)
	{
		_cachedPopup[popupName].SetActive(true);
		yield return new WaitForEndOfFrame();

		// The new popup is active before the old one hides; unlike pushPopup, the old one is not
		// put on the stack. The new one is current first, so the old one's closing brings back
		// no covered popup; a covered popup switched to is no longer covered.
		string oldPopup = _currentPopup;
		_currentPopup = popupName;
		if(_popupStack.Count > 0 && _popupStack.Peek().Equals(popupName))
			_popupStack.Pop();
		if(!String.IsNullOrEmpty(oldPopup) && !oldPopup.Equals(popupName))
		{
			_cachedPopup[oldPopup].SetActive(false);
		}
	}
	
	IEnumerator showPopupCoroutine(string popupName)
	{
		// With no current popup, the new one shows at once and nothing is stacked.
		if(String.IsNullOrEmpty(_currentPopup))
		{
			_cachedPopup[popupName].SetActive(true);
			_currentPopup = popupName;
			yield break;
		}
		else
		{
			// Pushing the current popup again does nothing.
			if(_currentPopup.Equals(popupName))
				yield break;
			if(!_cachedPopup[popupName].activeSelf) _cachedPopup[popupName].SetActive(true);

			yield return new WaitForEndOfFrame();
			// E.g. with A current, pushing B shows B, stacks A and hides A. When B closes,
			// popupClosed pops A and shows it again.
			_popupStack.Push(_currentPopup);

			if(_cachedPopup[_currentPopup].activeSelf)
			{
				_cachedPopup[_currentPopup].SetActive(false);
			}
			_currentPopup = popupName;
		}
	}
	
	void popupClosed(string popupName)
	{
       
		if(!String.IsNullOrEmpty(_currentPopup) && _currentPopup.Equals(popupName))
		{
			_currentPopup = null;
		}

		// A covered popup comes back only when no other popup is showing.
		if(_popupStack.Count <= 0 || !String.IsNullOrEmpty(_currentPopup))
		   return;
		
		// Skips an entry naming the popup that just closed, so that popup is not reopened.
		if(String.IsNullOrEmpty(_popupStack.Peek())||_popupStack.Peek().Equals(popupName))
		   return;
		
		// The popped name becomes current and leaves the stack, so closing it later brings back
		// the next one down.
		_currentPopup = _popupStack.Pop();
		if(!_cachedPopup[_currentPopup].activeSelf)
			_cachedPopup[_currentPopup].SetActive(true);   
	}


	public void showReview()
	{
		GameObject obj = Resources.Load("Prefab/Popup/SelectPopup_Review", typeof(GameObject)) as GameObject;
		_reviewPopup = NGUITools.AddChild(_popupAnchor, obj);
		// Each call creates a new instance at z = -50; only the latest review popup is kept, for
		// pressBackkey.
		_reviewPopup.transform.localPosition = new Vector3(0,0,-50);
		_reviewPopup.SetActive(true);
	}

	public void showReward()
	{
		GameObject obj = Resources.Load("Prefab/Popup/AlertPopup_Reward", typeof(GameObject)) as GameObject;
		_rewardPopup = NGUITools.AddChild(_popupAnchor, obj);
		_rewardPopup.transform.localPosition = new Vector3(0,0,-50);
		_rewardPopup.SetActive(true);
	}

	public void showInvite()
	{
		GameObject obj = Resources.Load("Prefab/Popup/SelectPopup_Invite", typeof(GameObject)) as GameObject;
		GameObject instance = NGUITools.AddChild(_popupAnchor, obj);
		instance.SetActive(true);
	}
	#endregion

	public void pressBackkey(){
        // Skipping the intro takes the back key first. After that, the review popup, the current
        // popup and the current screen are tried in that order, and only the first match gets
        // backKey.
        if (Game.Instance.skipIntro())
            return;

		if (_reviewPopup != null && _reviewPopup.activeSelf) {
			_reviewPopup.GetComponent<UIPopup>().backKey();
			return;
		} 	

		if (!String.IsNullOrEmpty (_currentPopup)) {
			_cachedPopup [_currentPopup].GetComponent<UIPopup> ().backKey ();
			return;
		} 
		
		if (!String.IsNullOrEmpty (_currentScreen)) {
			_cachedScreen [_currentScreen].GetComponent<UIScreen> ().backKey ();
			return;
		} 
	}
}
