/*
 * Base screen: each enable calls the virtual init, and backKey is an empty hook for subclasses to
 * override.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    public virtual void init() { }

    void OnEnable()
    {
        init();
    }

    public virtual void backKey() { }
}
