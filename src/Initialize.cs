/*
 * Runs startup once on Awake: creates ads, enables the social managers, starts the GDPR check,
 * reads country and language from the Android plugin, and loads player data. After three seconds
 * it picks the first scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Initialize : MonoBehaviour {

	// Use this for initialization
	void Awake () {

        AdmobManager.Instance.createAd();

        SocialManager.Instance.enabled = true;

        SocialManagerAndroid.Instance.enabled = true;

        GdprManager.Instance.checkGdprOn();

        PlayerInfo.Instance.nationalCode = Plugins.GetNationalCode();
        Strings.Language = Plugins.GetLanguageCode();

        PlayerInfo.Instance.load();

        StartCoroutine(changeScene());

        SocialManager.Instance.sendScreenName("LOGO");
    }
    IEnumerator changeScene()
    {
        yield return new WaitForSeconds(3.0f);
        SocialManager.Instance.inappRestore();//이게 있어야 구매정보 갱신이 됨.

        // Only the first two characters are compared, so "ko" and "ko-KR" both match; Korean users
        // who have not agreed go to Agree before any GDPR check.
        if (string.Compare(Plugins.GetLanguageCode(), 0, "ko", 0, 2) == 0 && !PlayerInfo.Instance.isAgree)
        {
            SceneManager.LoadScene("Agree");
            yield break;
        }
        else if(GdprManager.Instance.isGdprIpChecking)
        {
            SceneManager.LoadScene("GdprScene");
            yield break;
        }
        else if (GdprManager.Instance.isGdprPopOn)
        {
            SceneManager.LoadScene("GdprScene");
            yield break;
        }
        else
        {
            SceneManager.LoadScene("GameScene");
        }
    }
}
