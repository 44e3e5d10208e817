/*
 * Opens the Android share sheet by two routes. Show passes a title and link to the Java plugin's
 * Share method. ShareScreenShot saves the current screen as a PNG and sends it with a store link
 * in an ACTION_SEND intent.
 */
using UnityEngine;

public class Share : MonoBehaviour
{    
    public static void Show(string title, string uri)
    {
        // If either argument is null or empty, the call does nothing and the plugin is never
        // reached.
        if (string.IsNullOrEmpty(title))
            return;
        if (string.IsNullOrEmpty(uri))
            return;

        using (AndroidJavaClass plugins = new AndroidJavaClass("com.velrovo.dartplugins.Plugins"))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>("Instance"))
            {
                instance.Call("Share", title, uri);
            }
        }
    }

    public static void ShareScreenShot()
    {
        // Does nothing when running in the editor.
        if(!Application.isEditor)
        {
            Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
            screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenTexture.Apply();
            byte[] imageByte = screenTexture.EncodeToPNG();
            // The PNG bytes are already encoded, so the texture can be freed before the file is
            // written.
            Destroy(screenTexture);


            // The file name has one-second resolution, so two shots in the same second write to
            // the same file.
            string path = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
            System.IO.File.WriteAllBytes(path, imageByte);

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.velrovo.dart");            
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }	
}
