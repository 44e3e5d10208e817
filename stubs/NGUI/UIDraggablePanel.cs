// Stand-in for NGUI: UIDraggablePanel (a panel scrolled vertically by drags).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	protected void Start() { }

	protected virtual void OnEnable() { }

	protected void LateUpdate() { }

	public void Drag(Vector2 delta)
	{
		Vector3 pos = transform.localPosition;
		pos.y += delta.y;
		transform.localPosition = pos;
	}

	protected void OnDrag(Vector2 delta)
	{
		Drag(delta);
	}
}
