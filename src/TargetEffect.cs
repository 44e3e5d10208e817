/*
 * Switches the renderers that highlight one target area according to a multiple value. A call
 * whose num differs from this component's _num clears all of its highlights.
 */
using UnityEngine;

public class TargetEffect : MonoBehaviour
{
	[SerializeField] private int _num;
	[SerializeField] private MeshRenderer [] _effect = new MeshRenderer[4];

	public int num{ get { return _num; } }

	/// <summary>
	/// Multiple 1 lights renderers 0 and 1, 2 lights renderer 2, 3 lights the optional fourth, and
	/// 4 clears all; any other value lights every renderer. Slots 0 to 2 must be assigned, since
	/// only slot 3 is null-checked.
	/// </summary>
	public void setEffect(int num, int multiple)
	{
        if(num != _num)
        {
            multiple = 4;
        }
        
		switch (multiple){
			case 1 :
				_effect[0].enabled = true;
				_effect[1].enabled = true;
				_effect[2].enabled = false;
                if(_effect[3] != null)
                    _effect[3].enabled = false;
				break;
			case 2:
                _effect[0].enabled = false;
				_effect[1].enabled = false;
				_effect[2].enabled = true;
                if(_effect[3] != null)
                    _effect[3].enabled = false;
				break;
			case 3:
				_effect[0].enabled = false;
				_effect[1].enabled = false;
				_effect[2].enabled = false;
				if(_effect[3] != null)
                    _effect[3].enabled = true;
                break;
            case 4:
				setGuideImageOff();		
                break;
            default:
				foreach (MeshRenderer renderer in _effect)
				{
					if(renderer == null) continue;
					
					renderer.enabled = true;
				}
				break;
		}
	}
	
	private void setGuideImageOff(){
		if(_effect.Length == 0)
			return;

		for(int i = 0 ; i < _effect.Length ; i++){
			if(_effect[i] != null)
				_effect[i].enabled = false;
		}
	}


}
