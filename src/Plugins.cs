/*
 * Thin bridge to an Android Java plugin. Each method looks up the Java class, calls its static
 * Instance method to get the plugin object, and then calls one method on it by name, passing any
 * argument through. The using blocks dispose both Java references after each call, so no Java
 * object is kept between calls.
 */
using UnityEngine;

public class Plugins : MonoBehaviour 
{
    private const string className = "com.velrovo.dartplugins.Plugins";
    private const string objectName = "Instance";

    public static void DevPage()
    {
        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                instance.Call("DevPage");
            }
        }
    }

    public static void MoregamesMore()
    {
        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                instance.Call("DevPage");
            }
        }
    }

    public static void MoregamesGame(string url)    
    {
        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                instance.Call("MoregamesGameGoogle", url);
            }
        }
    }

    /// <summary>
    /// Returns the country code reported by the plugin; "none" is only the starting value and is
    /// overwritten by the Java result once the call returns.
    /// </summary>
    public static string GetNationalCode()
    {
        string resultCode = "none";
        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                resultCode = instance.Call<string>("GetNationalCode");
            }
        }
        return resultCode;
    }

    /// <summary>
    /// Follows the same pattern as GetNationalCode; Initialize passes the result to
    /// Strings.Language and to its "ko" prefix check.
    /// </summary>
    public static string GetLanguageCode()
    {
        string resultCode = "en";

        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                resultCode = instance.Call<string>("GetLanguageCode");
            }
        }

        return resultCode;
    }

    public static void youtubePage()    
    {
        using (AndroidJavaClass plugins = new AndroidJavaClass(className))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>(objectName))
            {
                instance.Call("youtubePage");
            }
        }
    }
}
