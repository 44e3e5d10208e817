/*
 * Shifts the game's camera offset while a direction is held, or by dragging once DRAG is selected.
 * Press sets the mode by parsing its string argument into actionType, and Release sets it back to
 * NONE. Update applies 1 unit per second in a held direction, and onTouch applies scaled drag
 * deltas while DRAG is active.
 */
using UnityEngine;

public class MoveCamPopup : UIPopup {

	#region public

	public override void backKey ()
	{
		UIScreenController.Instance.closePopup ("MoveCamPopup");
	}

	#endregion

	#region private

	private enum actionType
	{
		NONE = 0,
		UP,
		RIGHT,
		DOWN,
		LEFT,
		DRAG,
	};

	private actionType _type;

	
	#endregion

	void OnEnable(){
		_type = actionType.NONE;
		InputManager.Instance.touchEvent += this.onTouch;
	}
	
	void OnDisable(){
		base.OnDisable();
		InputManager.Instance.touchEvent -= this.onTouch;
	}
	
	private void Press(string type){
		// Enum.Parse with ignoreCase true turns "up" into UP; a string matching no member throws
		// ArgumentException.
		_type = (actionType)System.Enum.Parse(typeof(actionType), type, true);
	}
	
	private void Release(string type){
		_type = actionType.NONE;
	}
	
	void Update(){
		switch ( _type ){
			case actionType.NONE:
			case actionType.DRAG:
			default:
				// NONE and DRAG move nothing per frame; DRAG moves only through touch events.
				return;
			case actionType.UP:
				moveCamera(new Vector3(0f, 1f * Time.deltaTime, 0f));
				break;
			case actionType.RIGHT:
				moveCamera(new Vector3(1f * Time.deltaTime, 0f, 0f));
				break;
			case actionType.DOWN:
				moveCamera(new Vector3(0f, -1f * Time.deltaTime, 0f));
				break;
			case actionType.LEFT:
				moveCamera(new Vector3(-1f * Time.deltaTime, 0f, 0f));
				break;
		}
	}
	
	
	private void onTouch(TouchPhase phase, int id, float x, float y, float dx, float dy){
		if( _type != actionType.DRAG ){ return; }
		
		// The drag is inverted and scaled per axis: dx 10 and dy 10 give an offset of (-23, -39).
		Vector3 delta = new Vector3(-dx * 2.3f, -dy * 3.9f, 0f);
		moveCamera(delta);
	}
	
	/// <summary>
	/// Reads the current offset from Game, adds the step and writes it back, so moves accumulate.
	/// </summary>
	private void moveCamera(Vector3 offset){
		Vector3 offset_new = Game.Instance.getCameraOffset();
		offset_new += offset;
		
		Game.Instance.setCameraOffset(offset_new);
	}
}
