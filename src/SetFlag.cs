/*
 * Sets a flag sprite from a nation code. Player 0 reads PlayerInfo.nationalCode and any other
 * value reads enemyNationalCode; a null or empty code falls back to the sprite name "none".
 */
using UnityEngine;

public class SetFlag : MonoBehaviour
{
    [SerializeField] private int player;
    [SerializeField] private UISprite _flag;

	void OnEnable () 
    {
        string image = "none";
        if(player == 0)
        {
            string nationImage = PlayerInfo.Instance.nationalCode;
            if(!string.IsNullOrEmpty(nationImage))
                image = nationImage;   
        }
        else
        {
            string nationImage = PlayerInfo.Instance.enemyNationalCode;
            if(!string.IsNullOrEmpty(nationImage))
                image = nationImage;    
        }
        
        _flag.spriteName = image;
	}
}
