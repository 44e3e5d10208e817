/*
 * Base for popups: carries the popupName used by UIScreenController and raises popupClosedEvent
 * from OnDisable. Subclasses declare their own OnDisable and must call base.OnDisable to keep the
 * notification.
 */
using UnityEngine;

public class UIPopup : MonoBehaviour
{

	public delegate void popupClosed(string popupName);
	public event popupClosed popupClosedEvent;

	[HideInInspector]
	public string popupName;

	public void OnDisable ()
	{
		if (popupClosedEvent != null)
			popupClosedEvent (popupName);
	}

	public bool isEmptyDelegate()
	{
		// True when nothing is subscribed to popupClosedEvent.
		return (popupClosedEvent == null);
	}

	public virtual void backKey ()
	{
	}

}
