/*
 * Shows only the _block entry picked by a 1-based type (1 shows _block[0]), and an out-of-range
 * type hides every entry.
 */
using UnityEngine;

public class BlockController : MonoBehaviour 
{

    [SerializeField]
    private GameObject[] _block;

    //type : 1부터
    public void setBlock(int type)
    {
        int value = --type;

        for (int i = 0; i < _block.Length; ++i)
        {
            bool isActive = i == value;

            _block[i].gameObject.SetActive(isActive);
        }
    }
}
