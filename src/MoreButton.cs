using UnityEngine;

/// <summary>
/// One button of the more-games screen: its background, the app icon, the "got it" mark and the
/// store package it opens; the serialized type picks what OnClick does.
/// </summary>
public class MoreButton : MonoBehaviour
{
    public UITexture _texture;
    public UITexture _Icon;
    public UITexture _gotit;
    public string _packageName;

    private enum moreBtn
    {
        NONE,
        ICON,
        MORE,
        CLOSE,
        START,
    }

    [SerializeField]
    private moreBtn _btnType;

    void OnClick()
    {
        switch (_btnType)
        {
            case moreBtn.ICON:
                // Slots past the end of the list hold no app.
                if (!string.IsNullOrEmpty(_packageName))
                    Plugins.MoregamesGame(_packageName);
                break;
            case moreBtn.MORE:
                Plugins.MoregamesMore();
                break;
            case moreBtn.CLOSE:
            case moreBtn.START:
                UIScreenController.Instance.pushScreen(UIScreens.MAIN_UI);
                break;
        }
    }
}
