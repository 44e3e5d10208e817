/*
 * Builds a grid of twelve icon buttons each time the object is enabled. It hides the ad views,
 * asks MoreManager for icon records and image file paths, loads every image from disk into NGUI
 * textures, and places the close, More and Start buttons. The layout index from
 * MoreManager.m_cScreen selects one entry of each two-entry rate table, so the tables must stay
 * paired. The back key returns to the main screen.
 */
using System.IO;
using UnityEngine;

public class MoreSceneUI : UIScreen
{
    [SerializeField]
    private UITexture _bg;
    [SerializeField]
    private MoreButton _close;
    [SerializeField]
    private MoreButton _more;
    [SerializeField]
    private MoreButton _start;
    [SerializeField]
    private MoreButton[] _moreBtns;

    private void OnEnable()
    {
        AdmobManager.Instance.hideBanner();
        AdmobManager.Instance.hideMiddle();
        CrossManager.Instance.setCrossCDNEnable(false);

        // Twelve slots fit both grid shapes: 2 rows by 6 columns for layout 0 and 4 rows by 3
        // columns for layout 1. getIconlist fills these slots and etcInfo through ref.
        MoreManager.IconInfo[] arrIcons = new MoreManager.IconInfo[12];
        MoreManager.MoreEtcImgInfo etcInfo = new MoreManager.MoreEtcImgInfo();

        Vector2 vOriginResolution = new Vector2(UISafeareaWithNGUI.scaledResolution.x, UISafeareaWithNGUI.scaledResolution.y);

        //More 메인 화면상 위치
        float[] fstartPosXRate = new float[2] { 0.03f, 0.047f };
        float[] fstartPosYRate = new float[2] { 0.03f, 0.047f };

        //세로, 가로 시작 간격
        float[] fstartYRate = new float[2] { 0.215f, 0.156f };
        float[] fstartXRate = new float[2] { 0.25f, 0.164f };

        //More, Start 버튼의 높이 위치
        float[] fbtnRealYpos = new float[2] { 0.027f, 0.02f };

        //간격들.
        float[] marginX = new float[2] { 0f, 0f };
        float[] marginY = new float[2] { 0f, 0f };
        float[] marginXRate = new float[2] { 0.159f, 0.328f };
        float[] marginYRate = new float[2] { 0.285f, 0.179f };

        int[] nRow = new int[2] { 2, 4 };
        int[] nCol = new int[2] { 6, 3 };

        // The enum value is used directly as an index into the two-entry tables above, so it must
        // be 0 or 1.
        int nscreen = (int)MoreManager.Instance.m_cScreen;

        MoreManager.Instance.getIconlist(ref arrIcons, ref etcInfo);

        setTexture(_bg, etcInfo.strBackgroundfile);

        // The smaller ratio fits the background inside the scaled resolution; 1280 by 720 over a
        // 1920 by 1080 image gives 0.667 both ways. If the background file was absent, mainTexture
        // is whatever the widget held before.
        float fWscale = vOriginResolution.x / _bg.mainTexture.width;
        float fHscale = vOriginResolution.y / _bg.mainTexture.height;
        float fscale = (fWscale < fHscale) ? fWscale : fHscale;

        float fwidth = 0f;
        float fheight = 0f;
        int nCount = 0;

        for (int j = 0; j < nRow[nscreen]; j++)
        {
            for (int i = 0; i < nCol[nscreen]; i++)
            {
                float fxpos = vOriginResolution.x * fstartPosXRate[nscreen] + vOriginResolution.x * marginX[nscreen] + vOriginResolution.x * marginXRate[nscreen] * i;
                float fypos = vOriginResolution.y * fstartXRate[nscreen] + vOriginResolution.y * marginY[nscreen] + vOriginResolution.y * marginYRate[nscreen] * j;

                setTexture(_moreBtns[nCount]._texture, etcInfo.strBtnbackfile);
                fwidth = _moreBtns[nCount]._texture.mainTexture.width * fscale;
                fheight = _moreBtns[nCount]._texture.mainTexture.height * fscale;
                // Buttons are filled row by row, while icons are read column by column through j +
                // i * nRow. With layout 0 the first row shows icons 0, 2, 4, 6, 8 and 10, and the
                // second row shows 1, 3, 5, 7, 9 and 11.
                _moreBtns[nCount]._packageName = arrIcons[j + i * nRow[nscreen]].strPackage;

                setTexture(_moreBtns[nCount]._Icon, arrIcons[j + i * nRow[nscreen]].strImgfile);

                // Icons marked as existing get the got-it overlay and are dimmed to 0.29 alpha.
                // The else branch undoes both, because the same buttons are reused on every
                // enable.
                if (arrIcons[j + i * nRow[nscreen]].nExist == MoreManager.MOBI_EXIST._exist)
                {
                    _moreBtns[nCount]._gotit.gameObject.SetActive(true);
                    setTexture(_moreBtns[nCount]._gotit, etcInfo.strGotitfile);
                    _moreBtns[nCount]._Icon.alpha = 0.29f;
                }
                else
                {
                    _moreBtns[nCount]._Icon.alpha = 1f;
                    _moreBtns[nCount]._gotit.gameObject.SetActive(false);
                }

                // Added after the textures are set, so the collider takes the widget's size after
                // MakePixelPerfect.
                NGUITools.AddWidgetCollider(_moreBtns[nCount].gameObject);
                nCount++;
            }
        }

        setTexture(_close._texture, etcInfo.strXbtnfile);
        _close.transform.localPosition = new Vector3(vOriginResolution.x, vOriginResolution.y, -1);

        setTexture(_more._texture, etcInfo.strMorebtnfile);
        // The position is offset from the margin by half the texture size. For layout 0 at 720
        // high with an 80-pixel-high texture, y = 720 * 0.027 + 40 = 59.44.
        _more.transform.localPosition = new Vector3(vOriginResolution.x * fstartPosXRate[nscreen] + _more._texture.mainTexture.width * 0.5f,
            vOriginResolution.y * fbtnRealYpos[nscreen] + _more._texture.mainTexture.height * 0.5f, -1);

        setTexture(_start._texture, etcInfo.strStartbtnfile);
        // Start mirrors More from the right edge: the half width is subtracted instead of added.
        // Its margin comes from fstartPosYRate, whose values equal fstartPosXRate.
        _start.transform.localPosition = new Vector3(vOriginResolution.x - vOriginResolution.x * fstartPosYRate[nscreen] - _start._texture.mainTexture.width * 0.5f,
            vOriginResolution.y * fbtnRealYpos[nscreen] + _start._texture.mainTexture.height * 0.5f, -1);

        NGUITools.AddWidgetCollider(_close.gameObject);
        NGUITools.AddWidgetCollider(_more.gameObject);
        NGUITools.AddWidgetCollider(_start.gameObject);
    }

    public override void backKey()
    {
        UIScreenController.Instance.pushScreen(UIScreens.MAIN_UI);
    }

    private void setTexture(UITexture uiTexture, string path)
    {
        Texture2D tex = null;

        // A missing or empty file leaves the widget's current texture untouched.
        if (File.Exists(path))
        {
            byte[] data = File.ReadAllBytes(path);

            if (data.Length > 0)
            {
                // The 2 by 2 size is only the initial size; LoadImage resizes the texture to the
                // decoded image.
                tex = new Texture2D(2, 2);
                tex.LoadImage(data);
                tex.filterMode = FilterMode.Bilinear;

                uiTexture.mainTexture = tex;
                // MakePixelPerfect sizes the widget to the texture's pixel dimensions, so the
                // image shows at its native size.
                uiTexture.MakePixelPerfect();
            }
        }
    }
}
