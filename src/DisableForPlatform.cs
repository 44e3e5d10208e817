/*
 * A component with one serialized bool, _tizen, and an OnEnable whose body is empty.
 */
using UnityEngine;

public class DisableForPlatform : MonoBehaviour
{
    [SerializeField] private bool _tizen;
   
    void OnEnable()
    {
    }
}
