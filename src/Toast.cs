/*
 * Shows message as an Android toast through the Java plugin's ToastMessage method; null or empty
 * messages are ignored without calling Java.
 */
using UnityEngine;

public class Toast : MonoBehaviour
{    
    public static void Message(string message)
    {
        if (string.IsNullOrEmpty(message))
            return;

        using (AndroidJavaClass plugins = new AndroidJavaClass("com.velrovo.dartplugins.Plugins"))
        {
            using (AndroidJavaObject instance = plugins.CallStatic<AndroidJavaObject>("Instance"))
            {
                instance.Call("ToastMessage", message);       
            }
        }
    }
}
