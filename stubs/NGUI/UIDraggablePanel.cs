// Stand-in for NGUI: UIDraggablePanel, the base whose Start, OnEnable and LateUpdate CustomDragPanel calls.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	protected void Start() { }

	protected virtual void OnEnable() { }

	protected void LateUpdate() { }
}
