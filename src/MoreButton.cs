using UnityEngine;

/// <summary>
/// One button of the more-games screen: its background, the app icon, the "got it" mark and the
/// store package it opens.
/// </summary>
public class MoreButton : MonoBehaviour
{
    public UITexture _texture;
    public UITexture _Icon;
    public UITexture _gotit;
    public string _packageName;
}
